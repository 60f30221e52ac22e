/*
 * Holds a BlacksmithManager reference and an empty public Hit method.
 */
using UnityEngine;

public class GetEventL : MonoBehaviour
{

	public BlacksmithManager blacksmithManager;
	
	public void Hit( ) 
	{
	}
	
}

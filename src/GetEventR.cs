/*
 * Holds a BlacksmithManager reference, and Hit only writes a fixed debug line.
 */
using UnityEngine;

public class GetEventR : MonoBehaviour
{

	public BlacksmithManager blacksmithManager;
	
	public void Hit() 
	{		
		Debug.Log(" !!!!!!");

	}
	
}

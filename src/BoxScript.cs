using UnityEngine;

/// <summary>
/// Plays the strike effect on the piece at the anvil.
/// </summary>
public class BoxScript : MonoBehaviour
{
	public Animator animatorEfect;

	public void PlayEfect(string nameEfect)
	{
		animatorEfect.SetTrigger(nameEfect);
	}
}

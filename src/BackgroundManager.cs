using UnityEngine;

/// <summary>
/// Shows the background of the current level and plays its reactions to the strikes.
/// </summary>
public class BackgroundManager : MonoBehaviour
{
	public Animator animatorBackground;
	public SpriteRenderer spriteRendererBackground;
	public Sprite[] spritesBackground;

	public void ClearBackgroundManager()
	{
		SetBackground(0);
	}

	public void SetBackground(int level)
	{
		spriteRendererBackground.sprite = spritesBackground[level];
	}

	public void SetTrigger(string nameTrigger)
	{
		animatorBackground.SetTrigger(nameTrigger);
	}
}

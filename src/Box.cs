/*
 * Holds one beat element's type and shows the sprites that match it. SetBox stores the type and
 * enables the blue or the red renderer; other types show red plus the shoe. The best marker then
 * wins over the last marker, and for those other types either marker hides the shoe. SetLayerBox
 * moves the blue, red and shoe renderers to a given sorting layer.
 */
using UnityEngine;

public class Box : MonoBehaviour
{
	public SpriteRenderer spriteRendererBlue;
	public SpriteRenderer spriteRendererRed;
	public SpriteRenderer spriteRendererShoe;
	public SpriteRenderer spriteRendererLast;
	public SpriteRenderer spriteRendererBest;
	public BoxType type;

	/// <summary>
	/// The "null" text means no layer has been remembered yet. Only the first call stores the blue
	/// renderer's original layer.
	/// </summary>
	private string oldNameLayer = "null";

	/// <summary>
	/// The last and best marker renderers keep their own sorting layer.
	/// </summary>
	public void SetLayerBox(string nameLayer)
	{
		if(oldNameLayer == "null")
		{
			oldNameLayer = spriteRendererBlue.sortingLayerName;
		}
		spriteRendererBlue.sortingLayerName = nameLayer;
		spriteRendererRed.sortingLayerName = nameLayer;
		spriteRendererShoe.sortingLayerName = nameLayer;

	}

	//sprawdz jaki typ element
	public BoxType GetTypeBox()
	{
		return type;
	}

	/// <summary>
	/// ustaw element typu beat
	/// </summary>
	public void SetBox(BoxType boxType, bool last, bool best)
	{
		type = boxType;

		if (boxType == BoxType.blue)
		{
			spriteRendererBlue.enabled = true;
			spriteRendererRed.enabled = false;
			spriteRendererShoe.enabled = false;

			if(best)
			{
				spriteRendererLast.enabled = false;
				spriteRendererBest.enabled = true;
			}
			else
			{
				if(last)
				{
					spriteRendererLast.enabled = true;
					spriteRendererBest.enabled = false;
				}
				else
				{
					spriteRendererLast.enabled = false;
					spriteRendererBest.enabled = false;
				}
			}
		}
		else
		if (boxType == BoxType.red)
		{
			spriteRendererBlue.enabled = false;
			spriteRendererRed.enabled = true;
			spriteRendererShoe.enabled = false;

			if(best)
			{
				spriteRendererLast.enabled = false;
				spriteRendererBest.enabled = true;
			}
			else
			{
				if(last)
				{
					spriteRendererLast.enabled = true;
					spriteRendererBest.enabled = false;
				}
				else
				{
					spriteRendererLast.enabled = false;
					spriteRendererBest.enabled = false;
				}
			}
		}
		else
		{
			spriteRendererBlue.enabled = false;
			spriteRendererRed.enabled = true;
			spriteRendererShoe.enabled = true;

			if(best)
			{
				spriteRendererLast.enabled = false;
				spriteRendererBest.enabled = true;
				spriteRendererShoe.enabled = false;

			}
			else
			{
				if(last)
				{
					spriteRendererLast.enabled = true;
					spriteRendererBest.enabled = false;
					spriteRendererShoe.enabled = false;
				}
				else
				{
					spriteRendererLast.enabled = false;
					spriteRendererBest.enabled = false;
				}
			}
		}
	}
}

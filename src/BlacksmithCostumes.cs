/*
 * Puts a costume on the blacksmith figure by loading one sprite per body part and tool from
 * Resources. Start loads a single sprite from path into sprite. SetCostumes(i) reads entry i of
 * costumesString and assigns each loaded sprite to the matching renderer held by blacksmith.
 */
using UnityEngine;

public class BlacksmithCostumes : MonoBehaviour
{
	public GroupSprite blacksmith;
	public CostumePath[] costumesString;

	public Sprite sprite;
	public string path = "Sprites/Graphics_3";

	void Start () 
	{
		// Resources.Load looks inside a Resources folder, so path is relative to it and has no
		// file extension.
		sprite = Resources.Load<Sprite>(path);
	}

	/// <summary>
	/// i must be a valid index into costumesString, or the first access throws before any sprite
	/// changes. Each part path is loaded on its own, and Resources.Load returns null when nothing
	/// is found at a path. A single wrong path therefore leaves that one renderer with a null
	/// sprite while the other parts still change.
	/// </summary>
	public void SetCostumes(int i)
	{
		blacksmith.torso.sprite = Resources.Load<Sprite>(costumesString[i].torso);
		blacksmith.head.sprite = Resources.Load<Sprite>(costumesString[i].head);
		blacksmith.nose.sprite = Resources.Load<Sprite>(costumesString[i].nose);
		blacksmith.mouthNormal.sprite = Resources.Load<Sprite>(costumesString[i].mouthNormal);
		blacksmith.mouthExplosion.sprite = Resources.Load<Sprite>(costumesString[i].mouthExplosion);
		blacksmith.mustache.sprite = Resources.Load<Sprite>(costumesString[i].mustache);
		blacksmith.eye.sprite = Resources.Load<Sprite>(costumesString[i].eye);
		blacksmith.eyeLeft.sprite = Resources.Load<Sprite>(costumesString[i].eyeLeft);
		blacksmith.eyeRight.sprite = Resources.Load<Sprite>(costumesString[i].eyeRight);
		blacksmith.eyeCenter.sprite = Resources.Load<Sprite>(costumesString[i].eyeCenter);
		blacksmith.eyebrowLeft.sprite = Resources.Load<Sprite>(costumesString[i].eyebrowLeft);
		blacksmith.eyebrowRight.sprite = Resources.Load<Sprite>(costumesString[i].eyebrowRight);
		blacksmith.eyebrowCenter.sprite = Resources.Load<Sprite>(costumesString[i].eyebrowCenter);
		blacksmith.pupil.sprite = Resources.Load<Sprite>(costumesString[i].pupil);
		blacksmith.handLeft.sprite = Resources.Load<Sprite>(costumesString[i].handLeft);
		blacksmith.handRight.sprite = Resources.Load<Sprite>(costumesString[i].handRight);
		blacksmith.gloveLeft.sprite = Resources.Load<Sprite>(costumesString[i].gloveLeft);
		blacksmith.gloveRight.sprite = Resources.Load<Sprite>(costumesString[i].gloveRight);
		blacksmith.pliers1.sprite = Resources.Load<Sprite>(costumesString[i].pliers1);
		blacksmith.pliers2.sprite = Resources.Load<Sprite>(costumesString[i].pliers2);
		blacksmith.hammer.sprite = Resources.Load<Sprite>(costumesString[i].hammer);
		blacksmith.gadgetLeft.sprite = Resources.Load<Sprite>(costumesString[i].gadgetLeft);
		blacksmith.gadgetRight.sprite = Resources.Load<Sprite>(costumesString[i].gadgetRight);
	}
}

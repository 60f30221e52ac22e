/*
 * Holds one sprite renderer per blacksmith part, named field for field like CostumePath's paths,
 * so a costume path and the renderer it dresses share a name. It has no behaviour of its own.
 */
using UnityEngine;

/// <summary>
/// The renderers of the blacksmith's parts that a costume dresses.
/// </summary>
public class GroupSprite : MonoBehaviour
{
	public SpriteRenderer torso;
	public SpriteRenderer head;
	public SpriteRenderer nose;
	public SpriteRenderer mouthNormal;
	public SpriteRenderer mouthExplosion;
	public SpriteRenderer mustache;
	public SpriteRenderer eye;
	public SpriteRenderer eyeLeft;
	public SpriteRenderer eyeRight;
	public SpriteRenderer eyeCenter;
	public SpriteRenderer eyebrowLeft;
	public SpriteRenderer eyebrowRight;
	public SpriteRenderer eyebrowCenter;
	public SpriteRenderer pupil;
	public SpriteRenderer handLeft;
	public SpriteRenderer handRight;
	public SpriteRenderer gloveLeft;
	public SpriteRenderer gloveRight;
	public SpriteRenderer pliers1;
	public SpriteRenderer pliers2;
	public SpriteRenderer hammer;
	public SpriteRenderer gadgetLeft;
	public SpriteRenderer gadgetRight;
}

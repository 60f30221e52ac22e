/*
 * Switches a group of sprites between a normal look and an effect look. SetImage blends the
 * material tint of the greyscale renderers from white towards a fixed grey and passes the same
 * amount to the shader as _EffectAmount. SetBumImage and SetNormalImage toggle which of two
 * renderer sets is visible. Start puts everything back to the normal state.
 */
using UnityEngine;

public class BumManager : MonoBehaviour
{
	public SpriteRenderer[] greyscaleRenderer;
	public SpriteRenderer[] onRenderer;
	public SpriteRenderer[] offRenderer;
	public Shader shaderGreyscale;

	private Color normalizeColor;
	private Color gray = new Color(0.63f, 0.63f, 0.63f, 1.0f);

    public void SetImage(float normalizeEfect)
	{
		// Color.Lerp clamps the amount to 0..1: 0 gives white, 1 gives grey 0.63, and 0.5 gives
		// about 0.815.
		normalizeColor = Color.Lerp(Color.white, gray, normalizeEfect);

		for( int i = 0; i < greyscaleRenderer.Length; i ++ )
		{ 
			// Reading .material gives each renderer its own material instance, so the change
			// reaches only these renderers.
			greyscaleRenderer[i].material.SetFloat("_EffectAmount", normalizeEfect);
			greyscaleRenderer[i].material.color = normalizeColor;
		}
	}

	void Start()
	{
		for( int i = 0; i < greyscaleRenderer.Length; i ++ )
		{ 
			greyscaleRenderer[i].material.SetFloat("_EffectAmount", 0f);
			greyscaleRenderer[i].material.color = Color.white;
		}


		for( int i = 0; i < onRenderer.Length; i ++ )
		{ 
			onRenderer[i].enabled = false;
		}

		for( int i = 0; i < offRenderer.Length; i ++ )
		{ 
			offRenderer[i].enabled = true;
		}
	}

	public void SetNormalImage()
	{
		for( int i = 0; i < onRenderer.Length; i ++ )
		{ 
			onRenderer[i].enabled = false;
		}
		for( int i = 0; i < offRenderer.Length; i ++ )
		{ 
			offRenderer[i].enabled = true;
		}
	}

	public void SetBumImage()
	{
		for( int i = 0; i < onRenderer.Length; i ++ )
		{ 
			onRenderer[i].enabled = true;
		}
		for( int i = 0; i < offRenderer.Length; i ++ )
		{ 
			offRenderer[i].enabled = false;
		}	
	}
}

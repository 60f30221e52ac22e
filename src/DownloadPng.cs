/*
 * Swaps the image's sprite for S.spriteBackground on Awake when it is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class DownloadPng : MonoBehaviour {
	public Image image;

	
	void Awake() {
		if (S.spriteBackground != null) {
			image.sprite = S.spriteBackground;
		}
	}
}

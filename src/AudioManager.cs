/*
 * Plays each sound effect as a one-shot on the effects source, with one method per clip, and sets
 * the music source's pitch to the value given. None of the methods keeps state, and each needs its
 * source and clip fields assigned before it is called.
 */
using UnityEngine;

/// <summary>
/// Plays the sound effects and sets the pitch of the music.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public AudioSource audioSourceMusic;
	public AudioSource audioSourceEffects;
	public AudioClip clipBonus;
	public AudioClip clipHammerAnvil;
	public AudioClip clipBurnout;
	public AudioClip clipHammerSwing;
	public AudioClip clipDiscardHeavymetal;
	public AudioClip clipWrongMove;

	public void AudioTapBonus()
	{
		audioSourceEffects.PlayOneShot(clipBonus);
	}

	public void AudioTapHammerAnvil()
	{
		audioSourceEffects.PlayOneShot(clipHammerAnvil);
	}

	public void AudioTapBurnout()
	{
		audioSourceEffects.PlayOneShot(clipBurnout);
	}

	public void AudioTapHammerSwing()
	{
		audioSourceEffects.PlayOneShot(clipHammerSwing);
	}

	public void AudioTapDiscardHeavymetal()
	{
		audioSourceEffects.PlayOneShot(clipDiscardHeavymetal);
	}

	public void AudioTapWrongMove()
	{
		audioSourceEffects.PlayOneShot(clipWrongMove);
	}

	public void SetMusicPitch(float pitch)
	{
		audioSourceMusic.pitch = pitch;
	}
}

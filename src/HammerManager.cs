/*
 * Maps hammer and pliers hit events to sounds, blacksmith state changes and box effects, chosen by
 * the code from the blacksmith's blow check. Hammer handles codes 0, 1 and 2, and pliers handles 3
 * and 4. An unmatched code does nothing in that handler. A separate menu handler plays the box hit
 * only in the menu or locked state.
 */
using UnityEngine;

public class HammerManager : MonoBehaviour 
{

	public BlacksmithManager blacksmithManager;
	public BackgroundManager backgroundManager;
	public GUIManager guiManager;
	public BoxScript boxScript;
	public AudioManager audioManager;
	
	public Animator animatorBum;	
	public Animator animatorTrunk;
	public Animator animatorBoxMenu;
	
	public void EventHitHammerMenu()
	{
		// The inMenu and isLock states fire the same trigger. Every other state does nothing.
		if(guiManager.stateGame == StateGame.inMenu)
		{
			animatorBoxMenu.SetTrigger("hit_red_ok_menu");
		}
		else if(guiManager.stateGame == StateGame.isLock)
		{
			animatorBoxMenu.SetTrigger("hit_red_ok_menu");
		}
	}
	
	public void EventHitHammer()
	{
		// CheckBlowHamer may be called up to three times per event, so the chain expects it to
		// return the same code on each call.
		if(blacksmithManager.CheckBlowHamer() == 0)
		{	
			audioManager.AudioTapBonus();
			blacksmithManager.SetBlowRedShoe();		
			boxScript.PlayEfect("hit_red_shoe");	
		}
		else if(blacksmithManager.CheckBlowHamer() == 1)
		{	
			audioManager.AudioTapHammerAnvil();
			blacksmithManager.SetBlowRed();
			boxScript.PlayEfect("hit_red_ok");
		}
		else if(blacksmithManager.CheckBlowHamer() == 2)
		{	
			audioManager.AudioTapBurnout();
			blacksmithManager.SetBlowRedBad();
			boxScript.PlayEfect("hit_red_bad");
			
			// Immortality suppresses only the bum animation. The bad blow is still recorded and
			// its sound and effect still play.
			if(!S.immortality)
			{				
				animatorBum.SetTrigger("bum");
			}			
		}
		
		// Fires on every hammer event, even when no code matched.
		backgroundManager.SetTrigger("hit_hammer");
	}
	
	public void EventHitPliers()
	{
		// Codes other than 3 or 4 leave the pliers event without sound or effect.
		if(blacksmithManager.CheckBlowPliers() == 3)
		{	
			audioManager.AudioTapHammerSwing();
			blacksmithManager.SetBlowBlue();		
			boxScript.PlayEfect("hit_blue_ok");		
		}
		else if(blacksmithManager.CheckBlowPliers() == 4)
		{	
			audioManager.AudioTapDiscardHeavymetal();
			blacksmithManager.SetBlowRedRed();
			boxScript.PlayEfect("hit_blue_bad");
		}
	}
}

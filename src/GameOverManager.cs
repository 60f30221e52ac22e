/*
 * Runs the end-of-round sequence. ShowGameOver records the play time, then a coroutine may show a
 * bad-tool or end-of-time popup while fading the "_EffectAmount" shader value up on sprites and UI
 * images. It then either calls guiManager's continue or retry directly, or shows the game-over
 * popup with an interstitial ad. ShowPopupGameOver moves the round's horseshoes into the game
 * total and fills the texts, and StartAddingNumbers animates that tally. PressButtonReturn,
 * ReturnToGame and GoToMenu hide the popup and fade the value back down through IENormalColors.
 * The fade-in, tally and fade-out loops all share currenTime, so only one of them should run at a
 * time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOverManager : MonoBehaviour 
{
	
	public LogManager logManager;
	public BumManager bumManager;	
	public GUIManager guiManager;
	public CountdownManager countdownManager;
	public BlacksmithManager blacksmithManager;
	public AudioManager audioManager;

	public Animator animatorPanelGameOver;
	public Animator animatorMaskScene;
	public Animator animatorPanelEndOfTime;	
	public Animator animatorPanelBadTool;	
	public Animator animatorButtonGetExtra;

	public Text textTextPlusHIT;
	public Text textPlusQuantity;
	public Text textScoreQuantity;
	public Text textBestScoreQuantity;
	public Text textAmountHorseshoesGame;
	public Text textAmountHorseshoesGameplay;

	public CanvasGroup cgAmountHorseshoesGameplay;
	public CanvasGroup panelButtonsGame;

	public Material mm;

	private int oldAmountHorseshoeGameplay;
	/// <summary>
	/// Rounds left before the direct continue/retry path is taken. It starts at
	/// S.whenContinueOrRetry and drops by one each time the popup is shown instead.
	/// </summary>
	private int whenContinue;

	private TypeGameOver typeGameOver;

	private bool isBum;

	private long bestTime;

	public int lastcounterStrokesGameplay;

	public GameObject GORemoveAd1;
	public GameObject GORemoveAd2;
	
	public AdManager adManager;
	public GameServiceManager gameServiceManager;
	public MoveBox moveBox;


	/// <summary>
	/// The fade-in loop counts this up without resetting it first, so it relies on the previous
	/// tally or fade-out loop having left it at or below zero.
	/// </summary>
	private float currenTime;
	private float timeNormalized;
	private float addingNumbers;
	private float timeAddingNumbers;
	private Coroutine addingNumbersRoutine;

	void Start () 
	{
			
		// Only SpriteRenderers that exist when Start runs are captured, so renderers spawned later
		// are not affected by SetImage.
		greyscaleRenderer = FindObjectsOfType<SpriteRenderer> ();

		SetImage (0.0f);
		bumManager.SetImage (0f);

		GORemoveAd1.SetActive (false);
		GORemoveAd2.SetActive (false);

		cgAmountHorseshoesGameplay.alpha = 0.0f;

		whenContinue = S.whenContinueOrRetry;
		
	}

	public void HideGameOver()
	{
		animatorPanelGameOver.ResetTrigger("show_popup");
		animatorPanelGameOver.SetTrigger("hide_popup");

		animatorButtonGetExtra.ResetTrigger("show");
		animatorButtonGetExtra.SetTrigger("hide");

		cgAmountHorseshoesGameplay.alpha  = 0.0f;

	}

	public void ShowGameOver(TypeGameOver _typeGameOver, bool _isBum)
	{

		typeGameOver = _typeGameOver;
		isBum = _isBum;

		ZPlayerPrefs.SetInt("bcsg", S.bestCounterStrokesGameplay);

		// Wall-clock milliseconds since the round began, minus paused milliseconds. For example,
		// 95,000 ms elapsed with 5,000 ms paused gives 90,000.
		bestTime = (long)((System.DateTime.Now - S.timeGameplay).TotalMilliseconds - S.minusTimePause);
		Debug.Log ("Time gameplay " + bestTime);
		
		// Only a new record is logged and submitted. The log call receives the milliseconds cast
		// to int.
		if(bestTime > S.bestTimeGameplay)
		{
			S.bestTimeGameplay = bestTime;
			logManager.LogEvent("Time gameplay", "Time game", "New best time (seconds)", (int)S.bestTimeGameplay);
			gameServiceManager.SubmitTimeGameplay();
		}

		StartCoroutine (IEShowBadToolOrTime ());
	}

	IEnumerator IEShowBadToolOrTime()
	{
		// A pressEsc game over skips the sound, popups and fade, and goes straight to the routing
		// below.
		if(typeGameOver != TypeGameOver.pressEsc)					
		{
			
			audioManager.SetMusicPitch(1.0f);
			yield return new WaitForSeconds(S.waitTimeBadTool);
			audioManager.SetMusicPitch(1.0f);
			audioManager.AudioTapWrongMove();
			
			
			if(typeGameOver == TypeGameOver.badTool) 
			{
				logManager.LogEvent("Game Over", "Bad Tool", "Horseshoes Gameplay", S.amountHorseshoeGameplay);
				logManager.LogEvent("Game Over", "Bad Tool", "Strokes Gameplay", S.counterStrokesGameplay);
				
				animatorPanelBadTool.ResetTrigger("hide_popup");			
				animatorPanelBadTool.SetTrigger("show_popup");

			}
			else if(typeGameOver == TypeGameOver.endOfTime)
			{
				logManager.LogEvent("Game Over", "End Of Time", "Horseshoes Gameplay", S.amountHorseshoeGameplay);
				logManager.LogEvent("Game Over", "End Of Time", "Strokes Gameplay", S.counterStrokesGameplay);
				
				animatorPanelEndOfTime.ResetTrigger("hide_popup");			
				animatorPanelEndOfTime.SetTrigger("show_popup");

			}
			
			bumManager.SetBumImage();

			while(currenTime < S.fadeTimeInGrayscale)
			{
				currenTime += Time.deltaTime;			
				timeNormalized = currenTime /S.fadeTimeInGrayscale;
				
				SetImage(timeNormalized);			
				// When the round ended with isBum, the bum image is not faded here.
				// ShowPopupGameOver sets it to 1 directly instead.
				if(!isBum)
				{
					bumManager.SetImage (timeNormalized);
				}
				
				yield return new WaitForEndOfFrame();
			}


			yield return new WaitForSeconds(S.timeBadTool);
			
				
			if(typeGameOver == TypeGameOver.badTool)
			{
				animatorPanelBadTool.SetTrigger("hide_popup");					
			}	
			else if(typeGameOver == TypeGameOver.endOfTime)
			{
				animatorPanelEndOfTime.SetTrigger("hide_popup");					
			}
			
		}
		
		yield return new WaitForEndOfFrame();

		// Routing by S.whenContinueRetry. In mode 0 the countdown applies only when this round's
		// strokes equal the stored best. In mode 1 it applies to every round. Any other mode
		// always shows the popup.
		if(S.whenContinueRetry == 0)
		{
			if(S.bestCounterStrokesGameplay == blacksmithManager.counterStrokesGameplay)
			{
				if(whenContinue == 1)
				{
					// Continue is chosen only when the game's horseshoe total covers the cost for
					// the current level. Otherwise retry is pressed.
					if(S.amountHorseshoeGame >= S.horseshoeForContinueLevel[blacksmithManager.GetCurrentLevel()])
					{
						guiManager.PressButtonContinue(true);										
					}
					else
					{					
						guiManager.PressButtonRetry(true);										
					}
								
				}			
				else	
				{				
					// In mode 0 whenContinue is never reset after reaching 1, so once it gets
					// there every qualifying round takes the direct path.
					whenContinue -= 1;
					ShowPopupGameOver();								
					adManager.StartInterstitialAd();
				}
				
			}
			else
			{
				ShowPopupGameOver();			
				adManager.StartInterstitialAd();								
			}
		}
		else if(S.whenContinueRetry == 1)
		{
			if(whenContinue == 1)
			{
				if(S.amountHorseshoeGame >= S.horseshoeForContinueLevel[blacksmithManager.GetCurrentLevel()])
				{
					guiManager.PressButtonContinue(true);										
				}
				else
				{					
					guiManager.PressButtonRetry(true);										
				}
				// With whenContinueOrRetry = 3, the first two rounds show the popup (3→2→1), the
				// third takes the direct path, and the count restarts at 3.
				whenContinue = S.whenContinueOrRetry;
			}			
			else	
			{				
				whenContinue -= 1;
				ShowPopupGameOver();								
				adManager.StartInterstitialAd();
			}
		}
		else			
		{			
			ShowPopupGameOver();			
			adManager.StartInterstitialAd();						
		}		
	}

	public IEnumerator ReturnToGame()
	{						
		// The fade-out runs in parallel. The state change and countdown wait one frame after it
		// starts.
		StartCoroutine(IENormalColors());

		yield return null;

		guiManager.stateGame = StateGame.inGameIntro;
		blacksmithManager.ResetAnvilHeatScale();

		countdownManager.StartCountdown();
		
	}

	public void ShowPopupGameOver()
	{			
		gameServiceManager.Connect();

		guiManager.CheckNewUnlockedCharacters();
		
		// Snapshot used later by IEShowGameOver and the tally. The tally also relies on
		// S.amountHorseshoeGame already including it.
		oldAmountHorseshoeGameplay = S.amountHorseshoeGameplay; 
		
		panelButtonsGame.alpha = 0.0f;
		textPlusQuantity.text = "+" + oldAmountHorseshoeGameplay.ToString();
		textScoreQuantity.text = S.counterStrokesGameplay.ToString();

		lastcounterStrokesGameplay = S.counterStrokesGameplay;
		textAmountHorseshoesGame.text = S.amountHorseshoeGame.ToString();
		textBestScoreQuantity.text = S.bestCounterStrokesGameplay.ToString();

		gameServiceManager.SubmitScore();
		
		S.lastCounterStrokesGameplay = S.counterStrokesGameplay;

		ZPlayerPrefs.SetInt("lcsg", S.lastCounterStrokesGameplay);

		// With the hit bonus, the total also gains plusHitAndHit per counted hit. For example, 12
		// + 5 × 3 adds 27. The "+" text still shows only 12, with the extra label enabled.
		if(S.hitAndHit)
		{			
			S.hitAndHit = false;
			textTextPlusHIT.enabled = true;
			textAmountHorseshoesGameplay.text = "+" + oldAmountHorseshoeGameplay.ToString();
			S.amountHorseshoeGame += oldAmountHorseshoeGameplay + S.plusHitAndHit * S.counterHitAndHit;			
			S.counterHitAndHit = 0;			
		}
		else
		{			
			textAmountHorseshoesGameplay.text = "+" + oldAmountHorseshoeGameplay.ToString();
			textTextPlusHIT.enabled = false;
			S.amountHorseshoeGame += oldAmountHorseshoeGameplay;	
		}		
		
		if(isBum)
		{
			bumManager.SetImage (1.0f);
		}

		// counterRemoveAd drops once per popup. Once it reaches 0 it stays there, so the remove-ad
		// objects show on every popup from then on. When removeAds is set, these objects keep the
		// inactive state set in Start.
		if(!S.removeAds)
		{
			if(S.counterRemoveAd > 0)
			{
				S.counterRemoveAd--;		
			}
			if(S.counterRemoveAd == 0)
			{							
				GORemoveAd1.SetActive (true);
				GORemoveAd2.SetActive (true);
			}
			else
			{				
				GORemoveAd1.SetActive (false);
				GORemoveAd2.SetActive (false);
			}			
		}
		

		guiManager.SetHorseshoeGameplay(-S.amountHorseshoeGameplay);
		guiManager.SetHorseshoeGame(S.amountHorseshoeGame);
	
		StartCoroutine (IEShowGameOver (typeGameOver, isBum));

	}

	IEnumerator IEShowGameOver(TypeGameOver typeGameOver, bool isBum)
	{
		// Triggers are set one frame later.
		yield return new WaitForEndOfFrame();

		animatorPanelGameOver.ResetTrigger("hide_popup");		
		animatorPanelGameOver.SetTrigger("show_popup");

		
		// The adding animation is triggered only when the round earned horseshoes.
		if(oldAmountHorseshoeGameplay > 0)
		{
			animatorPanelGameOver.SetTrigger("show_adding");
		}		
	}

	public void StartAddingNumbers()
	{
		addingNumbersRoutine = StartCoroutine (IEStartAddingNumbers());
	}
	
	
	/// <summary>
	/// Tally duration tiers: under 10 uses index 0, 10–29 index 1, 30–59 index 2, 60–99 index 3,
	/// and 100 or more index 4. For example, 45 horseshoes picks index 2.
	/// </summary>
	private IEnumerator IEStartAddingNumbers()
	{
		if(oldAmountHorseshoeGameplay < 10)	
		{
			timeAddingNumbers = S.timeAddingNumbers[0];
		}
		else if(oldAmountHorseshoeGameplay < 30)	
		{
			timeAddingNumbers = S.timeAddingNumbers[1];
		}
		else if(oldAmountHorseshoeGameplay < 60)	
		{
			timeAddingNumbers = S.timeAddingNumbers[2];
		}
		else if(oldAmountHorseshoeGameplay < 100)	
		{
			timeAddingNumbers = S.timeAddingNumbers[3];
		}
		else if(oldAmountHorseshoeGameplay >= 100)	
		{
			timeAddingNumbers = S.timeAddingNumbers[4];
		}
		
		currenTime = timeAddingNumbers;		

		cgAmountHorseshoesGameplay.alpha = 1.0f;
		
		yield return new WaitForSeconds(0.2f);
		// addingNumbers falls from the earned amount to 0, so the total text climbs toward the
		// final total. For example, earning 20 with a total of 120 shows 110 and "+10" halfway
		// through.
		while(currenTime > 0f)
		{
			currenTime -= Time.deltaTime;			
			timeNormalized = (currenTime/timeAddingNumbers);
			
			addingNumbers = Mathf.Lerp(0.0f, oldAmountHorseshoeGameplay, timeNormalized);

			textAmountHorseshoesGame.text = (S.amountHorseshoeGame - ((int)addingNumbers)).ToString();
			textAmountHorseshoesGameplay.text = "+" + ((int)addingNumbers).ToString();
			
			yield return new WaitForEndOfFrame();
			
		}
		
		cgAmountHorseshoesGameplay.alpha = 0.0f;
		
		// The get-extra button appears only if the tally runs to the end. IENormalColors stops the
		// tally before this point.
		animatorButtonGetExtra.ResetTrigger("hide");
		animatorButtonGetExtra.SetTrigger("show");
		
	}
	
	public void PressButtonReturn()
	{				
		// Hides the ad, restarts the stage, hides the popup and button, resets the round and
		// starts the countdown, then fades back in parallel.
		adManager.HideInterstitialAd();
		moveBox.RestartStage(false);
		
		animatorPanelGameOver.ResetTrigger("show_popup");
		animatorPanelGameOver.SetTrigger("hide_popup");
		
		animatorButtonGetExtra.ResetTrigger("show");
		animatorButtonGetExtra.SetTrigger("hide");

		blacksmithManager.GameOverResetVariables();
		countdownManager.StartCountdown();

		guiManager.stateGame = StateGame.inGameIntro;
				
		StartCoroutine(IENormalColors());
		
	}

	IEnumerator IENormalColors()
	{
		bumManager.SetNormalImage();

		// The tally shares currenTime, so it ends here with the popup.
		if(addingNumbersRoutine != null)
		{
			StopCoroutine(addingNumbersRoutine);
			cgAmountHorseshoesGameplay.alpha = 0.0f;
		}
		
		// Starting at half the fade time and halving again means the value drops to 0.25 on the
		// first frame, then eases to 0. For example, with a fade time of 2, currenTime 1 gives
		// (1/2)/2 = 0.25.
		currenTime = S.fadeTimeInGrayscale /2.0f;
		
		while(currenTime > 0f)
		{
			currenTime -= Time.deltaTime;
			
			timeNormalized = (currenTime/S.fadeTimeInGrayscale)/2.0f;
			
			SetImage(timeNormalized);
			bumManager.SetImage (timeNormalized);
			
			yield return new WaitForEndOfFrame();
			
		}
		yield return new WaitForSeconds(0.2f);
	}

	
	public void GoToMenu()
	{		
		// The menu coroutine and the fade-out run side by side.
		StartCoroutine(IEPressButtonHome());
		StartCoroutine(IENormalColors());
	}

	IEnumerator IEPressButtonHome()
	{
		
		adManager.HideInterstitialAd();
		
		animatorPanelGameOver.ResetTrigger("show_popup");
		animatorPanelGameOver.SetTrigger("hide_popup");
		
		animatorButtonGetExtra.ResetTrigger("show");
		animatorButtonGetExtra.SetTrigger("hide");

		// Gives the hide animations half a second before the menu is shown and the round variables
		// are reset.
		yield return new WaitForSeconds(0.5f);

		guiManager.ShowMenu(true);
		blacksmithManager.GameOverResetVariables();
	
	}

	/// <summary>
	/// Sets "_EffectAmount" on every captured renderer and image: 0 from Start, rising toward 1
	/// during the game-over fade. The truthiness checks skip destroyed Unity objects.
	/// Renderer.material gives each renderer its own material instance.
	/// </summary>
	void SetImage(float normalizeEfect)
	{
		for(int i = 0; i < greyscaleRenderer.Length; i++)
		{
			if (greyscaleRenderer[i]) 
			{
				greyscaleRenderer[i].material.SetFloat("_EffectAmount",normalizeEfect);
			}
		}				
		for(int i = 0; i < greyscaleImage.Length; i++)
		{
			if(greyscaleImage[i])
			{
				greyscaleImage [i].material.SetFloat ("_EffectAmount",normalizeEfect);
			}
		}
	}

  /// <summary>
  /// Filled in the Inspector, whereas greyscaleRenderer is overwritten in Start.
  /// </summary>
  public Image[] greyscaleImage;
  public SpriteRenderer[] greyscaleRenderer;
}

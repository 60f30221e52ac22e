/*
 * Runs the forging round: keyboard input, the anvil heat bar, stroke counting, level progress and
 * game over. Update sends Escape to guiManager according to the current game and menu state. While
 * the round is being played it drains the heat and passes the arrow keys to the hammer and pliers
 * handlers. A hit sets a short input lock and plays the blacksmith's swing. After 0.1 s
 * hammerManager resolves the hit, and then the boxes move. The public SetBlow methods add heat and
 * count strokes, or start game over. Heat is kept in currenTime and shown as a fraction on both
 * anvil images.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BlacksmithManager : MonoBehaviour
{
	public CountdownManager countdownManager;
	public TutorialManager tutorialManager;
	public GameOverManager gameOverManager;
	public GUIManager guiManager;
	public Animator animatorBlacksmith;
	public Animator animatorSweat;
	public BackgroundManager backgroundManager;
	public HammerManager hammerManager;
	public MoveBox moveBox;
	public AudioManager audioManager;
	public Camera[] cameras;
	public Image imageKowadloBiale, imageKowadloCzerwone;
	public Text counterStrokes;

	/// <summary>
	/// Ratio of the second camera's orthographic size to the base size; Update applies it every
	/// frame.
	/// </summary>
	private float stala = 1.36f;
	private float sizeCam;
	private int counterClicksSweat;
	public int counterStrokesGameplay;
	private bool isBlock;
	private int intRed, intBlue, intYelow;
	private bool showFlagBest =false;

	private float currenTime, timeNormalized;
	private int currentLevel;
	private int counterClicksGameplay;
	/// <summary>
	/// Cached waits reused by every hit coroutine. The two delays add up to about 0.167 s from the
	/// key press to the box move.
	/// </summary>
	private WaitForSeconds wfs1_10 = new WaitForSeconds(0.1f);
	private WaitForSeconds wfs2_30 = new WaitForSeconds(0.06666667f);
	private Color _white = Color.white;
	private Color _transparent = new Color(1,1,1,0);

	void Start () 
	{
		imageKowadloBiale.color = _transparent;
		imageKowadloCzerwone.color = _white;

		// Needs currentLevel at 0 and the scene references assigned before the first frame,
		// because the heat start is read from level 0.
		GameOverResetVariables();

		// Orthographic size is half the view height, so size = 10.2 * height / width keeps the
		// visible half-width at 10.2 units. For 1080x1920 this gives 10.2*1920/1080 ≈ 18.13. All
		// cameras take the aspect of cameras[0].
		sizeCam = 10.2f * ((float)cameras[0].pixelHeight / cameras[0].pixelWidth);
		for(int i = 0; i<cameras.Length; i++)
		{
			cameras[i].orthographicSize = sizeCam;
		}
	}

	void Update () 
	{	
		// In every in-game state Escape closes an open purchase window first. Otherwise it pauses,
		// returns or goes to the menu, depending on the state. The application quits only from the
		// menu window state.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (guiManager.stateGame == StateGame.inMenu)
			{	
				if (guiManager.stateMenu == StateMenu.inBuy)
				{
				guiManager.PressButtonBuy(false);
				return;
				}
				else
				if (guiManager.stateMenu == StateMenu.inDailyBonus)
				{
					guiManager.PressButtonDailyBonus(false);
					return;
				}
				else
				if (guiManager.stateMenu == StateMenu.inSettings)
				{
					guiManager.PressButtonSettings(false);
					return;
				}
				else
				if (guiManager.stateMenu == StateMenu.inShop)
				{
					guiManager.PressButtonHead(false);
					return;
				}
				else
				if (guiManager.stateMenu == StateMenu.inWindow)
				{
					Application.Quit();
					return;
				}				 				
			}
			else
			if (guiManager.stateGame == StateGame.inGameTutorial)
			{
				if(guiManager.stateMenu == StateMenu.inBuy)
				{
				 	guiManager.PressButtonBuy(false);
				}
				else
				{
					 guiManager.PressButtonXTutorial();
				}
				return;
			}
			else
			if (guiManager.stateGame == StateGame.inGameIntro)
			{	
				if(guiManager.stateMenu == StateMenu.inBuy)
				{
					guiManager.PressButtonBuy(false);
				}
				else
				{
					guiManager.PressButtonPauseInGame(true);
				}
				return;
			}
			else
			if (guiManager.stateGame == StateGame.inGameGamer)
			{
				if(guiManager.stateMenu == StateMenu.inBuy)
				{
					guiManager.PressButtonBuy(false);
				}
				else
				{
					guiManager.PressButtonPauseInGame(true);
				}
				return;
			}
			else
			if (guiManager.stateGame == StateGame.inGame)
			{	
				if(guiManager.stateMenu == StateMenu.inBuy)
				{
					guiManager.PressButtonBuy(false);
				}
				else
				{
					guiManager.PressButtonPauseInGame(true);
				}
				return;
			}
			else
			if (guiManager.stateGame == StateGame.inGameEndLevel)
			{	
				if(guiManager.stateMenu == StateMenu.inBuy)
				{
					guiManager.PressButtonBuy(false);
				}
				return;
			}
			else
			if (guiManager.stateGame == StateGame.inGameOver)
			{		
				if(guiManager.stateMenu == StateMenu.inBuy)
				{
					guiManager.PressButtonBuy(false);
				}
				else
				if(guiManager.stateMenu == StateMenu.inShopFromGameOver)
				{
					guiManager.PressButtonHead(false);
				}
				else
				{
					guiManager.PressButtonReturnGames();
				}
				return;
			}
			else
			if (guiManager.stateGame == StateGame.isPause)
			{	
				if(guiManager.stateMenu == StateMenu.inBuy)
				{
					guiManager.PressButtonBuy(false);
				}
				else
				{
					 guiManager.PressButtonMenu();
				}
				return;
			}
		}
		
		// Heat drains only in inGame, so the intro and the wait for the first hit leave it
		// unchanged.
		if(guiManager.stateGame == StateGame.inGame)
		{
			SetAnvilHeatScale();
		}
		cameras[1].orthographicSize = stala*sizeCam;

		// Keys are read in inGameGamer as well, because the first hit there is what starts the
		// round.
		if(guiManager.stateGame == StateGame.inGame || guiManager.stateGame == StateGame.inGameGamer)
		{
			InputKeyHands();
		}
	}

	/// <summary>
	/// kontrola klawiatura
	/// </summary>
	private void InputKeyHands()
	{
		if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			PressButtonLeftHammer();
		}
		else
		if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			PressButtonRightPliers();
		}
	}

	/// <summary>
	/// uderzenie butem
	/// </summary>
	public void PressButtonLeftHammer()
	{
		// isBlock allows at most one hit per 0.05 s, and the pliers handler shares the same lock.
		if (isBlock)
		{
			return;
		}

		// The states listed here reject the hit. Any other state, such as inGame or inGameGamer,
		// goes on to the swing.
		if(guiManager.stateGame == StateGame.inMenu)
		{			
			return;
		}
		else	
		if (guiManager.stateGame == StateGame.inGameIntro)
		{	
			return;
		}
		else
		if (guiManager.stateGame == StateGame.inGameEndLevel)
		{
			return;
		}
		else
		if (guiManager.stateGame == StateGame.inGameOver)
		{
			return;
		}
		else
		if (guiManager.stateGame == StateGame.isPause)
		{
			return;
		}
		else
		if (guiManager.stateGame == StateGame.isLock)
		{
			return;
		}

		StartCoroutine(IEBlock());

		// While the boxes are still animating a step, no swing plays and no hit is resolved. The
		// lock and the first-hit start still apply.
		if(!moveBox.GetAnimateStep())
		{
			animatorBlacksmith.SetTrigger("l_hit");

			StartCoroutine(IETriggerHammer());
		}
		
		FirstHitStartGame();			
	}

	private IEnumerator IEBlock()
	{
		isBlock = true;
		yield return new WaitForSeconds(0.05f);
		isBlock = false;
	}

	/// <summary>
	/// kliknięcie przycisku 
	/// </summary>
	public void PressButtonRightPliers()
	{
		if (isBlock)
		{
			return;
		}

		if(guiManager.stateGame == StateGame.inMenu)
		{			
			return;
		}
		else	
		if (guiManager.stateGame == StateGame.inGameIntro)
		{	
			return;
		}
		else
		if (guiManager.stateGame == StateGame.inGameEndLevel)
		{
			return;
		}
		else
		if (guiManager.stateGame == StateGame.inGameOver)
		{
			return;
		}
		else
		if (guiManager.stateGame == StateGame.isPause)
		{
			return;
		}
		else
		if (guiManager.stateGame == StateGame.isLock)
		{
			return;
		}

		StartCoroutine(IEBlock());

		if(!moveBox.GetAnimateStep())
		{
			animatorBlacksmith.SetTrigger("r_hit");

			StartCoroutine(IETriggerPliers());
		}

		FirstHitStartGame();				
	}


	/// <summary>
	/// Moves inGameGamer to inGame on the first hit. It stamps the start time and clears the pause
	/// time and the per-colour counters. In any other state it does nothing.
	/// </summary>
	private void FirstHitStartGame()
	{
		/// start game dla pierwszego razu i blokada na poczatku gry
		if (guiManager.stateGame == StateGame.inGameGamer)
		{
			guiManager.stateGame = StateGame.inGame;
			S.timeGameplay = System.DateTime.Now;
			S.minusTimePause = 0;
			intBlue = 0;
			intRed = 0;
			intYelow = 0;
		}
	}

	/// <summary>
	/// Waits 0.1 s for the swing to land and resolves the hit. After a further ~0.067 s it moves
	/// the boxes, unless the state has meanwhile changed to the menu or the lock.
	/// </summary>
	private IEnumerator IETriggerHammer()
	{
		yield return wfs1_10;	
		hammerManager.EventHitHammer();
		yield return wfs2_30;
		if(guiManager.stateGame != StateGame.inMenu && guiManager.stateGame != StateGame.isLock)
		{
			moveBox.MovesBox();
		}
	}


	private IEnumerator IETriggerPliers()
	{
		yield return wfs1_10;	
		hammerManager.EventHitPliers();	

		yield return wfs2_30;
		if(guiManager.stateGame != StateGame.inMenu && guiManager.stateGame != StateGame.isLock)
		{
			moveBox.MovesBox();
		}
	}

	/// <summary>
	/// Updates the horseshoe display and flashes the anvil in any state. The stroke is counted only
	/// during inGame.
	/// </summary>
	public void SetBlowRedShoe()
	{
		guiManager.SetHorseshoeGameplay(1, false);

		StartCoroutine(IEColorAnvil());
		if(guiManager.stateGame == StateGame.inGame)
		{
			CounterClik();
			intYelow++;
		}	
	}

	public void SetBlowRed()
	{
		StartCoroutine(IEColorAnvil());
		if(guiManager.stateGame == StateGame.inGame)
		{
			CounterClik();
			intRed++;
		}	
	}

	/// <summary>
	/// Unless S.immortality is set, this switches to inGameOver at once so that further hits are
	/// rejected. The game-over screen follows 1 s later.
	/// </summary>
	public void SetBlowRedBad()
	{
		if(S.immortality)
		{
			return;
		}

		guiManager.stateGame = StateGame.inGameOver;
		StartCoroutine(IEStartGameOver());				
	}

	/// <summary>
	/// Counts a correct pliers stroke during inGame, without the anvil flash.
	/// </summary>
	public void SetBlowBlue()
	{
		if(guiManager.stateGame == StateGame.inGame)
		{
			CounterClik();
			intBlue++;
		}	
	}

	public void SetBlowRedRed()
	{
		if(S.immortality)
		{
			return;
		}

		guiManager.stateGame = StateGame.inGameOver;
		StartCoroutine(IEStartGameOver());		
	}

	private IEnumerator IEStartGameOver()
	{
		yield return new WaitForSeconds(1f);
		GameOver(TypeGameOver.badTool);	
	}

	/// <summary>
	/// liczenie poprawnych kliknięc
	/// </summary>
	private void CounterClik()
	{
		// counterClicksSweat runs past the threshold and then restarts at 0. With a threshold of
		// 5, the sweat trigger fires on correct strokes 6, 12, 18 and so on.
		counterClicksSweat ++;
		counterClicksGameplay ++;
		AddTimeOfHit();
		SetCounterStrokesGameplay();
		if(counterClicksSweat > S.counterClicksSweat)
		{
			counterClicksSweat = 0;
			animatorSweat.SetTrigger("sweat");
		}

		CheckUnlockLevel();
	}

	/// <summary>
	/// The best-score flag shows at most once per round, because ResetAnvilHeatScale clears
	/// showFlagBest. It is skipped when the previous best was 1 or less, but the best is still
	/// updated on every stroke that beats it.
	/// </summary>
	private void SetCounterStrokesGameplay()
	{
		counterStrokesGameplay ++;
		countdownManager.SetAlphaTools();
		counterStrokes.text = counterStrokesGameplay.ToString();
		S.counterStrokesGameplay = counterStrokesGameplay;
		/// najlepszy wynik
		if (S.bestCounterStrokesGameplay < counterStrokesGameplay)
		{
			if(!showFlagBest)
			{
				showFlagBest = true;
				if(S.bestCounterStrokesGameplay > 1 )
				{
					guiManager.ShowFlagBest();
				}
			}
			S.bestCounterStrokesGameplay = counterStrokesGameplay;
		}
	}


	/// <summary>
	/// sprawdź czy można odłożyc poziom trudnosci
	/// </summary>
	private void CheckUnlockLevel()
	{
		// Levels advance at most one per stroke. The threshold index is characterSelected offset
		// by the next level: with characterSelected 0 at level 0, reaching unlockNextLevel[1]
		// correct strokes moves to level 1. An index past the array end logs an error and stops.
		if(currentLevel<= S.unlockNextLevel.Length-2)
		{

			if(S.characterSelected + (currentLevel +1) >= S.unlockNextLevel.Length)
			{
				Debug.LogError("End array-->> S.scoreUnlockCharacter");
				return;
			}

			if(counterClicksGameplay >= S.unlockNextLevel[S.characterSelected + (currentLevel +1)])
			{	
				currentLevel ++;
				UnlockLevel(currentLevel);
			}		
		}
	}

	/// <summary>
	/// odblokują informacji wizualnej poziom trudnosci
	/// </summary>
	private void UnlockLevel(int level)
	{	
		// A level whose characterUnlock entry is 0 shows the unlock flag; any other value shows
		// the level flag. The background changes in both cases.
		if(S.characterUnlock[level] == 0)
		{
			guiManager.ShowFlagUnlock();
		}
		else
		{	
			guiManager.ShowFlagLevel(level);
		}
		backgroundManager.SetBackground(level);
	}

	/// <summary>
	/// sprawdź jakie uderzenie młotkiem
	/// </summary>
	public int CheckBlowHamer()
	{
		// Classifies the front box for a hammer hit: 0 for redPlus, 1 for red, 2 for anything
		// else. Reads lista[indexFirstBox], so the list must hold that index.
		if(moveBox.lista[moveBox.indexFirstBox].GetTypeBox() == BoxType.redPlus)
		{
			return 0;
		}
		else
		if (moveBox.lista[moveBox.indexFirstBox].GetTypeBox() == BoxType.red)
		{
			return 1;
		}

		return 2;
	}

	/// <summary>
	/// sprawdź jakie uderzenie kleszcz
	/// </summary>
	public int CheckBlowPliers()
	{
		// Pliers classification uses 3 for a blue front box and 4 for anything else.
		if (moveBox.lista[moveBox.indexFirstBox].GetTypeBox() == BoxType.blue)
		{
			return 3;
		}

		return 4;
	}

	//kolor kowadła progu
	private IEnumerator IEColorAnvil()
	{
		// Shows the white image over the red one for 0.1 s and then swaps them back.
		imageKowadloBiale.color = _white;
		imageKowadloCzerwone.color = _transparent;
		yield return new WaitForSeconds(0.1f);
		imageKowadloBiale.color = _transparent;
		imageKowadloCzerwone.color = _white;
	}


	/// <summary>
	/// wykonaj gameOver	
	/// </summary>
	private void GameOver(TypeGameOver typeGameOver)
	{
		GameOver(typeGameOver, false);
	}

	/// <summary>
	/// wykonaj gameOver	
	/// </summary>
	private void GameOver(TypeGameOver typeGameOver, bool isBum)
	{
		guiManager.stateGame = StateGame.inGameOver;
		// Clears pending swing triggers so that a queued hit animation cannot play over the
		// game-over animation.
		animatorBlacksmith.ResetTrigger("l_hit");
		animatorBlacksmith.ResetTrigger("r_hit");
		animatorBlacksmith.SetTrigger("game_over");
		gameOverManager.ShowGameOver(typeGameOver, isBum);
	}

	/// <summary>
	/// usun wszystko do podstaw
	/// </summary>
	public void GameOverResetVariables()
	{	
		
		backgroundManager.ClearBackgroundManager();
		currentLevel = 0;
		ResetAnvilHeatScale();
		counterClicksSweat = 0;
		counterClicksGameplay = 0;
		counterStrokesGameplay = 0;
		counterStrokes.text = counterStrokesGameplay.ToString();
	}


	public int GetCurrentLevel()
	{
		return currentLevel;
	}

	/// <summary>
	/// ustawianie heatska
	/// </summary>
	public void ResetAnvilHeatScale()
	{
		// Heat starts at startingPositionAnvil percent of the level's timepressure. With
		// timepressure 10 and startingPositionAnvil 50: currenTime = 10 / (100/50) = 5, and the
		// fill is 0.5.
		currenTime = S.timepressure[currentLevel]/(100f/S.startingPositionAnvil);
		timeNormalized = currenTime/S.timepressure[currentLevel];		
		imageKowadloCzerwone.fillAmount = timeNormalized;
		imageKowadloBiale.fillAmount = timeNormalized;
		showFlagBest = false;
	}


	/// <summary>
	/// dodaj punkty do heat
	/// </summary>
	private void AddTimeOfHit()
	{
		// Each correct stroke adds increasedScaleOfAnvilArray[level] percent of timepressure,
		// capped at full. For example, with 10 and 20 it adds 2. timeNormalized catches up on the
		// next frame.
		currenTime = currenTime + (S.timepressure[currentLevel]/(100f/S.increasedScaleOfAnvilArray[currentLevel]));
		if (currenTime > S.timepressure[currentLevel])
		{
			currenTime = S.timepressure[currentLevel];
		}
	}

	public bool TimepressureReachesLimit()
	{
		// limitTimepressure is a percentage, so 80 means a fill of at least 0.8.
		if (timeNormalized >= S.limitTimepressure/100f)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// odlicza czas
	/// </summary>
	private void SetAnvilHeatScale()
	{
		// Heat drains by frame time. The music pitch receives the normalized value before it is
		// clamped, so the pitch can go below 0 on the last frame.
		currenTime -= Time.deltaTime;
		timeNormalized = currenTime/S.timepressure[currentLevel];
		
		audioManager.SetMusicPitch(timeNormalized);
		
		// Below zero the round ends. GameOver sets inGameOver, so the next frames stop draining.
		// With S.immortality set, the method returns here, before the fill is updated.
		if (timeNormalized < 0)
		{
			timeNormalized = 0;
			if(S.immortality)
			{
				return;
			}
			GameOver(TypeGameOver.endOfTime);
		}

		if (timeNormalized > 1)
		{
			timeNormalized = 1;
		}
		imageKowadloCzerwone.fillAmount = timeNormalized;
		imageKowadloBiale.fillAmount = timeNormalized;
	}

}

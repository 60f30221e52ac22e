/*
 * Keeps the game and menu states and switches them as buttons are pressed, calling the other
 * managers to start, continue or end a round. Start first copies the saved counts, daily-bonus
 * fields, unlocks and horseshoe total from prefs into S, then initializes the daily bonus. Opening
 * a panel saves the menu state it replaces, and closing restores it. Pausing saves the game state
 * and the clock, so resuming can restore the state and add the pause's length to S.minusTimePause.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the game and menu states, loads the saved progress, opens and closes the panels and shows
/// the horseshoe counters and the flags.
/// </summary>
public class GUIManager : MonoBehaviour
{
	public StateGame stateGame = StateGame.inMenu;
	public StateMenu stateMenu = StateMenu.inWindow;

	public BlacksmithManager blacksmithManager;
	public GameOverManager gameOverManager;
	public CountdownManager countdownManager;
	public DailybonusManager dailybonusManager;
	public MoveBox moveBox;

	public GameObject panelMenu;
	public GameObject panelBuy;
	public GameObject panelSettings;
	public GameObject panelShop;
	public GameObject panelDailyBonus;
	public GameObject panelPause;

	public Text textHorseshoeGame;
	public Text textHorseshoeGameplay;
	public Text textFlagLevel;

	public Animator animatorFlagBest;
	public Animator animatorFlagUnlock;
	public Animator animatorFlagLevel;

	/// <summary>
	/// The menu state that closing a panel gives back, and the game state that a resume gives back.
	/// </summary>
	private StateMenu oldStateMenu;
	private StateGame oldStateGame;
	private DateTime timePause;

	void Start()
	{
		S.bestCounterStrokesGameplay = ZPlayerPrefs.GetInt("bcsg");
		S.lastCounterStrokesGameplay = ZPlayerPrefs.GetInt("lcsg");
		S.nextUnlockDailyBonus = ZPlayerPrefs.GetInt("nudb");
		if (ZPlayerPrefs.HasKey("dofl"))
		{
			// DateTime.Parse reads the string in the current culture, so the saved date must be
			// written in that culture.
			S.dateOfLastDailyBonus = DateTime.Parse(ZPlayerPrefs.GetString("dofl"));
		}
		for (int i = 0; i < S.characterUnlock.Length; i++)
		{
			// The array's own value is the default, so character 0 stays unlocked when no key is
			// saved.
			S.characterUnlock[i] = ZPlayerPrefs.GetInt("cu" + i, S.characterUnlock[i]);
		}
		// SetHorseshoeGame also writes the loaded total back under ahg.
		SetHorseshoeGame(ZPlayerPrefs.GetInt("ahg"));

		dailybonusManager.InitializeDailybonus();
	}

	public void ShowMenu(bool show)
	{
		panelMenu.SetActive(show);
		if (show)
		{
			stateGame = StateGame.inMenu;
			stateMenu = StateMenu.inWindow;
		}
		else
		{
			// Leaving the menu deals a fresh row, resets the blacksmith and starts the intro
			// countdown.
			moveBox.RestartStage(false);
			blacksmithManager.GameOverResetVariables();
			countdownManager.StartCountdown();
			stateGame = StateGame.inGameIntro;
		}
	}

	private void SetPanel(GameObject panel, bool open, StateMenu state)
	{
		panel.SetActive(open);
		if (open)
		{
			// Only one state is kept. From inWindow, opening Settings then Buy and closing both
			// leaves inSettings: closing Buy restores inSettings, and the saved state is still
			// inSettings when Settings closes.
			oldStateMenu = stateMenu;
			stateMenu = state;
		}
		else
		{
			stateMenu = oldStateMenu;
		}
	}

	public void PressButtonBuy(bool open)
	{
		SetPanel(panelBuy, open, StateMenu.inBuy);
	}

	public void PressButtonSettings(bool open)
	{
		SetPanel(panelSettings, open, StateMenu.inSettings);
	}

	public void PressButtonHead(bool open)
	{
		SetPanel(panelShop, open, stateGame == StateGame.inGameOver ? StateMenu.inShopFromGameOver : StateMenu.inShop);
	}

	public void PressButtonDailyBonus(bool open)
	{
		SetPanel(panelDailyBonus, open, StateMenu.inDailyBonus);
		dailybonusManager.SetPopupDailyBonusIsOpen(open);
		if (open)
		{
			dailybonusManager.StartCoroutine(dailybonusManager.AddNewBonus());
		}
		else
		{
			dailybonusManager.isAutomaticallyOpen = false;
		}
	}

	public void PressButtonPauseInGame(bool pause)
	{
		panelPause.SetActive(pause);
		if (pause)
		{
			oldStateGame = stateGame;
			stateGame = StateGame.isPause;
			timePause = DateTime.Now;
			// Only the intro countdown is stopped here, and it is restarted on resume.
			if (oldStateGame == StateGame.inGameIntro)
			{
				countdownManager.StopCountdown();
			}
		}
		else
		{
			stateGame = oldStateGame;
			// Adds the paused span in milliseconds, so a 2.5 second pause adds 2500.
			S.minusTimePause += (long)(DateTime.Now - timePause).TotalMilliseconds;
			if (stateGame == StateGame.inGameIntro)
			{
				countdownManager.StartCountdown();
			}
		}
	}

	/// <summary>
	/// Ends the paused round and goes to its result.
	/// </summary>
	public void PressButtonMenu()
	{
		panelPause.SetActive(false);
		// Counts the pause ending here, as a resume would.
		S.minusTimePause += (long)(DateTime.Now - timePause).TotalMilliseconds;
		stateGame = StateGame.inGameOver;
		gameOverManager.ShowGameOver(TypeGameOver.pressEsc, false);
	}

	public void PressButtonReturnGames()
	{
		gameOverManager.GoToMenu();
	}

	public void PressButtonXTutorial()
	{
		ShowMenu(true);
	}

	public void PressButtonContinue(bool isAutomatic)
	{
		// The cost follows the current level, so level 3 costs 40.
		SetHorseshoeGame(S.amountHorseshoeGame - S.horseshoeForContinueLevel[blacksmithManager.GetCurrentLevel()]);
		gameOverManager.HideGameOver();
		gameOverManager.StartCoroutine(gameOverManager.ReturnToGame());
	}

	public void PressButtonRetry(bool isAutomatic)
	{
		gameOverManager.PressButtonReturn();
	}

	public void SetHorseshoeGameplay(int amount, bool animate = false)
	{
		// Adds to the round's count rather than setting it.
		S.amountHorseshoeGameplay += amount;
		textHorseshoeGameplay.text = S.amountHorseshoeGameplay.ToString();
	}

	public void SetHorseshoeGame(int amount)
	{
		// Sets the total outright and saves it under ahg.
		S.amountHorseshoeGame = amount;
		textHorseshoeGame.text = amount.ToString();
		ZPlayerPrefs.SetInt("ahg", amount);
	}

	public void ShowFlagBest()
	{
		animatorFlagBest.SetTrigger("show");
	}

	public void ShowFlagUnlock()
	{
		animatorFlagUnlock.SetTrigger("show");
	}

	public void ShowFlagLevel(int level)
	{
		textFlagLevel.text = level.ToString();
		animatorFlagLevel.SetTrigger("show");
	}

	/// <summary>
	/// Each level up to the one reached unlocks the character of the same index.
	/// </summary>
	public void CheckNewUnlockedCharacters()
	{
		// The loop is inclusive, so level 2 unlocks characters 0, 1 and 2; a level of 5 or more
		// runs past the five entries of characterUnlock.
		for (int i = 0; i <= blacksmithManager.GetCurrentLevel(); i++)
		{
			S.characterUnlock[i] = 1;
			ZPlayerPrefs.SetInt("cu" + i, 1);
		}
	}
}

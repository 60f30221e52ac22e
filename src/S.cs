/*
 * Static settings and state with no instance, read and written directly by the managers and the
 * host. The five-entry arrays are indexed by level 0 to 4, and the host sizes BackgroundManager's
 * sprite array from timepressure. GUIManager.Start overwrites the saved fields from prefs.
 */
using System;
using UnityEngine;

/// <summary>
/// The game's settings and the state that the managers share. The per-level arrays have one entry
/// for each level.
/// </summary>
public static class S
{
	// Settings of a round.
	public static float[] timepressure = { 8f, 7f, 6f, 5f, 4f };
	public static float[] increasedScaleOfAnvilArray = { 10f, 10f, 10f, 10f, 10f };
	public static int[] unlockNextLevel = { 0, 10, 25, 45, 70 };
	/// <summary>
	/// The price of a continue at each level, read by GUIManager.PressButtonContinue.
	/// </summary>
	public static int[] horseshoeForContinueLevel = { 10, 20, 30, 40, 50 };
	/// <summary>
	/// A 1 marks an unlocked character; the entries are saved as cu0 to cu4.
	/// </summary>
	public static int[] characterUnlock = { 1, 0, 0, 0, 0 };
	public static float startingPositionAnvil = 50f;
	public static float limitTimepressure = 80f;
	public static int counterHideTools = 4;
	public static float gameplayTimeHit = 4f;
	public static int counterClicksSweat = 10;
	public static int characterSelected = 0;
	public static bool immortality = false;

	// Settings of the end of a round.
	public static float waitTimeBadTool = 0.5f;
	public static float fadeTimeInGrayscale = 1f;
	public static float timeBadTool = 1f;
	public static float[] timeAddingNumbers = { 0.5f, 1f, 1.5f, 2f, 2.5f };
	public static int whenContinueRetry = 0;
	public static int whenContinueOrRetry = 3;
	public static bool hitAndHit = false;
	public static int plusHitAndHit = 5;
	public static int counterHitAndHit = 0;
	public static bool removeAds = false;
	public static int counterRemoveAd = 3;

	// Settings of the daily bonus.
	public static int[] valueDailyonus = { 10, 20, 30, 40, 50, 75, 100 };
	public static float offsetCloseDailyBonus = 2f;
	public static float timeAddingNumbersDailyBonus = 1f;
	public static int addTimeDailyBonus = 0;

	// Game service.
	public static string leaderBoardIdScores = "leaderboard_best_strokes";
	public static string leaderBoardIdTime = "leaderboard_best_time";
	public static string playerId;
	public static string playerName;
	public static Texture2D playerSmallPhoto;

	// State, partly saved.
	public static DateTime launchDateGame = DateTime.Now;
	public static DateTime timeGameplay = DateTime.Now;
	/// <summary>
	/// Milliseconds spent paused, added to by GUIManager.
	/// </summary>
	public static long minusTimePause = 0;
	public static long bestTimeGameplay = 0;
	public static int counterStrokesGameplay = 0;
	/// <summary>
	/// Best and last strike counts, loaded from bcsg and lcsg; MoveBox marks the piece dealt at
	/// each count.
	/// </summary>
	public static int bestCounterStrokesGameplay = 0;
	public static int lastCounterStrokesGameplay = 0;
	public static int amountHorseshoeGame = 0;
	public static int amountHorseshoeGameplay = 0;
	public static int nextUnlockDailyBonus = 0;
	/// <summary>
	/// This value is kept when no dofl key is saved.
	/// </summary>
	public static DateTime dateOfLastDailyBonus = new DateTime(2000, 1, 1);
	public static Sprite spriteBackground = null;
}

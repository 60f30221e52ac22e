/*
 * Wraps the UM_GameServiceManager singleton for connection, leaderboard submission, achievements
 * and the player's profile. A score or time submitted while offline is remembered in a local
 * field, with -1 meaning nothing pending. Connect then starts a coroutine that polls every second
 * and resubmits once connected. On connection, the player's id and name are saved to ZPlayerPrefs
 * and shown, and the small photo is polled every frame until it loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameServiceManager : MonoBehaviour
{
	public LogManager logManager;

	public Text textNameHeroMenu;
	public RawImage rawSmallPhoto;

	/// <summary>
	/// Only compared against -1. The resubmission reads the current value from S, not this field.
	/// </summary>
	private int localBestCounterStrokesGameplay = -1;
	private long localBestTimeGameplay = -1;

	void Awake()
	{
		// Subscribes first, then calls the handler directly if a connection already exists when
		// Awake runs.
		UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;

		if(SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate == UM_ConnectionState.CONNECTED)
		{
			OnPlayerConnected();
		}

	}

	public void Connect()
	{

		// A CONNECTED state skips this, so only the disconnected or undefined states start a
		// polling coroutine.
		if(SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate == UM_ConnectionState.DISCONNECTED || SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate == UM_ConnectionState.UNDEFINED)
		{
			StartCoroutine(StartConnect());
		}
	}

	IEnumerator StartConnect()
	{
		
		SA_Singleton<UM_GameServiceManager>.instance.Connect();
		
		yield return new WaitForSeconds(0.1f);
		// No timeout: the loop keeps waiting until the state becomes CONNECTED or the object is
		// destroyed.
		while(SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate != UM_ConnectionState.CONNECTED)
		{
			yield return new WaitForSeconds(1f);
		}
		
		if(localBestCounterStrokesGameplay != -1)
		{
			// Cleared before resubmitting, so a dropped connection can set it again through
			// SubmitScore's offline path.
			localBestCounterStrokesGameplay = -1;
			SubmitScore();
		}
		if(localBestTimeGameplay != -1)
		{
			localBestTimeGameplay = -1;
			SubmitTimeGameplay();
		}
		
	}



	public void Disconnect()
	{		
		if(SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate == UM_ConnectionState.CONNECTED)
		SA_Singleton<UM_GameServiceManager>.instance.Disconnect();
		
	}




	public void ShowLeaderBoardsUI()
	{
		
		SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardsUI();
	}
	
	public void ShowLeaderScores()
	{	
		SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardUI(S.leaderBoardIdScores);
	}
	
	public void ShowLeaderTime()
	{	
		SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardUI(S.leaderBoardIdTime);
	}
	
	public void SubmitScore()
	{

		if(SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate != UM_ConnectionState.CONNECTED)
		{			
			localBestCounterStrokesGameplay = S.bestCounterStrokesGameplay;
			Connect();
			return;
		}
			
			
		// Removing before adding keeps a single registration however many submits happen.
		UM_GameServiceManager.ActionScoreSubmitted -= HandleActionScoreSubmitted;
		UM_GameServiceManager.ActionScoreSubmitted += HandleActionScoreSubmitted;
		SA_Singleton<UM_GameServiceManager>.instance.SubmitScore(S.leaderBoardIdScores, S.bestCounterStrokesGameplay);

		logManager.LogScreen("Game Service", "New best strokes (" + S.bestCounterStrokesGameplay + ")", false);

	}

	public void SubmitTimeGameplay()
	{		
		if(SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate != UM_ConnectionState.CONNECTED)
		{			
			// Integer milliseconds become whole seconds. For example, 90,500 becomes 90.
			localBestTimeGameplay = S.bestTimeGameplay/1000;
			Connect();
			return;
		}
			
		
		UM_GameServiceManager.ActionScoreSubmitted -= HandleActionScoreSubmitted;
		UM_GameServiceManager.ActionScoreSubmitted += HandleActionScoreSubmitted;
		SA_Singleton<UM_GameServiceManager>.instance.SubmitScore(S.leaderBoardIdTime, (S.bestTimeGameplay/1000));
		
		logManager.LogScreen("Game Service", "New best time (" + (S.bestTimeGameplay/1000) + "s)" , false);
		
	}

	public void GetCurrentPlayerScore()
	{
		long score =  SA_Singleton<UM_GameServiceManager>.instance.GetCurrentPlayerScore(S.leaderBoardIdScores,  UM_TimeSpan.ALL_TIME, UM_CollectionType.GLOBAL).LongScore;
		
		if(score == 5)
		{
			Debug.Log (score);	
		}

	}
	
	//--------------------------------------
	// ACHIEVEMENT API METODS
	//--------------------------------------
	
	public void ShowAchievementsUI()
	{
		SA_Singleton<UM_GameServiceManager>.instance.ShowAchievementsUI();
	}
	
	public void ResetAchievements()
	{
		SA_Singleton<UM_GameServiceManager>.instance.ResetAchievements();
	}
	
	public void UnlockAchievement(string achievementId)
	{

		logManager.LogScreen("Game Service", "Unlock Achievement id" + achievementId, false);
		
		SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement(achievementId);
	}

	//--------------------------------------
	// EVENT HANDLERS
	//--------------------------------------
	
	void HandleActionScoreSubmitted (UM_LeaderboardResult res) 
	{
		if(res.IsSucceeded) 
		{	
			UM_Score score = res.Leaderboard.GetCurrentPlayerScore(UM_TimeSpan.ALL_TIME, UM_CollectionType.GLOBAL);
			Debug.Log("Score submitted, new player high score: " + score.LongScore);
		} 
		else 
		{
			Debug.Log("Score submission failed: " + res.Error.Code + " / " + res.Error.Description);
		}
	}

	void OnPlayerConnected() 
	{
	
		// The last argument is milliseconds since launch, cast to int.
		logManager.LogEvent("Player connected", "Player name: " + SA_Singleton<UM_GameServiceManager>.instance.Player.Name, "Player id: " + SA_Singleton<UM_GameServiceManager>.instance.Player.PlayerId, (int)(System.DateTime.Now - S.launchDateGame).TotalMilliseconds);
		
		S.playerId = SA_Singleton<UM_GameServiceManager>.instance.Player.PlayerId;
		ZPlayerPrefs.SetString("PlayerId", S.playerId);
			
		S.playerName = SA_Singleton<UM_GameServiceManager>.instance.Player.Name;
		ZPlayerPrefs.SetString("PlayerName", S.playerName);
		textNameHeroMenu.text = S.playerName.ToUpper();

		StartCoroutine(GetSmalPhoto());

	}
	
	IEnumerator GetSmalPhoto()
	{
		SA_Singleton<UM_GameServiceManager>.instance.Player.LoadSmallPhoto();

		// Polls once per frame until the photo is non-null, with no timeout.
		yield return null;
		while(SA_Singleton<UM_GameServiceManager>.instance.Player.SmallPhoto == null)
		{
			yield return null;
		}
		
		S.playerSmallPhoto = SA_Singleton<UM_GameServiceManager>.instance.Player.SmallPhoto;
		ZPlayerPrefs.SetString("PlayerSmallPhoto", S.playerSmallPhoto.ToString());
		
		rawSmallPhoto.color = Color.white;
		rawSmallPhoto.texture = S.playerSmallPhoto;
	}


	void OnPlayerDisconnected() 
	{
		// Zero alpha hides the photo. GetSmalPhoto makes it opaque white again.
		rawSmallPhoto.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	}
	



}

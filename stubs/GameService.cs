// Stand-in for the game-service plug-in: a local player signs in at once, the leaderboards and
// achievements are kept in memory, and each Show...UI call writes what it would show to the log.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UM_ConnectionState
{
	UNDEFINED,
	CONNECTED,
	DISCONNECTED
}

public enum UM_TimeSpan
{
	ALL_TIME
}

public enum UM_CollectionType
{
	GLOBAL
}

public class SA_Singleton<T> where T : new()
{
	public static T instance = new T();
}

public class UM_Score
{
	public long LongScore;
}

public class UM_Error
{
	public int Code;
	public string Description;
}

public class UM_Leaderboard
{
	public string Id;
	public UM_Score score = new UM_Score();

	public UM_Score GetCurrentPlayerScore(UM_TimeSpan timeSpan, UM_CollectionType collection)
	{
		return score;
	}
}

public class UM_LeaderboardResult
{
	public bool IsSucceeded = true;
	public UM_Leaderboard Leaderboard;
	public UM_Error Error;
}

public class UM_Player
{
	public string Name = Environment.UserName;
	public string PlayerId = "local";
	public Texture2D SmallPhoto;

	public void LoadSmallPhoto()
	{
		SmallPhoto = new Texture2D { name = "small photo" };
	}
}

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager>
{
	public static event Action OnPlayerConnected = delegate { };
	public static event Action OnPlayerDisconnected = delegate { };
	public static event Action<UM_LeaderboardResult> ActionScoreSubmitted = delegate { };

	public UM_ConnectionState ConnectionSate = UM_ConnectionState.UNDEFINED;
	public UM_Player Player;
	private Dictionary<string, UM_Leaderboard> leaderboards = new Dictionary<string, UM_Leaderboard>();
	private List<string> achievements = new List<string>();

	public void Connect()
	{
		Player = new UM_Player();
		ConnectionSate = UM_ConnectionState.CONNECTED;
		OnPlayerConnected();
	}

	public void Disconnect()
	{
		ConnectionSate = UM_ConnectionState.DISCONNECTED;
		OnPlayerDisconnected();
	}

	private UM_Leaderboard GetLeaderboard(string id)
	{
		if (!leaderboards.ContainsKey(id))
		{
			leaderboards[id] = new UM_Leaderboard { Id = id };
		}
		return leaderboards[id];
	}

	public void SubmitScore(string id, long score)
	{
		UM_Leaderboard leaderboard = GetLeaderboard(id);
		leaderboard.score.LongScore = Math.Max(leaderboard.score.LongScore, score);
		ActionScoreSubmitted(new UM_LeaderboardResult { Leaderboard = leaderboard });
	}

	public UM_Score GetCurrentPlayerScore(string id, UM_TimeSpan timeSpan, UM_CollectionType collection)
	{
		return GetLeaderboard(id).GetCurrentPlayerScore(timeSpan, collection);
	}

	public void ShowLeaderBoardsUI()
	{
		foreach (UM_Leaderboard leaderboard in leaderboards.Values)
		{
			ShowLeaderBoardUI(leaderboard.Id);
		}
	}

	public void ShowLeaderBoardUI(string id)
	{
		Debug.Log("Leaderboard " + id + ": " + GetLeaderboard(id).score.LongScore);
	}

	public void ShowAchievementsUI()
	{
		Debug.Log("Achievements unlocked: " + string.Join(", ", achievements));
	}

	public void UnlockAchievement(string id)
	{
		if (!achievements.Contains(id))
		{
			achievements.Add(id);
		}
	}

	public void ResetAchievements()
	{
		achievements.Clear();
	}
}

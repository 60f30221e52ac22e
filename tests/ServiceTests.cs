/*
 * Drives the daily bonus and the game-services connection. The seeded nudb and dofl values stand
 * for the bonus day and the time of the last claim, computed relative to the current clock. These
 * are read back through `ZPlayerPrefs` and the `S` fields after the timer runs.
 */
using System;
using Xunit;

public class ServiceTests
{
	[Fact]
	public void TheFirstStartClaimsTheFirstDayAndTheNextWaits()
	{
		Game game = new Game("");
		Assert.Contains("state: inMenu inDailyBonus", game.Type("wait 2"));
		string shown = game.Type("wait 8");
		Assert.Contains("state: inMenu inWindow", shown);
		Assert.Contains("GUIManager.textHorseshoeGame = 10", shown);
		// The first claim stores day 1 and the claim time, so a restart shows the countdown to the
		// next bonus instead of the window.
		Assert.Equal(1, ZPlayerPrefs.GetInt("nudb"));
		Assert.True(ZPlayerPrefs.HasKey("dofl"));

		game.Start();
		shown = game.Type("wait 4");
		Assert.Matches(@"nextBonus = 23h 59m 5\ds", shown);
		Assert.DoesNotContain("inDailyBonus", shown);
	}

	[Fact]
	public void TheDailyBonusTimerBranches()
	{
		// After more than a day, day 2 pays 30 and moves to day 3. Day 6 pays 100 and wraps to 0.
		// Two hours in, nothing is paid and day 2 stays.
		foreach ((double hoursAgo, int day, int reward, int next) in new[] { (24.5, 2, 30, 3), (72.0, 6, 100, 0), (2.0, 2, 0, 2) })
		{
			Game game = new Game("nudb=" + day + "\ndofl=" + DateTime.Now.AddHours(-hoursAgo) + "\n");
			game.Type("wait 10");
			Assert.Equal(reward, S.amountHorseshoeGame);
			Assert.Equal(next, S.nextUnlockDailyBonus);
		}
	}

	[Fact]
	public void AResultConnectsAndSubmitsTheBestScore()
	{
		Game game = new Game();
		GameServiceManager gameService = game.Get<GameServiceManager>();
		// Ending a two-stroke round connects the service, shows the player name in upper case with
		// a photo, and submits 2 as the all-time score.
		string shown = game.PlayToResult(2);
		UM_GameServiceManager service = SA_Singleton<UM_GameServiceManager>.instance;
		Assert.Equal(UM_ConnectionState.CONNECTED, service.ConnectionSate);
		Assert.Contains("GameServiceManager.textNameHeroMenu = " + service.Player.Name.ToUpper(), shown);
		Assert.NotNull(gameService.rawSmallPhoto.texture);
		Assert.Equal(2, service.GetCurrentPlayerScore(S.leaderBoardIdScores, UM_TimeSpan.ALL_TIME, UM_CollectionType.GLOBAL).LongScore);
		Assert.Contains("Leaderboard " + S.leaderBoardIdScores + ": 2", game.Type("call GameServiceManager.ShowLeaderScores"));

		game.Type("call GameServiceManager.Disconnect");
		// Disconnecting hides the photo by setting its alpha to 0.
		Assert.Equal(0f, gameService.rawSmallPhoto.color.a);
	}
}

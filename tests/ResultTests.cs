/*
 * Checks what happens after a round ends: continuing for a fee, returning to a fresh countdown,
 * the automatic continue-or-retry, and going back to the menu. Each test seeds save data and an
 * `S` setup hook through `Game`, then drives it by typed commands and strikes. The assertions read
 * both the returned trace text and the live manager fields.
 */
using UnityEngine;
using Xunit;

public class ResultTests
{
	[Fact]
	public void AfterTheResultContinueReturnAndHome()
	{
		// The setup hook runs with the seeded save, so `whenContinueRetry` is 2 before the first
		// round starts.
		Game game = new Game(Game.claimedToday + "ahg=50\n", () => S.whenContinueRetry = 2);
		game.PlayToResult(3);
		// The bank is sampled after the round's result so the continue cost can be measured
		// against it.
		int total = S.amountHorseshoeGame;
		game.Type("call GUIManager.PressButtonContinue true", "wait 4.5");
		// Continuing takes exactly 10 from the bank: with a sampled total of 60 the bank must read
		// 50.
		Assert.Equal(total - 10, S.amountHorseshoeGame);
		Assert.Equal(StateGame.inGameGamer, game.Get<GUIManager>().stateGame);
		game.Strike();
		// Continuing keeps the round's count, so the three strokes from `PlayToResult(3)` plus one
		// more strike give 4.
		Assert.Equal(4, game.Get<BlacksmithManager>().counterStrokesGameplay);

		// This is forced to 100 before the losing strike, so the round ends holding a large
		// gameplay count.
		S.amountHorseshoeGameplay = 100;
		game.Strike(false);
		game.Type("wait 4");
		string shown = game.Type("call GameOverManager.PressButtonReturn");
		Assert.Contains("state: inGameIntro", shown);
		Assert.Contains("CountdownManager.textNumber = 3", shown);
		// Returning starts a new intro, so the stroke counter is back to 0 and the tally canvas
		// group is hidden.
		Assert.Equal(0, game.Get<BlacksmithManager>().counterStrokesGameplay);
		Assert.Equal(0f, game.Get<GameOverManager>().cgAmountHorseshoesGameplay.alpha);
		// In the three seconds after returning, the extra-horseshoes button must not play its show
		// animation.
		Assert.DoesNotContain("GameOverManager.animatorButtonGetExtra > show", game.Type("wait 3"));

		game.PlayToResult(1, "wait 0");
		Assert.Contains("state: inMenu inWindow", game.Type("call GameOverManager.GoToMenu", "wait 1"));
	}

	[Fact]
	public void TheBackKeyInEachState()
	{
		Game game = new Game();
		// Each menu window opens from its GUI button, and Escape must always land back on
		// `inWindow`, whichever window was open.
		foreach ((string button, string state) in new[] { ("Buy", "inBuy"), ("Settings", "inSettings"), ("Head", "inShop"), ("DailyBonus", "inDailyBonus") })
		{
			Assert.Contains("state: inMenu " + state, game.Type("call GUIManager.PressButton" + button + " true"));
			Assert.Contains("state: inMenu inWindow", game.Type("key Escape"));
		}

		// Leaving the menu starts the intro countdown; Escape during it pauses the game.
		game.Type("call GUIManager.ShowMenu false", "wait 0.5");
		Assert.Contains("state: isPause", game.Type("key Escape"));
		// Resuming restarts the countdown, which shows 2 one second later.
		Assert.Contains("CountdownManager.textNumber = 2", game.Type("call GUIManager.PressButtonPauseInGame false", "wait 1"));
		game.Type("wait 3.5");
		game.Strike();
		Assert.Contains("state: isPause", game.Type("key Escape"));
		// A second Escape while paused ends the round. It shows only the plain game-over popup,
		// without the bad-tool or end-of-time panels.
		string shown = game.Type("key Escape", "wait 2");
		Assert.Contains("state: inGameOver", shown);
		Assert.Contains("GameOverManager.animatorPanelGameOver > show_popup", shown);
		Assert.DoesNotContain("GameOverManager.animatorPanelBadTool", shown);
		Assert.DoesNotContain("GameOverManager.animatorPanelEndOfTime", shown);

		// The shop opened from game over has its own sub-state, and Escape returns from it to the
		// game-over screen first.
		Assert.Contains("state: inGameOver inShopFromGameOver", game.Type("call GUIManager.PressButtonHead true"));
		game.Type("key Escape");
		Assert.Contains("state: inMenu inWindow", game.Type("key Escape", "wait 1"));
		// Escape on the plain menu window quits the application.
		game.Type("key Escape");
		Assert.True(Application.isQuit);
	}

	[Fact]
	public void TheAutomaticContinueOrRetry()
	{
		// The ahg and bcsg values are seeded, and `whenContinueOrRetry` is set to 1 before the
		// game starts.
		Game game = new Game(Game.claimedToday + "ahg=15\nbcsg=3\n", () => S.whenContinueOrRetry = 1);
		Assert.Contains("GameOverManager.animatorPanelGameOver > show_popup", game.PlayToResult(2));
		int total = S.amountHorseshoeGame;

		// Pressing Return here still charges the same 10-horseshoe fee, and the new intro keeps
		// the previous 3 strokes.
		game.PlayToResult(3, "call GameOverManager.PressButtonReturn");
		Assert.Equal(total - 10, S.amountHorseshoeGame);
		Assert.Equal(StateGame.inGameIntro, game.Get<GUIManager>().stateGame);
		Assert.Equal(3, game.Get<BlacksmithManager>().counterStrokesGameplay);

		// With `whenContinueRetry` at 1, a strikeless round leaves the bank unchanged from the
		// previous fee and resets strokes to 0.
		S.whenContinueRetry = 1;
		game.PlayToResult(0, "wait 0");
		Assert.Equal(total - 10, S.amountHorseshoeGame);
		Assert.Equal(StateGame.inGameIntro, game.Get<GUIManager>().stateGame);
		Assert.Equal(0, game.Get<BlacksmithManager>().counterStrokesGameplay);
	}
}

/*
 * Covers single rules of the managers, set up directly rather than by typed commands. It covers
 * the strike codes for each piece type, a character-dependent level threshold, how long the tally
 * stays on screen for different horseshoe counts, and how the game-over popup banks horseshoes and
 * counts toward the remove-ads panel.
 */
using Xunit;

public class RuleTests
{
	[Fact]
	public void StrikeCodesFollowThePieceAtTheAnvil()
	{
		Game game = new Game();
		BlacksmithManager blacksmith = game.Get<BlacksmithManager>();
		// Expected codes: `redPlus` gives hammer 0 and pliers 4, `red` gives 1 and 4, and `blue`
		// gives 2 and 3.
		foreach ((BoxType type, int hammer, int pliers) in new[] { (BoxType.redPlus, 0, 4), (BoxType.red, 1, 4), (BoxType.blue, 2, 3) })
		{
			game.Front().SetBox(type, false, false);
			Assert.Equal((hammer, pliers), (blacksmith.CheckBlowHamer(), blacksmith.CheckBlowPliers()));
		}
	}

	[Fact]
	public void TheChosenCharacterShiftsTheLevelThresholds()
	{
		Game game = new Game(setup: () => S.characterSelected = 1);
		BlacksmithManager blacksmith = game.Get<BlacksmithManager>();
		// The state is forced to `inGame` so the red blows are counted without playing the intro.
		game.Get<GUIManager>().stateGame = StateGame.inGame;
		for (int i = 0; i < 24; i++)
		{
			blacksmith.SetBlowRed();
		}
		// With character 1 selected, 24 red blows are still level 0 and the 25th reaches level 1.
		Assert.Equal(0, blacksmith.GetCurrentLevel());
		blacksmith.SetBlowRed();
		Assert.Equal(1, blacksmith.GetCurrentLevel());
	}

	[Fact]
	public void TheTallyTakesLongerForMoreHorseshoes()
	{
		// The tally runs longer as the count grows: 9 takes 0.5 s, 10 takes 1 s, 59 takes 1.5 s,
		// 99 takes 2 s and 100 takes 2.5 s.
		foreach ((int horseshoes, string seconds) in new[] { (9, "0.5"), (10, "1"), (59, "1.5"), (99, "2"), (100, "2.5") })
		{
			Game game = new Game();
			GameOverManager gameOver = game.Get<GameOverManager>();
			S.amountHorseshoeGameplay = horseshoes;
			gameOver.ShowPopupGameOver();
			game.Type("wait " + seconds, "wait 0.1");
			Assert.Equal(1f, gameOver.cgAmountHorseshoesGameplay.alpha);
			// The canvas group is fully visible just after the tally time and hidden 0.2 s later.
			game.Type("wait 0.2");
			Assert.Equal(0f, gameOver.cgAmountHorseshoesGameplay.alpha);
		}
	}

	[Fact]
	public void ThePopupBanksTheHorseshoesAndCountsDownToRemoveAds()
	{
		Game game = new Game(Game.claimedToday + "ahg=1\n");
		GameOverManager gameOver = game.Get<GameOverManager>();
		S.hitAndHit = true;
		S.counterHitAndHit = 2;
		S.amountHorseshoeGameplay = 12;
		gameOver.ShowPopupGameOver();
		// The first popup shows "+12" and the HIT bonus text while `hitAndHit` is set. It leaves
		// the bank at 23.
		Assert.Equal(23, S.amountHorseshoeGame);
		Assert.Equal("+12", gameOver.textAmountHorseshoesGameplay.text);
		Assert.True(gameOver.textTextPlusHIT.enabled);

		S.amountHorseshoeGameplay = 12;
		gameOver.ShowPopupGameOver();
		// The second popup adds exactly 12 to reach 35 and no longer shows the HIT text.
		Assert.Equal(35, S.amountHorseshoeGame);
		Assert.False(gameOver.textTextPlusHIT.enabled);

		Assert.False(gameOver.GORemoveAd1.activeSelf);
		gameOver.ShowPopupGameOver();
		gameOver.ShowPopupGameOver();
		// The remove-ads panel stays hidden until two further popups have been shown.
		Assert.True(gameOver.GORemoveAd1.activeSelf);
	}
}

/*
 * Plays whole rounds: the intro countdown, ten scored strikes, a level-up, a failed strike, and a
 * timeout. The tests check the saved totals after a restart. Horseshoes are counted on the test
 * side from the piece at the anvil before each strike, then compared with the game's own gameplay
 * and bank totals.
 */
using UnityEngine;
using Xunit;

public class RoundTests
{
	[Fact]
	public void ARoundCountsStrikesReachesALevelAndBanksItsHorseshoes()
	{
		Game game = new Game(Game.claimedToday + "ahg=5\n");
		string shown = game.Type("call GUIManager.ShowMenu false");
		Assert.Contains("CountdownManager.textNumber = 3", shown);
		// The countdown drops from 3 to 1, one number per second. Hitting is enabled just after,
		// and play starts a second later.
		Assert.Contains("CountdownManager.textNumber = 2", game.Type("wait 1"));
		Assert.Contains("CountdownManager.textNumber = 1", game.Type("wait 1"));
		game.Type("wait 1.1");
		Assert.True(game.Get<CountdownManager>().textHit.enabled);
		Assert.Contains("state: inGameGamer", game.Type("wait 1"));

		int horseshoes = 0;
		for (int i = 1; i <= 10; i++)
		{
			// Only a `redPlus` piece at the anvil earns a horseshoe, so it is counted before the
			// strike replaces it.
			horseshoes += game.Front().type == BoxType.redPlus ? 1 : 0;
			shown += game.Strike();
			Assert.Equal(i, game.Get<BlacksmithManager>().counterStrokesGameplay);
		}
		Assert.Equal(horseshoes, S.amountHorseshoeGameplay);
		// After ten strikes, level 1 unlocks a flag and switches the background to sprite index 1.
		Assert.Contains("GUIManager.animatorFlagUnlock > show", shown);
		Assert.Contains("BackgroundManager.spriteRendererBackground sprite BackgroundManager.spritesBackground[1]", shown);
		Assert.Equal(1, game.Get<BlacksmithManager>().GetCurrentLevel());

		// A wrong strike shows the bad-tool panel and sets the red effect near 1. The game-over
		// popup then reports a score of 10 and banks the seeded 5 plus the earned horseshoes.
		shown = game.Strike(false) + game.Type("wait 6");
		Assert.Contains("GameOverManager.animatorPanelBadTool > show_popup", shown);
		Assert.InRange(game.Front().spriteRendererRed.material.floats["_EffectAmount"], 1f, 1.1f);
		Assert.Contains("GameOverManager.animatorPanelGameOver > show_popup", shown);
		Assert.Contains("GameOverManager.textScoreQuantity = 10", shown);
		Assert.Contains("GameOverManager.textAmountHorseshoesGame = " + (5 + horseshoes), shown);
		Assert.Equal(5 + horseshoes, S.amountHorseshoeGame);

		game.Type("call GameOverManager.PressButtonReturn", "wait 4.5");
		game.Strike();
		Assert.InRange(game.Get<BlacksmithManager>().imageKowadloCzerwone.fillAmount, 0.55f, 0.57f);

		// Restarting reloads from the saved prefs, so the best score, the bank and the unlocked
		// character must all have been written.
		game.Start();
		Assert.Equal(10, S.bestCounterStrokesGameplay);
		Assert.Equal(5 + horseshoes, S.amountHorseshoeGame);
		Assert.Equal(1, S.characterUnlock[1]);
	}

	[Fact]
	public void WaitingWithNoStrikeEndsTheRound()
	{
		Game game = new Game();
		game.Type("call GUIManager.ShowMenu false", "wait 4.5");
		// After one strike, eight seconds with no input ends the round through the end-of-time
		// panel.
		string shown = game.Strike() + game.Type("wait 8");
		Assert.Contains("GameOverManager.animatorPanelEndOfTime > show_popup", shown);
		Assert.Contains("GameOverManager.animatorPanelGameOver > show_popup", shown);
		Assert.Contains("state: inGameOver", shown);
	}
}

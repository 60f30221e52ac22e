/*
 * Checks what the game shows right after startup and the small one-off hooks. It covers loading
 * seeded save values into the menu, the background sprite handed in through `S`, the menu-only
 * hammer animation, and the costume sprite swaps. Output is checked against the trace lines
 * `Game.Type` returns.
 */
using System;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void OpensTheMenuWithTheSavedProgress()
	{
		Game game = new Game("ahg=42\nbcsg=7\nlcsg=5\ncu1=1\nnudb=3\ndofl=" + DateTime.Now + "\n");
		string shown = game.Type("wait 1");

		Assert.Contains("state: inMenu inWindow", shown);
		Assert.Contains("GUIManager.textHorseshoeGame = 42", shown);
		// A claim time of "now" leaves just under 24 hours on the bonus timer, matched loosely on
		// the last seconds digit.
		Assert.Matches(@"DailybonusManager.nextBonus = 23h 59m 5\ds", shown);
		Assert.Contains("BlacksmithManager.imageKowadloCzerwone fill 0.50", shown);
		Assert.Equal(new[] { 7, 5, 3, 1 }, new[] { S.bestCounterStrokesGameplay, S.lastCounterStrokesGameplay, S.nextUnlockDailyBonus, S.characterUnlock[1] });
		// The camera size is compared to two decimal places.
		Assert.Equal(18.13f, game.Get<BlacksmithManager>().cameras[0].orthographicSize, 2);
	}

	[Fact]
	public void SmallCallbacksReachTheirTargets()
	{
		Sprite background = new Sprite();
		Game game = new Game(setup: () => S.spriteBackground = background);
		Assert.Same(background, game.Get<DownloadPng>().image.sprite);

		Assert.Contains("HammerManager.animatorBoxMenu > hit_red_ok_menu", game.Type("call HammerManager.EventHitHammerMenu"));
		Assert.Contains(" !!!!!!", game.Type("call GetEventR.Hit"));
		game.Type("call GUIManager.ShowMenu false");
		// Once the menu is hidden, the menu hammer event no longer plays its animation.
		Assert.DoesNotContain("hit_red_ok_menu", game.Type("call HammerManager.EventHitHammerMenu"));
	}

	[Fact]
	public void CostumesDressTheBlacksmith()
	{
		Game game = new Game();
		// Costume 1 swaps the torso and left gadget to the Knight set but keeps the Blacksmith
		// nose.
		string shown = game.Type("call BlacksmithCostumes.SetCostumes 1");
		Assert.Contains("GroupSprite.torso sprite Costumes/Knight/torso", shown);
		Assert.Contains("GroupSprite.nose sprite Costumes/Blacksmith/nose", shown);
		Assert.Contains("GroupSprite.gadgetLeft sprite Costumes/Knight/gadgetLeft", shown);

		shown = game.Type("call BlacksmithCostumes.SetCostumes 0");
		Assert.Contains("GroupSprite.torso sprite Costumes/Blacksmith/torso", shown);
		// Costume 0 restores the Blacksmith sprites and clears both gadget slots.
		Assert.Contains("GroupSprite.gadgetLeft sprite none", shown);
		Assert.Null(game.Get<GroupSprite>().gadgetRight.sprite);
	}
}

/*
 * Checks the game's rules by running a scripted session through Play and continuing it with More,
 * then asserting on the returned lines and on scene objects. Tests set Kitten flags directly
 * between calls to switch which branch a scene object takes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static JobTests;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests
{
	[Fact]
	public void TheFloorCrackOnlyCreaksWithoutFourFoodAndMagic()
	{
		var lines = Play(Started.Concat(new[] { "walk floor_crack", "hold fire 0.1" }).ToArray());
		Assert.Contains("text: The floorboard is severely damaged, if you were heavier you might fall through.", lines);
		// Four food eaten without magic picks the gnawing message instead of the heavy-floor one.
		Kitten.foodEaten = 4;
		lines = More("wait 1.1", "hold up 0.5", "walk floor_crack", "hold fire 0.1", "wait 1");
		Assert.Contains("text: Deep from under the floorboards you hear ominous gnawing sounds. Better find a weapon first.", lines);
		// Both visits play the creak, so it appears twice.
		Assert.Equal(2, lines.Count(line => line == "sfx plays creak at 0.6"));
		// The player is still at the crack's x, to one decimal place, so neither visit lets them
		// fall through.
		Assert.Equal(At("floor_crack").x, Scene.player.transform.position.x, 1);
	}

	[Fact]
	public void TheFireplaceHintsWithoutThePotionAndOnlyRemarksOnceMagicIsHad()
	{
		var lines = Play(Started.Concat(new[] { "walk fireplace", "hold fire 0.1" }).ToArray());
		Assert.Contains("text: Just an ordinary fireplace.... or is it?", lines);
		Assert.False(Kitten.hasMagic);
		// With both flags set, the fireplace takes the remark branch, which plays no magic sound
		// and spawns no flash.
		Kitten.hasPotion = Kitten.hasMagic = true;
		lines = More("wait 2.1", "hold up 0.5", "walk fireplace", "hold fire 0.1");
		Assert.Contains("text: You look at the fiery catalyst of your transformation, pretty damn neat!", lines);
		Assert.DoesNotContain("sfx plays magic at 0.8", lines);
		Assert.Null(GameObject.Find("flash(Clone)"));
	}

	[Fact]
	public void SceneryOfAnUnknownNameShowsNothing()
	{
		// Only lines after this count are checked, so text from the start is ignored.
		var before = Play(Started).Length;
		// Renaming the ladder gives scenery with a name that has no message.
		GameObject.Find("ladder").name = "vase";
		var lines = More("walk vase", "wait 1");
		Assert.DoesNotContain("TextPanel: FadeIn", lines.Skip(before));
		Assert.True(Get<PlayerController>("player").canMove);
	}

	[Fact]
	public void FireShowsTheWholeMessageAtOnce()
	{
		Play("click start", "wait 2");
		More("hold fire 0.02");
		Assert.Equal(Get<AutoTypeText>("TextManager").message, Get<Text>("MainText").text);
	}

	[Fact]
	public void ThePanelHidesAfterTheMessagesDelayAndGivesMovementBack()
	{
		// At 1.9 s after the message shows, its delay has not passed, so movement stays locked;
		// 0.2 s more crosses it.
		Play("click start", "wait 2", "hold fire 0.02", "wait 1.9");
		Assert.False(Get<PlayerController>("player").canMove);
		var lines = More("wait 0.2");
		Assert.Contains("TextPanel: FadeOut", lines);
		Assert.Equal(string.Empty, Get<Text>("MainText").text);
		Assert.True(Get<PlayerController>("player").canMove);
	}

	[Fact]
	public void ADyingRatNoLongerSendsThePlayerBack()
	{
		Play(Started);
		Kitten.hasMagic = true;
		// From 1.5 units above the rat, a shot with magic kills it.
		Put(At("rat") + new Vector3(0f, 1.5f, 0f));
		Assert.Contains("rat: die", More("hold fire 0.1", "wait 0.2"));
		var onTheRat = At("rat");
		// Standing on the dying rat must neither play its hit sound nor move the player.
		Put(onTheRat);
		var lines = More("wait 0.1");
		Assert.DoesNotContain("sfx plays rat_hit at 0.8", lines);
		Assert.Equal(onTheRat, Scene.player.transform.position);
	}

	[Fact]
	public void ShotsComeAtMostEachHalfSecond()
	{
		Play(Started);
		Kitten.hasMagic = true;
		// A 1.2 s hold with a half-second gap fires at 0, 0.5 and 1.0 s, three shots.
		Assert.Equal(3, More("hold fire 1.2").Count(line => line == "sfx plays fireball at 0.3"));
	}
}

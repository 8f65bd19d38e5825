/*
 * Checks the first room's character and feeding through the Game harness by seeding prefs,
 * tapping, waiting and reading sprites, panels, colliders and saved values.
 */
using UnityEngine;
using Xunit;
using static Game;

public class RoomTests
{
	[Fact]
	public void TheCharacterWandersIdlesAndSpeaksWhenTapped()
	{
		Start(Room1);
		var chara = Obj("Chara1(Clone)");
		var start = chara.transform.localPosition;
		Wait(0.5f);
		Assert.NotEqual(start, chara.transform.localPosition);
		// The sprite depth is expected to follow -(y - 100) within 2, so a character lower on
		// screen gets a higher depth; for y = 40 that is 60.
		int depth = Mathf.RoundToInt((chara.transform.localPosition.y - 100f) * -1);
		Assert.InRange(Get<UISprite>("ImgChara").depth, depth - 2, depth + 2);
		var moved = chara.transform.localPosition;
		Wait(20f);
		Assert.NotEqual(moved, chara.transform.localPosition);

		Tap("ImgChara");
		Assert.Equal(0.3f, Get<UIPanel>("Panel3").alpha);
		Assert.StartsWith("Chara01_serif0", Sprite("ImgSerif"));
		Assert.Equal("chara01_00", Sprite("ImgChara"));
		Assert.False(Get<BoxCollider>("ImgChara").enabled);
		Wait(0.3f);
		Assert.Equal(1f, Get<UIPanel>("Panel3").alpha);
		Assert.Null(Obj("ImgSerif"));
		Assert.True(Get<BoxCollider>("ImgChara").enabled);
		NoExceptions();
	}

	[Fact]
	public void FeedingEatsOneFoodAndAddsExp()
	{
		Start(Room1 + "Food=1");
		Tap("Footer(Clone)/Food");
		Assert.Equal("0", Text("HaveFoodNo"));
		Assert.Equal(0, PlayerPrefs.GetInt("Food"));
		Assert.Equal("chara01_3", Sprite("ImgChara"));
		Assert.Equal(new Color32(70, 70, 70, 255), (Color32)Get<UISprite>("Footer(Clone)/Food").color);
		Assert.NotNull(Obj("Food/TwnFood(Clone)"));
		Wait(0.25f);
		Assert.Equal("chara01_4", Sprite("ImgChara"));
		Assert.NotNull(Obj("ImgEat"));
		Wait(0.25f);
		Assert.Equal("1/60", Text("ExpTxt"));
		Assert.Equal(1, PlayerPrefs.GetInt("Exp"));
		// With no food left, this tap adds no exp, so Exp stays 1.
		Tap("Footer(Clone)/Food");
		Wait(0.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("Exp"));
		NoExceptions();
	}

	[Fact]
	public void ABoostDoublesTheExpOfAFood()
	{
		Start(Room1 + "Food=1;Money=500;ItemRestTime=1");
		// A positive ItemRestTime starts the game with the boost flag set, and one food then gives
		// 2 exp instead of 1.
		Assert.True(Gm.bItemUseFlg);
		Tap("Footer(Clone)/Food");
		Wait(0.5f);
		Assert.Equal(2, PlayerPrefs.GetInt("Exp"));
		NoExceptions();
	}
}

/*
 * Plays the endings from a level-11 save. One feeding from Exp=1449 starts the ending, and the
 * PreEnd pages lead to a choice of ending buttons. Finishing an ending's story opens the reset
 * window, and its Yes starts a new lap. Which ending buttons appear depends on the LvNBallM page
 * keys in the prefs.
 */
using UnityEngine;
using Xunit;
using static Game;

public class EndingTests
{
	[Fact]
	public void FeedingPastLevelElevenRunsTheEndingThroughToTheReset()
	{
		Start(Room1 + "NowLv=11;Exp=1449;Food=1;StoryBall=1");
		Tap("Footer(Clone)/Food");
		Wait(0.5f);
		Assert.True(Gm.bEnding);
		Wait(3f);
		// Three seconds later the room, its character and the story ball have to be gone, and the
		// pending StoryBall=1 is expected to be stored as page Lv11Ball1.
		Assert.Null(Obj("Chara11(Clone)"));
		Assert.Null(Obj("BgFirst(Clone)"));
		Assert.Null(Obj("StoryBall(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("Lv11Ball1"));
		Assert.NotNull(Obj("PreEnd(Clone)"));
		Assert.Contains("Ads: banner 1 hidden", Log);
		Assert.Equal(1, PlayerPrefs.GetInt("NowEND"));
		Tap("PreEnd(Clone)/Next");
		Wait(0.9f);
		Tap("PreEnd(Clone)/Next");
		Wait(1.3f);
		Assert.NotNull(Obj("ED1"));
		Assert.NotNull(Obj("ED2"));
		// With only one story page collected, the third ending is not offered.
		Assert.Null(Obj("ED3"));
		Tap("ED1");
		Assert.Null(Obj("PreEnd(Clone)"));
		Wait(0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("CompEnd01"));
		Assert.Equal("StoryED1Now", PlayerPrefs.GetString("EndingState"));
		// When the story is reached through the ending it has no Cancel button, unlike the gallery
		// replay.
		Assert.Null(Obj("StoryED01(Clone)/Cancel"));
		for (int i = 0; i < 5; i++) { Tap("StoryED01(Clone)/Next"); Wait(0.9f); }
		Assert.NotNull(Obj("ED1Last"));
		Assert.Equal("button_reset", Sprite("StoryED01(Clone)/Next"));
		Tap("StoryED01(Clone)/Next");
		Wait(0.6f);
		Assert.NotNull(Obj("ResetWindow(Clone)"));
		NoExceptions();
	}

	[Fact]
	public void AllStoryPagesOfferTheThirdEnding()
	{
		var pages = "";
		// Builds 33 keys, Lv1Ball1=1 through Lv11Ball3=1, which covers every page of all three
		// laps.
		for (int lv = 1; lv <= 11; lv++) for (int lap = 1; lap <= 3; lap++) pages += "Lv" + lv + "Ball" + lap + "=1;";
		Start(Room1 + pages + "NowLv=11;Exp=1449;Food=1");
		Tap("Footer(Clone)/Food");
		Wait(3.5f);
		Tap("PreEnd(Clone)/Next");
		Wait(0.9f);
		Tap("PreEnd(Clone)/Next");
		Wait(1.3f);
		Tap("ED3");
		Wait(0.1f);
		Assert.NotNull(Obj("StoryED03(Clone)/BGM8"));
		Assert.Equal(1, PlayerPrefs.GetInt("CompEnd03"));
		NoExceptions();
	}

	[Fact]
	public void ResetStartsTheNextLapKeepingMoneyPagesAndEndings()
	{
		Start(Room1 + "NowLv=11;EndingState=StoryED2Now;NowEND=1;Money=500;Lv3Ball1=1;CompEnd01=1;Food1=3;Exp=20");
		Tap("ResetConfirm");
		Wait(0.6f);
		Tap("ResetWindow(Clone)/No");
		Wait(0.6f);
		Assert.Null(Obj("ResetWindow(Clone)"));
		Tap("ResetConfirm");
		Wait(0.6f);
		Tap("ResetWindow(Clone)/Yes");
		Wait(2f);
		// Yes starts lap 2 at level 1 with exp and food cleared and the opening to be replayed.
		// Money, pages and seen endings carry over.
		Assert.Equal(2, PlayerPrefs.GetInt("GameLaps"));
		Assert.Equal(1, PlayerPrefs.GetInt("NowLv"));
		Assert.Equal(0, PlayerPrefs.GetInt("Exp"));
		Assert.Equal(0, PlayerPrefs.GetInt("Food1"));
		Assert.Equal(0, PlayerPrefs.GetInt("Opening"));
		Assert.Equal("", PlayerPrefs.GetString("EndingState"));
		Assert.Null(Obj("StoryED02(Clone)"));
		Assert.NotNull(Obj("OPening(Clone)"));
		Assert.Equal(500, PlayerPrefs.GetInt("Money"));
		Assert.Equal(1, PlayerPrefs.GetInt("Lv3Ball1"));
		Assert.Equal(1, PlayerPrefs.GetInt("CompEnd01"));
		Assert.Equal("Lap 2 level 1 line 1", GameMng.sText[0, 1]);
		NoExceptions();
	}
}

/*
 * Checks what the first built frame shows for a given save. Empty prefs show the opening;
 * otherwise the stored keys decide which room, ending or pop-up appears.
 */
using UnityEngine;
using Xunit;
using static Game;

public class LaunchTests
{
	[Fact]
	public void FreshPrefsPlayTheOpening()
	{
		Start();
		Assert.NotNull(Obj("OPening(Clone)"));
		Assert.Null(Obj("Chara1(Clone)"));
		NoExceptions();
	}

	[Fact]
	public void SavedPrefsOpenTheRoomAtTheSavedLevelMoneyAndFood()
	{
		Start(Room1 + "NowLv=5;Money=300;Food=7;Exp=40");
		Assert.NotNull(Obj("Chara5(Clone)"));
		Assert.Equal("levelnumber05", Sprite("Header(Clone)/Status/Lv"));
		Assert.Equal("300", Text("MoneyTxt"));
		Assert.Equal("7", Text("HaveFoodNo"));
		// The level-5 bar shows the stored Exp of 40 against 430.
		Assert.Equal("40/430", Text("ExpTxt"));
		Assert.Null(Obj("OPening(Clone)"));
		NoExceptions();
	}

	[Fact]
	public void AnEndingInProgressReopensThatEnding()
	{
		Start(Room1 + "NowLv=12;EndingState=StoryED2Now;NowEND=1");
		Assert.NotNull(Obj("StoryED02(Clone)"));
		NoExceptions();
	}

	[Fact]
	public void ASavedStoryBallReappearsAndAPendingThankYouShowsOnce()
	{
		Start(Room1 + "StoryBall=1;JustReview=1;Review=1");
		Assert.NotNull(Obj("StoryBall(Clone)"));
		Assert.NotNull(Obj("ReviewCompPopUp(Clone)"));
		// JustReview is cleared once the thanks pop-up is shown, so the pop-up appears only once.
		// With Review=1 the food cap reads 15.
		Assert.Equal(0, PlayerPrefs.GetInt("JustReview"));
		Assert.Equal(15, Gm.iFoodMaxNum);
		NoExceptions();
	}
}

/*
 * Drives the bonus features through the Game helpers. Each test starts from Room1 prefs, taps and
 * waits by object path, and checks game state, prefs, log lines and music. Player.Pause(true)
 * followed by Pause(false) stands for leaving the app and coming back, which is where the social
 * feast and the review thanks are expected to begin.
 */
using UnityEngine;
using Xunit;
using static Game;

public class BonusTests
{
	/// <summary>
	/// Returns null when the BGM source has no clip, because of the ?. operator. A wrong track then
	/// fails the assertion instead of throwing.
	/// </summary>
	static string Bgm() { return Obj("BGM").GetComponent<AudioSource>().clip?.name; }

	[Fact]
	public void TheSocialFeastRunsOnResumeThenTheButtonWaitsThreeHours()
	{
		Start(Room1 + "NowLv=2");
		Tap("Btn_NextRoom");
		Tap("BtnTwitterBoost");
		Wait(0.6f);
		Tap("PopUpSocial(Clone)/Line");
		Wait(1.1f);
		Assert.Contains("OpenURL http://127.0.0.1/line", Log);
		Assert.Null(Obj("PopUpSocial(Clone)"));
		Player.Pause(true);
		Player.Pause(false);
		// The feast cuts the food interval from 30 to 10. The later asserts expect 30 again once
		// it ends.
		Assert.True(Gm.bFoodFeaverFlg);
		Assert.Equal(10f, Gm.fFoodInterval);
		Assert.NotNull(Obj("ItemUseBg(Clone)"));
		Assert.Equal("BGM3_", Bgm());
		Wait(1.1f);
		Assert.Equal("button_bg2_twitter_Now", Sprite("BtnTwitterBoost"));
		Assert.False(Get<BoxCollider>("Btn_FirstRoom").enabled);
		// Together with the 1.1 s before it, about 15 s pass after the resume, and the feast is
		// expected to be over by then.
		Wait(14f);
		Assert.False(Gm.bFoodFeaverFlg);
		Assert.Equal(30f, Gm.fFoodInterval);
		Assert.Equal("BGM3", Bgm());
		Wait(1.1f);
		Assert.Equal("button_bg2_twitter_OFF", Sprite("BtnTwitterBoost"));
		Assert.StartsWith("还有3小时0分", Text("NextTimeLabel"));
		NoExceptions();
	}

	[Fact]
	public void AFeastCutByQuittingResumesOnTheNextLaunch()
	{
		Start(Room1 + "NowLv=2;PreBonusFlg=1");
		Assert.True(Gm.bFoodFeaverFlg);
		Assert.NotNull(Obj("BgSecond(Clone)"));
		Wait(5f);
		Relaunch();
		// Five seconds of the feast ran before the quit, so the saved remainder has to lie between
		// 9 and 10.1 s.
		Assert.InRange(PlayerPrefs.GetFloat("BonusRemainTime"), 9f, 10.1f);
		Assert.True(Gm.bFoodFeaverFlg);
		Assert.NotNull(Obj("ItemUseBg(Clone)"));
		Wait(10.2f);
		Assert.False(Gm.bFoodFeaverFlg);
		NoExceptions();
	}

	[Fact]
	public void AReviewIsRecordedOnceAndThanksOnResume()
	{
		Start(Room1 + "NowLv=2");
		Tap("Btn_NextRoom");
		Tap("reviewBtn");
		Wait(0.6f);
		Tap("PopUpReviewBefore(Clone)/Review");
		Assert.Equal(1, PlayerPrefs.GetInt("Review"));
		Assert.Equal(15, Gm.iFoodMaxNum);
		Assert.Contains("OpenURL http://127.0.0.1/review", Log);
		Assert.Null(Obj("PopUpReviewBefore(Clone)"));
		Player.Pause(true);
		Player.Pause(false);
		Assert.NotNull(Obj("ReviewCompPopUp(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("JustReview"));
		Tap("ReviewCompPopUp(Clone)/Close");
		Assert.Null(Obj("ReviewCompPopUp(Clone)"));
		Tap("Btn_FirstRoom");
		Tap("Btn_NextRoom");
		Assert.Null(Obj("reviewBtn"));
		NoExceptions();
	}

	[Fact]
	public void AVideoBallGivesCoinsAfterTheVideo()
	{
		Start(Room1 + "Food=30;Money=0;Exp=1");
		// Keeps feeding, half a second apart, until a video ball appears. Food=30 covers the most
		// taps the loop can make.
		for (int i = 0; i < 30 && Obj("CMBall(Clone)") == null; i++) { Tap("Footer(Clone)/Food"); Wait(0.5f); }
		Tap("CMBall(Clone)");
		Assert.Null(Obj("CMBall(Clone)"));
		Tap("CMPopUp(Clone)/Close");
		Assert.Null(Obj("CMPopUp(Clone)"));
		// After Close, calling getCMBall directly brings the CMPopUp back without waiting for
		// another ball, so the Watch path can be tested.
		Gm.getCMBall();
		Tap("CMPopUp(Clone)/Watch");
		Assert.Contains("Ads: video 0 played", Log);
		Assert.NotNull(Obj("CMCompPopUp(Clone)"));
		Assert.Equal(100, PlayerPrefs.GetInt("Money"));
		Assert.Equal("100", Text("MoneyTxt"));
		Tap("CMCompPopUp(Clone)/Close");
		Assert.Null(Obj("CMCompPopUp(Clone)"));
		NoExceptions();
	}
}

/*
 * Walks a fresh save through the opening's pages into room 1, then through the first speech bubble
 * and the help pages that follow. PlayOpening in Game repeats the timings of the first test.
 */
using UnityEngine;
using Xunit;
using static Game;

public class OpeningTests
{
	[Fact]
	public void TheOpeningPagesThroughAndOpensTheRoomWithBubbleVoiceArrowAndCoins()
	{
		Start();
		Wait(2.1f);
		Tap("NextBtn");
		// The Next button is disabled during the page fade. It takes taps again 1.3 s later.
		Assert.False(Get<BoxCollider>("NextBtn").enabled);
		Assert.NotNull(Obj("FadeInOut(Clone)"));
		Wait(1.3f);
		Assert.True(Get<BoxCollider>("NextBtn").enabled);
		// These eight taps plus the first one make nine pages, the same count PlayOpening uses.
		for (int i = 1; i < 9; i++) { Tap("NextBtn"); Wait(1.3f); }
		Assert.Equal("6", Sprite("Img1"));
		Wait(4.3f);
		Assert.Null(Obj("OPening(Clone)"));
		Assert.NotNull(Obj("Chara1(Clone)"));
		Assert.Equal("Level 1 line 1", Text("PopUPText/textLabel"));
		Assert.NotNull(Obj("Panel3").transform.Find("Btn_NextRoom/tutorialArrow1(Clone)"));
		// Finishing the opening grants 200 coins and stores Opening=1, the key that Room1 sets to
		// skip the opening.
		Assert.Equal(200, PlayerPrefs.GetInt("Money"));
		Assert.Equal("200", Text("MoneyTxt"));
		Assert.Equal(1, PlayerPrefs.GetInt("Opening"));
		Assert.Contains("Ads: banner 1 shown", Log);
		Wait(1f);
		Assert.Null(Obj("AfterOpeningVoice(Clone)"));
		NoExceptions();
	}

	[Fact]
	public void TheSpeechBubblePagesToItsEndThenClosesAndOpensHelp()
	{
		Start();
		PlayOpening();
		Tap("PopUPText");
		Assert.Equal("Level 1 line 2", Text("PopUPText/textLabel"));
		Tap("PopUPText");
		Assert.Equal("Level 1 line 3", Text("PopUPText/textLabel"));
		Tap("PopUPText");
		Assert.Null(Obj("PopUPText"));
		Wait(1f);
		Assert.NotNull(Obj("Help(Clone)"));
		NoExceptions();
	}

	[Fact]
	public void HelpMarksItselfSeenPagesToItsLastPageAndTheSecondRoomShowsHelp2()
	{
		Start();
		PlayOpening();
		for (int i = 0; i < 3; i++) Tap("PopUPText");
		Wait(1f);
		Assert.Equal(1, PlayerPrefs.GetInt("Help"));
		Assert.NotNull(Obj("Btn_NextRoom"));
		Assert.Equal("help1", Sprite("Help(Clone)/Contents"));
		Tap("Help(Clone)/Next");
		Wait(0.7f);
		Assert.Equal("help2", Sprite("Help(Clone)/Contents"));
		Tap("Help(Clone)/Next");
		Wait(0.7f);
		Assert.Equal("help3", Sprite("Help(Clone)/Contents"));
		// The third help page has no Next button.
		Assert.Null(Obj("Help(Clone)/Next"));
		Tap("Help(Clone)/Close");
		Assert.Null(Obj("Help(Clone)"));
		Tap("Btn_NextRoom");
		Wait(1f);
		// Entering room 2 for the first time opens help at its second page and stores Help2=1.
		Assert.Equal("help2", Sprite("Help(Clone)/Contents"));
		Assert.Equal(1, PlayerPrefs.GetInt("Help2"));
		Tap("Help(Clone)/Next");
		Wait(0.7f);
		Assert.Equal("help3", Sprite("Help(Clone)/Contents"));
		NoExceptions();
	}
}

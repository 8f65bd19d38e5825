/*
 * Follows the story ball and level-up flows through the Game harness, tapping through story pages
 * and waiting out the evolution sequence.
 */
using UnityEngine;
using Xunit;
using static Game;

public class StoryTests
{
	[Fact]
	public void AtHalfTheLevelsExpABallAppearsAndOpensItsStoryPage()
	{
		// One food raises Exp from 64 to 65, which brings out a ball at level 2. With GameLaps=2,
		// its key is Lv2Ball2 and its pages show the lap 2 text.
		Start(Room1 + "NowLv=2;Exp=64;Food=1;GameLaps=2");
		Tap("Footer(Clone)/Food");
		Wait(0.5f);
		Assert.NotNull(Obj("StoryBall(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("StoryBallScreen"));
		Tap("StoryBall(Clone)");
		Assert.Equal(1, PlayerPrefs.GetInt("Lv2Ball2"));
		Assert.Equal(0, PlayerPrefs.GetInt("StoryBall"));
		Assert.Null(Obj("StoryBall(Clone)"));
		Assert.Equal("story02_2", Sprite("StoryLv02(Clone)/Image"));
		Assert.Equal("story_title02_2", Sprite("StoryLv02(Clone)/Title"));
		Assert.Equal("Lap 2 level 2 line 1", Text("StoryLv02(Clone)/TextBox/Text"));
		// Each tap on the page advances one line, and a tap past the last line closes the story
		// and its black background.
		Tap("StoryLv02(Clone)");
		Tap("StoryLv02(Clone)");
		Assert.Equal("Lap 2 level 2 line 3", Text("StoryLv02(Clone)/TextBox/Text"));
		Tap("StoryLv02(Clone)");
		Assert.Null(Obj("StoryLv02(Clone)"));
		Assert.Null(Obj("PopUpBgBlack(Clone)"));
		NoExceptions();
	}

	[Fact]
	public void CloseClosesTheStoryAndTheFirstStorysNextTurnsIntoClose()
	{
		Start(Room1 + "StoryBall=1");
		Tap("StoryBall(Clone)");
		Tap("StoryLv01(Clone)/Close");
		Assert.Null(Obj("StoryLv01(Clone)"));
		// Reopens the level 1 story directly. After four Next taps, the button shows Button_No,
		// and the fifth tap closes the story.
		Gm.getStoryBall(new[] { "1", "1" });
		for (int i = 1; i <= 4; i++) Tap("StoryLv01(Clone)/Next");
		Assert.Equal("text04", Text("StoryLv01(Clone)/TextBox/Text"));
		Assert.Equal("Button_No", Sprite("StoryLv01(Clone)/Next"));
		Tap("StoryLv01(Clone)/Next");
		Assert.Null(Obj("StoryLv01(Clone)"));
		NoExceptions();
	}

	[Fact]
	public void AtTheLevelsExpTheNextFormGrowsAndItsSpeechFollowsTheResult()
	{
		// Feeding at 59 exp reaches level 1's 60, so NowLv becomes 2 and an input blocker stays up
		// through the six-second evolution.
		Start(Room1 + "Exp=59;Food=1;Money=10");
		Tap("Footer(Clone)/Food");
		Wait(0.5f);
		Assert.Equal(2, PlayerPrefs.GetInt("NowLv"));
		Assert.True(Obj("AllNoneActive") != null);
		Assert.NotNull(Obj("LvUpBeforeBg(Clone)"));
		Assert.Equal(0f, Get<UISprite>("LvUpBeforeWhiteFade(Clone)").color.a);
		Assert.False(Gm.goLvUpEvoChara.activeSelf);
		Wait(6f);
		Assert.NotNull(Obj("Chara2(Clone)"));
		Assert.Null(Obj("Chara1(Clone)"));
		Assert.Equal("levelup_02", Sprite("GrowMongon"));
		Assert.Null(Obj("AllNoneActive"));
		Tap("LvUpResult(Clone)/Line");
		// The result's Line button adds 100 money, taking 10 to 110, and logs an OpenURL call.
		Assert.Equal(110, PlayerPrefs.GetInt("Money"));
		Assert.Contains("OpenURL http://127.0.0.1/line", Log);
		Assert.Null(Obj("LvUpResult(Clone)"));
		Assert.Equal("Level 2 line 1", Text("PopUPText/textLabel"));
		Assert.Equal("levelnumber02", Sprite("Header(Clone)/Status/Lv"));
		Assert.NotNull(Obj("CharaVoice").GetComponent<AudioSource>());
		NoExceptions();
	}
}

/*
 * Opens each pop-up from the room and checks its buttons, prefs, music and clean-up: the shop
 * boost, settings, and the story, character and ending galleries. Several tests count
 * BgBlack-tagged objects so that stacked pop-ups leave exactly one dark backdrop behind.
 */
using UnityEngine;
using Xunit;
using static Game;

public class PopUpTests
{
	static string Bgm() { return Obj("BGM").GetComponent<AudioSource>().clip?.name; }

	[Fact]
	public void TheShopBoostChargesRunsDoublesAndEnds()
	{
		Start(Room1 + "Money=150;Exp=1");
		Tap("Item");
		Wait(0.6f);
		Assert.Equal("150枚", Text("HaveMoneyTxt"));
		Assert.True(Get<BoxCollider>("Shop(Clone)/Use").enabled);
		Tap("Shop(Clone)/Use");
		Assert.Null(Obj("Shop(Clone)"));
		// The boost costs 100 of the 150 coins.
		Assert.Equal(50, PlayerPrefs.GetInt("Money"));
		Assert.NotNull(Obj("ItemUseBg(Clone)"));
		Assert.Equal("BGM2_", Bgm());
		Assert.True(Gm.bItemUseFlg);
		Tap("Item");
		Wait(0.6f);
		// While the boost is running, the shop's Use button is disabled.
		Assert.False(Get<BoxCollider>("Shop(Clone)/Use").enabled);
		Tap("Shop(Clone)/Cancel");
		Assert.Null(Obj("Shop(Clone)"));
		// Ten minutes pass, after which the boost flag, its background and the BGM2_ music all
		// have to be gone.
		Wait(600f);
		Assert.False(Gm.bItemUseFlg);
		Assert.Null(Obj("ItemUseBg(Clone)"));
		Assert.Equal("BGM2", Bgm());
		// ItemRestTime=300 starts the game with a boost still running. Moving to the next room
		// must not charge again, so Money stays at 150.
		Start(Room1 + "Money=150;Exp=1;ItemRestTime=300");
		Assert.True(Gm.bItemUseFlg);
		Tap("Btn_NextRoom");
		Assert.Equal(150, PlayerPrefs.GetInt("Money"));
		NoExceptions();
	}

	[Fact]
	public void SettingsToggleSoundAndShowTheStaffPage()
	{
		Start(Room1);
		Tap("Setting");
		Wait(0.6f);
		Assert.Equal("sound_on", Sprite("SoundOnOff"));
		Tap("SoundOnOff");
		Assert.Equal("sound_off", Sprite("SoundOnOff"));
		// Sound off is stored as Audio=2, and AudioListener.volume drops to 0.
		Assert.Equal(2, PlayerPrefs.GetInt("Audio"));
		Assert.Equal(0f, AudioListener.volume);
		Tap("SettingStaff");
		Wait(0.6f);
		Assert.NotNull(Obj("Staff"));
		Assert.Null(Obj("SettingContents"));
		Tap("StaffBack");
		Wait(0.6f);
		Assert.NotNull(Obj("SettingContents"));
		Tap("Setting(Clone)/Close");
		Assert.Null(Obj("Setting(Clone)"));
		Assert.Null(Obj("PopUpBgBlack(Clone)"));
		NoExceptions();
	}

	[Fact]
	public void TheGalleryIndexOpensWithItsMusicAndCloses()
	{
		Start(Room1);
		Tap("Gallery");
		Wait(0.6f);
		Assert.Equal("BGM4", Bgm());
		Assert.NotNull(Obj("GalleryIndex(Clone)/Story"));
		Assert.NotNull(Obj("GalleryIndex(Clone)/Chara"));
		Assert.NotNull(Obj("GalleryIndex(Clone)/Ending"));
		Tap("GalleryIndex(Clone)/Close");
		Assert.Equal("BGM2", Bgm());
		Assert.Null(Obj("GalleryIndex(Clone)"));
		Assert.Null(Obj("PopUpBgGallery(Clone)"));
		Assert.NotNull(Obj("Chara1(Clone)"));
		NoExceptions();
	}

	[Fact]
	public void TheStoryGalleryPagesUnlocksAndReturnsToItsPageAfterAStory()
	{
		// Level 8 with the pages Lv5Ball3 and Lv1Ball1 collected. The Btn1 buttons are on page 1
		// and the Btn5 buttons on page 2. Uncollected pages show story_Lock or have their collider
		// turned off.
		Start(Room1 + "NowLv=8;Lv5Ball3=1;Lv1Ball1=1");
		Tap("Gallery");
		Wait(0.6f);
		Tap("GalleryIndex(Clone)/Story");
		Wait(0.1f);
		Assert.Equal("1/3", Text("PageLabel"));
		Assert.False(Get<BoxCollider>("GalleryStory(Clone)/Left").enabled);
		Assert.Equal("story_Lock", Sprite("Btn1-2"));
		Tap("GalleryStory(Clone)/Right");
		Assert.Equal("2/3", Text("PageLabel"));
		Assert.Equal("story05_3", Sprite("Btn5-3"));
		Assert.False(Get<BoxCollider>("Btn5-1").enabled);
		Tap("GalleryStory(Clone)/Right");
		Assert.Equal("3/3", Text("PageLabel"));
		Assert.False(Get<BoxCollider>("GalleryStory(Clone)/Right").enabled);
		Tap("GalleryStory(Clone)/Left");
		Tap("Btn5-3");
		Assert.Null(Obj("GalleryStory(Clone)"));
		Assert.Equal("story05_3", Sprite("StoryLv05(Clone)/Image"));
		Assert.Equal("Lap 3 level 5 line 1", Text("StoryLv05(Clone)/TextBox/Text"));
		// Three taps page through the lap-3 story to its end. Closing it returns to page 2, the
		// page Btn5-3 was tapped from.
		for (int i = 0; i < 3; i++) Tap("StoryLv05(Clone)");
		Wait(0.1f);
		Assert.Null(Obj("StoryLv05(Clone)"));
		Assert.Equal("2/3", Text("PageLabel"));
		// Exactly one BgBlack backdrop must remain afterwards, and it has to be the one
		// Gm.goPopUpBgBlack holds.
		Assert.Same(Gm.goPopUpBgBlack, Assert.Single(GameObject.FindGameObjectsWithTag("BgBlack")));
		Tap("GalleryStory(Clone)/Left");
		Tap("Btn1-1");
		for (int i = 1; i <= 4; i++) Tap("StoryLv01(Clone)/Next");
		// After four Next taps the last page shows Button_No, and the fifth tap closes the story
		// and returns to page 1.
		Assert.Equal("Button_No", Sprite("StoryLv01(Clone)/Next"));
		Tap("StoryLv01(Clone)/Next");
		Wait(0.1f);
		Assert.Null(Obj("StoryLv01(Clone)"));
		Assert.Equal("1/3", Text("PageLabel"));
		NoExceptions();
	}

	[Fact]
	public void TheCharacterGalleryShowsFormsUpToTheLevelWithTheirVoices()
	{
		Start(Room1 + "NowLv=6");
		Tap("Gallery");
		Wait(0.6f);
		Tap("GalleryIndex(Clone)/Chara");
		// With NowLv=6, forms up to Detail6 are open and Detail7 has its collider turned off.
		Assert.Equal("1 / 3", Text("PageNum"));
		Assert.Equal("diary04_1", Sprite("Detail4"));
		Tap("Gallery(Clone)/Right");
		Assert.Equal("diary06_1", Sprite("Detail6"));
		Assert.False(Get<BoxCollider>("Detail7").enabled);
		Tap("Detail6");
		Assert.NotNull(Obj("GalleryDetailChara6(Clone)"));
		Assert.Equal("chara06_serif00", Obj("CharaVoice").GetComponent<AudioSource>().clip.name);
		Wait(0.3f);
		// The first Voice tap shows a speech line. The second removes both the line and the
		// CharaVoice AudioSource.
		Tap("Voice");
		Assert.StartsWith("Chara06_serif0", Sprite("GalleryDetailChara6(Clone)/Serif"));
		Tap("Voice");
		Assert.Null(Obj("GalleryDetailChara6(Clone)/Serif"));
		Assert.Null(Obj("CharaVoice").GetComponent<AudioSource>());
		Tap("GalleryDetailBg(Clone)/Close");
		Assert.Null(Obj("GalleryDetailChara6(Clone)"));
		Tap("Gallery(Clone)/Close");
		Assert.Null(Obj("Gallery(Clone)"));
		Assert.Null(Obj("GalleryP2(Clone)"));
		Assert.NotNull(Obj("GalleryIndex(Clone)"));
		Assert.Single(GameObject.FindGameObjectsWithTag("BgBlack"));
		NoExceptions();
	}

	[Fact]
	public void TheEndingGalleryReplaysASeenEndingAndReturns()
	{
		Start(Room1 + "CompEnd02=1");
		Tap("Gallery");
		Wait(0.6f);
		Tap("GalleryIndex(Clone)/Ending");
		Wait(0.1f);
		// Only ending 2 is marked as seen, so Btn01 is disabled and Btn02 has the seen sprite,
		// while Btn03 shows text.
		Assert.False(Get<BoxCollider>("Btn01").enabled);
		Assert.Equal("record_ending_button2", Sprite("Btn02"));
		Assert.NotNull(Obj("Btn03Text"));
		Tap("Btn02");
		Assert.Null(Obj("GalleryEDIndex(Clone)"));
		Assert.NotNull(Obj("StoryED02(Clone)/Cancel"));
		// Cancel exists only in the gallery replay. It returns to the ending index and shows the
		// banner again.
		Tap("StoryED02(Clone)/Cancel");
		Assert.Contains("Ads: banner 1 shown", Log);
		Assert.Null(Obj("StoryED02(Clone)"));
		Assert.NotNull(Obj("GalleryEDIndex(Clone)"));
		Assert.Single(GameObject.FindGameObjectsWithTag("BgBlack"));
		NoExceptions();
	}
}

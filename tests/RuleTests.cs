/*
 * Exercises game rules mostly in isolation: CSV parsing, saved-pref keys and defaults, the level
 * exp table, movement and rounding helpers, food drawing and catch-up, the shop's Use button,
 * screen scaling and the feast countdown. Several tests start a room, set fields on Gm or PP, and
 * call a method again so that it re-evaluates.
 */
using System;
using System.Collections.Generic;
using MyLibrary;
using MyLibrary_CSVLoad;
using UnityEngine;
using Xunit;
using static Game;

public class RuleTests
{
	[Fact]
	public void CsvReadsQuotedFieldsDoubledQuotesEmptyKeysWiderLinesAndTheLastLine()
	{
		// The four lines contain quoted commas with doubled quotes, a blank first field and a
		// three-field row. The grid gets 5 rows, and cells with no text stay null, as row 1 of the
		// second parse shows.
		var grid = MyCSVLoad.CSVLoad(new TextAsset { text = "1,plain\n,\"a, \"\"b\"\"\"\nEnd,x@y,note\nlast,kept" });
		Assert.Equal(5, grid.GetLength(0));
		Assert.Equal("1", grid[0, 0]);
		Assert.Equal("", grid[1, 0]);
		Assert.Equal("a, \"b\"", grid[1, 1]);
		Assert.Equal("x\ny", MyCSVLoad._TextReplacement(grid[2, 1], '@'));
		Assert.Equal("note", grid[2, 2]);
		Assert.Equal("kept", grid[3, 1]);
		Assert.Null(MyCSVLoad.CSVLoad(new TextAsset { text = "1,a\n" })[1, 0]);
		Assert.Equal("", MyCSVLoad._TextReplacement("", '@'));
	}

	[Fact]
	public void StoryBallKeysAreKeptPerLevelAndLapAndPrefsHaveTheirDefaults()
	{
		PlayerPrefs.Load(null);
		var pp = new GameObject().AddComponent<PPMng>();
		pp.setPPGetStoryBall(4, 2);
		// Balls are saved under Lv{level}Ball{lap}. Level 12 and lap 4 are not stored, so those
		// reads stay false.
		Assert.Equal(1, PlayerPrefs.GetInt("Lv4Ball2"));
		Assert.True(pp.getPPGetStoryBall(4, 2));
		Assert.False(pp.getPPGetStoryBall(4, 1));
		pp.setPPGetStoryBall(12, 1);
		pp.setPPGetStoryBall(4, 4);
		Assert.False(pp.getPPGetStoryBall(12, 1));
		Assert.False(pp.getPPGetStoryBall(4, 4));
		// With prefs cleared, laps default to 1, the last food time is null and the audio setting
		// reads 1.
		Assert.Equal(1, pp.getGameLaps());
		Assert.Null(pp.getPPELastFoorAppearTime());
		pp.getPPAudioSetting();
		Assert.Equal(1, pp.iAudioSetting);
		PlayerPrefs.SetInt("NowLv", 0);
		pp.getPPNowLv();
		// A saved level of 0 reads back as 1, and setPPNowLv keeps the higher value, so setting 5
		// then 3 leaves 5.
		Assert.Equal(1, pp.iNowlv);
		pp.setPPNowLv(5);
		pp.setPPNowLv(3);
		Assert.Equal(5, PlayerPrefs.GetInt("NowLv"));
	}

	[Fact]
	public void TheNextLevelsExpAndTheStoryExpFollowTheTable()
	{
		Start(Room1 + "NowLv=3");
		// Level 3 needs 220 exp and its story ball comes at half, 110. Level 12 needs 3000, with
		// its story at 1500.
		Assert.Equal(220, Gm.iNeedExpNextLv);
		Assert.Equal(110, Gm.iNeedExpGetStory);
		PP.iNowlv = 11;
		Gm.getNextLvExp();
		Assert.Equal(1450, Gm.iNeedExpNextLv);
		PP.iNowlv = 12;
		Gm.getNextLvExp();
		Assert.Equal(3000, Gm.iNeedExpNextLv);
		Assert.Equal(1500, Gm.iNeedExpGetStory);
	}

	[Fact]
	public void MoveTimeRoundingAndFoodLookupFollowTheirRules()
	{
		// The expected 35 equals the axis gaps 40 and 30 added and scaled by 0.5, and equal points
		// give 0.
		Assert.Equal(35f, MyMethod.getTwpDurationTime(0, 30, 40, 0, 0.5f));
		Assert.Equal(0f, MyMethod.getTwpDurationTime(0, 0.2f, 0, 0.2f, 1f));
		// Halves round away from zero, so 2.5 gives 3 and -2.5 gives -3.
		Assert.Equal(3.0, MyMethod.ToHalfAdjust(2.5, 0));
		Assert.Equal(-3.0, MyMethod.ToHalfAdjust(-2.5, 0));
		Assert.Equal(0.56, MyMethod.ToHalfAdjust(0.5634, 2));
		var list = new List<MyDataType.ObjFoodType> { new MyDataType.ObjFoodType(4), new MyDataType.ObjFoodType(9) };
		// The entry built with 9 is at index 1, and a value no entry holds gives 9999.
		Assert.Equal(1, MyMethod.getFoodTargetNum(ref list, 9));
		Assert.Equal(9999, MyMethod.getFoodTargetNum(ref list, 5));
	}

	[Fact]
	public void FoodTypesAreDrawnFromTheNormalOrTheFeastWeights()
	{
		Start(Room1 + "NowLv=2");
		Tap("Btn_NextRoom");
		// All normal weight on the third type must save a Food3. With the feast flag set, the Item
		// weights apply instead and give a Food2.
		Gm.iFoodNRate = 0; Gm.iFoodRRate = 0; Gm.iFoodSRRate = 1;
		Gm.setAppearFood();
		Assert.Equal(1, PlayerPrefs.GetInt("Food3"));
		Gm.bFoodFeaverFlg = true;
		Gm.iFoodNRateItem = 0; Gm.iFoodRRateItem = 1; Gm.iFoodSRRateItem = 0;
		Gm.setAppearFood();
		Assert.Equal(1, PlayerPrefs.GetInt("Food2"));
		Assert.Equal(2, Gm.listFoodAppear.Count);
		NoExceptions();
	}

	[Fact]
	public void TheCatchUpIsCappedAndIgnoresAClockMovedBack()
	{
		// Seven saved foods plus 150 seconds away would pass 10, so the list stops at 10. A last
		// time in the future, or level 12, adds nothing to two saved foods.
		Start(Room1 + "NowLv=2;Food1=7;LastFoorAppearTime=" + DateTime.Now.AddSeconds(-150).Ticks);
		Tap("Btn_NextRoom");
		Assert.Equal(10, Gm.listFoodAppear.Count);
		Start(Room1 + "NowLv=2;Food1=2;LastFoorAppearTime=" + DateTime.Now.AddSeconds(600).Ticks);
		Tap("Btn_NextRoom");
		Assert.Equal(2, Gm.listFoodAppear.Count);
		Start(Room1 + "NowLv=12;Food1=2;LastFoorAppearTime=" + DateTime.Now.AddSeconds(-150).Ticks);
		Tap("Btn_NextRoom");
		Assert.Equal(2, Gm.listFoodAppear.Count);
		NoExceptions();
	}

	[Fact]
	public void ShopUseNeedsMoreMoneyThanThePriceAndNoBoostRunning()
	{
		Start(Room1 + "Money=100;Exp=1");
		Tap("Item");
		Wait(0.6f);
		// At 100 money Use stays off. At 101 it stays off and grey while a boost runs, and it
		// turns on once the flag clears.
		Assert.False(Get<BoxCollider>("Use").enabled);
		PP.iHaveMoney = 101;
		Gm.bItemUseFlg = true;
		var shop = Obj("Panel4(Zm)").GetComponent<ItemShop>();
		shop.ctrlPopUpItem();
		Assert.False(Get<BoxCollider>("Use").enabled);
		Assert.Equal(new Color32(127, 127, 127, 255), (Color32)Get<UISprite>("Use").color);
		Gm.bItemUseFlg = false;
		shop.ctrlPopUpItem();
		Assert.True(Get<BoxCollider>("Use").enabled);
		Assert.Equal("101枚", Text("HaveMoneyTxt"));
		NoExceptions();
	}

	[Fact]
	public void ScalableCoefficientsAndAdjustmentsFollowRatioAndSize()
	{
		MyNgui.Scalable.E_WidthSize = MyNgui.Scalable.enumWidthSize.Size640;
		Assert.Equal(756.23267f, MyNgui.Scalable.getScalableVerticalCoefficient(0.75f));
		Assert.Equal(916.0003f, MyNgui.Scalable.getScalableVerticalCoefficient(0.5f));
		MyNgui.Scalable.E_WidthSize = MyNgui.Scalable.enumWidthSize.Size1080;
		Assert.Equal(1287.5562f, MyNgui.Scalable.getScalableVerticalCoefficient(0.75f));
		MyNgui.Scalable.E_WidthSize = MyNgui.Scalable.enumWidthSize.Size1136;
		Assert.Equal(846.04645f, MyNgui.Scalable.getScalableHorizontalCoefficient(0.67f));
		Assert.Equal(0f, MyNgui.Scalable.getScalableVerticalCoefficient(0.67f));
		MyNgui.Scalable.fScalableDiffPos = 10f;
		var go = new GameObject();
		MyNgui.Scalable.execAdjustPos(go, "Left");
		MyNgui.Scalable.execAdjustPos(go, "Under");
		MyNgui.Scalable.execAdjustPos(go, "Middle");
		// Left and Under each shift by the diff of 10 on one axis and Middle adds nothing, which
		// gives (10, 10, 0).
		Assert.Equal(new Vector3(10, 10, 0), go.transform.localPosition);
		MyNgui.Scalable.fScalableDiffPos = 0f;
		Screen.width = 640; Screen.height = 1200;
		MyNgui.Scalable.E_Direction = MyNgui.Scalable.enumDirection.Vertical;
		MyNgui.Scalable.getDiffPos();
		Assert.Equal(0f, MyNgui.Scalable.fScalableDiffPos);
		Screen.height = 1136;
	}

	[Fact]
	public void TheSocialButtonCountsDownToTheNextFeast()
	{
		// BonusEndTime is kept in whole seconds, ticks divided by ten million, and here it is 90
		// minutes ahead, so the button stays disabled.
		Start(Room1 + "NowLv=2;BonusEndTime=" + (DateTime.Now.AddMinutes(90).Ticks / 10000000));
		Tap("Btn_NextRoom");
		Assert.StartsWith("还有1小时3", Text("NextTimeLabel"));
		Assert.False(Get<BoxCollider>("BtnTwitterBoost").enabled);
		PlayerPrefs.SetString("BonusEndTime", (DateTime.Now.AddMinutes(-2).Ticks / 10000000).ToString());
		// Once the end time has passed, a tick within about a second turns the button on and
		// removes the label.
		Wait(1.1f);
		Assert.Equal("button_bg2_twitter_ON", Sprite("BtnTwitterBoost"));
		Assert.True(Get<BoxCollider>("BtnTwitterBoost").enabled);
		Assert.Null(Obj("NextTimeLabel"));
		NoExceptions();
	}
}

/*
 * Drives the second room through the Game harness: each test seeds prefs, enters the room,
 * advances time and checks scene objects, labels and saved food counts. Room2Tests covers how
 * foods spawn, cap and persist, and CollectTests covers tapping foods into coins and coins into
 * money.
 */
using System;
using UnityEngine;
using Xunit;
using static Game;

public class Room2Tests
{
	/// <summary>
	/// Counts only live food objects by tag, while the saved counts are kept in Food1 to Food3.
	/// </summary>
	static int Foods() { return GameObject.FindGameObjectsWithTag("Food").Length; }
	/// <summary>
	/// Gives the tick count of a moment the given number of seconds ago, the form in which
	/// LastFoorAppearTime is stored.
	/// </summary>
	static string Ago(int seconds) { return DateTime.Now.AddSeconds(-seconds).Ticks.ToString(); }

	[Fact]
	public void TheSecondRoomOpensWithTenTutorialFoodsUpToTheCapAndGoesBack()
	{
		Start(Room1 + "Money=30;Food=4");
		Tap("Btn_NextRoom");
		Assert.NotNull(Obj("BgSecond(Clone)"));
		Assert.Null(Obj("Chara1(Clone)"));
		Assert.Equal(PlayerPrefs.GetInt("Money").ToString(), Text("NextMoneyNo"));
		Assert.Equal("4", Text("NextStockMobNo"));
		Assert.Equal(10, Foods());
		Assert.Equal(10, PlayerPrefs.GetInt("Food1") + PlayerPrefs.GetInt("Food2") + PlayerPrefs.GetInt("Food3"));
		Wait(31f);
		Assert.Equal(10, Foods());
		Tap("Btn_FirstRoom");
		Wait(0.1f);
		Assert.Equal(0, Foods());
		Assert.NotNull(Obj("BgFirst(Clone)"));
		Assert.NotNull(Obj("Chara1(Clone)"));
		Assert.Equal(10, PlayerPrefs.GetInt("Food1") + PlayerPrefs.GetInt("Food2") + PlayerPrefs.GetInt("Food3"));
		NoExceptions();
	}

	[Fact]
	public void SavedFoodsComeBackAndFoodsOwedForTimeAwayAppearOnEnteringAndOnResume()
	{
		// Three saved foods plus 95 seconds away give six, so three are owed. Another 30.1 seconds
		// adds one, and resuming with the time set 65 seconds back adds two more, giving 9.
		Start(Room1 + "NowLv=3;Exp=10;Food1=2;Food3=1;LastFoorAppearTime=" + Ago(95));
		Tap("Btn_NextRoom");
		Assert.NotNull(Obj("Food3(Clone)"));
		Assert.Equal(6, Foods());
		Wait(30.1f);
		Assert.Equal(7, Foods());
		Player.Pause(true);
		PlayerPrefs.SetString("LastFoorAppearTime", Ago(65));
		Player.Pause(false);
		Assert.Equal(9, Foods());
		NoExceptions();
	}
}

public class CollectTests
{
	static int Coins() { return GameObject.FindGameObjectsWithTag("Money").Length; }

	[Fact]
	public void TappingAFoodDropsCoinsAddsStockAndRemovesIt()
	{
		Start(Room1 + "NowLv=2;Food2=1;Food=0;Money=0");
		Tap("Btn_NextRoom");
		var food = Obj("Food2(Clone)");
		var from = food.transform.localPosition;
		Wait(1f);
		Assert.NotEqual(from, food.transform.localPosition);
		Tap("Food2(Clone)");
		// Collecting raises the Stock sprite to depth 20, and half a second later it is back at
		// 14.
		Assert.Equal(20, Get<UISprite>("HeaderNextScene(Clone)/Status/Stock").depth);
		Assert.NotNull(Obj("FoodParticle(Clone)"));
		Wait(0.5f);
		// A Food2 drops three coins and adds 2 to stock, while in the next test each Food1 drops
		// one coin.
		Assert.Equal(3, Coins());
		Assert.Equal(2, PlayerPrefs.GetInt("Food"));
		Assert.Equal("2", Text("NextStockMobNo"));
		Assert.Equal(0, PlayerPrefs.GetInt("Food2"));
		Assert.Null(Obj("Food2(Clone)"));
		Assert.Equal(14, Get<UISprite>("HeaderNextScene(Clone)/Status/Stock").depth);
		Wait(3f);
		Assert.Null(Obj("FoodParticle(Clone)"));
		NoExceptions();
	}

	[Fact]
	public void ACoinAddsTwoMoneyAndCoinsVanishAndHideInTheFirstRoom()
	{
		Start(Room1 + "NowLv=2;Food1=2;Money=0");
		Tap("Btn_NextRoom");
		Tap("Food1(Clone)");
		Tap("Food1(Clone)");
		Wait(0.5f);
		Assert.Equal(2, Coins());
		Tap("Money(Clone)");
		Assert.Equal(2, PlayerPrefs.GetInt("Money"));
		Assert.Equal("2", Text("NextMoneyNo"));
		Assert.Equal(1, Coins());
		Tap("Btn_FirstRoom");
		// In the first room coins are hidden, not removed, so tapping one there adds no money.
		Assert.Contains("hidden", Player.Tap("Money(Clone)"));
		Assert.Equal(2, PlayerPrefs.GetInt("Money"));
		Tap("Btn_NextRoom");
		Tap("Money(Clone)");
		Assert.Equal(4, PlayerPrefs.GetInt("Money"));
		Wait(12.5f);
		Assert.Equal(0, Coins());
		NoExceptions();
	}
}

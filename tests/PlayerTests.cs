/*
 * Covers behaviour around the player host: progress that survives a quit and relaunch, ad calls
 * logged in order, layout for another screen ratio, moving room decorations, and the mapping from
 * screen to world position.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class PlayerTests
{
	[Fact]
	public void QuitAndStartAgainKeepsTheProgress()
	{
		Start(Room1 + "NowLv=3;Exp=10;Money=40;Food=2;StoryBall=1");
		Tap("StoryBall(Clone)");
		Tap("StoryLv03(Clone)/Close");
		Tap("Footer(Clone)/Food");
		Wait(0.5f);
		Tap("Setting");
		Wait(0.6f);
		Tap("SoundOnOff");
		Relaunch();
		Assert.NotNull(Obj("Chara3(Clone)"));
		// One feeding moves Exp from 10 to 11 and Food from 2 to 1, and all of it is read back
		// after Relaunch.
		Assert.Equal("11/220", Text("ExpTxt"));
		Assert.Equal("40", Text("MoneyTxt"));
		Assert.Equal("1", Text("HaveFoodNo"));
		Assert.True(PP.getPPGetStoryBall(3, 1));
		Assert.Equal(0f, AudioListener.volume);
		NoExceptions();
	}

	[Fact]
	public void AdsShowAndHideWhereTheScriptsCallThem()
	{
		Start();
		Wait(0.1f);
		// A fresh save has to log these four ad calls first, in this order.
		Assert.Equal(new[] { "Ads: banner BOTTOM shown", "Ads: icon BOTTOM shown", "Ads: icon 1 hidden", "Ads: banner 1 hidden" },
			Log.Where(l => l.StartsWith("Ads:")).Take(4));
		Start(Room1);
		Tap("Setting");
		Wait(0.6f);
		Assert.Equal("Ads: icon 1 hidden", Log.Last(l => l.StartsWith("Ads:")));
		Tap("Setting(Clone)/Close");
		Assert.Equal("Ads: icon 1 shown", Log.Last(l => l.StartsWith("Ads:")));
		NoExceptions();
	}

	[Fact]
	public void AnotherScreenRatioAdjustsTheRootAndTheTopAndUnderPlacements()
	{
		Start(Room1, 640, 960);
		var root = Get<UIRoot>("UI Root");
		Assert.Equal(UIRoot.Scaling.FixedSize, root.scalingStyle);
		Assert.Equal(960, root.manualHeight);
		// 640/960 is 0.6667; subtracting 0.5633188 leaves about 0.1033, and multiplying by
		// 857.5318 gives about 88.62. The header moves down and the footer moves up by that
		// amount.
		float diff = (640f / 960f - 0.5633188f) * 857.5318f;
		Assert.Equal(diff, MyNgui.Scalable.fScalableDiffPos, 3);
		Assert.Equal(-diff, Obj("Header(Clone)").transform.localPosition.y, 3);
		Assert.Equal(diff, Obj("Footer(Clone)").transform.localPosition.y, 3);
		// Boot resets fScalableDiffPos, so the earlier ratio does not carry over into this start.
		// This start expects a height of 1136 and no header shift.
		Start(Room1);
		Assert.Equal(1136, Get<UIRoot>("UI Root").manualHeight);
		Assert.Equal(0f, Obj("Header(Clone)").transform.localPosition.y);
		NoExceptions();
	}

	[Fact]
	public void TheRoomDecorationsMoveAndTheirEffectsCleanUp()
	{
		Start(Room1 + "NowLv=2;Food1=1;Money=200;Exp=1");
		var leaf = Get<UISprite>("Leaf");
		var seen = new System.Collections.Generic.HashSet<string>();
		var fog = Obj("Fog").transform;
		float fogX = fog.localPosition.x, light = Get<UISprite>("Light").color.a;
		for (int i = 0; i < 30; i++) { Wait(0.1f); seen.Add(leaf.spriteName); }
		// Over 3 s, checked in 0.1 s steps, the leaf has to show three different sprites.
		Assert.Equal(3, seen.Count);
		Assert.NotEqual(light, Get<UISprite>("Light").color.a);
		Assert.NotEqual(fogX, fog.localPosition.x);
		Wait(20f);
		Assert.Equal(-500f, Get<TweenPosition>("Fog").from.x);
		Assert.True(fog.localPosition.x < 560f);
		Tap("Item");
		Wait(0.6f);
		Tap("Shop(Clone)/Use");
		var card = Obj("Trump1").transform;
		float y = card.localPosition.y, x = card.localPosition.x;
		bool fellAgain = false;
		// Looks for a card restarting its fall, seen as y going back up while x changes. The check
		// runs every 0.5 s for at most 30 s.
		for (int i = 0; i < 60 && !fellAgain; i++) { Wait(0.5f); fellAgain = card.localPosition.y > y && x != card.localPosition.x; y = card.localPosition.y; }
		Assert.True(fellAgain);
		Tap("Btn_NextRoom");
		var smog = Obj("Smog").transform;
		float smogX = smog.localPosition.x;
		Wait(11f);
		Assert.NotEqual(smogX, smog.localPosition.x);
		Tap("Food1(Clone)");
		var effect = Obj("FoodParticle(Clone)");
		Wait(0.1f);
		Assert.Equal(4000, effect.GetComponent<Renderer>().material.renderQueue);
		Assert.Equal(4000, effect.transform.GetChild(0).GetComponent<Renderer>().material.renderQueue);
		Wait(3.5f);
		Assert.Null(Obj("FoodParticle(Clone)"));
		NoExceptions();
	}

	[Fact]
	public void AScreenPointMapsToTheWorldPointOnZeroThroughTheMainCamera()
	{
		Start(Room1);
		var p = FGBase.GetWorldPos(new Vector2(640, 1136));
		// Both axes are scaled by half the screen height. The corner (640, 1136) lies 320/568
		// right of the centre and 568/568 above it, and the centre (320, 568) maps to zero.
		Assert.Equal(640f / 1136f, p.x, 4);
		Assert.Equal(1f, p.y, 4);
		Assert.Equal(0f, p.z);
		Assert.Equal(Vector3.zero, FGBase.GetWorldPos(new Vector2(320, 568)));
		NoExceptions();
	}
}

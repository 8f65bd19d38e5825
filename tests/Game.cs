using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as Host does (same scene code, same player calls) with prefs prepared as a save holds them.
public static class Game
{
	public static List<string> Log = new List<string>();
	public const string Room1 = "Opening=1;Help=1;Help2=1;";

	public static void Start(string prefs = "", int width = 640, int height = 1136)
	{
		PlayerPrefs.Load(null);
		foreach (var kv in prefs.Split(';').Where(s => s.Contains('=')))
			PlayerPrefs.SetString(kv.Split('=')[0], kv.Split('=')[1]);
		Screen.width = width;
		Screen.height = height;
		Boot();
	}

	// Quits and starts again on the prefs as they were saved.
	public static void Relaunch()
	{
		Player.Quit();
		Boot();
	}

	static void Boot()
	{
		Player.Reset();
		Log = new List<string>();
		Player.Output = s => Log.Add(s);
		MyNgui.Scalable.fScalableDiffPos = 0;
		UnityEngine.Random.InitState(7);
		Host.Scene.Build();
		Player.Step(1f / 30f);
	}

	public static void Tap(string path) { Assert.Null(Player.Tap(path)); }
	public static void Wait(float seconds) { Player.Wait(seconds); }
	public static GameObject Obj(string path) { return GameObject.Find(path); }
	public static string Sprite(string path) { return Obj(path).GetComponent<UISprite>().spriteName; }
	public static string Text(string path) { return Obj(path).GetComponent<UILabel>().text; }
	public static T Get<T>(string path) where T : class { return Obj(path).GetComponent<T>(); }
	public static GameMng Gm { get { return GameMng.instance; } }
	public static PPMng PP { get { return Obj("Manager").GetComponent<PPMng>(); } }
	public static void NoExceptions() { Assert.True(Player.Exceptions == 0, string.Join("\n", Log)); }

	// Plays the opening from a fresh save to room 1.
	public static void PlayOpening()
	{
		Wait(2.1f);
		for (int i = 0; i < 9; i++) { Tap("NextBtn"); Wait(1.3f); }
		Wait(4.3f);
	}
}

// Test helpers: a fresh engine with the example's scenes, and the pointer, keys and time of a player.
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	/// <summary>A fresh engine and game state, with the example's scenes registered and the scene loaded.</summary>
	public static void Load(int scene, bool online = false)
	{
		Host.Reset();
		// Offline unless asked, so that no test reaches a server but the stand-in on 127.0.0.1.
		Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		Scenes.made.Clear();
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		DoorScripts.AdsCount = GoToNextSceneDirect.AdsCount = 0;
		CameraController.stop = false;
		ItemMover.selectedItem = null;
		MainScene.BgMusic = null;
		GameManager.Instance.texture = null;
		GameManager.Instance.link = GameManager.Instance.boolyesno = null;
		typeof(TsAdsManager).GetField("FirstTimeFlag", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Scenes.Register();
		Host.LoadScene(scene);
		Host.Step();
	}

	public static GameObject G(string name) => Scenes.made[name];
	public static T C<T>(string name) => G(name).GetComponent<T>();
	public static void Wait(float seconds) => Host.Run(seconds);

	public static void Tap(float x, float y)
	{
		Host.PointerDown(new Vector2(x, y));
		Host.Step();
		Host.PointerUp();
		Host.Step();
	}

	public static void Drag(float x1, float y1, float x2, float y2, float settle = 0.6f)
	{
		Host.PointerDown(new Vector2(x1, y1));
		Host.Step();
		Host.PointerMove(new Vector2(x2, y2));
		Host.Step();
		Host.PointerUp();
		Wait(settle);
	}

	public static void Key()
	{
		Host.Key(KeyCode.Escape, true);
		Host.Step();
		Host.Key(KeyCode.Escape, false);
		Host.Step();
	}

	public static bool Said(string text) => Host.Output.Any(line => line.Contains(text));
	public static string Parent(string name) => G(name).transform.parent?.name;

	public static void Near(float x, float y, Transform t)
	{
		Assert.Equal(x, t.position.x, 2);
		Assert.Equal(y, t.position.y, 2);
	}
}

// The host example: does the engine's part on the stand-in. It builds the scenes, loads the first and plays
// frames from typed commands, one a line; positions are in world units.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

static class Program
{
	/// <summary>
	/// One frame at 60 frames a second, about 0.0167 seconds; every command advances the game in
	/// whole steps of this size.
	/// </summary>
	const float frame = 1f / 60f;

	static void Main()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "playhouse-saves");
		Directory.CreateDirectory(Application.persistentDataPath);
		// Must be set before the first scene is built, because the Menu scene hands this address
		// to its promo loader.
		Scenes.promoServerAddress = PromoServer.Start();
		Scenes.Register();
		Host.LoadScene(0);
		// One frame is stepped right after loading so the new scene's scripts run once before the
		// first typed command.
		Host.Step(frame);
		string line;
		// Input ends on a quit request from the game, on the end of standard input, or on the word
		// quit.
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			// Echoing each command keeps the output readable, since the lines after it come from
			// the frames it plays.
			Console.WriteLine("> " + line.Trim());
			Play(words);
		}
	}

	/// <summary>
	/// Invariant culture makes "1.5" parse the same on any machine; a word that is not a number, or
	/// a missing one, throws.
	/// </summary>
	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
	static Vector2 Point(string[] words, int at) => new Vector2(Number(words[at]), Number(words[at + 1]));

	static void Play(string[] words)
	{
		switch (words[0]) {
		case "tap":
			Host.PointerDown(Point(words, 1));
			Host.Step(frame);
			Host.PointerUp();
			Host.Step(frame);
			break;
		case "drag":
			Vector2 from = Point(words, 1), to = Point(words, 3);
			Host.PointerDown(from);
			Host.Step(frame);
			// Ten equal steps: drag 0 0 2 1 moves through (0.2, 0.1), (0.4, 0.2) and so on up to
			// (2, 1), one frame each.
			for (int i = 1; i <= 10; i++) {
				Host.PointerMove(new Vector2(from.x + (to.x - from.x) * i / 10, from.y + (to.y - from.y) * i / 10));
				Host.Step(frame);
			}
			Host.PointerUp();
			Host.Step(frame);
			break;
		case "key":
			if (words.Length < 2 || words[1] != "escape") goto default;
			Host.Key(KeyCode.Escape, true);
			Host.Step(frame);
			Host.Key(KeyCode.Escape, false);
			Host.Step(frame);
			break;
		case "click":
			// The name is every word after click, so names with spaces such as "Fruit (1)" work.
			string name = string.Join(" ", words.Skip(1));
			// The bool test on target treats an object that has been destroyed as missing.
			if (Scenes.made.TryGetValue(name, out GameObject target) && target) Host.Click(target);
			else Console.WriteLine("no object named " + name);
			Host.Step(frame);
			break;
		case "wait":
			// In real time, so that web requests can answer meanwhile.
			for (float t = Number(words[1]); t > frame / 2; t -= frame) {
				Host.Step(frame);
				Thread.Sleep(TimeSpan.FromSeconds(frame));
			}
			break;
		case "show":
			// FindObjectsOfType only covers objects active in the hierarchy, so hidden objects are
			// not listed.
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>()) Console.WriteLine(Describe(t));
			break;
		default:
			Console.WriteLine("commands: tap X Y, drag X1 Y1 X2 Y2, key escape, click NAME, wait SECONDS, show, quit");
			break;
		}
	}

	static string Describe(Transform t)
	{
		string text = t.name + (t.parent != null ? " in " + t.parent.name : "") + " at " + t.position;
		SpriteRenderer[] renderers = t.GetComponentsInChildren<SpriteRenderer>();
		// The lowest sorting order among the sprites of this object and its active children.
		if (renderers.Length > 0) text += ", order " + renderers.Min(r => r.sortingOrder);
		Animator animator = t.GetComponent<Animator>();
		if (animator != null) text += ", animation " + animator.state;
		AudioSource source = t.GetComponent<AudioSource>();
		if (source != null && source.isPlaying) text += ", sound " + source.clip?.name;
		SpriteRenderer own = t.GetComponent<SpriteRenderer>();
		// Only a sprite whose height is above zero shows its fill, so an empty glass liquid prints
		// no "filled to".
		if (own != null) text += ", sprite " + own.sprite?.name + (own.size.y > 0 ? ", filled to " + own.size.y : "");
		if (t.localScale != new Vector3(1, 1, 1)) text += ", scale " + t.localScale;
		LineRenderer line = t.GetComponent<LineRenderer>();
		if (line != null) text += ", line through " + string.Join(" ", line.positions);
		return text;
	}
}

// Stand-in for the Unity engine's player loop, scenes, time, input and application; Host is the host-side API that drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static List<MonoBehaviour> building;
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<(int index, AsyncOperation operation)> loads = new List<(int, AsyncOperation)>();
		static readonly List<Routine> routines = new List<Routine>();
		static int sceneIndex = -1, frame;
		static Vector3 view;
		internal static double time, realtime;
		public static readonly List<string> Output = new List<string>();
		public static readonly List<Exception> Errors = new List<Exception>();

		sealed class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public Func<bool> ready;
			public int frame;
		}

		/// <summary>A fresh engine: no objects, scenes, input, time, tweens or recorded calls.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) DestroyNow(g);
			scenes.Clear(); loads.Clear(); routines.Clear(); toDestroy.Clear(); Output.Clear(); Errors.Clear();
			sceneIndex = -1; frame = 0; time = realtime = 0;
			Time.timeScale = 1;
			Input.held = Input.wasHeld = false;
			Input.keys.Clear(); Input.lastKeys.Clear();
			GUI.color = Color.white;
			GUI.lastAlpha = -1;
			Application.Reset();
			DG.Tweening.Tween.all.Clear();
			Vungle.loaded.Clear();
			Advertisements.Advertisement.ready.Clear();
		}

		/// <summary>Registers a scene; its build index is the order of registration.</summary>
		public static void AddScene(string name, Action build) => scenes.Add((name, build));
		internal static int IndexOf(string name) => scenes.FindIndex(s => s.name == name);
		internal static string SceneName => sceneIndex < 0 ? "" : scenes[sceneIndex].name;

		internal static AsyncOperation QueueLoad(int index)
		{
			if (index < 0 || index >= scenes.Count) {
				Print("Scene " + index + " couldn't be loaded: it is not registered");
				return null;
			}
			AsyncOperation operation = new AsyncOperation();
			loads.Add((index, operation));
			return operation;
		}

		/// <summary>Destroys all but the kept objects, builds the scene, then wakes its objects.</summary>
		public static void LoadScene(int index)
		{
			foreach (GameObject g in objects.ToArray()) {
				if (!g.destroyed && !g.transform.root.gameObject.kept) DestroyNow(g);
			}
			sceneIndex = index;
			building = new List<MonoBehaviour>();
			scenes[index].build();
			List<MonoBehaviour> built = building;
			building = null;
			foreach (MonoBehaviour m in built) {
				if (m && m.gameObject.activeInHierarchy) m.Enable();
			}
			Print("scene " + SceneName + " loaded");
		}

		/// <summary>One frame: mouse messages, Start, Update, coroutines, tweens, OnGUI, destroys, scene loads.</summary>
		public static void Step(float deltaTime = 1f / 60f)
		{
			frame++;
			realtime += deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			time += Time.deltaTime;
			Input.SendMouseEvents();
			MonoBehaviour[] all = Behaviours();
			foreach (MonoBehaviour m in all) {
				if (Live(m) && !m.started) {
					m.started = true;
					m.Send("Start");
				}
			}
			foreach (MonoBehaviour m in all) {
				if (Live(m) && m.started) m.Send("Update");
			}
			foreach (Routine r in routines.ToArray()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame != frame && r.ready() && !Advance(r)) routines.Remove(r);
			}
			DG.Tweening.Tween.UpdateAll(Time.deltaTime);
			// OnGUI runs once for each GUI event of the frame: the layout, then the repaint.
			foreach (EventType type in new[] { EventType.Layout, EventType.Repaint }) {
				// Only Layout and Repaint events are sent, so OnGUI never sees the mouse or
				// keyboard events that Unity also passes to it.
				Event.current = new Event { type = type };
				foreach (MonoBehaviour m in Behaviours()) {
					if (Live(m) && m.started) m.Send("OnGUI");
				}
			}
			foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
			toDestroy.Clear();
			(int index, AsyncOperation operation)[] pending = loads.ToArray();
			loads.Clear();
			foreach ((int index, AsyncOperation operation) in pending) {
				// A queued load completes at the end of the step that queued it, while Unity
				// spreads an async load over later frames.
				LoadScene(index);
				operation.done = true;
			}
			Input.EndFrame();
		}

		public static void Run(float seconds, float deltaTime = 1f / 60f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Step(deltaTime);
		}

		static MonoBehaviour[] Behaviours() => objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		static bool Live(MonoBehaviour m) => m && m.awoken && m.enabled && m.gameObject.activeInHierarchy;

		/// <summary>
		/// The pointer, seen both as the mouse and as the first touch, in world units as the camera
		/// showed them when it went down, so that a drag that pans the camera stays under the finger.
		/// </summary>
		public static void PointerDown(Vector2 world)
		{
			view = Camera.main.transform.position;
			PointerMove(world);
			Input.held = true;
		}

		public static void PointerMove(Vector2 world) => Input.pointer = Camera.main.WorldToScreenPoint(world, view);
		public static void PointerUp() => Input.held = false;

		public static void Key(KeyCode key, bool down)
		{
			if (down) Input.keys.Add(key);
			else Input.keys.Remove(key);
		}

		/// <summary>Clicks the UI button on the object, if it is shown.</summary>
		public static bool Click(GameObject target)
		{
			Button button = target.GetComponent<Button>();
			if (button == null || !target.activeInHierarchy) {
				Print(target.name + " can't be clicked now");
				return false;
			}
			if (EventSystem.current) EventSystem.current.currentSelectedGameObject = target;
			button.onClick.Invoke();
			return true;
		}

		internal static void Print(string line)
		{
			Console.WriteLine(line);
			Output.Add(line);
		}

		// A change that a player would see or hear; nothing is printed while a scene is built.
		internal static void Show(string line)
		{
			if (building == null) Print(line);
		}

		// Script code runs through here: an exception is logged and the frame goes on, as in the engine.
		internal static void Call(Action action)
		{
			try {
				action();
			} catch (Exception e) {
				Exception error = e is TargetInvocationException t ? t.InnerException : e;
				Errors.Add(error);
				Print("Exception: " + error);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Advance(r)) routines.Add(r);
			return new Coroutine();
		}

		static bool Advance(Routine r)
		{
			bool more = false;
			Call(() => more = r.body.MoveNext());
			if (more) {
				r.frame = frame;
				r.ready = r.body.Current is YieldInstruction wait ? wait.Until() : () => true;
			}
			return more;
		}

		/// <summary>
		/// Objects and components go away without OnDisable or OnDestroy messages, which Unity
		/// sends.
		/// </summary>
		internal static void DestroyNow(Object o)
		{
			if (o is GameObject g) {
				foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
				g.transform.parent?.children.Remove(g.transform);
				objects.Remove(g);
				foreach (Component c in g.components) c.destroyed = true;
			} else if (o is Component c) {
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// Screen size is fixed at 1920 by 1080 and settable here; in Unity it is read-only and
		/// follows the display.
		/// </summary>
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string persistentDataPath { get; set; } = Path.GetTempPath();
		/// <summary>
		/// Identifier and reachability are fixed, settable values here, whereas Unity reports them
		/// read-only from the device.
		/// </summary>
		public static string identifier { get; set; } = "com.example.playhouse";
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string openedURL { get; private set; }
		public static bool quitRequested { get; private set; }

		public static void OpenURL(string url)
		{
			// The URL is only recorded and printed; Unity opens it.
			openedURL = url;
			Host.Print("open URL " + url);
		}

		public static void Quit()
		{
			// Only a flag is set and the program keeps running, whereas Unity quits the player.
			quitRequested = true;
			Host.Print("quit asked");
		}

		internal static void Reset()
		{
			openedURL = null;
			quitRequested = false;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Print(message?.ToString());
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static bool held, wasHeld;
		internal static Vector3 pointer, lastPointer;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		static GameObject mouseTarget;

		public static Vector3 mousePosition => pointer;
		/// <summary>
		/// Only button 0 is ever pressed; other buttons always give false, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
		public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
		public static bool GetMouseButton(int button) => button == 0 && held;
		/// <summary>
		/// The pointer doubles as one touch, from press through the first step after release; in
		/// Unity a mouse gives no touches.
		/// </summary>
		public static int touchCount => held || wasHeld ? 1 : 0;

		public static Touch GetTouch(int index) => new Touch {
			position = pointer,
			phase = GetMouseButtonDown(0) ? TouchPhase.Began : !held ? TouchPhase.Ended : pointer != lastPointer ? TouchPhase.Moved : TouchPhase.Stationary
		};

		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);

		// OnMouseDown, OnMouseDrag and OnMouseUp go to the topmost collider under the pointer.
		internal static void SendMouseEvents()
		{
			if (GetMouseButtonDown(0)) {
				mouseTarget = Topmost();
				Send("OnMouseDown");
			} else if (held) {
				Send("OnMouseDrag");
			} else if (wasHeld) {
				Send("OnMouseUp");
				mouseTarget = null;
			}
		}

		static GameObject Topmost()
		{
			if (!Camera.main) return null;
			Vector2 point = Camera.main.ScreenToWorldPoint(pointer);
			return Physics2D.OverlapCircleAll(point, 0f)
				.OrderBy(c => c.GetComponent<SpriteRenderer>()?.sortingOrder ?? int.MinValue)
				.LastOrDefault()?.gameObject;
		}

		static void Send(string message)
		{
			if (!mouseTarget) return;
			foreach (MonoBehaviour m in mouseTarget.components.OfType<MonoBehaviour>().ToArray()) {
				if (m.enabled) m.Send(message);
			}
		}

		internal static void EndFrame()
		{
			// A press outside the UI clears its selection once the scripts have seen the frame.
			if (GetMouseButtonDown(0) && EventSystem.current) EventSystem.current.currentSelectedGameObject = null;
			wasHeld = held;
			lastPointer = pointer;
			lastKeys = new HashSet<KeyCode>(keys);
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;

		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

		float UnitsPerPixel => 2f * orthographicSize / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			Vector3 c = transform.position;
			// The projection is always orthographic and the orthographic field is ignored, while
			// Unity projects in perspective when it is false.
			return new Vector3(c.x + (screen.x - Screen.width / 2f) * UnitsPerPixel, c.y + (screen.y - Screen.height / 2f) * UnitsPerPixel, c.z + screen.z);
		}

		internal Vector3 WorldToScreenPoint(Vector3 world, Vector3 c)
		{
			return new Vector3(Screen.width / 2f + (world.x - c.x) / UnitsPerPixel, Screen.height / 2f + (world.y - c.y) / UnitsPerPixel, 0);
		}
	}

	public class YieldInstruction
	{
		internal virtual Func<bool> Until() => () => true;
	}

	/// <summary>
	/// Yielding a Coroutine resumes on the next frame here, since Coroutine keeps the default wait;
	/// in Unity it waits for that coroutine to finish.
	/// </summary>
	public sealed class Coroutine : YieldInstruction { }

	/// <summary>Waits in scaled time, so it stalls while timeScale is 0.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
		internal override Func<bool> Until()
		{
			double end = Host.time + seconds - 1e-5;
			return () => Host.time >= end;
		}
	}

	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		readonly float seconds;
		public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
		internal override Func<bool> Until()
		{
			double end = Host.realtime + seconds - 1e-5;
			return () => Host.realtime >= end;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		public virtual bool isDone => done;
		internal override Func<bool> Until() => () => isDone;
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { name = Host.SceneName };
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Host.QueueLoad(Host.IndexOf(sceneName));
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Host.QueueLoad(sceneBuildIndex);
	}
}

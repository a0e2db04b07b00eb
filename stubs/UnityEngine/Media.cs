// Stand-in for the Unity engine's renderers, textures, GUI, audio, animation and particles: they keep what they are told
// and print one line when what a player would see or hear changes. Nothing is drawn or played.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public enum TextureFormat { RGBA32, DXT1 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// The format and mipChain arguments are ignored.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
	}

	/// <summary>100 pixels to a world unit, pivot at the centre.</summary>
	public class Sprite : Object
	{
		internal Rect rect;
		/// <summary>
		/// The pivot argument is ignored, whereas Unity places the sprite's origin by it.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { rect = rect, name = texture.name };
	}

	public class Renderer : Component
	{
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		Sprite shown;
		Color tint = Color.white;
		public Vector2 size;

		public Sprite sprite {
			get => shown;
			set {
				if (shown != value) Host.Show(name + " shows sprite " + value?.name);
				shown = value;
			}
		}

		public Color color {
			get => tint;
			set {
				if (!tint.Equals(value)) Host.Show(name + " turns " + value);
				tint = value;
			}
		}

		public Bounds bounds {
			get {
				Vector3 scale = transform.lossyScale;
				// Size is always 100 pixels a unit and rotation is ignored; Unity uses the
				// sprite's own pixels per unit and bounds the rotated sprite.
				float w = sprite == null ? 0 : sprite.rect.width / 100f, h = sprite == null ? 0 : sprite.rect.height / 100f;
				return new Bounds(transform.position, new Vector3(Math.Abs(w * scale.x), Math.Abs(h * scale.y), 0));
			}
		}
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];
		public void SetVertexCount(int count) => positions = new Vector3[count];

		public void SetPosition(int index, Vector3 position) => positions[index] = position;
	}

	public static class GUI
	{
		internal static float lastAlpha = -1;
		public static Color color = Color.white;
		public static int depth;

		/// <summary>A full-screen overlay: prints when it becomes fully clear or fully opaque. It draws on the repaint alone.</summary>
		public static void DrawTexture(Rect position, Texture image)
		{
			if (Event.current?.type != EventType.Repaint) return;
			if (color.a != lastAlpha && (color.a == 0 || color.a == 1)) Host.Print(color.a == 0 ? "screen faded in" : "screen faded to black");
			lastAlpha = color.a;
		}
	}

	public enum EventType { Layout, Repaint }

	/// <summary>The GUI event that OnGUI is running for.</summary>
	public class Event
	{
		public static Event current { get; internal set; }
		public EventType type { get; internal set; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Host.Print(name + " plays " + clip?.name + (loop ? " (looping)" : ""));
		}

		public void Stop()
		{
			if (isPlaying) Host.Print(name + " stops " + clip?.name);
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip once)
		{
			if (once != null) Host.Print(name + " plays " + once.name);
		}
	}

	public class AnimationClip : Object { }

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips = new AnimationClip[0];
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public string state { get; private set; }

		public void Play(string stateName)
		{
			if (state != stateName) Host.Print(name + " animates " + stateName);
			state = stateName;
		}
	}

	public class ParticleSystem : Component
	{
		MinMaxGradient color;
		public bool isPlaying { get; private set; }
		public MainModule main => new MainModule(this);

		public void Play()
		{
			if (!isPlaying) Host.Print(name + " particles start");
			isPlaying = true;
		}

		public void Stop()
		{
			if (isPlaying) Host.Print(name + " particles stop");
			isPlaying = false;
		}

		public struct MainModule
		{
			readonly ParticleSystem system;
			internal MainModule(ParticleSystem system) { this.system = system; }
			public MinMaxGradient startColor { get => system.color; set => system.color = value; }
		}

		public struct MinMaxGradient
		{
			public Color colorMin, colorMax;
			public MinMaxGradient(Color min, Color max) { colorMin = min; colorMax = max; }
		}
	}
}

// Stand-in for the Unity engine's UI and event system: buttons are clicked through Host.Click.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; private set; }
		public GameObject currentSelectedGameObject { get; internal set; }
		void OnEnable() => current = this;
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		Sprite shown;
		public Color color = Color.white;

		public Sprite sprite {
			get => shown;
			set {
				if (shown != value) Host.Show(name + " shows sprite " + value?.name);
				shown = value;
			}
		}
	}

	public class Button : MonoBehaviour
	{
		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			readonly List<Action> calls = new List<Action>();
			public void AddListener(Action call) => calls.Add(call);
			public void Invoke()
			{
				foreach (Action call in calls.ToArray()) Host.Call(call);
			}
		}
	}
}

// Named by a using in src/AudienceNetwork; nothing in it is used.
namespace UnityEngine.SocialPlatforms
{
	internal static class Placeholder { }
}

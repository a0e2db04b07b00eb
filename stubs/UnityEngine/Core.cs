// Stand-in for the Unity engine (UnityEngine): objects, components, the hierarchy and script messages. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		readonly int id = ++lastId;
		string objectName;
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }
		public int GetInstanceID() => id;
		public override string ToString() => name;
		public override bool Equals(object other) => other is Object o && this == o;
		public override int GetHashCode() => id;

		static bool Alive(Object o) => !(o is null) && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		// A destroyed object equals null, as in the engine.
		public static bool operator ==(Object a, Object b) => a is null || b is null ? !Alive(a) && !Alive(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object o) => Host.toDestroy.Add(o);
		public static void DestroyImmediate(Object o) => Host.DestroyNow(o);
		/// <summary>
		/// Marks the root of the object's hierarchy, so a child keeps its whole tree; the engine
		/// applies this only to root objects and warns for a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) => ((o as GameObject) ?? ((Component)o).gameObject).transform.root.gameObject.kept = true;
		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object =>
			Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public int layer;
		/// <summary>
		/// Any string is accepted as a tag here, while the engine throws when a tag not defined in
		/// the project is set.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Host.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Host.Show(name + (value ? " shown" : " hidden"));
			// Hiding sends no OnDisable here, unlike the engine; showing wakes and enables every
			// behaviour now active in the hierarchy.
			if (activeInHierarchy) {
				foreach (MonoBehaviour m in GetComponentsInChildren<MonoBehaviour>()) m.Enable();
			}
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour m) {
				// While a scene is built, Awake waits until every object of it exists.
				if (Host.building != null) Host.building.Add(m);
				else if (activeInHierarchy) m.Enable();
			}
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children) child.gameObject.Collect(found, includeInactive);
		}

		public bool CompareTag(string value) => tag == value;
		public static GameObject[] FindGameObjectsWithTag(string value) =>
			Host.objects.Where(g => g.activeInHierarchy && g.tag == value).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public bool CompareTag(string value) => gameObject.CompareTag(value);
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled {
			get => on;
			set {
				if (on == value) return;
				on = value;
				// Turning a behaviour off sends no OnDisable here, unlike the engine.
				if (value && this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy) m.Send("OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal bool awoken, started;

		internal void Enable()
		{
			if (Host.building != null) return;
			if (!awoken) {
				awoken = true;
				Send("Awake");
			}
			if (enabled) Send("OnEnable");
		}

		// Messages are found by name on the most derived type first, private ones too.
		internal void Send(string message)
		{
			if (!messages.TryGetValue((GetType(), message), out MethodInfo method)) {
				for (Type t = GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				}
				messages[(GetType(), message)] = method;
			}
			if (method != null) Host.Call(() => method.Invoke(this, null));
		}

		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation;

		public Transform parent { get => parentTransform; set => SetParent(value); }

		// Keeps the world position, rotation and scale, as the engine does.
		public void SetParent(Transform newParent)
		{
			Vector3 worldPosition = position, worldScale = lossyScale;
			Quaternion worldRotation = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			position = worldPosition;
			rotation = worldRotation;
			localScale = newParent == null ? worldScale : Divide(worldScale, newParent.lossyScale);
		}

		public Vector3 lossyScale => parent == null ? localScale : Multiply(parent.lossyScale, localScale);

		// Rotation is not applied to positions: the stand-in composes position and scale only.
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + Multiply(parent.lossyScale, localPosition);
			set => localPosition = parent == null ? value : Divide(value - parent.position, parent.lossyScale);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : Quaternion.Euler(parent.rotation.eulerAngles + localRotation.eulerAngles);
			set => localRotation = parent == null ? value : Quaternion.Euler(value.eulerAngles - parent.rotation.eulerAngles);
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform root => parent == null ? this : parent.root;

		static Vector3 Multiply(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		static float Divide(float a, float b) => b == 0 ? a : a / b;
		static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(Divide(a.x, b.x), Divide(a.y, b.y), Divide(a.z, b.z));
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}

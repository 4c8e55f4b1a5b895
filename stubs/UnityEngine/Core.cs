// Stand-in for the Unity engine's core (UnityEngine): not the engine. Objects, components, the
// messages Unity sends to scripts, transforms, cloning, time, input and the application, as far as
// the game's scripts and its start need them. Nothing renders; the host (Host.cs) runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		[NonSerialized] internal readonly int id = ++lastId;
		[NonSerialized] internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		/// <summary>
		/// A destroyed object equals null, as in Unity.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
		public override int GetHashCode() { return id; }
		/// <summary>
		/// This stub gives the short type name, as in "Player (Transform)". Unity gives the full
		/// one, as in "Player (UnityEngine.Transform)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static T Instantiate<T>(T original) where T : Object
		{
			return Cloner.Instantiate(original, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Cloner.Instantiate(original, new Tuple<Vector3, Quaternion>(position, rotation));
		}

		/// <summary>
		/// Takes effect at the end of the frame, t seconds on.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj) Host.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			// For an object that has a parent, this stub keeps its whole root hierarchy. Unity's
			// DontDestroyOnLoad works only on root objects, and components on them, and warns
			// otherwise.
			go.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Component c in Host.FindAll<Component>())
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true, keep;
		/// <summary>
		/// This stub accepts any string as a tag, and CompareTag just compares strings. Unity
		/// throws when a tag that is not defined is set, and reports an error when CompareTag is
		/// given one.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		/// <summary>
		/// Passing typeof(RectTransform) gives the object a RectTransform, as UI objects have.
		/// </summary>
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Attach(Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
			Host.objects.Add(this);
			foreach (Type t in types)
				if (t != typeof(RectTransform)) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy { get { return activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			activeFlag = value;
			Host.Refresh(this);
		}

		public bool CompareTag(string t) { return tag == t; }

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour b) Host.behaviours.Add(b);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// Awake and OnEnable come at once when the object is active, as in Unity.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour b) Host.Sync(b);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return default(T);
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		/// <summary>
		/// Self first, then the children depth first; inactive objects only when asked for.
		/// </summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Host.Subtree(this))
				if (includeInactive || go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t && !c.destroyed) found.Add(t);
			return found.ToArray();
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b) Host.Send(b, methodName, value);
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string t) { return go.tag == t; }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }

		/// <summary>
		/// This stub also searches inactive objects on the way up. Unity's GetComponentInParent
		/// without includeInactive finds components only on active objects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (this is MonoBehaviour b) Host.Sync(b);
			}
		}
	}

	/// <summary>
	/// Scripts. Their messages (Awake, Start, Update...) are found by name and sent by the host.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, live, started;

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.Call(this, methodName, Time.time + time));
		}

		public void CancelInvoke(string methodName)
		{
			Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Host.Find(GetType(), methodName, 0).Invoke(this, null));
		}

		/// <summary>
		/// Runs to its first yield at once; it stops when the object is deactivated or destroyed.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Host.Resume(new Host.Call(this, routine));
			return new Coroutine();
		}
	}

	public sealed class Coroutine { }

	public sealed class WaitForEndOfFrame { }

	/// <summary>
	/// The game turns only about z: world positions follow the parents' position, z rotation and
	/// scale.
	/// </summary>
	public class Transform : Component
	{
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		Vector3 localAngles;

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// Keeps the world pose, as Unity's does.
		/// </summary>
		public void SetParent(Transform newParent)
		{
			Vector3 pos = position, scale = lossyScale;
			float angle = eulerAngles.z;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			position = pos;
			eulerAngles = new Vector3(localAngles.x, localAngles.y, angle);
			Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
			localScale = new Vector3(scale.x / parentScale.x, scale.y / parentScale.y, scale.z / parentScale.z);
			Host.Refresh(gameObject);
		}

		internal void SetParentRaw(Transform newParent)
		{
			parentTransform = newParent;
			newParent.children.Add(this);
		}

		float worldAngle { get { return localAngles.z + (parentTransform == null ? 0 : parentTransform.worldAngle); } }

		public Vector3 lossyScale
		{
			get
			{
				Vector3 p = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 scaled = new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			Vector3 local = localPosition + Turn(scaled, localAngles.z);
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentTransform != null) p = parentTransform.InverseTransformPoint(p);
			Vector3 v = Turn(p - localPosition, -localAngles.z);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		static Vector3 Turn(Vector3 v, float degrees)
		{
			double r = degrees * Mathf.Deg2Rad, c = Math.Cos(r), s = Math.Sin(r);
			return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
		}

		static float Wrap(float a)
		{
			a %= 360f;
			return a < 0 ? a + 360f : a;
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return new Vector3(Wrap(localAngles.x), Wrap(localAngles.y), Wrap(localAngles.z)); }
			set { localAngles = value; }
		}

		public Vector3 eulerAngles
		{
			get { return new Vector3(Wrap(localAngles.x), Wrap(localAngles.y), Wrap(worldAngle)); }
			set { localAngles = new Vector3(value.x, value.y, value.z - (parentTransform == null ? 0 : parentTransform.worldAngle)); }
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);

		public enum Axis { Horizontal, Vertical }

		/// <summary>
		/// In this stub, rect always centres on the middle, and SetSizeWithCurrentAnchors writes
		/// sizeDelta directly. In Unity both depend on pivot and anchors, and they match this stub
		/// only for a centred pivot and anchors that meet at one point.
		/// </summary>
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			if (axis == Axis.Horizontal) sizeDelta.x = size;
			else sizeDelta.y = size;
		}
	}

	public static class Time
	{
		public static float time { get { return Host.time; } }
		public static float deltaTime { get { return Host.deltaTime; } }
	}

	public static class Input
	{
		public static Vector3 acceleration { get { return Host.tilt; } }
		public static int touchCount { get { return Host.touchCount; } }
	}

	public static class Screen
	{
		public static int width { get { return Host.screenWidth; } }
		public static int height { get { return Host.screenHeight; } }
	}

	/// <summary>
	/// The stand-in plays a device build, so isEditor is false. Levels are the host's scenes.
	/// </summary>
	public static class Application
	{
		public static int targetFrameRate;
		public static bool isEditor { get { return false; } }
		public static string persistentDataPath { get { return Host.saveFolder; } }
		public static string loadedLevelName { get { return Host.currentScene; } }

		/// <summary>
		/// The scene loads at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name) { Host.pendingScene = name; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(message); }

		public static void LogError(object message) { Host.Print("ERROR: " + message); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		/// <summary>
		/// This stub drops the header text. Unity's HeaderAttribute keeps it in its header field.
		/// </summary>
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}

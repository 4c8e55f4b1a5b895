// Stand-in for the Unity engine's player loop: not the engine. This is the host's own API (not
// Unity's) that the start and the tests use: register and load scenes, run frames with a step, and
// play the phone's part (tilt, touches, screen size, save folder). Nothing renders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Host
	{
		public static float time, deltaTime;
		public const float fixedStep = 0.02f;
		static float fixedTime;
		static int frame;

		public static Vector3 tilt;
		public static int touchCount;
		public static int screenWidth = 1080, screenHeight = 1920;
		public static string saveFolder = "saves";
		public static string currentScene, pendingScene;

		/// <summary>
		/// Every Debug line and every error a script threw (logged and passed over, as in Unity).
		/// </summary>
		public static readonly List<string> log = new List<string>(), errors = new List<string>();
		public static bool quiet;

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static int building;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Call> invokes = new List<Call>(), coroutines = new List<Call>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

		internal class Call
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
			public IEnumerator routine;
			public bool endOfFrame;
			public int frame;

			public Call(MonoBehaviour owner, string method, float due) { this.owner = owner; this.method = method; this.due = due; }
			public Call(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
		}

		/// <summary>
		/// Drops every object and pending call, and starts the clock again, with a new save folder.
		/// </summary>
		public static void Reset(string folder)
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); behaviours.Clear(); invokes.Clear(); coroutines.Clear(); destroyQueue.Clear();
			scenes.Clear(); log.Clear(); errors.Clear();
			PhysicsWorld.touching.Clear();
			time = fixedTime = 0; frame = 0;
			currentScene = pendingScene = null;
			tilt = Vector3.zero; touchCount = 0;
			// A new launch starts at full volume.
			AudioListener.volume = 1;
			saveFolder = folder;
			Directory.CreateDirectory(folder);
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>
		/// Destroys every root not kept by DontDestroyOnLoad and builds the scene. As in a loaded
		/// scene, Awake and OnEnable come once the whole scene stands, its fields set.
		/// </summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && ReferenceEquals(go.transform.parent, null) && !go.keep) DestroyNow(go);
			currentScene = name;
			building++;
			try { scenes[name](); }
			finally { building--; }
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && ReferenceEquals(go.transform.parent, null)) Refresh(go);
		}

		public static void Run(float seconds, float step = 1f / 60f)
		{
			for (float t = 0; t < seconds - step / 2; t += step) Step(step);
		}

		/// <summary>
		/// One frame: pending Starts, fixed steps (FixedUpdate, then physics), Update, due Invokes
		/// and coroutines, then the end of the frame (WaitForEndOfFrame, destroys, a scene load).
		/// </summary>
		public static void Step(float step)
		{
			frame++;
			time += step;
			RunStarts();
			while (fixedTime + fixedStep <= time + 1e-5f)
			{
				fixedTime += fixedStep;
				deltaTime = fixedStep;
				foreach (MonoBehaviour b in Running()) Send(b, "FixedUpdate");
				PhysicsWorld.Step(fixedStep);
			}
			deltaTime = step;
			foreach (MonoBehaviour b in Running()) Send(b, "Update");
			foreach (Call c in invokes.Where(i => i.due <= time).OrderBy(i => i.due).ToList())
				if (invokes.Remove(c) && c.owner) Send(c.owner, c.method);
			foreach (Call c in coroutines.Where(c => !c.endOfFrame && c.frame < frame).ToList())
				if (coroutines.Remove(c)) Resume(c);
			foreach (Call c in coroutines.Where(c => c.endOfFrame).ToList())
				if (coroutines.Remove(c)) Resume(c);
			foreach (KeyValuePair<Object, float> d in destroyQueue.Where(d => d.Value <= time).ToList())
			{
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
			behaviours.RemoveAll(b => b.destroyed);
			objects.RemoveAll(o => o.destroyed);
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
		}

		static List<MonoBehaviour> Running() { return behaviours.Where(b => b.live && b.started && !b.destroyed).ToList(); }

		static void RunStarts()
		{
			for (bool again = true; again;)
			{
				again = false;
				for (int i = 0; i < behaviours.Count; i++)
				{
					MonoBehaviour b = behaviours[i];
					if (b.live && !b.started && !b.destroyed)
					{
						b.started = again = true;
						Send(b, "Start");
					}
				}
			}
		}

		internal static void Resume(Call c)
		{
			if (!c.owner || !c.owner.gameObject.activeInHierarchy) return;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Fail(e); return; }
			if (!more) return;
			c.endOfFrame = c.routine.Current is WaitForEndOfFrame;
			c.frame = frame;
			coroutines.Add(c);
		}

		/// <summary>
		/// Awake once, when first active in the hierarchy (even while disabled), then OnEnable or
		/// OnDisable whenever "enabled and active in hierarchy" changes.
		/// </summary>
		internal static void Sync(MonoBehaviour b)
		{
			if (building > 0 || b.destroyed) return;
			if (!b.awoken && b.gameObject.activeInHierarchy)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			bool live = b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
			if (live == b.live) return;
			b.live = live;
			Send(b, live ? "OnEnable" : "OnDisable");
		}

		/// <summary>
		/// Parents before children.
		/// </summary>
		internal static void Refresh(GameObject root)
		{
			if (building > 0) return;
			foreach (GameObject go in Subtree(root))
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b) Sync(b);
					else if (c is ParticleSystem p) p.Wake();
		}

		internal static List<GameObject> Subtree(GameObject root)
		{
			List<GameObject> list = new List<GameObject> { root };
			for (int i = 0; i < list.Count; i++)
				list.InsertRange(i + 1, list[i].transform.children.Select(t => t.gameObject));
			return list;
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			List<Component> parts = obj is GameObject go ? Subtree(go).SelectMany(g => g.components).ToList() : new List<Component>();
			if (obj is Component single) parts.Add(single);
			foreach (Component c in parts)
				if (c is MonoBehaviour b && b.live)
				{
					b.live = false;
					Send(b, "OnDisable");
				}
			foreach (Component c in parts)
			{
				c.destroyed = true;
				if (obj is GameObject) c.gameObject.destroyed = true;
			}
			obj.destroyed = true;
			if (obj is GameObject root && !ReferenceEquals(root.transform.parent, null)) root.transform.parent.children.Remove(root.transform);
			if (obj is Component part) part.gameObject.components.Remove(part);
		}

		/// <summary>
		/// Live components of T on active objects, for the host and the engine's own parts.
		/// </summary>
		public static List<T> FindAll<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (GameObject go in objects)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t && !c.destroyed) found.Add(t);
			return found;
		}

		/// <summary>
		/// Messages are found by name on the most derived type, private or not.
		/// </summary>
		internal static MethodInfo Find(Type type, string name, int args)
		{
			Tuple<Type, string, int> key = Tuple.Create(type, name, args);
			if (methods.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return methods[key] = m;
		}

		internal static void Send(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = Find(b.GetType(), name, arg == null ? 0 : 1);
			if (m == null) return;
			try { m.Invoke(b, arg == null ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Fail(e.InnerException); }
		}

		static void Fail(Exception e)
		{
			errors.Add(e.ToString());
			Print("ERROR: " + e);
		}

		internal static void Print(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			log.Add(line);
			if (!quiet) Console.WriteLine(line);
		}
	}

	/// <summary>
	/// Instantiate: a new object of each component's type, serialized fields copied, references
	/// inside the cloned hierarchy pointed at their clones, references outside it kept.
	/// </summary>
	static class Cloner
	{
		static readonly Assembly engine = typeof(Object).Assembly;

		internal static T Instantiate<T>(T original, Tuple<Vector3, Quaternion> pose) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<object, object> pair in map.ToList())
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			copy.name = source.name + "(Clone)";
			Transform t = copy.transform;
			t.localPosition = pose == null ? source.transform.position : pose.Item1;
			t.localEulerAngles = pose == null ? source.transform.eulerAngles : new Vector3(0, 0, pose.Item2.eulerZ);
			t.localScale = source.transform.lossyScale;
			Host.Refresh(copy);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			go.activeFlag = source.activeFlag;
			go.tag = source.tag;
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.SetParentRaw(parent);
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
					go.Attach(clone);
					map[c] = clone;
				}
			foreach (Transform child in source.transform.children.ToArray())
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static bool IsClosure(Type t) { return t.IsDefined(typeof(CompilerGeneratedAttribute), false); }

		/// <summary>
		/// The game's fields as Unity serializes them: public or [SerializeField], of a type it
		/// can save. Stand-in components and closures copy all their state.
		/// </summary>
		static bool Serialized(FieldInfo f)
		{
			if (f.IsNotSerialized || f.IsStatic) return false;
			Type owner = f.DeclaringType;
			if (owner.Assembly == engine || IsClosure(owner)) return true;
			return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && CanSave(f.FieldType);
		}

		static bool CanSave(Type t)
		{
			if (t.IsArray) return CanSave(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return CanSave(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == engine
				|| t.Assembly != typeof(int).Assembly && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t);
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f)) f.SetValue(target, Copy(f.GetValue(source), map));
		}

		static object Copy(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			if (map.TryGetValue(value, out object mapped)) return mapped;
			Type t = value.GetType();
			if (value is Object) return value;
			if (value is Delegate d)
			{
				Delegate result = null;
				foreach (Delegate part in d.GetInvocationList())
					result = Delegate.Combine(result, part.Target == null ? part : Delegate.CreateDelegate(t, Copy(part.Target, map), part.Method));
				return result;
			}
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && t.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in list) copy.Add(Copy(item, map));
				return copy;
			}
			if (value is IDictionary) return Activator.CreateInstance(t, value);
			if (t.Assembly == typeof(int).Assembly || (t.IsValueType && t.Assembly == engine)) return value;
			if (!(t.IsSerializable || IsClosure(t) || t.Assembly == engine)) return value;
			object clone = RuntimeHelpers.GetUninitializedObject(t);
			if (!t.IsValueType) map[value] = clone;
			CopyFields(value, clone, map);
			return clone;
		}
	}
}

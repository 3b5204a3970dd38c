// Stand-in for the Unity player itself, which is not rebuilt: the scene's objects, the lifecycle
// (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnApplicationPause / Quit), coroutines on
// scaled time, messages by method name, Instantiate and Destroy, scene loading and the frame loop.
// Not Unity API: the host program and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		internal int readyFrame;
		internal double resumeTime = double.NegativeInfinity;
		internal Coroutine waitingOn;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Engine
	{
		/// <summary>
		/// Every frame advances the clock by exactly this step, while the Unity player's frame time
		/// follows the real clock.
		/// </summary>
		const float FrameStep = 1f / 60f;

		// The host's scene set-up: LoadScene runs it, and so does Application.LoadLevel.
		public static Action SceneSetup;
		// Where Debug.Log and the exceptions that reach the engine go.
		public static Action<string> Output = Console.WriteLine;
		public static string DataPath = ".";
		public static int ExceptionCount;

		internal static readonly object[] NoArgs = new object[0];
		internal static readonly List<BoxCollider> colliders = new List<BoxCollider>();
		internal static readonly List<Camera> cameras = new List<Camera>();
		internal static Touch[] touches = new Touch[0];

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, List<GameObject>> byName = new Dictionary<string, List<GameObject>>();
		static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Touch> pendingTouches = new List<Touch>();
		static readonly List<Action> posted = new List<Action>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static bool building;
		static bool loadPending;
		static int frame;

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		// Everything back to a fresh start of the program: no scene, clock and random at zero,
		// stored preferences read again from disk, plug-ins as they start.
		public static void Reset()
		{
			ClearScene();
			frame = 0;
			ExceptionCount = 0;
			loadPending = false;
			pendingTouches.Clear();
			posted.Clear();
			Time.Reset();
			Random.Reset();
			PlayerPrefs.Reset();
			PreviewLabs.PlayerPrefs.Reset();
			GoogleIAB.Reset();
		}

		public static void LoadScene()
		{
			building = true;
			try { SceneSetup(); }
			finally { building = false; }
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						Awaken(c);
		}

		// One frame: the plug-ins' answers, Start for the scripts that have not started, Update, the coroutines that are
		// due, then the destroyed objects go and a requested level loads.
		public static void Frame()
		{
			frame++;
			Time.Advance(FrameStep);
			touches = pendingTouches.ToArray();
			pendingTouches.Clear();
			Action[] answers = posted.ToArray();
			posted.Clear();
			foreach (Action answer in answers)
			{
				try { answer(); }
				catch (Exception e) { Report(e); }
			}
			bool starting = true;
			while (starting)
			{
				starting = false;
				foreach (MonoBehaviour m in scripts.ToArray())
					if (!m.started && m.awakened && Runs(m))
					{
						m.started = true;
						starting = true;
						Call(m, "Start", NoArgs);
					}
			}
			foreach (MonoBehaviour m in scripts.ToArray())
				if (m.started && Runs(m))
					Update(m);
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done)
					continue;
				if (!c.owner || !c.owner.owner.activeInHierarchy)
					c.done = true;
				else if (frame >= c.readyFrame && Time.exact >= c.resumeTime && (c.waitingOn == null || c.waitingOn.done))
					Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			EndOfFrame();
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / FrameStep); n > 0; n--)
				Frame();
		}

		// A touch delivered with the next frame.
		public static void Touch(int fingerId, TouchPhase phase, Vector2 position)
		{
			Touch touch = new Touch();
			touch.fingerId = fingerId;
			touch.phase = phase;
			touch.position = position;
			pendingTouches.Add(touch);
		}

		public static void Pause(bool paused) { CallAll("OnApplicationPause", new object[] { paused }); }

		// As the player quits: OnApplicationQuit, Unity's PlayerPrefs written, the scene unloaded.
		public static void Quit()
		{
			CallAll("OnApplicationQuit", NoArgs);
			PlayerPrefs.Save();
			ClearScene();
		}

		// An application message to every awake script of an active object.
		static void CallAll(string method, object[] args)
		{
			foreach (MonoBehaviour m in scripts.ToArray())
				if (m.awakened && !m.destroyed && m.owner.activeInHierarchy)
					Call(m, method, args);
		}

		/// <summary>
		/// The level name is ignored: any request reloads, at the end of the frame, the one scene
		/// that SceneSetup builds, whereas Unity loads the level that is named.
		/// </summary>
		internal static void LoadLevel(string name) { loadPending = true; }

		// A plug-in's answer, delivered at the start of the next frame.
		internal static void Post(Action answer) { posted.Add(answer); }

		internal static void Report(Exception e)
		{
			ExceptionCount++;
			Output("Exception: " + e);
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Rename(GameObject go, string old)
		{
			List<GameObject> named;
			if (old != null && byName.TryGetValue(old, out named))
				named.Remove(go);
			if (go.name == null)
				return;
			if (!byName.TryGetValue(go.name, out named))
				byName[go.name] = named = new List<GameObject>();
			named.Add(go);
		}

		internal static GameObject Find(string name)
		{
			List<GameObject> named;
			if (byName.TryGetValue(name, out named) && named.Count > 0)
			{
				foreach (GameObject go in named)
					if (go.activeInHierarchy)
						return go;
				return null;
			}
			GameObject placeholder = new GameObject(name);
			placeholder.placeholder = true;
			return placeholder;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!go.components.Exists(c => need.type.IsInstanceOfType(c)))
					AddComponent(go, need.type);
			Component added = (Component)Activator.CreateInstance(type, true);
			Attach(go, added);
			if (go.inScene && !building && go.activeInHierarchy)
				Awaken(added);
			return added;
		}

		static void Attach(GameObject go, Component c)
		{
			c.owner = go;
			go.components.Add(c);
			if (!go.inScene)
				return;
			if (c is MonoBehaviour)
				scripts.Add((MonoBehaviour)c);
			if (c is BoxCollider)
				colliders.Add((BoxCollider)c);
			if (c is Camera)
				cameras.Add((Camera)c);
		}

		static bool Runs(MonoBehaviour m) { return !m.destroyed && m.enabled && m.owner.activeInHierarchy; }

		static void Awaken(Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m == null || m.awakened || m.destroyed)
				return;
			m.awakened = true;
			Call(m, "Awake", NoArgs);
			if (m.enabled && !m.destroyed)
				Call(m, "OnEnable", NoArgs);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (!go.inScene || building)
				return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m == null || m.destroyed)
					continue;
				if (nowActive)
				{
					if (!m.awakened)
						Awaken(m);
					else if (m.enabled)
						Call(m, "OnEnable", NoArgs);
				}
				else
				{
					if (m.awakened && m.enabled)
						Call(m, "OnDisable", NoArgs);
					StopCoroutines(m);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.owner.active)
					ActivationChanged(child.owner, nowActive);
		}

		static void StopCoroutines(MonoBehaviour m)
		{
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, m))
					c.done = true;
		}

		// Messages by method name, as SendMessage does it: the method with the given number of
		// arguments whose parameter takes the value, else one without parameters. A method that
		// returns an IEnumerator runs as a coroutine.
		internal static void SendMessage(GameObject go, string method, object[] args, SendMessageOptions options)
		{
			if (!go.activeInHierarchy)
				return;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && !m.destroyed && Call(m, method, args))
					received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + method + " has no receiver!");
		}

		internal static bool Call(MonoBehaviour m, string method, params object[] args)
		{
			MethodInfo info = FindMethod(m.GetType(), method, args);
			if (info == null)
				return false;
			object result;
			try
			{
				result = info.Invoke(m, info.GetParameters().Length == 0 ? NoArgs : args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return true;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null)
				StartCoroutine(m, routine);
			return true;
		}

		static MethodInfo FindMethod(Type type, string name, object[] args)
		{
			foreach (MethodInfo info in Methods(type, name))
			{
				ParameterInfo[] parameters = info.GetParameters();
				if (parameters.Length != args.Length)
					continue;
				bool fits = true;
				for (int i = 0; i < args.Length; i++)
					fits &= args[i] == null ? !parameters[i].ParameterType.IsValueType : parameters[i].ParameterType.IsInstanceOfType(args[i]);
				if (fits)
					return info;
			}
			if (args.Length > 0)
				return FindMethod(type, name, NoArgs);
			return null;
		}

		// The instance methods of that name, the most derived first.
		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (methods.TryGetValue(key, out found))
				return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
				foreach (MethodInfo info in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (info.Name == name && !info.IsAbstract)
						list.Add(info);
			return methods[key] = list.ToArray();
		}

		static void Update(MonoBehaviour m)
		{
			if (m.update == null)
			{
				MethodInfo info = FindMethod(m.GetType(), "Update", NoArgs);
				m.update = info == null || info.ReturnType != typeof(void) ? (Action)(() => { }) : (Action)Delegate.CreateDelegate(typeof(Action), m, info);
			}
			try { m.update(); }
			catch (Exception e) { Report(e); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.owner.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		// Runs a coroutine to its next yield and notes what it waits for: a frame, seconds of
		// scaled time, or another coroutine (a nested IEnumerator is started as one).
		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				c.done = true;
				Report(e);
				return;
			}
			object yielded = c.routine.Current;
			c.readyFrame = frame + 1;
			c.resumeTime = double.NegativeInfinity;
			c.waitingOn = null;
			if (yielded is WaitForSeconds)
				c.resumeTime = Time.exact + ((WaitForSeconds)yielded).seconds - 1e-6;
			else if (yielded is Coroutine)
				c.waitingOn = (Coroutine)yielded;
			else if (yielded is IEnumerator)
				c.waitingOn = StartCoroutine(c.owner, (IEnumerator)yielded);
		}

		// Unity copies an object with its children and components; each copy gets its own lists
		// and arrays, and references inside the copied hierarchy point into the copy.
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Clone(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy)
				AwakenTree(copy);
			return map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, true);
			go.tag = source.tag;
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.Adopt(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.rotation = source.transform.rotation;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component made = (Component)Activator.CreateInstance(c.GetType(), true);
					Attach(go, made);
					map[c] = made;
				}
			foreach (Transform child in source.transform.children)
				Clone(child.owner, go.transform, map);
			return go;
		}

		static void AwakenTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				Awaken(c);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.owner.active)
					AwakenTree(child.owner);
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
			if (from is Behaviour)
				((Behaviour)to).enabled = ((Behaviour)from).enabled;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null)
				return null;
			if (value is Object)
			{
				Object copied;
				return map.TryGetValue((Object)value, out copied) ? copied : value;
			}
			if (value is Array)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(source.GetType().GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
					copy.SetValue(CopyValue(source.GetValue(i), map), i);
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) || value is CollectionBase)
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			if (type.IsValueType && !type.IsPrimitive && !type.IsEnum && type.Namespace != "System")
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.FieldType.IsPrimitive)
						f.SetValue(value, CopyValue(f.GetValue(value), map));
				return value;
			}
			return value;
		}

		internal static void Destroy(Object o)
		{
			if (o)
				doomed.Add(o);
		}

		static void EndOfFrame()
		{
			if (doomed.Count > 0)
			{
				Object[] dying = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in dying)
				{
					if (o is GameObject)
						Kill((GameObject)o);
					else if (o is Component && o)
						KillComponent((Component)o);
				}
				Prune();
			}
			if (loadPending)
			{
				loadPending = false;
				ClearScene();
				LoadScene();
			}
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed)
				return;
			foreach (Transform child in go.transform.children.ToArray())
				Kill(child.owner);
			foreach (Component c in go.components.ToArray())
				KillComponent(c);
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
			List<GameObject> named;
			if (go.name != null && byName.TryGetValue(go.name, out named))
				named.Remove(go);
			go.destroyed = true;
		}

		static void KillComponent(Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null && m.awakened && !m.destroyed)
			{
				if (m.enabled && m.owner.activeInHierarchy)
					Call(m, "OnDisable", NoArgs);
				Call(m, "OnDestroy", NoArgs);
				StopCoroutines(m);
			}
			if (!(c is Transform))
				c.owner.components.Remove(c);
			c.destroyed = true;
		}

		static void Prune()
		{
			scripts.RemoveAll(m => m.destroyed);
			colliders.RemoveAll(b => b.destroyed);
			cameras.RemoveAll(b => b.destroyed);
		}

		// Unloads the scene as Unity does when a level is left: every object is destroyed, with
		// OnDisable and OnDestroy.
		static void ClearScene()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					Kill(go);
			objects.Clear();
			byName.Clear();
			scripts.Clear();
			coroutines.Clear();
			colliders.Clear();
			cameras.Clear();
			doomed.Clear();
			touches = new Touch[0];
		}
	}
}

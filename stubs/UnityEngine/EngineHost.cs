// Not a Unity API: the host's entry to the stand-in engine (frames, scenes, input, folders) and its loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float at; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static int loading;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static string dataFolder = Path.Combine(AppContext.BaseDirectory, "Data");

		/// <summary>Where Resources.Load looks: the "Resources" folder beside the running assembly by default.</summary>
		public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
		/// <summary>Scheme, host and port every WWW request goes to instead of the one in its URL.</summary>
		public static string WwwBase = "http://127.0.0.1";
		/// <summary>Application.internetReachability: reachable when true.</summary>
		public static bool Internet = true;

		/// <summary>Application.persistentDataPath (PlayerPrefs live there).</summary>
		public static string DataFolder
		{
			get { return dataFolder; }
			set { dataFolder = value; PlayerPrefs.values = null; }
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Loads the first scene.</summary>
		public static void Start(string sceneName) { Application.LoadLevel(sceneName); }

		public static void SetKey(KeyCode key, bool down) { if (down) Input.keys.Add(key); else Input.keys.Remove(key); }

		public static void SetMouse(bool down, Vector3 position) { Input.mouse = down; Input.mousePosition = position; }

		public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }

		/// <summary>Sends OnApplicationFocus(focus) to every active script.</summary>
		public static void Focus(bool focus) { Send("OnApplicationFocus", focus, false); }

		/// <summary>Every root object in the scene, active or not.</summary>
		public static GameObject[] Roots { get { return objects.Where(g => g.transform.parent == null).ToArray(); } }

		/// <summary>Runs one frame of the given length.</summary>
		public static void Frame(float seconds)
		{
			Time.frameCount++;
			Time.realtimeSinceStartup += seconds;
			// The whole scaled frame length is used with no cap; Unity limits deltaTime by
			// Time.maximumDeltaTime.
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			StartPending();
			// FixedUpdate and the physics step run exactly once per frame here. Unity runs them
			// zero or more times per frame at a fixed step.
			Send("FixedUpdate", null, true);
			Physics.Step();
			StartPending();
			Send("Update", null, true);
			RunCoroutines(false);
			foreach (Invocation i in invokes.ToArray())
				if (Time.time >= i.at && invokes.Remove(i)) Call(i.owner, i.method, null);
			Send("LateUpdate", null, true);
			// OnGUI runs once per frame with no event. Unity calls it at least twice per frame,
			// for layout and repaint, and again for each input event.
			Send("OnGUI", null, true);
			RunCoroutines(true);
			while (pendingDestroy.Count > 0)
			{
				Object o = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			Input.previousKeys = new HashSet<KeyCode>(Input.keys);
			Input.previousMouse = Input.mouse;
		}

		/// <summary>Destroys everything and resets time, input and engine settings; scene builders stay.</summary>
		public static void Reset()
		{
			foreach (GameObject g in Roots) DestroyNow(g);
			pendingDestroy.Clear();
			coroutines.Clear();
			invokes.Clear();
			Physics.touching.Clear();
			Resources.cache.Clear();
			PlayerPrefs.values = null;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			Input.keys.Clear();
			Input.previousKeys.Clear();
			Input.mouse = Input.previousMouse = false;
			Input.mousePosition = Input.acceleration = Vector3.zero;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Internet = true;
			Application.loadedLevelName = "";
		}

		internal static void LoadLevel(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' couldn't be loaded"); return; }
			foreach (GameObject g in Roots) if (!g.keep) DestroyNow(g);
			Application.loadedLevelName = name;
			build();
		}

		static void StartPending()
		{
			for (bool any = true; any; )
			{
				any = false;
				foreach (MonoBehaviour m in Behaviours().Where(b => !b.started).ToArray())
				{
					if (m.destroyed || !m.isActiveAndEnabled) continue;
					m.started = any = true;
					Call(m, "Start", null);
				}
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.Where(g => g.live).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		}

		static void Send(string message, object arg, bool startedOnly)
		{
			foreach (MonoBehaviour m in Behaviours())
				if (!m.destroyed && m.isActiveAndEnabled && (m.started || !startedOnly)) Call(m, message, arg);
		}

		/// <summary>Runs Awake/OnEnable or OnDisable on the object and its children whose activity changed.</summary>
		internal static void Refresh(GameObject g)
		{
			bool now = !g.template && !g.destroyed && g.activeInHierarchy;
			if (now != g.live)
			{
				g.live = now;
				foreach (Component c in g.components.ToArray())
				{
					if (now) Activate(c);
					else if (c is MonoBehaviour)
					{
						StopCoroutines((MonoBehaviour)c);
						if (c.enabledFlag && c.awoken) Call((MonoBehaviour)c, "OnDisable", null);
					}
				}
			}
			foreach (Transform t in g.transform.children.ToArray()) Refresh(t.gameObject);
		}

		internal static void Activate(Component c)
		{
			if (!(c is MonoBehaviour)) { if (c.enabledFlag) c.OnActivate(); return; }
			if (!c.awoken) { c.awoken = true; Call((MonoBehaviour)c, "Awake", null); }
			if (c.enabledFlag && c.go.live && !c.destroyed) Call((MonoBehaviour)c, "OnEnable", null);
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			MonoBehaviour m = o as MonoBehaviour;
			if (g != null)
			{
				foreach (Transform t in g.transform.children.ToArray()) DestroyNow(t.gameObject);
				foreach (Component c in g.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				g.live = false;
				g.transform.destroyed = true;
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (o is Component)
			{
				if (m != null && m.awoken)
				{
					if (m.go.live && m.enabledFlag) Call(m, "OnDisable", null);
					Call(m, "OnDestroy", null);
				}
				if (m != null) { StopCoroutines(m); invokes.RemoveAll(i => i.owner == m); }
				((Component)o).go.components.Remove((Component)o);
			}
			o.destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (!owner.go.live)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, method = method };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour m) { foreach (Coroutine c in coroutines.Where(c => c.owner == m)) c.done = true; }

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.destroyed) { coroutines.Remove(c); continue; }
				if ((c.wait is WaitForEndOfFrame) != endOfFrame || (!endOfFrame && c.frame == Time.frameCount)) continue;
				if (c.wait is WaitForSeconds && Time.time < c.until) continue;
				if (c.wait is WWW) ((WWW)c.wait).Finish();
				if (c.wait is Coroutine && !((Coroutine)c.wait).done) continue;
				Step(c);
			}
		}

		static void Step(Coroutine c)
		{
			c.frame = Time.frameCount;
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogError(e.ToString()); c.done = true; return; }
				if (!more)
				{
					c.stack.Pop();
					c.done = c.stack.Count == 0;
					continue;
				}
				c.wait = top.Current;
				if (c.wait is IEnumerator) { c.stack.Push((IEnumerator)c.wait); continue; }
				if (c.wait is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)c.wait).seconds;
				return;
			}
		}

		/// <summary>A method by name at any access level, most derived first.</summary>
		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo mi;
			if (methods.TryGetValue(key, out mi)) return mi;
			for (Type t = type; mi == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[key] = mi;
		}

		/// <summary>Calls a message if the script has it (logging what it throws, as Unity does).</summary>
		internal static bool Call(MonoBehaviour m, string name, object arg)
		{
			MethodInfo mi = FindMethod(m.GetType(), name);
			if (mi == null) return false;
			try
			{
				object r = mi.Invoke(m, mi.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator) StartCoroutine(m, (IEnumerator)r, null);
			}
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
			return true;
		}

		/// <summary>A type by full or short name from the loaded assemblies, one deriving from baseType.</summary>
		internal static Type FindType(string name, Type baseType)
		{
			string key = baseType.Name + ":" + name;
			Type found;
			if (types.TryGetValue(key, out found)) return found;
			Type[] all = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a =>
			{
				try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
			}).Where(t => baseType.IsAssignableFrom(t)).ToArray();
			found = all.FirstOrDefault(t => t.FullName == name) ?? all.FirstOrDefault(t => t.Name == name);
			if (found != null) types[key] = found;
			return found;
		}
	}
}

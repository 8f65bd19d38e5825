// Stand-in for the Unity player loop (not the real engine): lifecycle, messages, coroutines,
// Invoke, Destroy and Instantiate, plus the calls the start and the tests drive: Step, Tap,
// Pause, Quit, Reset and the count of exceptions the scripts threw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Coroutine> routines = new List<Coroutine>();
		static List<(double at, Object obj)> destroys = new List<(double, Object)>();
		static List<(double at, MonoBehaviour mb, string name)> invokes = new List<(double, MonoBehaviour, string)>();
		static long serial, frame;
		static int suspend;

		public static int Exceptions;
		public static Action<string> Output = Console.WriteLine;

		internal static IEnumerable<GameObject> Objects() { return objects.Where(g => !g.destroyed).ToList(); }
		internal static IEnumerable<MonoBehaviour> Behaviours() { return behaviours.Where(b => !b.destroyed).ToList(); }
		internal static void Register(GameObject go) { if (!go.asset) objects.Add(go); }

		// Forgets every object, routine and setting: a new start of the player.
		public static void Reset()
		{
			foreach (var g in objects) foreach (var c in g.comps) c.destroyed = g.destroyed = true;
			objects = new List<GameObject>(); behaviours = new List<MonoBehaviour>(); routines = new List<Coroutine>();
			destroys.Clear(); invokes.Clear(); Resources.cache.Clear();
			Time.time = 0; Time.deltaTime = 0; frame = 0; Exceptions = 0; AudioListener.volume = 1;
		}

		// Wakes what has just become active (Awake in order), and stops the routines of what went inactive.
		internal static void Refresh(GameObject go)
		{
			if (suspend > 0 || go.asset) return;
			var all = new List<GameObject>();
			Collect(go, all);
			foreach (var g in all)
			{
				if (!g.activeInHierarchy) { StopCoroutines(null, c => c.owner.gameObject == g); continue; }
				foreach (var mb in g.comps.OfType<MonoBehaviour>().ToList())
					if (!mb.awoken && !mb.destroyed && g.activeInHierarchy)
					{
						mb.awoken = true;
						mb.serial = ++serial;
						behaviours.Add(mb);
						Message(mb, "Awake");
					}
			}
		}
		static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (var t in go.transform.children.ToList()) Collect(t.gameObject, all);
		}

		// ---- messages ----
		static Dictionary<(Type, string, Type, bool), MethodInfo> methods = new Dictionary<(Type, string, Type, bool), MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name, object arg, bool hasArg)
		{
			var key = (type, name, arg?.GetType(), hasArg);
			if (!methods.TryGetValue(key, out var found)) methods[key] = found = Lookup(type, name, arg, hasArg);
			return found;
		}
		static MethodInfo Lookup(Type type, string name, object arg, bool hasArg)
		{
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name).ToList();
				var fit = ms.FirstOrDefault(m => m.GetParameters().Length == 1 && hasArg &&
					(arg == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
					?? ms.FirstOrDefault(m => m.GetParameters().Length == 0)
					?? ms.FirstOrDefault(m => m.GetParameters().Length == 1);
				if (fit != null) return fit;
			}
			return null;
		}
		internal static object Call(MonoBehaviour mb, MethodInfo m, object arg)
		{
			var ps = m.GetParameters();
			var args = ps.Length == 0 ? null : new[] { ps[0].ParameterType.IsInstanceOfType(arg) ? arg : Default(ps[0].ParameterType) };
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Throw(e.InnerException); return null; }
		}
		static object Default(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }
		internal static void Throw(Exception e)
		{
			Exceptions++;
			Output(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}
		// Calls a message on one script if it has it; returns whether it had it.
		internal static bool Message(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
		{
			var m = FindMethod(mb.GetType(), name, arg, hasArg);
			if (m == null) return false;
			Call(mb, m, arg);
			return true;
		}
		internal static void SendMessage(GameObject go, string name, object arg, bool hasArg, bool require = true)
		{
			if (!go.activeInHierarchy) return;
			bool any = false;
			foreach (var mb in go.comps.OfType<MonoBehaviour>().ToList())
				if (!mb.destroyed) any |= Message(mb, name, arg, hasArg);
			if (!any && require) Debug.LogError("SendMessage " + name + " has no receiver!");
		}
		static void Broadcast(string name, object arg = null, bool hasArg = false)
		{
			foreach (var mb in Behaviours()) if (mb.gameObject.activeInHierarchy) Message(mb, name, arg, hasArg);
		}

		// ---- coroutines and Invoke ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator it, string name)
		{
			if (it == null) return null;
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = mb, name = name, it = it };
			routines.Add(c);
			Advance(c);
			return c;
		}
		// Runs the body up to its next yield: WaitForSeconds waits in game time, anything else a frame.
		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.it.MoveNext(); }
			catch (Exception e) { Throw(e); more = false; }
			if (!more) { c.done = true; return; }
			c.wakeFrame = frame + 1;
			c.wakeAt = Time.time + (c.it.Current is WaitForSeconds w ? w.seconds : 0f);
		}
		internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
		{
			foreach (var c in routines.Where(c => (mb is null || ReferenceEquals(c.owner, mb)) && which(c))) c.done = true;
		}
		internal static void Invoke(MonoBehaviour mb, string name, float time)
		{
			invokes.Add((Time.time + time, mb, name));
		}

		// ---- Destroy and Instantiate ----
		internal static void Destroy(Object obj, float t)
		{
			if (obj is null || obj.destroyed) return;
			destroys.Add((Time.time + t, obj));
		}
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (var t in go.transform.children.ToList()) DestroyNow(t.gameObject);
				foreach (var c in go.comps.ToList()) DestroyNow(c);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is Transform) { c.destroyed = true; return; }
				bool wasAwake = c is MonoBehaviour m && m.awoken;
				if (wasAwake) Message((MonoBehaviour)c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.comps.Remove(c);
				if (c is MonoBehaviour mb) { behaviours.Remove(mb); StopCoroutines(mb, x => true); }
			}
			else obj.destroyed = true;
		}
		static void FlushDestroys()
		{
			var due = destroys.Where(d => d.at <= Time.time + 1e-6).ToList();
			foreach (var d in due) { destroys.Remove(d); DestroyNow(d.obj); }
		}

		internal static Object Instantiate(Object original)
		{
			if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			suspend++;
			GameObject copy;
			try
			{
				copy = Clone(src, map);
				copy.name = src.name + "(Clone)";
				foreach (var pair in map.ToList()) if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
			}
			finally { suspend--; }
			Refresh(copy);
			return original is GameObject ? copy : map[original];
		}
		static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name) { tag = src.tag, active = src.active };
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (var c in src.comps.Where(c => !(c is Transform) && !c.destroyed))
			{
				var n = (Component)Activator.CreateInstance(c.GetType());
				g.Attach(n);
				map[c] = n;
			}
			foreach (var t in src.transform.children.Where(t => !t.destroyed).ToList())
				Clone(t.gameObject, map).transform.parent = g.transform;
			return g;
		}
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
						f.SetValue(to, MapValue(f.GetValue(from), map));
		}
		static object MapValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is Array a)
			{
				var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(MapValue(a.GetValue(i), map), i);
				return n;
			}
			if (v is List<EventDelegate> l)
				return l.Select(d => new EventDelegate((MonoBehaviour)MapValue(d.target, map), d.methodName)).ToList();
			return v;
		}

		// ---- finding ----
		internal static GameObject Find(string path, bool activeOnly)
		{
			return Objects().LastOrDefault(g => (!activeOnly || g.activeInHierarchy) && PathOf(g).EndsWith(path) &&
				(PathOf(g) == path || PathOf(g).EndsWith("/" + path)));
		}
		public static string PathOf(GameObject g)
		{
			return g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;
		}

		// ---- the player's own calls ----
		// One frame of dt: the scripts that came to life before it start, scripts update, the frame's input (a tap) arrives as NGUI
		// sends it after them, then Invoke, coroutines and Destroy come due.
		public static void Step(float dt, Action input = null)
		{
			frame++;
			Time.deltaTime = dt;
			Time.time += dt;
			foreach (var mb in Behaviours().Where(mb => !mb.started && mb.enabled && mb.gameObject.activeInHierarchy).ToList())
				if (!mb.destroyed && !mb.started) { mb.started = true; Message(mb, "Start"); }
			foreach (var mb in Behaviours())
				if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Message(mb, "Update");
			input?.Invoke();
			foreach (var inv in invokes.Where(i => i.at <= Time.time + 1e-6).ToList())
			{
				invokes.Remove(inv);
				if (!inv.mb.destroyed) Message(inv.mb, inv.name);
			}
			foreach (var c in routines.ToList())
			{
				if (c.done || c.owner.destroyed) { c.done = true; continue; }
				if (frame < c.wakeFrame || Time.time + 1e-6 < c.wakeAt) continue;
				Advance(c);
			}
			routines.RemoveAll(c => c.done);
			FlushDestroys();
		}
		public static void Wait(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds * 30); i < n; i++) Step(1f / 30f);
		}

		// As NGUI, a tap reaches an enabled BoxCollider whose widget, if it has one, is shown.
		public static bool Tappable(GameObject g) =>
			g.GetComponent<BoxCollider>() is BoxCollider b && b.enabled && !(g.GetComponent<UIWidget>() is UIWidget w && !w.enabled);

		// Sends OnClick (no receiver needed) to the active object of that name or path that takes a tap,
		// and the frame runs on; returns why not, or null when it was sent.
		public static string Tap(string path)
		{
			var found = Objects().Where(g => g.activeInHierarchy && (PathOf(g) == path || PathOf(g).EndsWith("/" + path))).ToList();
			if (found.Count == 0) return "no active object '" + path + "'";
			var go = found.LastOrDefault(Tappable);
			if (go == null) return "'" + path + (found.Any(g => g.GetComponent<BoxCollider>() is BoxCollider b && b.enabled) ? "' is hidden (its UIWidget is off)" : "' has no enabled BoxCollider");
			Step(1f / 30f, () => SendMessage(go, "OnClick", null, false, false));
			return null;
		}
		public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused, true); FlushDestroys(); }
		public static void Quit() { Broadcast("OnApplicationQuit"); PlayerPrefs.Save(); }
	}
}

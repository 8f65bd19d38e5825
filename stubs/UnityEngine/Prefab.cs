// Stand-in for Unity's prefab assets (not the real format): reads the plain prefab form,
// an indented tree of objects (+Type lines add components with field=value pairs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Prefab
	{
		public static GameObject Load(string[] lines)
		{
			var stack = new List<GameObject>();
			var pending = new List<(Component c, string field, string value)>();
			GameObject root = null;
			foreach (var raw in lines)
			{
				var line = raw.TrimEnd();
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				int depth = (line.Length - line.TrimStart().Length) / 2;
				line = line.Trim();
				if (line.StartsWith("+"))
				{
					var owner = stack[depth - 1];
					int sp = line.IndexOf(' ');
					var type = FindType(sp < 0 ? line.Substring(1) : line.Substring(1, sp - 1));
					var c = type == typeof(Transform) ? owner.transform : (Component)Activator.CreateInstance(type);
					if (c != owner.transform) owner.Attach(c);
					if (sp > 0)
						foreach (var pair in line.Substring(sp + 1).Split(';'))
						{
							int eq = pair.IndexOf('=');
							pending.Add((c, pair.Substring(0, eq).Trim(), pair.Substring(eq + 1).Trim()));
						}
					continue;
				}
				var words = line.Split(' ');
				var go = new GameObject(string.Join(" ", words.Where(w => !w.StartsWith("#") && w != "inactive")), true);
				go.tag = words.FirstOrDefault(w => w.StartsWith("#"))?.Substring(1) ?? "Untagged";
				go.active = !words.Contains("inactive");
				if (depth == 0) root = go; else go.transform.parent = stack[depth - 1].transform;
				stack.RemoveRange(depth, stack.Count - depth);
				stack.Add(go);
			}
			foreach (var p in pending) Set(p.c, p.field, p.value, root);
			return root;
		}

		static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name))
				.FirstOrDefault(t => t != null) ?? throw new ArgumentException("unknown component " + name);
		}

		// Sets a field or property of a component from its text form; root resolves @paths.
		public static void Set(object target, string name, string value, GameObject root = null)
		{
			for (var t = target.GetType(); t != null; t = t.BaseType)
			{
				var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				var f = t.GetField(name, flags);
				if (f != null) { f.SetValue(target, Parse(f.FieldType, value, root, f.GetValue(target), target)); return; }
				var p = t.GetProperty(name, flags);
				if (p != null) { p.SetValue(target, Parse(p.PropertyType, value, root, null, target)); return; }
			}
			throw new ArgumentException(target.GetType().Name + " has no field " + name);
		}

		static object Parse(Type type, string v, GameObject root, object old, object owner)
		{
			var inv = CultureInfo.InvariantCulture;
			float[] F() { return v.Split(',').Select(s => float.Parse(s, inv)).ToArray(); }
			if (type == typeof(string)) return v;
			if (type == typeof(int)) return int.Parse(v, inv);
			if (type == typeof(long)) return long.Parse(v, inv);
			if (type == typeof(float)) return float.Parse(v, inv);
			if (type == typeof(bool)) return bool.Parse(v);
			if (type.IsEnum) return Enum.Parse(type, v);
			if (type == typeof(string[])) return v.Length == 0 ? new string[0] : v.Split(',');
			if (type == typeof(Vector3)) { var a = F(); return new Vector3(a[0], a[1], a.Length > 2 ? a[2] : 0); }
			if (type == typeof(Color)) { var a = F(); return new Color(a[0], a[1], a[2], a.Length > 3 ? a[3] : 1); }
			if (v.StartsWith("res:")) return Resources.Load(v.Substring(4));
			if (type == typeof(List<EventDelegate>))
			{
				// Type.method on this object, or @path:Type.method on another one in the prefab
				var list = (List<EventDelegate>)old;
				var at = v.Contains(':') ? Path(root, v.Substring(0, v.IndexOf(':'))) : ((Component)owner).gameObject;
				var tm = v.Substring(v.IndexOf(':') + 1).Split('.');
				list.Add(new EventDelegate((MonoBehaviour)at.GetComponent(FindType(tm[0])), tm[1]));
				return list;
			}
			if (v.StartsWith("@"))
			{
				var go = Path(root, v);
				return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
			}
			throw new ArgumentException("cannot read " + type.Name + " from '" + v + "'");
		}

		static GameObject Path(GameObject root, string at)
		{
			return at == "@" ? root : root.transform.Find(at.Substring(1)).gameObject;
		}
	}
}

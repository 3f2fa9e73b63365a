// Stand-in for Unity's Resources: loads files under EngineHost.ResourcesFolder by path without extension.
// *.csv and *.txt load as TextAsset (text = the file); *.prefab loads as a GameObject template (never awake
// in the scene; Object.Instantiate copies it in). The .prefab text format:
//   # comment line (after optional indentation); blank lines ignored. Indentation: 2 spaces per level.
//   Name key=value ...        a GameObject; the level-0 line is the single root. Names with spaces or '='
//                             are quoted: "My Name". keys: tag=Player layer=8 active=false
//                             pos=(x,y,z) rot=(x,y,z) scale=(x,y,z)  (local position, Euler degrees, local scale)
//     + TypeName [enabled=false]   a component (full or short class name) of the object one level up;
//                             a component its predecessor required ([RequireComponent]) is reused, not added again
//       field = value         a public or private field (or settable property) of that component
//     ChildName ...           a child object (one level deeper than its parent)
//   Values: 3  -1.5  true  "text" (C# escapes \" \\ \n)  EnumMember (flags A|B)  null
//           (x, y) (x, y, z) (x, y, z, w) -> Vector2/3/4, Color (r,g,b[,a]), Rect, Quaternion (from Euler x,y,z)
//           [v, v, ...]        array or List<T>
//           @path              the object at path (relative to the root; @. is the root), or, if the field's
//                              type is a component, that object's component of the field's type;
//                              @path:TypeName picks a component by type name
//           res:Folder/Name    Resources.Load of that path with the field's type
//           {TypeName f=v f=v} a new instance (a [Serializable] class, or a plain asset such as AudioClip,
//                              AnimationClip, Material, UIAtlas); {f=v ...} uses the field's own type.
//   Components are added in file order, then all fields set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		/// <summary>The asset at path, or its root's component when a component type is asked; null if absent.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o;
			if (!cache.TryGetValue(path, out o))
			{
				string file = Path.Combine(EngineHost.ResourcesFolder, path);
				if (File.Exists(file + ".prefab")) o = new PrefabReader(file + ".prefab").Load();
				else if (File.Exists(file + ".csv")) o = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".csv") };
				else if (File.Exists(file + ".txt")) o = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
				if (o == null) return null;
				cache[path] = o;
			}
			if (o is GameObject && typeof(Component).IsAssignableFrom(systemTypeInstance)) return ((GameObject)o).GetComponent(systemTypeInstance);
			return systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
	}

	/// <summary>Reads one .prefab file (format at the top of this file).</summary>
	internal class PrefabReader
	{
		readonly string file;
		GameObject root;
		string s;
		int i, line;

		internal PrefabReader(string file) { this.file = file; }

		Exception Error(string message) { return new FormatException(file + ":" + (line + 1) + ": " + message); }

		internal GameObject Load()
		{
			string[] lines = File.ReadAllLines(file);
			var stack = new List<GameObject>();
			var comps = new List<Component>();
			var fields = new List<Tuple<Component, string, int>>();
			EngineHost.loading++;
			try
			{
				for (line = 0; line < lines.Length; line++)
				{
					string t = lines[line].Trim();
					if (t.Length == 0 || t.StartsWith("#")) continue;
					int level = (lines[line].Length - lines[line].TrimStart(' ').Length) / 2;
					if (level > stack.Count || (level == 0 && root != null)) throw Error("bad indentation");
					GameObject parent = level > 0 ? stack[level - 1] : null;
					Component parentComp = level > 0 ? comps[level - 1] : null;
					stack.RemoveRange(level, stack.Count - level);
					comps.RemoveRange(level, comps.Count - level);
					GameObject go = null;
					Component comp = null;
					if (parentComp != null)
					{
						if (t.IndexOf('=') < 0) throw Error("expected field = value");
						fields.Add(Tuple.Create(parentComp, t, line));
					}
					else if (level > 0 && parent == null) throw Error("nothing can be nested here");
					else if (t.StartsWith("+ "))
					{
						if (parent == null) throw Error("a component needs an object above it");
						List<string> words = Words(t.Substring(2));
						Type type = EngineHost.FindType(words[0], typeof(Component));
						if (type == null) throw Error("unknown component " + words[0]);
						comp = parent.components.FirstOrDefault(x => x.required && x.GetType() == type) ?? parent.AddComponent(type);
						comp.required = false;
						foreach (string w in words.Skip(1)) if (w.Trim('[', ']') == "enabled=false") comp.enabledFlag = false;
					}
					else go = ReadObject(t, parent);
					stack.Add(go);
					comps.Add(comp);
				}
				foreach (var f in fields)
				{
					line = f.Item3;
					int eq = f.Item2.IndexOf('=');
					s = f.Item2.Substring(eq + 1).Trim();
					i = 0;
					Set(f.Item1, f.Item2.Substring(0, eq).Trim());
				}
			}
			finally { EngineHost.loading--; }
			return root;
		}

		GameObject ReadObject(string text, GameObject parent)
		{
			List<string> words = Words(text);
			s = words[0];
			i = 0;
			GameObject go = new GameObject(s.StartsWith("\"") ? (string)Read(typeof(string)) : s);
			if (parent == null) root = go;
			else go.transform.SetParent(parent.transform, false);
			foreach (string w in words.Skip(1))
			{
				int eq = w.IndexOf('=');
				if (eq < 0) throw Error("expected key=value: " + w);
				string key = w.Substring(0, eq);
				s = w.Substring(eq + 1);
				i = 0;
				if (key == "tag") go.tag = (string)Read(typeof(string));
				else if (key == "layer") go.layer = (int)Read(typeof(int));
				else if (key == "active") go.SetActive((bool)Read(typeof(bool)));
				else if (key == "pos") go.transform.localPosition = (Vector3)Read(typeof(Vector3));
				else if (key == "rot") go.transform.localRotation = (Quaternion)Read(typeof(Quaternion));
				else if (key == "scale") go.transform.localScale = (Vector3)Read(typeof(Vector3));
				else throw Error("unknown key " + key);
			}
			return go;
		}

		/// <summary>Splits on spaces outside quotes and brackets.</summary>
		static List<string> Words(string text)
		{
			var words = new List<string>();
			var word = new StringBuilder();
			int depth = 0;
			bool quoted = false;
			for (int k = 0; k < text.Length; k++)
			{
				char c = text[k];
				if (quoted && c == '\\' && k + 1 < text.Length) { word.Append(c).Append(text[++k]); continue; }
				if (c == '"') quoted = !quoted;
				if (!quoted && "([{".IndexOf(c) >= 0) depth++;
				if (!quoted && ")]}".IndexOf(c) >= 0) depth--;
				if (c == ' ' && !quoted && depth == 0) { if (word.Length > 0) words.Add(word.ToString()); word.Clear(); }
				else word.Append(c);
			}
			if (word.Length > 0) words.Add(word.ToString());
			return words;
		}

		/// <summary>Reads the value at the cursor and sets it on the named field or property of target.</summary>
		void Set(object target, string name)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				FieldInfo f = t.GetField(name, flags);
				if (f != null) { f.SetValue(target, Read(f.FieldType)); return; }
				PropertyInfo p = t.GetProperty(name, flags);
				if (p != null && p.CanWrite) { p.SetValue(target, Read(p.PropertyType)); return; }
			}
			throw Error(target.GetType().Name + " has no field " + name);
		}

		void Skip() { while (i < s.Length && s[i] == ' ') i++; }

		object Read(Type t)
		{
			Skip();
			if (i >= s.Length) throw Error("missing value");
			char c = s[i];
			if (c == '"') return ReadString();
			if (c == '(') return MakeTuple(ReadList(')', typeof(float)).Cast<float>().ToArray(), t);
			if (c == '[')
			{
				bool isArray = t.IsArray;
				Type element = isArray ? t.GetElementType() : t.GetGenericArguments()[0];
				List<object> items = ReadList(']', element);
				if (!isArray)
				{
					IList list = (IList)Activator.CreateInstance(t);
					foreach (object item in items) list.Add(item);
					return list;
				}
				Array a = Array.CreateInstance(element, items.Count);
				for (int k = 0; k < items.Count; k++) a.SetValue(items[k], k);
				return a;
			}
			if (c == '{') return ReadInstance(t);
			string w = ReadWord();
			if (w == "null") return null;
			if (w.StartsWith("@")) return Reference(w.Substring(1), t);
			if (w.StartsWith("res:")) return Resources.Load(w.Substring(4), t);
			if (t == typeof(string)) return w;
			if (t == typeof(bool)) return bool.Parse(w);
			if (t.IsEnum)
				return Enum.ToObject(t, w.Split('|').Aggregate(0L, (v, n) => v | Convert.ToInt64(Enum.Parse(t, n.Trim()))));
			return Convert.ChangeType(double.Parse(w, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
		}

		string ReadWord()
		{
			int start = i;
			while (i < s.Length && " ,)]}=".IndexOf(s[i]) < 0) i++;
			return s.Substring(start, i - start);
		}

		string ReadString()
		{
			var b = new StringBuilder();
			for (i++; i < s.Length && s[i] != '"'; i++)
			{
				if (s[i] != '\\') { b.Append(s[i]); continue; }
				char e = s[++i];
				b.Append(e == 'n' ? '\n' : e == 't' ? '\t' : e);
			}
			if (i >= s.Length) throw Error("unclosed string");
			i++;
			return b.ToString();
		}

		List<object> ReadList(char close, Type element)
		{
			var items = new List<object>();
			i++;
			for (Skip(); i < s.Length && s[i] != close; Skip())
			{
				items.Add(Read(element));
				Skip();
				if (i < s.Length && s[i] == ',') i++;
			}
			if (i >= s.Length) throw Error("missing " + close);
			i++;
			return items;
		}

		object MakeTuple(float[] v, Type t)
		{
			if (t == typeof(Vector2)) return new Vector2(v[0], v[1]);
			if (t == typeof(Vector3)) return new Vector3(v[0], v[1], v[2]);
			if (t == typeof(Vector4)) return new Vector4(v[0], v[1], v[2], v[3]);
			if (t == typeof(Color)) return new Color(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1);
			if (t == typeof(Rect)) return new Rect(v[0], v[1], v[2], v[3]);
			if (t == typeof(Quaternion)) return Quaternion.Euler(v[0], v[1], v[2]);
			throw Error("a tuple does not make a " + t.Name);
		}

		object ReadInstance(Type t)
		{
			i++;
			Skip();
			int start = i;
			string word = ReadWord();
			Skip();
			if (word.Length > 0 && (i >= s.Length || s[i] != '='))
			{
				t = EngineHost.FindType(word, typeof(object));
				if (t == null) throw Error("unknown type " + word);
			}
			else i = start;
			object o = typeof(Component).IsAssignableFrom(t) ? new GameObject(t.Name).AddComponent(t) : Activator.CreateInstance(t, true);
			for (Skip(); i < s.Length && s[i] != '}'; Skip())
			{
				string name = ReadWord();
				Skip();
				if (i >= s.Length || s[i] != '=') throw Error("expected f=v in {}");
				i++;
				Set(o, name);
			}
			if (i >= s.Length) throw Error("missing }");
			i++;
			return o;
		}

		object Reference(string path, Type t)
		{
			string[] parts = path.Split(':');
			Transform target = parts[0] == "." ? root.transform : root.transform.Find(parts[0]);
			if (target == null) throw Error("no object at " + parts[0]);
			if (parts.Length > 1)
				return target.gameObject.components.FirstOrDefault(c => c.GetType().Name == parts[1] || c.GetType().FullName == parts[1]);
			if (typeof(Component).IsAssignableFrom(t)) return target.GetComponent(t);
			return target.gameObject;
		}
	}
}

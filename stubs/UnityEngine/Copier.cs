// Part of the stand-in for Unity's Object.Instantiate: deep copy of a GameObject tree and its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Copier
	{
		/// <summary>Copies the tree as an unregistered template; map takes each original to its copy.</summary>
		internal static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			EngineHost.loading++;
			GameObject root = CopyObjects(src, map);
			EngineHost.loading--;
			foreach (KeyValuePair<object, object> p in map)
				if (p.Key is Component)
				{
					((Component)p.Value).enabledFlag = ((Component)p.Key).enabledFlag;
					CopyFields(p.Key, p.Value, map);
				}
			return root;
		}

		/// <summary>Puts a copied tree into the scene and wakes it.</summary>
		internal static void Register(GameObject root)
		{
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
			{
				t.go.template = false;
				EngineHost.objects.Add(t.go);
			}
			EngineHost.Refresh(root);
		}

		static GameObject CopyObjects(GameObject src, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			g.SetActive(src.activeSelf);
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = g;
				g.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children)
				CopyObjects(child.gameObject, map).transform.SetParent(g.transform, false);
			return g;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static bool IsSerialized(FieldInfo f)
		{
			return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsCopyable(f.FieldType);
		}

		/// <summary>The kinds of value Unity serializes.</summary>
		static bool IsCopyable(Type t)
		{
			if (t.IsArray) return IsCopyable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsCopyable(t.GetGenericArguments()[0]);
			// Any value type counts and is copied whole with all its fields. Unity serializes a
			// custom struct only when it is marked Serializable, and then only its serializable
			// fields.
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System"));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map), i);
				return a;
			}
			object copy = Activator.CreateInstance(v.GetType(), true);
			if (v is IList)
				foreach (object item in (IList)v) ((IList)copy).Add(CopyValue(item, map));
			else
				CopyFields(v, copy, map);
			return copy;
		}
	}
}

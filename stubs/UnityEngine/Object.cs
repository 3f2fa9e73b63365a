// Stand-in for Unity's Object: names, fake-null after Destroy, Instantiate as a deep copy.
using System;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Removes the object (a GameObject with its children) at the end of the frame.</summary>
		public static void Destroy(Object obj) { if (obj != null) EngineHost.pendingDestroy.Add(obj); }

		/// <summary>Keeps a root object when another level loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			go.keep = true;
		}

		public static Object Instantiate(Object original) { return Copy(original, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Copy(original, t => { t.position = position; t.rotation = rotation; });
		}

		/// <summary>A GameObject tree (or a component's) is copied into the scene and woken; an asset is cloned.</summary>
		static Object Copy(Object original, Action<Transform> place)
		{
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null)
			{
				Object clone = (Object)original.MemberwiseClone();
				clone.name = original.name + "(Clone)";
				return clone;
			}
			var map = new System.Collections.Generic.Dictionary<object, object>();
			GameObject root = Copier.CopyTree(go, map);
			root.name = go.name + "(Clone)";
			if (place != null) place(root.transform);
			Copier.Register(root);
			return (Object)map[original];
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
	}
}

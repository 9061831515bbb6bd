// Stand-in for UnityEngine.Object: names, destruction with Unity's null semantics, Instantiate as a deep clone.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_name;
		internal bool m_destroyed;

		public string name
		{
			get => this is Component c ? c.gameObject.m_name : m_name;
			set { if (this is Component c) c.gameObject.m_name = value; else m_name = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.m_destroyed, bn = b is null || b.m_destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => o is Object other ? this == other : o is null && m_destroyed;
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj) { if (obj != null) Engine.destroyQueue.Add(obj); }
		public static void DestroyImmediate(Object obj) { if (obj != null) Engine.DestroyNow(obj); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only a GameObject or a Component can be cloned here; any other Object, such as a
			// Material, which Unity would copy, fails with a NullReferenceException.
			GameObject go = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			var created = new List<Component>();
			GameObject copy = Clone(go, null, map, created);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var pair in map)
				if (pair.Value is Component nc && nc is not Transform) CopyFields(pair.Key, nc, map);
			foreach (var c in created) c.TryAwake();
			return map[original] as T;
		}

		static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> created)
		{
			var go = new GameObject(src.m_name + (parent == null ? "(Clone)" : ""), parent);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfValue = src.activeSelfValue;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(nc);
				map[c] = nc;
				created.Add(nc);
			}
			foreach (var child in src.transform.children.ToArray())
				Clone(child.gameObject, go.transform, map, created);
			return go;
		}

		static void CopyFields(Object src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				// Every instance field is copied, private and non-serialised ones included,
				// whereas Unity copies only serialised fields; references into the cloned tree are
				// remapped to their copies.
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(src);
					if (v is Object o && map.TryGetValue(o, out var mapped)) v = mapped;
					f.SetValue(dst, v);
				}
			}
			if (src is Behaviour b) ((Behaviour)dst).enabledValue = b.enabledValue;
		}
	}
}

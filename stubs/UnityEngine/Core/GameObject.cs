// Stand-in for UnityEngine.GameObject: components, activation, tags, Find (an object a scene would hold is made blank on demand), SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool isAsset;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, null) { }
		internal GameObject(string name, Transform parent)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			isAsset = Engine.creatingAsset || (parent != null && parent.gameObject.isAsset);
			if (parent != null) transform.SetParentRaw(parent);
			else if (!isAsset) Engine.roots.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => activeSelfValue;
		public bool activeInHierarchy => !isAsset && !m_destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach(c);
			if (Engine.building) Engine.pendingAwake.Add(c); else c.TryAwake();
			return c;
		}

		/// <summary>
		/// Unity returns null when no such component is attached; this stub attaches, fills and
		/// awakes a new one instead, giving null only for an abstract type or a destroyed object.
		/// </summary>
		public T GetComponent<T>() where T : Component
		{
			foreach (var c in components) if (c is T t && !c.m_destroyed) return t;
			if (m_destroyed || typeof(T).IsAbstract) return null;
			// A scene would hold what the code asks for: make a blank one.
			var made = (T)Activator.CreateInstance(typeof(T), true);
			Attach(made);
			Engine.FillPlaceholders(made);
			made.TryAwake();
			return made;
		}

		public T[] GetComponents<T>() => Existing<T>().ToArray();
		internal IEnumerable<T> Existing<T>() => components.Where(c => !c.m_destroyed).OfType<T>();

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			bool now = activeInHierarchy;
			if (was != now) Engine.PropagateActive(this, now);
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (var c in components.ToArray())
			{
				if (c.m_destroyed || c is Transform) continue;
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName);
				if (m == null) continue;
				received = true;
				Engine.Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Unity returns null when nothing matches and searches active objects only; this stub also
		/// matches inactive objects and makes a root object named after the first path part when
		/// none is found.
		/// </summary>
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			GameObject first = rooted ? Engine.roots.FirstOrDefault(r => r.name == parts[0] && !r.m_destroyed) : Engine.FindByName(parts[0]);
			if (first == null) first = new GameObject(parts[0]);
			return parts.Length == 1 ? first : first.transform.Find(string.Join("/", parts.Skip(1))).gameObject;
		}

		public static GameObject FindWithTag(string tag) => Engine.AllObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}
}

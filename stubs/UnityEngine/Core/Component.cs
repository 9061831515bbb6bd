// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: Unity's message lifecycle and coroutines, driven by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal bool awoken;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var list = new List<T>();
			Collect(transform, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, List<T> list)
		{
			if (!t.gameObject.activeInHierarchy) return;
			list.AddRange(t.gameObject.Existing<T>());
			foreach (var c in t.children) Collect(c, list);
		}
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);

		internal bool Live => !m_destroyed && gameObject.activeInHierarchy && (!(this is Behaviour b) || b.enabledValue);

		internal void TryAwake()
		{
			if (awoken || !gameObject.activeInHierarchy) return;
			awoken = true;
			Engine.SendLifecycle(this, "Awake");
			if (this is Behaviour b && b.enabledValue) Engine.SendLifecycle(this, "OnEnable");
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;
		public bool enabled
		{
			get => enabledValue;
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (!awoken || !gameObject.activeInHierarchy) return;
				Engine.SendLifecycle(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled => Live;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// Unity refuses to start a coroutine on an inactive object and logs an error; this stub
		/// starts it anyway and runs it to its first yield.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine);
		public void StopAllCoroutines()
		{
			foreach (var co in Engine.coroutines.Where(c => c.owner == this)) co.done = true;
		}
		public static void print(object message) => Debug.Log(message);
	}
}

// The engine stand-in's frame loop: scenes from the host's registry, the per-frame messages, coroutines, destruction at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float FrameLength = 0.05f;
		public static TextWriter Output = Console.Out;
		public static bool QuitRequested;
		public static readonly List<string> SceneOrder = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Component> pendingAwake = new List<Component>();
		internal static bool building, creatingAsset;
		internal static string pendingScene;
		internal static AsyncOperation pendingAsync;
		static int frame;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void RegisterScene(string name, Action build) { scenes[name] = build; SceneOrder.Add(name); }

		public static IEnumerable<GameObject> AllObjects()
		{
			var queue = new Queue<Transform>(roots.Where(r => !r.m_destroyed).Select(r => r.transform));
			while (queue.Count > 0)
			{
				Transform t = queue.Dequeue();
				yield return t.gameObject;
				foreach (var c in t.children) if (!c.m_destroyed) queue.Enqueue(c);
			}
		}
		internal static GameObject FindByName(string name) => AllObjects().FirstOrDefault(g => g.name == name);
		public static IEnumerable<Component> AllComponents() => AllObjects().ToList().SelectMany(g => g.Existing<Component>());

		/// <summary>Makes a prefab-like object that scenes don't hold (Instantiate clones it into the scene).</summary>
		public static GameObject CreateAsset(string name)
		{
			creatingAsset = true;
			try { return new GameObject(name); } finally { creatingAsset = false; }
		}

		public static void LoadScene(string name)
		{
			pendingScene = null;
			pendingAsync = null;
			foreach (var r in roots.ToArray()) DestroyNow(r);
			Output.WriteLine("[Scene] " + name);
			building = true;
			pendingAwake.Clear();
			try { scenes[name](); }
			finally { building = false; }
			var awake = pendingAwake.ToList();
			pendingAwake.Clear();
			foreach (var c in awake) FillPlaceholders(c);
			foreach (var c in awake) c.TryAwake();
		}

		// Serialised fields that a scene would fill get blank placeholders (missing art is a blank placeholder).
		internal static void FillPlaceholders(Component c)
		{
			// Unity leaves an unassigned serialised reference null; here every public field typed
			// as a non-Component Object, and each null slot of such an array, gets a new blank
			// object named after the field (a slot adds its index), while a null array stays null.
			foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
				if (!typeof(Object).IsAssignableFrom(t) || typeof(Component).IsAssignableFrom(t)) continue;
				if (f.GetValue(c) is Array a)
				{
					for (int i = 0; i < a.Length; i++) if (a.GetValue(i) == null) a.SetValue(Placeholder(t, f.Name + i), i);
				}
				else if (f.GetValue(c) == null && !f.FieldType.IsArray) f.SetValue(c, Placeholder(t, f.Name));
			}
		}
		static Object Placeholder(Type t, string name)
		{
			Object o = t == typeof(GameObject) ? CreateAsset(name) : (Object)Activator.CreateInstance(t);
			o.name = name;
			return o;
		}

		public static void Step()
		{
			frame++;
			// Each frame advances time by exactly FrameLength, unlike Unity, where frame length
			// follows real elapsed time; with 0.05, Run(1f) makes 20 frames.
			Time.Advance(FrameLength);
			if (pendingAsync != null) pendingAsync.Tick();
			foreach (var b in behaviours.ToArray())
			{
				if (!b.Live || b.started) continue;
				b.started = true;
				SendLifecycle(b, "Start");
			}
			foreach (var b in behaviours.ToArray()) if (b.Live && b.started) SendLifecycle(b, "Update");
			foreach (var co in coroutines.ToArray()) if (!co.done && co.waitFor is not WaitForEndOfFrame && co.Ready(frame)) co.Resume();
			foreach (var b in behaviours.ToArray()) if (b.Live && b.started) SendLifecycle(b, "LateUpdate");
			foreach (var co in coroutines.ToArray()) if (!co.done && co.waitFor is WaitForEndOfFrame) co.Resume();
			coroutines.RemoveAll(c => c.done);
			foreach (var o in destroyQueue.ToArray()) DestroyNow(o);
			destroyQueue.Clear();
			Input.EndFrame();
			if (pendingScene != null) LoadScene(pendingScene);
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameLength);
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}

		internal static int Frame => frame;

		internal static void PropagateActive(GameObject go, bool now)
		{
			foreach (var c in go.components.ToArray())
			{
				if (c.m_destroyed) continue;
				if (now) { if (!c.awoken) c.TryAwake(); else if (c is Behaviour b && b.enabledValue) SendLifecycle(c, "OnEnable"); }
				else if (c.awoken)
				{
					if (c is Behaviour b && b.enabledValue) SendLifecycle(c, "OnDisable");
					foreach (var co in coroutines) if (co.owner == c) co.done = true;
				}
			}
			foreach (var child in go.transform.children.ToArray())
				if (child.gameObject.activeSelfValue) PropagateActive(child.gameObject, now);
		}

		internal static void DestroyNow(Object o)
		{
			// A Transform passed here is only marked destroyed and stays in its object's component
			// list, whereas Unity refuses to destroy a Transform and logs an error.
			if (o is null || o.m_destroyed) return;
			if (o is GameObject go)
			{
				foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (var c in go.components.ToArray()) DestroyComponent(c, active);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				roots.Remove(go);
				go.m_destroyed = true;
			}
			else if (o is Component c && !(c is Transform))
			{
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			else o.m_destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (active && c.awoken && c is Behaviour b && b.enabledValue) SendLifecycle(c, "OnDisable");
			if (c.awoken) SendLifecycle(c, "OnDestroy");
			c.m_destroyed = true;
			if (c is MonoBehaviour mb) behaviours.Remove(mb);
			foreach (var co in coroutines) if (co.owner == c) co.done = true;
		}

		internal static MethodInfo FindMethod(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out var m)) return m;
			for (Type k = t; k != null && m == null; k = k.BaseType)
				m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(t, name)] = m;
		}

		internal static void SendLifecycle(Component c, string message)
		{
			MethodInfo m = FindMethod(c.GetType(), message);
			if (m == null || m.GetParameters().Length != 0) return;
			object r = Invoke(c, m, null);
			// Any lifecycle message returning IEnumerator is run as a coroutine here; Unity allows
			// this for Start but rejects it for Awake and Update.
			if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
			return null;
		}

		public static void LogException(Exception e)
		{
			Output.WriteLine("[Exception] " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal bool done;
		int yieldFrame;
		float resumeAt;

		Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

		// Runs to its first yield at once; an owner's deactivation or destruction stops it.
		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine(owner, routine);
			Engine.coroutines.Add(co);
			co.Resume();
			return co;
		}

		internal bool Ready(int frame)
		{
			switch (waitFor)
			{
				case WaitForSeconds _: return Time.time >= resumeAt;
				case WaitForSecondsRealtime _: return Time.unscaledTime >= resumeAt;
				case WaitUntil w: return frame > yieldFrame && w.predicate();
				case Coroutine c: return c.done;
				case AsyncOperation a: return a.isDone;
				default: return frame > yieldFrame;
			}
		}

		internal void Resume()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Engine.LogException(e); done = true; return; }
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator nested) { stack.Push(nested); continue; }
				if (cur is WaitUntil until && until.predicate()) continue;
				waitFor = cur;
				yieldFrame = Engine.Frame;
				if (cur is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				if (cur is WaitForSecondsRealtime wr) resumeAt = Time.unscaledTime + wr.seconds;
				return;
			}
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}
	public sealed class WaitUntil : YieldInstruction
	{
		internal readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
}

// Stand-ins for Unity's Input, Touch and Physics: the host presses a key or touches an object for one frame; a touch's ray hits that object when its layer is in the mask.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Return, Escape }
	public enum TouchPhase { Moved, Ended }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static GameObject touched;
		public static void PressKey(KeyCode key) => keys.Add(key);
		public static void TouchObject(GameObject target) => touched = target;
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static int touchCount => touched == null ? 0 : 1;
		/// <summary>
		/// Ignores the index and always gives an ended touch at zero position, unlike Unity, which
		/// returns the actual touch.
		/// </summary>
		public static Touch GetTouch(int index) => new Touch { phase = TouchPhase.Ended };
		internal static void EndFrame() { keys.Clear(); touched = null; }
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction) { }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public struct LayerMask
	{
		static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string layerName)
		{
			// An unknown name is added as a new layer here, unlike Unity, which returns -1 for it.
			if (!layers.Contains(layerName)) layers.Add(layerName);
			return layers.IndexOf(layerName);
		}
		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string layerName in layerNames) mask |= 1 << NameToLayer(layerName);
			return mask;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			if (Input.touched == null || (layerMask & 1 << Input.touched.layer) == 0) return false;
			hitInfo.collider = Input.touched.GetComponent<Collider>();
			return true;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}
}

// Stand-in for Unity's Material, Renderer, MeshRenderer, LineRenderer, TrailRenderer, Camera and RenderSettings: they keep the values set on them and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
		readonly Dictionary<string, Vector2> textureScales = new Dictionary<string, Vector2>();
		public void SetTextureScale(string name, Vector2 value) => textureScales[name] = value;
	}

	public class Renderer : Component
	{
		Material mat;
		public Material material { get => mat ??= new Material(); set => mat = value; }
		public bool enabled { get; set; } = true;
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];
		public int positionCount { get => positions.Length; set => System.Array.Resize(ref positions, value); }
		public void SetPositions(Vector3[] points) => System.Array.Copy(points, positions, System.Math.Min(points.Length, positions.Length));
	}

	public class TrailRenderer : Renderer
	{
		public void Clear() { }
	}

	public class Camera : Behaviour
	{
		public float nearClipPlane { get; } = 0.3f;
		public RenderTexture targetTexture { get; set; }

		// The camera tagged "MainCamera", else the object named "Main Camera".
		public static Camera main => (GameObject.FindWithTag("MainCamera") ?? GameObject.Find("Main Camera")).GetComponent<Camera>();

		public void Render() { }

		// Plain mapping: one world unit per pixel from the screen centre, at the given depth in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position) =>
			transform.position + transform.rotation * new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, position.z);
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
	}
}

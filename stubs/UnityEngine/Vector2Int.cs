// Stand-in for Unity's Vector2Int and Rect: plain integer and rectangle values.
namespace UnityEngine
{
	public struct Vector2Int
	{
		public int x, y;
		public Vector2Int(int x, int y) { this.x = x; this.y = y; }
		public override string ToString() => $"({x}, {y})";
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height) { }
	}
}

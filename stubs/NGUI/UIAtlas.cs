// Stand-in for NGUI's UIAtlas and UISpriteData: the flag atlas, a 1024x1024 texture holding the flags "0".."122" as a grid of 90x61 cells.
using UnityEngine;

public class UISpriteData
{
	public int x, y, width, height;
}

public class UIAtlas : Object
{
	const int Columns = 11, CellWidth = 90, CellHeight = 61, Padding = 1;
	Texture2D atlasTexture;

	/// <summary>
	/// Blank here; NGUI returns the atlas material's texture.
	/// </summary>
	public Texture texture => atlasTexture ??= new Texture2D();

	// x, y: the cell's top-left corner in pixels from the atlas's top-left, as NGUI stores them.
	public UISpriteData GetSprite(string name)
	{
		if (!int.TryParse(name, out int code) || code < 0 || code > 122) return null;
		return new UISpriteData
		{
			x = Padding + code % Columns * (CellWidth + 2 * Padding),
			y = Padding + code / Columns * (CellHeight + 2 * Padding),
			width = CellWidth,
			height = CellHeight
		};
	}
}

// Stand-in for Unity's Texture, Texture2D, RenderTexture and Sprite: real pixels in memory (PNG/JPG decoding), nothing drawn.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color32[] pixels; // null while blank

		// A blank placeholder is as large as the flag atlas (1024 x 1024).
		public Texture2D() : this(1024, 1024) { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

		internal Color32[] Pixels { get => pixels ??= new Color32[width * height]; set => pixels = value; }

		// Coordinates outside the texture repeat, as Unity's default wrap mode does.
		int Index(int x, int y) => ((y % height + height) % height) * width + (x % width + width) % width;
		public Color GetPixel(int x, int y) => pixels == null ? new Color(0f, 0f, 0f, 0f) : (Color)pixels[Index(x, y)];
		public void SetPixel(int x, int y, Color color) => Pixels[Index(x, y)] = color;
		public void Apply() { }

		public bool Resize(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = null;
			return true;
		}

		// Unity decodes PNG and JPG only; rows are stored bottom-up.
		public bool LoadImage(byte[] data)
		{
			bool png = data.Length > 8 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
			bool jpg = data.Length > 3 && data[0] == 0xFF && data[1] == 0xD8 && data[2] == 0xFF;
			if (!png && !jpg) return false;
			StbImageSharp.ImageResult img;
			try { img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { return false; }
			width = img.Width;
			height = img.Height;
			var px = new Color32[width * height];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					int i = ((height - 1 - y) * width + x) * 4;
					px[y * width + x] = new Color32(img.Data[i], img.Data[i + 1], img.Data[i + 2], img.Data[i + 3]);
				}
			pixels = px;
			return true;
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture() { width = 256; height = 256; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
	}
}

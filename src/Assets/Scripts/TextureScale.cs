/*
 * Resamples a Texture2D in place to a new size.
 */
using UnityEngine;

// Rescales a texture's pixels in place by bilinear interpolation.
public class TextureScale
{
	public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
	{
		int width = tex.width;
		int height = tex.height;
		// Pixels are copied out before Resize, which leaves the texture's contents undefined.
		Color[] source = new Color[width * height];
		for (int y = 0; y < height; y++)
			for (int x = 0; x < width; x++)
				source[y * width + x] = tex.GetPixel(x, y);

		// Aligns both edges with the old ones: widening 4 to 7 gives ratio 0.5, so new x = 3
		// blends pixels 1 and 2 equally; a new size of 1 samples only the first row or column.
		float ratioX = newWidth > 1 ? (float)(width - 1) / (newWidth - 1) : 0f;
		float ratioY = newHeight > 1 ? (float)(height - 1) / (newHeight - 1) : 0f;

		tex.Resize(newWidth, newHeight);
		for (int y = 0; y < newHeight; y++)
		{
			float fy = y * ratioY;
			int y0 = (int)fy;
			int y1 = System.Math.Min(y0 + 1, height - 1);
			for (int x = 0; x < newWidth; x++)
			{
				float fx = x * ratioX;
				int x0 = (int)fx;
				int x1 = System.Math.Min(x0 + 1, width - 1);
				Color bottom = Color.Lerp(source[y0 * width + x0], source[y0 * width + x1], fx - x0);
				Color top = Color.Lerp(source[y1 * width + x0], source[y1 * width + x1], fx - x0);
				tex.SetPixel(x, y, Color.Lerp(bottom, top, fy - y0));
			}
		}
		tex.Apply();
	}
}

// Stand-in for NGUI's widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UILabel, UITexture, UI2DSprite, NGUIText): they keep colour, size, text and texture; draw nothing.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
	public int width { get; set; } = 100;
	public override float alpha { get => color.a; set { Color c = color; c.a = value; color = c; } }
	/// <summary>
	/// Always null in this stub, unlike NGUI, whose getter returns the material's texture; the
	/// throwing setter is as in NGUI.
	/// </summary>
	public virtual Texture mainTexture { get => null; set => throw new System.NotImplementedException(GetType() + " has no mainTexture setter"); }
}

public class UIBasicSprite : UIWidget
{
	float fill = 1f;
	public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
}

public class UISprite : UIBasicSprite
{
	public string spriteName { get; set; }
}

public class UITexture : UIBasicSprite
{
	Texture texture;
	public override Texture mainTexture { get => texture; set => texture = value; }
}

public class UI2DSprite : UIBasicSprite { }

public class UILabel : UIWidget
{
	public string text { get; set; } = "";
	public int fontSize { get; set; } = 16;
	public NGUIText.Alignment alignment { get; set; } = NGUIText.Alignment.Automatic;
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left }
}

// Stand-in for NGUI's UIInput, UIProgressBar, UISlider, UIScrollView, UIPanel and UICamera: they keep the values set on them; nothing is drawn or scrolled.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string value { get; set; } = "";
	public string defaultText { get; set; } = "";
}

public class UIProgressBar : MonoBehaviour
{
	float current = 1f;
	UIWidget foreground;
	public float value { get => current; set => current = Mathf.Clamp01(value); }
	// As NGUI's default bar: the "Foreground" child sprite.
	public UIWidget foregroundWidget { get => foreground ??= transform.Find("Foreground").GetComponent<UISprite>(); }
}

public class UISlider : UIProgressBar { }

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition() { }
}

public class UIPanel : UIRect
{
	public override float alpha { get; set; } = 1f;
	public Vector2 clipOffset { get; set; }
}

public class UICamera : MonoBehaviour
{
	public static bool isOverUI => false;
}

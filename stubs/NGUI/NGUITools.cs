// Stand-in for NGUI's NGUITools: DestroyChildren.
using UnityEngine;

public static class NGUITools
{
	// As NGUI: each child is detached at once and destroyed at the end of the frame.
	public static void DestroyChildren(this Transform t)
	{
		while (t.childCount != 0)
		{
			Transform child = t.GetChild(0);
			child.parent = null;
			Object.Destroy(child.gameObject);
		}
	}
}

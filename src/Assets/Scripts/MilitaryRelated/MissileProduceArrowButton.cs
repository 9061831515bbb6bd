/*
 * Missile production arrow button that highlights its MPArrowHighlight child while held and plays
 * a click sound. On click, it passes buttonCode to MissileProduceArrowClicked.
 */
using UnityEngine;

public class MissileProduceArrowButton : MonoBehaviour
{
	public int buttonCode;

	static GameManager GM;
	GameObject OBJ_Highlight;

	void Awake ()
	{
		// The static GM is looked up only by the first instance to wake.
		if (GM == null) {
			GM = GameObject.FindWithTag ("GameManager").GetComponent<GameManager> ();
		}

		OBJ_Highlight = transform.Find ("MPArrowHighlight").gameObject;
		OBJ_Highlight.SetActive (false);
	}

	void OnPress (bool isPressed)
	{
		if (isPressed) {
			OBJ_Highlight.SetActive (true);
			GM.PlayClickSound ();
		} else {
			OBJ_Highlight.SetActive (false);
		}
	}

	void OnClick ()
	{
		GM.MissileProduceArrowClicked (buttonCode);
	}
}

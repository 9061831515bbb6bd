/*
 * Arrow button under a MilitaryTechGroup that highlights while pressed and plays a click sound. On
 * click, it calls the parent's UpArrow when isUp is set and DownArrow otherwise.
 */
using UnityEngine;

public class MilitaryTechArrowButton : MonoBehaviour
{
	static GameManager GM;
	public bool isUp;
	MilitaryTechGroup tg;
	GameObject OBJ_Highlight;

	void Awake ()
	{
		// GM is shared by all instances, so only the first Awake searches for the tagged
		// GameManager.
		if (GM == null) {
			GM = GameObject.FindWithTag ("GameManager").GetComponent<GameManager> ();
		}

		tg = transform.parent.GetComponent<MilitaryTechGroup> ();

		OBJ_Highlight = transform.Find ("Highlight").gameObject;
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
		if (isUp) {
			tg.UpArrow ();
		} else {
			tg.DownArrow ();
		}
	}
}

/*
 * Button under a MilitaryTechGroup that shows a highlight while held and plays a click sound on
 * press. On click, it asks the parent group to apply.
 */
using UnityEngine;

public class MilitaryTechApplyButton : MonoBehaviour
{
	static GameManager GM;
	MilitaryTechGroup tg;
	GameObject OBJ_Highlight;

	void Awake ()
	{
		// GM is static and is reassigned by every instance's Awake. Some sibling buttons look it
		// up only once.
		GM = GameObject.FindWithTag ("GameManager").GetComponent<GameManager> ();
		// The parent object must carry a MilitaryTechGroup for OnClick to work.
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
		tg.Apply ();
	}
}

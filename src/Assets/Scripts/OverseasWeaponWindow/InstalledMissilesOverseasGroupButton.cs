/*
 * The remove button of an overseas missile row: a press plays a click; on each click it copies its
 * parent group's index_order into index before passing itself to GameManager.
 */
using UnityEngine;

public class InstalledMissilesOverseasGroupButton : MonoBehaviour {

	private static GameManager GM;
	public int index;

	void Awake () {
		GM = GameObject.FindWithTag ("GameManager").GetComponent<GameManager> ();
	}

	void OnPress (bool isPressed) {
		if (isPressed) {
			GM.PlayClickSound ();
		}
	}

	void OnClick () {
		// index of the overseas missile group this button belongs to
		index = transform.parent.GetComponent<InstalledMissilesOverseasGroupScript> ().index_order;
		GM.InstalledMissileRemoveButtonClicked (gameObject);
	}
}

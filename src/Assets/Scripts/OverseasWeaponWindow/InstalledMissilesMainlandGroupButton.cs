/*
 * A mainland missile row button: a press plays a click, and a click passes this object to
 * GameManager's mainland handler.
 */
using UnityEngine;

public class InstalledMissilesMainlandGroupButton : MonoBehaviour {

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
		GM.InstalledMissileMainlandButtonClicked (gameObject);
	}
}

/*
 * Settings button that plays the LobbyManager's click sound when pressed and sends its buttonCode
 * to SettingsRightButtonClicked when clicked.
 */
using UnityEngine;

public class LobbySettingsGroupButton : MonoBehaviour {

	public int buttonCode;
	static LobbyManager LM;

	void Awake () {
		if (LM == null) {
			LM = GameObject.Find ("LobbyManager").GetComponent<LobbyManager> ();
		}
	}

	void OnPress (bool isPressed) {
		if (isPressed) {
			LM.PlayClickSound ();
		}
	}

	void OnClick () {
		LM.SettingsRightButtonClicked (buttonCode);
	}
}

/*
 * Relays a country entry's input to the LobbyManager: a press plays the click sound and a click
 * passes this object; countryCode starts at -1 until it is set.
 */
using UnityEngine;

public class LobbyCustomNameCountryGroup : MonoBehaviour {

	public int countryCode = -1;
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
		LM.CustomNameChangeCountrySelected (gameObject);
	}
}

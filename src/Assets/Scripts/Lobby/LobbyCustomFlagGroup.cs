/*
 * Relays a flag button's input to the LobbyManager, which is looked up once into a static field:
 * pressing plays a click sound, and clicking passes this object.
 */
using UnityEngine;

public class LobbyCustomFlagGroup : MonoBehaviour {

	public int countryCode;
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
		LM.CustomFlagCountrySelected (gameObject);
	}
}

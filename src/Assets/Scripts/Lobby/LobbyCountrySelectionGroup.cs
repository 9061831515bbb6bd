/*
 * Relays a country button's input to the shared LobbyManager: pressing plays its click sound, and
 * clicking passes coutnryCode and this object.
 */
using UnityEngine;

public class LobbyCountrySelectionGroup : MonoBehaviour {

	public int coutnryCode;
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
		LM.SelectionCountryGroupClicked (coutnryCode, gameObject);
	}
}

/*
 * Load-slot button: pressing plays the LobbyManager's click sound, and clicking passes this
 * object, not slotNum, to the manager.
 */
using UnityEngine;

public class LobbyLoadDataGroup : MonoBehaviour {

	public int slotNum;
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
		LM.LobbyLoadGroupClicked (gameObject);
	}
}

/*
 * Stands for one image file in the Lobby: pressing plays the LobbyManager's click sound, and
 * clicking passes wholePath and this object to it.
 */
using UnityEngine;

public class LobbyCustomImageFile : MonoBehaviour {

	public string fileName;
	public string wholePath;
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
		LM.CustomImageFileClicked (wholePath, gameObject);
	}
}

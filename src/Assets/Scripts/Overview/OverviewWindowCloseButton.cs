using UnityEngine;

public class OverviewWindowCloseButton : MonoBehaviour {
	private static GameManager GM;

	// Use this for initialization
	void Awake ()  {
		GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}
	
	void OnClick()  {//click actions on the cloeWindow-button
		// Closes the window first, then plays the close sound.
		GM.CloseOverviewWindow();
		GM.PlayCloseSound();
	}
}

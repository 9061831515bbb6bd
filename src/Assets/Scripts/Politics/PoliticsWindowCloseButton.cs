using UnityEngine;

public class PoliticsWindowCloseButton : MonoBehaviour {
	private GameManager GM;
	
	// Use this for initialization
	void Awake ()  {
		GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}
	
	void OnClick()  {//click actions on the cloeWindow-button
		// Closes the window first, then plays the close sound.
		GM.ClosePoliticsWindow();
		GM.PlayCloseSound();
	}
}

/*
 * Plays a click sound on press. On click it passes the isOpponents flag to the game manager to
 * choose the central tab.
 */
using UnityEngine;

public class NegotiationSuggestionCentralTabButton : MonoBehaviour {
	private GameManager GM;
	public bool isOpponents = true;
	// Use this for initialization
	void Awake ()  {
		GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}
	
	void OnPress(bool isPressed)  {
		if(isPressed) {
			GM.PlayClickSound();
		}
	}
	
	void OnClick()  {
		GM.NegotiationSuggestionCentralTabButtonClicked(isOpponents);
	}
}

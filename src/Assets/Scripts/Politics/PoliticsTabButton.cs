/*
 * Plays a click sound on press. On click it passes this button to MovePoliticsTabEmp, then sends
 * buttonCode, which defaults to -1, to the tab handler.
 */
using UnityEngine;

public class PoliticsTabButton : MonoBehaviour {
	private static GameManager GM;
	public int buttonCode = -1;
	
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
		GM.MovePoliticsTabEmp(gameObject);
		GM.PoliticsTabButtonClicked(buttonCode);
	}
}

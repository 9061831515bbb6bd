/*
 * Plays a click sound on press. On click it passes this button to MoveOverviewTabEmp, then reports
 * buttonCode to the tab handler.
 */
using UnityEngine;

public class OverviewTabButton : MonoBehaviour {
	private static GameManager GM;

	public int buttonCode;
	
	// Use this for initialization
	void Awake ()  {
		if(GM == null) {
			GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
		}
	}
	
	void OnPress(bool isPressed)  {
		if(isPressed) {
			GM.PlayClickSound();
		}
	}
	
	void OnClick()  {
		GM.MoveOverviewTabEmp(gameObject);
		GM.OverviewTabButtonClicked(buttonCode);
	}
}

/*
 * Plays a click sound on press. On click it passes this button to OverviewRankingTabButtonEmp,
 * then sends buttonCode to the ranking handler.
 */
using UnityEngine;

public class OverviewRankingTopButton : MonoBehaviour {

	private static GameManager GM;
	
	public int buttonCode;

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
		GM.OverviewRankingTabButtonEmp(gameObject);
		GM.OverviewRankingTopButtonClicked(buttonCode);
	}
}

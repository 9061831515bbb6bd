/*
 * Flips the game manager's showDamageNews flag on each click and keeps the highlight in step with
 * it. A press plays the click sound.
 */
using UnityEngine;

public class OverviewDamageShowButton : MonoBehaviour {
	private GameManager GM;

	private GameObject OBJ_Highlight;

	// Use this for initialization
	void Awake ()  {
		GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
		
		OBJ_Highlight = transform.Find("Highlight").gameObject;
		OBJ_Highlight.SetActive(true);//because of default setting
	}
	
	void OnPress(bool isPressed)  {
		if(isPressed) {
			GM.PlayClickSound();
		}
		else {
		}
	}
	
	void OnClick()  {
		// Example: while the flag is true the highlight shows. A click sets the flag false and
		// hides the highlight, and the next click restores both.
		if(GM.showDamageNews) {
			GM.showDamageNews = false;
			OBJ_Highlight.SetActive(false);
		}
		else {
			GM.showDamageNews = true;
			OBJ_Highlight.SetActive(true);
		}
	}
}

/*
 * Shows its PolGoLangHighlight child while pressed. A click opens the language selection tab
 * through the game manager, then plays a click sound.
 */
using UnityEngine;

public class PoliticsGoLangButton : MonoBehaviour {
	private GameManager GM;
	private GameObject OBJ_Highlight;
		
	// Use this for initialization
	void Awake ()  {
		GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();

		OBJ_Highlight = transform.Find("PolGoLangHighlight").gameObject;
		OBJ_Highlight.SetActive(false);
	}

	void OnPress(bool isPressed)  {//change sprite for button on pressed
		if(isPressed) {
			OBJ_Highlight.SetActive(true);
		}
		else {
			OBJ_Highlight.SetActive(false);
		}
	}
	
	void OnClick()  {
		GM.OpenLangSelectionTab();
		GM.PlayClickSound ();
	}
}

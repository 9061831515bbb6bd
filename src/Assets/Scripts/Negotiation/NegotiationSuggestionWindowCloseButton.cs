/*
 * Shows a highlight while pressed. A click cancels the suggestion window through the game manager
 * and plays the close sound rather than the click sound.
 */
using UnityEngine;

public class NegotiationSuggestionWindowCloseButton : MonoBehaviour  {
	private GameManager GM;

	private GameObject OBJ_Highlight;

	// Use this for initialization
	void Awake ()  {
		GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
		
		OBJ_Highlight = transform.Find("Highlight").gameObject;
		OBJ_Highlight.SetActive(false);
	}
	
	void OnPress(bool isPressed)  {
		if(isPressed) {
			OBJ_Highlight.SetActive(true);
		}
		else {
			OBJ_Highlight.SetActive(false);
		}
	}
	
	void OnClick()  {
		GM.NegotiationSuggestionCancelButtonClicked();
		GM.PlayCloseSound();
	}
}

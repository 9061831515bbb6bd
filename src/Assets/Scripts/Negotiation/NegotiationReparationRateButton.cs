/*
 * Each button carries a rate set in the Inspector. A click passes that rate to the game manager
 * and plays a click sound, and a highlight shows while the button is pressed.
 */
using UnityEngine;

public class NegotiationReparationRateButton : MonoBehaviour {

	private static GameManager GM;
		
	public float myRate;
	private GameObject OBJ_Highlight;

	// Use this for initialization
	void Awake () {
		// There is no null guard here, so every instance's Awake overwrites the shared static
		// reference with a fresh lookup.
		GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
		
		OBJ_Highlight = gameObject.transform.Find("Highlight").gameObject;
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
		GM.NegotiationReparationSettingNumberButtonClicked(myRate);
		GM.PlayClickSound();
	}
}

/*
 * Sends its Inspector-set buttonCode to the game manager on click, then plays the click sound.
 */
using UnityEngine;

public class OccupationDescriptionButton : MonoBehaviour {
	private GameManager GM;
	
	public int buttonCode;
	
	// Use this for initialization
	void Awake ()  {
		GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}
	
	void OnClick()  {
		GM.OccupationDescriptionButtonClicked(buttonCode);
		GM.PlayClickSound();
	}
}

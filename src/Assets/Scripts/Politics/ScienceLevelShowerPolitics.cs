/*
 * Plays the click sound on press. On click it calls OpenScienceLevelShowerPolitics on the game
 * manager.
 */
using UnityEngine;

public class ScienceLevelShowerPolitics : MonoBehaviour  {
	private GameManager GM;
	
	// Use this for initialization
	void Awake ()  {
		GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}
	
	void OnPress(bool isPressed)  {
		if(isPressed) {
			GM.PlayClickSound();
		}
		else {
		}
	}
	
	void OnClick()  {
		GM.OpenScienceLevelShowerPolitics();
	}
}

/*
 * On click, opens the occupation description window through the game manager and plays a click
 * sound.
 */
using UnityEngine;

public class OccupationDescriptionOpenButton : MonoBehaviour {
	private GameManager GM;

	// Use this for initialization
	void Awake ()  {
		GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}
	
	void OnClick()  {
		GM.OpenOccupationDescriptionWindow();
		GM.PlayClickSound();
	}
}

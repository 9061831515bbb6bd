/*
 * Caches the game manager on wake and reads its Inspector flag isUpper when clicked.
 */
using UnityEngine;

public class NegotiationSuggestionAddButton : MonoBehaviour 
{
	private GameManager GM;
	
	public bool isUpper;

	// Use this for initialization
	void Awake ()  {
		GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}
	
	void OnClick()  {
		if(isUpper) {
		}
	}
}

/*
 * Caches a reference to the game manager when the object wakes.
 */
using UnityEngine;

public class NegotiationSuggestionSelectableOfferTabButton : MonoBehaviour  {
	private GameManager GM;

	// Use this for initialization
	void Awake ()  {
		GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}
	
	void OnClick()  {
	}
}

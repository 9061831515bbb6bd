/*
 * Holds an offer record and a flag set from outside, and caches the game manager on wake.
 */
using UnityEngine;

public class NegotiationSuggestionAddedOfferObject : MonoBehaviour {
	private GameManager GM;
	public Database.NegotiationOfferData offer;
	
	public bool hasCapton;

	// Use this for initialization
	void Awake ()  {
		GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}
	
	void OnClick()  {
	}
}

/*
 * Clicking sends this object's offer, together with its own GameObject, to the game manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class NegotiationSuggestionAddingObject : MonoBehaviour 
{	
	private static GameManager GM;
	
	public Database.NegotiationOfferData offer;
	
	public bool activated = true;
	
	// Use this for initialization
	void Awake ()  {
		if(GM == null) {
			// The manager is found by object name rather than by tag, so that object must be named
			// GameManager.
			GM = GameObject.Find("GameManager").GetComponent<GameManager>();
		}
	}
	
	void OnClick()  {
		GM.NegotiationSuggestionOfferClicked(offer, gameObject);
	}
}

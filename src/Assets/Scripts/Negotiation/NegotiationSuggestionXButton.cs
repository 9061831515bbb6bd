/*
 * Removes its parent entry through the game manager, then plays a click sound, so the button must
 * sit directly under the entry it removes.
 */
using UnityEngine;

public class NegotiationSuggestionXButton : MonoBehaviour {
	private GameManager GM;
		
	// Use this for initialization
	void Awake ()  {
		GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}
	
	void OnClick()  {
		GM.NegotiationAddedObjectIndividualRemoveButtonClicked(transform.parent.gameObject);
		
		GM.PlayClickSound();
	}
}

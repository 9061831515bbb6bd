/*
 * Represents one language choice. A press plays the click sound, and a click reports langCode and
 * this object to the game manager, then lights the highlight.
 */
using UnityEngine;

public class LangGroup : MonoBehaviour {
	public int langCode;
	
	private static GameManager GM;
	
	private GameObject OBJ_Highlight;
	
	// Use this for initialization
	void Awake ()  {
		if(GM == null) {
			GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
		}
		
		OBJ_Highlight = transform.Find("LangHighlight").gameObject;
		OBJ_Highlight.SetActive(false);
	}
	
	/// <summary>
	/// Called from outside to clear the highlight, because a click here only ever turns it on.
	/// </summary>
	public void LightOff() {
		OBJ_Highlight.SetActive(false);
	}
	
	void OnPress(bool isPressed)  {
		if(isPressed) {
			GM.PlayClickSound();
		}
	}
	
	void OnClick()  {
		GM.LangCodeSelected (langCode, gameObject);
		OBJ_Highlight.SetActive(true);
	}
}

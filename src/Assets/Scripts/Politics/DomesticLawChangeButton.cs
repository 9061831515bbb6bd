/*
 * Shows a highlight while pressed and hands each click to the DomesticLawGroup on its parent,
 * which reports the change and plays the sound.
 */
using UnityEngine;

public class DomesticLawChangeButton : MonoBehaviour {

	private static GameManager GM;
	private GameObject OBJ_Highlight;
	
	private DomesticLawGroup DG;
	
	// Use this for initialization
	void Awake () {
		if(GM == null) {
			GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
		}

		// The parent must carry a DomesticLawGroup for clicks to reach it.
		DG = gameObject.transform.parent.GetComponent<DomesticLawGroup>();
		
		OBJ_Highlight = transform.Find("Highlight").gameObject;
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
		DG.Clicked ();
	}
}

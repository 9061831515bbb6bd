/*
 * Sends each click to one game manager handler chosen by buttonCode, and hides its highlight child
 * at start.
 */
using UnityEngine;

public class OccupationSelectButton : MonoBehaviour  {
	private static GameManager GM;
	
	public int buttonCode;
	
	private GameObject OBJ_Highlight;

	// Use this for initialization
	void Awake ()  {
		if(GM == null) {
			// The manager is found by name rather than by tag, and only once for all instances.
			GM = GameObject.Find("GameManager").GetComponent<GameManager>();
		}
		
		OBJ_Highlight = transform.Find("Highlight").gameObject;
		OBJ_Highlight.SetActive(false);
	}
	
	void OnClick()  {
		// Only codes 0 to 4 act. Any other value matches no case and the click does nothing.
		switch(buttonCode) {
			case 0: GM.DirectMergenceClicked();
			break;
			
			case 1: GM.GradualMergenceClicked();
			break;
			
			case 2: GM.ColonizationClicked();
			break;
			
			case 3: GM.PuppetStateClicked();
			break;
			
			case 4: GM.RuinedCountryClicked();
			break;
		}
	}
}

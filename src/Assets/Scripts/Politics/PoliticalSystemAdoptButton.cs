/*
 * Represents one political system, psCode. Clicking a system the player's country does not already
 * use queues psCode and opens a popup. LightOn, LightOff and the label methods let outside code
 * mark which system is adopted.
 */
using UnityEngine;

public class PoliticalSystemAdoptButton : MonoBehaviour {
	public int psCode;

	private static GameManager GM;
	private GameObject OBJ_Highlight;
	
	private UILabel L_ButtonLabel;
		
	// Use this for initialization
	void Awake ()  {
		if(GM == null) {
			GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
		}
		
		OBJ_Highlight = transform.Find("PSystemHighlight").gameObject;
		OBJ_Highlight.SetActive(false);
		
		L_ButtonLabel = transform.Find("PSystemAdoptButtonLabel").GetComponent<UILabel>();
	}
	
	void OnClick()  {
		// psCode is added to the shared list before OpenUnivPopup is called. Nothing happens for
		// the system already in place.
		if(Database.instance.arCountryData[Database.instance.myCountryCode].politicalSystemCode != psCode) {
			GM.listPopupParameter.Add (psCode);
			GM.OpenUnivPopup(3000);
		}
	}
	
	public void LightOn() {
		OBJ_Highlight.SetActive(true);
	}
	
	public void LightOff() {
		OBJ_Highlight.SetActive(false);
	}
	
	public void LabelToAdopted() {
		L_ButtonLabel.text = GameManager.LocalizationUI.GetItem("PoliticalSystemAdopted");
	}
	public void LabelToNotAdopted() {
		L_ButtonLabel.text = GameManager.LocalizationUI.GetItem("AdoptThisPoliticalSystem");
	}
	
	void OnPress(bool isPressed)  {
		if(isPressed) {
			GM.PlayClickSound();
		}
		
		// For the adopted system, a press leaves the highlight as LightOn or LightOff last set it,
		// though the sound still plays.
		if(Database.instance.arCountryData[Database.instance.myCountryCode].politicalSystemCode != psCode) {
			if(isPressed) {
				OBJ_Highlight.SetActive(true);
			}
			else {
				OBJ_Highlight.SetActive(false);
			}
		}
	}
}

/*
 * Drives one law row. It binds labels and a legal-status sprite from named children, and on a
 * click it reports lawCode to the game manager and flips the shown status. The sprite colour
 * itself holds the status: dark grey means legal and black means illegal. Clicked and
 * SetLegalOrIllegal both use this same pairing, so they must be changed together.
 */
using UnityEngine;

public class DomesticLawGroup : MonoBehaviour  {

	private static GameManager GM;

	public int lawCode;
	
	private UILabel L_Tax0, L_Tax1;
	private UILabel L_Stability0, L_Stability1;
	private UILabel L_Population0, L_Population1;
	private UILabel L_DictatorPoint0, L_DictatorPoint1;
	private UISprite S_LegalColor;
	private UILabel L_Legal;

	// Use this for initialization
	void Awake () {
		if(GM == null) {
			GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
		}
		
		// The children LawNum0 to LawNum7 map in pairs to the tax, stability, population and
		// dictator point labels. Each child must exist, or Awake throws.
		L_Tax0 = transform.Find("LawNum0").GetComponent<UILabel>();
		L_Tax1 = transform.Find("LawNum1").GetComponent<UILabel>();
		L_Stability0 = transform.Find("LawNum2").GetComponent<UILabel>();
		L_Stability1 = transform.Find("LawNum3").GetComponent<UILabel>();
		L_Population0 = transform.Find("LawNum4").GetComponent<UILabel>();
		L_Population1 = transform.Find("LawNum5").GetComponent<UILabel>();
		L_DictatorPoint0 = transform.Find("LawNum6").GetComponent<UILabel>();
		L_DictatorPoint1 = transform.Find("LawNum7").GetComponent<UILabel>();
		S_LegalColor = transform.Find ("LawLegalSign").gameObject.GetComponent<UISprite>();
		L_Legal = S_LegalColor.transform.Find ("LawLegalSignLabel").GetComponent<UILabel>();
	}
	
	public void Clicked() {
		GM.DomesticLawChangeButtonClicked (lawCode);
		
		// Example: a row shown in grey as legal turns black with the illegal text when clicked.
		// Any colour other than exact black counts as legal and flips to illegal.
		if(S_LegalColor.color == Color.black) {
			S_LegalColor.color = new Color32(41, 41, 41, 255);
			L_Legal.text = GameManager.LocalizationUI.GetItem("DomesticLawLegal");
		}
		else {
			S_LegalColor.color = Color.black;
			L_Legal.text = GameManager.LocalizationUI.GetItem("DomesticLawIllegal");
		}
		
		GM.PlayClickSound ();
	}
	
	public void SetLegalOrIllegal(bool isLegal) {
		if(isLegal) {
			S_LegalColor.color = new Color32(41, 41, 41, 255);
			L_Legal.text = GameManager.LocalizationUI.GetItem("DomesticLawLegal");
		}
		else {
			S_LegalColor.color = Color.black;
			L_Legal.text = GameManager.LocalizationUI.GetItem("DomesticLawIllegal");
		}
	}
}

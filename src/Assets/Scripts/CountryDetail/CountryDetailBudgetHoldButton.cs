/*
 * A hold toggle for one budget item: a press plays the click sound, and a click lets the
 * GameManager handle the hold before the highlight is set.
 */
using UnityEngine;

public class CountryDetailBudgetHoldButton : MonoBehaviour{

	private static GameManager GM;
	public int budgetCode;

	void Awake(){
		GM=GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
		LightOff();
	}

	public void LightOn(){
		transform.Find("Highlight").gameObject.SetActive(true);
	}

	public void LightOff(){
		transform.Find("Highlight").gameObject.SetActive(false);
	}

	void OnPress(bool isPressed){
		if(isPressed){
			GM.PlayClickSound();
		}
	}

	void OnClick(){
		GM.BudgetHoldButtonClicked(budgetCode);
		// The highlight is read back from the stored hold flag of the player's own country budget,
		// so it shows the saved state rather than flipping on its own.
		if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[budgetCode].hold){
			LightOn();
		}else{
			LightOff();
		}
	}
}

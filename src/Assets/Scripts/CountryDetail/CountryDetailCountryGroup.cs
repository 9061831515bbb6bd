/*
 * A country row in the detail view: a press plays the click sound, and a click hands this row's
 * object to the GameManager.
 */
using UnityEngine;

public class CountryDetailCountryGroup : MonoBehaviour{

	private static GameManager GM;
	public int countryCode;

	void Awake(){
		GM=GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}

	void OnPress(bool isPressed){
		if(isPressed){
			GM.PlayClickSound();
		}
	}

	void OnClick(){
		GM.CountryDetailCountryClicked(gameObject);
	}
}

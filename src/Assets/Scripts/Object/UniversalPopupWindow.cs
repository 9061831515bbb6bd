/*
 * A yes/no popup: both buttons play a click and hide it; yes then runs ProceedPopup for popupCode,
 * while no clears the pending popup parameters.
 */
using UnityEngine;

public class UniversalPopupWindow : MonoBehaviour {

	private static GameManager GM;
	public int popupCode;

	void Awake () {
		GM = GameObject.FindWithTag ("GameManager").GetComponent<GameManager> ();
	}

	// UPopYesButton
	public void YesClicked () {
		GM.PlayClickSound ();
		gameObject.SetActive (false);
		GM.ProceedPopup (popupCode);
	}

	// UPopNoButton
	public void NoClicked () {
		GM.PlayClickSound ();
		gameObject.SetActive (false);
		GM.listPopupParameter.Clear ();
	}
}

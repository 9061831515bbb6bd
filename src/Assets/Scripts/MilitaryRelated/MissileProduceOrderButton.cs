/*
 * One script serves two buttons. With orderButton true (the default), a click places the
 * production order; otherwise, it closes the missile production window.
 */
using UnityEngine;

public class MissileProduceOrderButton : MonoBehaviour
{
	static GameManager GM;
	GameObject OBJ_Highlight;
	public bool orderButton = true;

	void Awake ()
	{
		if (GM == null) {
			GM = GameObject.FindWithTag ("GameManager").GetComponent<GameManager> ();
		}

		OBJ_Highlight = transform.Find ("MPOrderHighlight").gameObject;
		OBJ_Highlight.SetActive (false);
	}

	void OnPress(bool isPressed)
	{
		if (isPressed) {
			OBJ_Highlight.SetActive (true);
		} else {
			OBJ_Highlight.SetActive (false);
		}
	}
	
	void OnClick()
	{
		if (orderButton) {
			GM.ProduceOrderButtonClicked ();
		} else {
			GM.CloseMissileProductionWindow ();
		}

		// This sound plays after either branch, so press gives only the highlight and no click
		// sound.
		GM.PlayCloseSound ();
	}

}

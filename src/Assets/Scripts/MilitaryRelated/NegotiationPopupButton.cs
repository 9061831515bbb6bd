/*
 * Yes/No buttons on a negotiation popup. Yes opens the suggestion window with the static negData,
 * while No closes the popup; both then play a click sound.
 */
using UnityEngine;

public class NegotiationPopupButton : MonoBehaviour
{
	static GameManager GM;
	public bool yes;
	GameObject OBJ_Highlight;

	/// <summary>
	/// This field is static, so every popup button shares one value, and a Yes click passes
	/// whatever was last stored.
	/// </summary>
	public static Database.NegotiationData negData;

	void Awake ()
	{
		if (GM == null) {
			GM = GameObject.FindWithTag ("GameManager").GetComponent<GameManager> ();
		}

		OBJ_Highlight = transform.Find ("Highlight").gameObject;
		OBJ_Highlight.SetActive (false);
	}

	void OnPress (bool isPressed)
	{
		if (isPressed) {
			OBJ_Highlight.SetActive (true);
		} else {
			OBJ_Highlight.SetActive (false);
		}
	}

	void OnClick ()
	{
		if (yes) {
			GM.OpenNegotiationSuggestionWindow (negData, false);
		} else {
			GM.CloseNegotiationPopupPanel ();
		}

		GM.PlayClickSound ();
	}

}

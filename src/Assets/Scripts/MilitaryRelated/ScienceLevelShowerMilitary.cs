/*
 * Button that plays a click sound on press. On click, it calls OpenScienceLevelShowerMilitary on
 * the GameManager.
 */
using UnityEngine;

public class ScienceLevelShowerMilitary : MonoBehaviour
{
	GameManager GM;

	void Awake ()
	{
		GM = GameObject.FindWithTag ("GameManager").GetComponent<GameManager> ();
	}

	void OnPress(bool isPressed){
		if(isPressed){
			GM.PlayClickSound ();
		}
	}
	
	void OnClick()
	{
		GM.OpenScienceLevelShowerMilitary();
	}
}

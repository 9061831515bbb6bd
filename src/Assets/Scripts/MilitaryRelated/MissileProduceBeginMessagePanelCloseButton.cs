/*
 * Close button whose click calls CloseMissileProductionBeginMessagePanel on the tagged
 * GameManager, with no press highlight or sound.
 */
using UnityEngine;

public class MissileProduceBeginMessagePanelCloseButton : MonoBehaviour
{
	GameManager GM;

	void Awake ()
	{
		GM = GameObject.FindWithTag ("GameManager").GetComponent<GameManager> ();
	}

	void OnClick()
	{
		GM.CloseMissileProductionBeginMessagePanel();
	}
}

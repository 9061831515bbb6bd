/*
 * Forwards each click on an up or down arrow to the game manager along with its index, and plays
 * the click sound on press. The up flag picks which handler runs.
 */
using UnityEngine;

public class NegotiationMissileCounterArrow : MonoBehaviour  {
	/// <summary>
	/// This reference is shared by every arrow. Only the first Awake that finds it null does the
	/// lookup.
	/// </summary>
	private static GameManager GM;

	public bool up = true;
	public int myIndex = -1;
	
	// Use this for initialization
	void Awake ()  {
		if(GM == null) {
			GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
		}
	}
	
	void OnPress(bool isPressed)  {
		if(isPressed) {
			GM.PlayClickSound();
		}
	}
	
	void OnClick()  {
		if(up) {
			GM.NegotiationMissileProvisionArrowUpClicked(myIndex);
		}
		else {
			GM.NegotiationMissileProvisionArrowDownClicked(myIndex);
		}
	}
}

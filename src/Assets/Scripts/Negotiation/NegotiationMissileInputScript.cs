/*
 * Holds an index and caches the game manager in a static field that all instances share.
 */
using UnityEngine;

public class NegotiationMissileInputScript : MonoBehaviour {

	private static GameManager GM;

	public int myIndex;
	
	// Use this for initialization
	void Awake ()  {
		if(GM == null) {
			GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
		}
	}

	public void InsertCount() {
	}
}

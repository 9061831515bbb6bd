using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component handles no input itself.
/// </summary>
public class NegotiationMissileResetButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

/*
 * Clicking this backing area closes the missile detail panel through GameManager.
 */
using UnityEngine;

public class MilitaryMissileDetailBack : MonoBehaviour {

    private GameManager GM;

    // Use this for initialization
    void Awake () {
        GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
    }

    private void OnClick()
    {
        GM.CloseMilitaryMissileDetailPanel();
    }
}

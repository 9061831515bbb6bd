/*
 * On click, closes the military window through GameManager and then plays the close sound.
 */
using UnityEngine;

public class MilitaryWindowCloseButton : MonoBehaviour {

    private static GameManager GM;

    // Use this for initialization
    void Awake () {
        GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
    }

    private void OnClick()
    {
        GM.CloseMilitaryWindow();
        GM.PlayCloseSound();
    }
}

/*
 * On click, plays the click sound and then opens GameManager's diplomatic help panel for the
 * target country.
 */
using UnityEngine;

public class IntelligenceTargetCountryHelpButton : MonoBehaviour {

    private GameManager GM;
    // Use this for initialization
    void Awake () {
        GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
    }

    private void OnClick()
    {
        GM.PlayClickSound();
        GM.OpenDiplomaticHelpPanel_TargetCountry();
    }
}

/*
 * Settings tab that plays the click sound on press; on click it reports buttonCode to GameManager,
 * then moves the tab highlight onto itself.
 */
using UnityEngine;

public class SettingsTabButton : MonoBehaviour {

    GameManager GM;
    public int buttonCode;

    void Awake()
    {
        GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
    }

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            GM.PlayClickSound();
        }
    }

    void OnClick()
    {
        GM.SettingsTabButtonClicked(buttonCode);
        GM.MoveSettingsTabHighlight(gameObject);
    }
}

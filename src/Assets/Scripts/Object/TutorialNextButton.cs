/*
 * Tutorial "next" button: a press plays the click sound, and a click advances the tutorial unless
 * tutorialClickBlocked is set on the GameManager.
 */
using UnityEngine;

public class TutorialNextButton : MonoBehaviour {

    GameManager GM;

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
        if (GM.tutorialClickBlocked)
            return;

        GM.PlayNextTutorial();
    }
}

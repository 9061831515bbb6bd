/*
 * No button of the exit-game prompt: its Highlight child shows only while pressed, and a click
 * calls GameManager.SettingsExitGameNo and then plays the click sound.
 */
using UnityEngine;

public class SettingsExitGamesAskNoButton : MonoBehaviour {

    GameManager GM;
    GameObject OBJ_Highlight;
    void Awake()
    {
        GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
        OBJ_Highlight = transform.Find("Highlight").gameObject;
        OBJ_Highlight.SetActive(false);
    }

    void OnPress(bool isPressed)
    {
        if(isPressed)
        {
            OBJ_Highlight.SetActive(true);
        }
        else
        {
            OBJ_Highlight.SetActive(false);
        }
    }

    void OnClick()
    {
        GM.SettingsExitGameNo();
        GM.PlayClickSound();
    }
}

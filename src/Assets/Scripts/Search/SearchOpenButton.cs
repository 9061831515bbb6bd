/*
 * On click, sets GameManager.hovering, opens the search window and plays the click sound; OnPress
 * does nothing.
 */
using UnityEngine;

public class SearchOpenButton : MonoBehaviour {

    GameManager GM;
    void Awake()
    {
        GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
    }
    void OnPress(bool isPressed)
    {
    }
    void OnClick()
    {
        GM.hovering = true;
        GM.OpenSearchWindow();
        GM.PlayClickSound();
    }
}

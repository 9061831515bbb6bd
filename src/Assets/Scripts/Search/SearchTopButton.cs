/*
 * Search-window top button that dispatches on buttonCode. Only code 2 acts, moving to the selected
 * location through GameManager; it plays the click sound on press.
 */
using UnityEngine;

public class SearchTopButton : MonoBehaviour {

    static GameManager GM;
    public int buttonCode;

    GameObject OBJ_Highlight;

    void Awake()
    {
        if (GM == null)
        {
            GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
        }
        OBJ_Highlight = transform.Find("Highlight").gameObject;
        OBJ_Highlight.SetActive(false);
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
        // Codes 0 and 1, and any code not listed, leave the switch with no action.
        switch(buttonCode)
        {
            case 0:
                break;

            case 1:
                break;
            case 2: // goto location
                GM.GotoSelectedLocation();
                break;
        }
    }
}

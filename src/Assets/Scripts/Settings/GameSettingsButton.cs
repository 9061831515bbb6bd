/*
 * Settings-panel button that plays the click sound on press and reports gameSettingsButtonCode to
 * GameManager on click. Only codes 5000 and 5001 use a Highlight child, which shows while pressed.
 */
using UnityEngine;

public class GameSettingsButton : MonoBehaviour {

    static GameManager GM;
    public int gameSettingsButtonCode = -1;
    GameObject OBJ_Highlight;

    void Awake()
    {
        GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();

        // Other codes skip the Find, so their buttons need no Highlight child; OnPress repeats the
        // same check so it never touches the unset field.
        if (gameSettingsButtonCode == 5000 || gameSettingsButtonCode == 5001)
        {
            OBJ_Highlight = transform.Find("Highlight").gameObject;
            OBJ_Highlight.SetActive(false);
        }
    }

    void OnPress(bool isPressed)
    {
        if(isPressed)
        {
            GM.PlayClickSound();
        }

        if(gameSettingsButtonCode == 5000 || gameSettingsButtonCode == 5001)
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
    }
    void OnClick()
    {
        GM.SettingsRightButtonClicked(gameSettingsButtonCode);
    }
}

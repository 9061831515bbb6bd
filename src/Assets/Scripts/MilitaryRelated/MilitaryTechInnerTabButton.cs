/*
 * Inner tab button that plays a click sound on press. On click, it has the GameManager open the
 * tech panel chosen by buttonCode.
 */
using UnityEngine;

public class MilitaryTechInnerTabButton : MonoBehaviour
{
    public int buttonCode;

    static GameManager GM;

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
        GM.OpenTechPanel(buttonCode);
    }
}

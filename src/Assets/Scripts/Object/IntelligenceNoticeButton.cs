/*
 * Notice button that shows its Highlight child while held. On click it passes buttonCode to
 * GameManager, then plays the click sound.
 */
using UnityEngine;

public class IntelligenceNoticeButton : MonoBehaviour {

    private static GameManager GM;
    private GameObject OBJ_Highlight;
    /// <summary>
    /// Stays -1 unless set in the inspector or elsewhere; whatever value it holds is sent
    /// unchanged.
    /// </summary>
    public int buttonCode = -1;

    // Use this for initialization
    void Awake () {

        if (GM == null)
            GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();

        OBJ_Highlight = transform.Find("Highlight").gameObject;
        OBJ_Highlight.SetActive(false);
    }

    private void OnPress(bool isPressed)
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

    private void OnClick()
    {
        GM.IntelligenceNoticeButtonClicked(buttonCode);
        GM.PlayClickSound();
    }
}

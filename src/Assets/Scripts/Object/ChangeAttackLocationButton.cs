/*
 * Yes/no button for the change-attack-location prompt. It shows a highlight while held, and on
 * click asks GameManager to apply or close the change depending on yes.
 */
using UnityEngine;

public class ChangeAttackLocationButton : MonoBehaviour {

    private static GameManager GM;
    private GameObject OBJ_Highlight;

    public bool yes = false;
	// Use this for initialization
	void Awake () {
        if(GM == null)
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
        // Sets hovering on GameManager before either action runs.
        GM.hovering = true;

        if(yes)
        {
            GM.ChangeAttackLocation();
        }
        else
        {
            GM.CloseChangeAttackLocation();
        }
    }
}

/*
 * Detail button inside a missile slot. It plays the click sound on press, and on click records the
 * parent slot's orderNum as the selected missile before asking GameManager to open its detail.
 */
using UnityEngine;

public class MMDetailOpenButton : MonoBehaviour {

    private static GameManager GM;

	// Use this for initialization
	void Awake () {
		if(GM == null)
            GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}

    private void OnPress(bool isPressed)
    {
        if(isPressed)
        {
            GM.PlayClickSound();
        }
    }

    private void OnClick()
    {
        GM.selectedMilitaryMissileDetailIndex = transform.parent.GetComponent<MilitaryManageObject>().orderNum;
        GM.MilitaryMissileDetailButtonClicked();
    }
}

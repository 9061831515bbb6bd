/*
 * Left or right button on a missile slot. It plays the click sound on press; on click it forwards
 * to the parent slot's left or right handler, then cancels serial attack through GameManager.
 */
using UnityEngine;

public class MilitaryManageObjectButton : MonoBehaviour {

    private static GameManager GM;
    private MilitaryManageObject mmo;

    public bool left = true;

	// Use this for initialization
	void Awake () {
		if(GM == null)
        {
            GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
        }

        // Must be a direct child of a MilitaryManageObject; the lookup happens once, at wake.
        mmo = transform.parent.GetComponent<MilitaryManageObject>();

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
        if (left)
            mmo.LeftButtonClicked();
        else
            mmo.RightButtonClicked();

        GM.MilitaryManagementSerialAttackCancelBySlotChange();
    }
}

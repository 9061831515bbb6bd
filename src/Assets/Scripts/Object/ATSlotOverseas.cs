/*
 * Overseas attack slot button: pressing plays the GameManager's click sound, and clicking sets
 * GM.hovering and reports the slot number with this object.
 */
using UnityEngine;

public class ATSlotOverseas : MonoBehaviour {

    private static GameManager GM;
    public int mySlotNum = -1;

    void Awake () {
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
        GM.hovering = true;
        // -1 marks an unset slot: the click still sets hovering but reports nothing.
        if(mySlotNum != -1)
        {
            GM.AttackSlotClickedOverseas(mySlotNum, gameObject);
        }
    }
}

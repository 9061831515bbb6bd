/*
 * Save slot that plays the click sound when pressed; on click it passes its own GameObject, which
 * carries slotNum, to GameManager.SaveSlotSelected.
 */
using UnityEngine;

public class SaveSlotObject : MonoBehaviour
{
    static GameManager GM;
    public int slotNum;

    void Awake()
    {
        // The field is static, so only the first slot to wake looks up GameManager. Once that
        // object is destroyed, Unity's null check reports null and the next Awake looks it up
        // again.
        if (GM == null)
        {
            GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
        }
    }

    void OnPress(bool isPressed)
    {
        if(isPressed)
        {
            GM.PlayClickSound();
        }
    }

    public void OnClick()
    {
        GM.SaveSlotSelected(this.gameObject);
    }
}

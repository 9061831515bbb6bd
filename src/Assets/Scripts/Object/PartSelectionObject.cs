/*
 * Part choice button: Init finds the GameManager and names the object after its code, and a click
 * stores that code as the temporary selection before calling PartClicked.
 */
using UnityEngine;

public class PartSelectionObject : MonoBehaviour {

    private static GameManager GM;
    public int code;

    public void Init () {
        GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
        gameObject.name = "PartSelectionObject" + code.ToString();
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
        GM.temporarySelectedPartCode = code;
        GM.PartClicked(gameObject);
    }
}

/*
 * Attack location entry: pressing plays the GameManager's click sound, and clicking sets
 * GM.hovering, then hands countryCode and this object to SelectedLocationToChange.
 */
using UnityEngine;

public class AttackLocationListGroup : MonoBehaviour {

    private static GameManager GM;
    public int countryCode;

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
        GM.SelectedLocationToChange(countryCode, gameObject);
    }
}

/*
 * A target country for a spy that toggles: isOn tracks its highlight, and each click flips it and
 * tells the GameManager which way it went.
 */
using UnityEngine;

public class DiplomaticSpyTargetGroup : MonoBehaviour
{
    private static GameManager GM;
    public int countryCode;
    private bool isOn = false;

    void Awake()
    {
        GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
        Off();
    }

    public void Off()
    {
        isOn = false;
        transform.Find("Highlight").gameObject.SetActive(false);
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
        // A first click selects through SpyTargetedCountryObjectClicked and a second deselects
        // through SpyTargetedCountryObjectClicked2; the public Off clears the state without
        // telling the GameManager.
        if (!isOn)
        {
            isOn = true;
            transform.Find("Highlight").gameObject.SetActive(true);
            GM.SpyTargetedCountryObjectClicked(countryCode, gameObject);
        }
        else
        {
            Off();
            GM.SpyTargetedCountryObjectClicked2(countryCode, gameObject);
        }
    }
}

/*
 * Country entry in the search list: it plays the click sound on press, and on click it reports its
 * countryCode and its GameObject to GameManager.
 */
using UnityEngine;

public class SearchCountryGroup : MonoBehaviour {

    public int countryCode;
    static GameManager GM;
    void Awake()
    {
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

    void OnClick()
    {
        GM.SearchCountryGroupClicked(countryCode, gameObject);
    }
}

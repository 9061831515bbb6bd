/*
 * A candidate member for a suggested treaty, starting unlit.
 */
using UnityEngine;

public class TreatySuggestGroup : MonoBehaviour {

    private static GameManager GM;
    public int countryCode;

    void Awake() {
        GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
        LightOff();
    }

    public void LightOff() {
        transform.Find("Highlight").gameObject.SetActive(false);
    }

    void OnPress(bool isPressed) {
        if (isPressed) {
            GM.PlayClickSound();
        }
    }

    void OnClick() {
        // The country is reported first and the highlight then flips, so each click toggles it
        // without reading any selection state back.
        GM.TreatyMemberToSuggestClicked(countryCode);
        GameObject highlight = transform.Find("Highlight").gameObject;
        highlight.SetActive(!highlight.activeSelf);
    }
}

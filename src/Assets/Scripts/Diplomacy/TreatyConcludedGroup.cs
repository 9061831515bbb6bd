/*
 * A row in the list of concluded treaties, known by its index in that list: a click hands the
 * index to the GameManager, while LightOn and LightOff let other code mark the chosen row.
 */
using UnityEngine;

public class TreatyConcludedGroup : MonoBehaviour {

    private static GameManager GM;
    public int groupIndex;

    void Awake() {
        GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
        LightOff();
    }

    public void LightOn() {
        transform.Find("Highlight").gameObject.SetActive(true);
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
        GM.TreatyConcludedGroupClicked(groupIndex);
    }
}

/*
 * A country row in the friendship panel.
 */
using UnityEngine;

public class DiplomaticFriendshipGroup : MonoBehaviour {

    private static GameManager GM;
    public int countryCode;
    public bool right = false;

    void Awake() {
        GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
    }

    void OnPress(bool isPressed) {
        if (isPressed) {
            GM.PlayClickSound();
        }
    }

    void OnClick() {
        // Only left rows react: they highlight themselves, open the right panel, fill it for this
        // country, then report the click; a row with right set ignores clicks.
        if (!right) {
            GM.SetFriendshipHighlight1(gameObject);
            GM.OpenFriendshipRightPanel();
            GM.UpdateFriendshipRight(countryCode);
            GM.FriendshipGroupClicked(countryCode);
        }
    }
}

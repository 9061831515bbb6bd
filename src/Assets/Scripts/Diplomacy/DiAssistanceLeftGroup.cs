/*
 * A country row on the left of the assistance panel: SetInfo fills its flag and name,
 * SetFriendship its friendship number, and a click reports the code and row to the GameManager.
 */
using UnityEngine;

public class DiAssistanceLeftGroup : MonoBehaviour {

    private static GameManager GM;
    public int countryCode;

    void Awake() {
        GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
    }

    public void SetFriendship(int friendship) {
        transform.Find("AssistanceFriendship").GetComponent<UILabel>().text = friendship.ToString();
    }

    public void SetInfo(int code) {
        // OnClick reports whatever countryCode holds, so SetInfo must run first; the flag sprite
        // is named by the code itself, so code 12 shows sprite "12".
        countryCode = code;
        transform.Find("AssistanceFlag").GetComponent<UISprite>().spriteName = code.ToString();
        transform.Find("AssistanceCountryName").GetComponent<UILabel>().text = Database.instance.arCountryData[code].countryName;
    }

    void OnPress(bool isPressed) {
        if (isPressed) {
            GM.PlayClickSound();
        }
    }

    public void OnClick() {
        GM.AssistanceLeftCountryClicked(countryCode, gameObject);
    }
}

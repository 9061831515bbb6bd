/*
 * A country entry on the right of the assistance panel: Set fills it from one assistance record
 * and marks its importance, and its four buttons send an importance change or a cancel for that
 * country to the GameManager.
 */
using UnityEngine;

public class DiAssistanceRightGroup : MonoBehaviour {

    private static GameManager GM;
    public int countryCode;

    void Awake() {
        GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
    }

    public void SetFlag() {
        transform.Find("DiAssistanceRightFlag").GetComponent<UISprite>().spriteName = countryCode.ToString();
        transform.Find("DiAssistanceRightName").GetComponent<UILabel>().text = Database.instance.arCountryData[countryCode].countryName;
    }

    public void Set(Database.AssistanceData data, float coefficient) {
        // The code is stored first because SetFlag and all four button handlers read countryCode.
        countryCode = data.countryCode;
        SetFlag();
        // At most one of the three highlights is on; an Importance other than High, Medium or Low
        // leaves all three off.
        transform.Find("DiAssistanceRightHigh").Find("Highlight").gameObject.SetActive(data.Importance == Database.AssistanceLevel.High);
        transform.Find("DiAssistanceRightMedium").Find("Highlight").gameObject.SetActive(data.Importance == Database.AssistanceLevel.Medium);
        transform.Find("DiAssistanceRightLow").Find("Highlight").gameObject.SetActive(data.Importance == Database.AssistanceLevel.Low);
        // N2 gives two decimals with group separators, so 1.5 shows as 1.50 and 1234.567 as
        // 1,234.57 under the invariant culture.
        transform.Find("DiAssistanceRightCoefficient").GetComponent<UILabel>().text = coefficient.ToString("N2");
    }

    // the High / Medium / Low / Cancel buttons of this group
    public void HighClicked() {
        GM.AssistanceImportanceClicked(countryCode, Database.AssistanceLevel.High);
    }

    public void MediumClicked() {
        GM.AssistanceImportanceClicked(countryCode, Database.AssistanceLevel.Medium);
    }

    public void LowClicked() {
        GM.AssistanceImportanceClicked(countryCode, Database.AssistanceLevel.Low);
    }

    public void CancelClicked() {
        GM.CancelAssistance(countryCode);
    }
}

/*
 * Runs the missile design screen's part detail popup and applies a chosen part to the missile
 * being designed. InitPartDetailPanel caches the popup's UI objects once. OpenPartDetailPanel
 * reads temporarySelectedPartCode, places the popup next to the clicked part, and enables or
 * blocks selection based on the player's nuclear program status or science level.
 * PartSelectButtonClicked writes that same part into the warhead, fuel or engine slot of the
 * missile at designSelectedOrderIndex. It then rebuilds the stats text and the 3D preview, so
 * temporarySelectedPartCode must be set before either method runs.
 */
using UnityEngine;
using System;

public partial class GameManager : MonoBehaviour
{
    #region MISSILE DESIGN
    /// <summary>
    /// Caches the popup's labels and buttons and fills in fixed localized captions. GameObject.Find
    /// only returns active objects, so this must run while the popup is still active; it
    /// deactivates the popup at the end, so a second call would not find PWDetailPanel.
    /// </summary>
    private void InitPartDetailPanel()
    {
        OBJ_PartDeatilPanel = GameObject.Find("PWDetailPanel");
        L_PartDetailPartName = GameObject.Find("PWDetailTitle").GetComponent<UILabel>();
        L_PartDetailShort = GameObject.Find("PWDetailShort").GetComponent<UILabel>();
        L_PartDetailSpecs = GameObject.Find("PWDetailSpec").GetComponent<UILabel>();
        OBJ_PartDetailSelectButton = GameObject.Find("PWDetailSelectButton");
        OBJ_PartDetailDisabled = GameObject.Find("PWDetailSelectDisabled");

        // These captions belong to the right-hand part window rather than the popup, but they are
        // set once here along with the popup's own text.
        GameObject.Find("PWRightTopTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("SelectComponent");
        GameObject.Find("PWRightCompleteButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Confirm");
        GameObject.Find("PWRightCancelButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Cancel");

        OBJ_PartDetailSelectButton.transform.Find("PWDetailSelectButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Select");
        L_PartDetailShort.text = LocalizationUI.GetItem("PartDetailTitle");

        // The popup and the "requirement not met" label start hidden. OpenPartDetailPanel decides
        // per part which of the select button or that label to show.
        OBJ_PartDetailDisabled.SetActive(false);
        OBJ_PartDeatilPanel.SetActive(false);
    }

    /// <summary>
    /// Positions the popup beside the clicked part slot, decides whether the current part
    /// (temporarySelectedPartCode) may be selected, and writes its name and stat lines. A code
    /// missing from dicPartData throws before the popup is shown.
    /// </summary>
    private void OpenPartDetailPanel(GameObject obj)
    {
        // Slots whose world y is above this threshold get a smaller upward offset than those below
        // it. Slots with local x under 8 put the popup to their right; the others put it to their
        // left. For example, a slot above the threshold at local (0, -50) places the popup at
        // (138, 55.7, 0).
        if (obj.transform.position.y > -0.2087035f)
        {
            if (obj.transform.localPosition.x < 8f)
            {
                OBJ_PartDeatilPanel.transform.localPosition = new Vector3(obj.transform.localPosition.x + 138f, obj.transform.localPosition.y + 105.7f, 0f);
            }
            else
            {
                OBJ_PartDeatilPanel.transform.localPosition = new Vector3(obj.transform.localPosition.x - 536f, obj.transform.localPosition.y + 105.7f, 0f);
            }
        }
        else
        {
            if (obj.transform.localPosition.x < 8f)
            {
                OBJ_PartDeatilPanel.transform.localPosition = new Vector3(obj.transform.localPosition.x + 138f, obj.transform.localPosition.y + 394.7f, 0f);
            }
            else
            {
                OBJ_PartDeatilPanel.transform.localPosition = new Vector3(obj.transform.localPosition.x - 536f, obj.transform.localPosition.y + 394.7f, 0f);
            }
        }

        // Nuclear parts are gated only by the nuclear program being Completed; their level is not
        // checked. Other parts need the country's scienceLevel to be at least the part's level. A
        // level exactly equal to scienceLevel passes.
        if (LocalizationUI.dicPartData[temporarySelectedPartCode].nuclear)
        {
            // The cover over the parts-change complete button is toggled together with the select
            // button. This keeps confirming blocked while a locked part is shown.
            if (Database.instance.arCountryData[Database.instance.myCountryCode].nuclearProgram.developmentStatus == Database.NuclearDevelopmentStatus.Completed)
            {
                OBJ_PartDetailSelectButton.SetActive(true);
                OBJ_PartDetailDisabled.SetActive(false);
                OBJ_PartsChangeCompleteButtonCover.SetActive(false);
            }
            else
            {
                OBJ_PartDetailSelectButton.SetActive(false);
                OBJ_PartDetailDisabled.SetActive(true);
                OBJ_PartDetailDisabled.GetComponent<UILabel>().text = LocalizationUI.GetItem("RequiredNuclearTech");
                OBJ_PartsChangeCompleteButtonCover.SetActive(true);
            }
        }
        else if (Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevel >= LocalizationUI.dicPartData[temporarySelectedPartCode].level)
        {
            OBJ_PartDetailSelectButton.SetActive(true);
            OBJ_PartDetailDisabled.SetActive(false);
            OBJ_PartsChangeCompleteButtonCover.SetActive(false);
        }
        else
        {
            OBJ_PartsChangeCompleteButtonCover.SetActive(true);
            OBJ_PartDetailSelectButton.SetActive(false);
            OBJ_PartDetailDisabled.SetActive(true);
            // "@1" in the localized text is replaced with the required level. A level-3 part shown
            // to a country at science level 2 ends up here with "3" substituted.
            OBJ_PartDetailDisabled.GetComponent<UILabel>().text = LocalizationUI.GetItem("RequiredScienceLevel").Replace("@1", LocalizationUI.dicPartData[temporarySelectedPartCode].level.ToString());
        }

        L_PartDetailPartName.text = LocalizationUI.dicPartData[temporarySelectedPartCode].name;
        string str = string.Empty;

        // Builds five NGUI color-tagged lines, each closed by "[-]". A stat equal to zero is drawn
        // in gray (3F3F3F) and any other value in A79472. "##,0" rounds to a whole number with
        // group separators, so 1234.6 shows as "1,235". Weight gets a " t" suffix.
        str = (LocalizationUI.dicPartData[temporarySelectedPartCode].damage == 0f ? "[3F3F3F]" : "[A79472]")  + LocalizationUI.GetItem("Damage") + " " + LocalizationUI.GetItem("Adding") +" : " + LocalizationUI.dicPartData[temporarySelectedPartCode].damage.ToString("##,0") + "[-]\n" +
            (LocalizationUI.dicPartData[temporarySelectedPartCode].range == 0f ? "[3F3F3F]" : "[A79472]") + LocalizationUI.GetItem("Range") + " " + LocalizationUI.GetItem("Adding") + " : " + LocalizationUI.dicPartData[temporarySelectedPartCode].range.ToString("##,0") + "[-]\n" +
            (LocalizationUI.dicPartData[temporarySelectedPartCode].weight == 0f ? "[3F3F3F]" : "[A79472]") + LocalizationUI.GetItem("Weight") + " " + LocalizationUI.GetItem("Adding") + " : " + LocalizationUI.dicPartData[temporarySelectedPartCode].weight.ToString("##,0") + " t[-]\n" +
            (LocalizationUI.dicPartData[temporarySelectedPartCode].thrust == 0f ? "[3F3F3F]" : "[A79472]") + LocalizationUI.GetItem("Thrust") + " " + LocalizationUI.GetItem("Adding") + " : " + LocalizationUI.dicPartData[temporarySelectedPartCode].thrust.ToString("##,0") + "[-]\n" +
            (LocalizationUI.dicPartData[temporarySelectedPartCode].radiation == 0f ? "[3F3F3F]" : "[A79472]") + LocalizationUI.GetItem("Radiation") + " " + LocalizationUI.GetItem("Adding") + " : " + LocalizationUI.dicPartData[temporarySelectedPartCode].radiation.ToString("##,0") + "[-]";

        // The text is filled in before the popup is activated, so the popup never appears with the
        // previous part's data.
        L_PartDetailSpecs.text = str;
        OBJ_PartDeatilPanel.SetActive(true);
    }

    /// <summary>
    /// Only hides the popup. temporarySelectedPartCode and the button states are left as they are
    /// and are overwritten on the next open.
    /// </summary>
    public void ClosePartDetailPanel()
    {
        OBJ_PartDeatilPanel.SetActive(false);
    }

    /// <summary>
    /// Puts the part in temporarySelectedPartCode into one slot of the missile at
    /// designSelectedOrderIndex in the player's country. The slot is chosen by the first character
    /// of the code's text: "1" means warhead, "2" means fuel, and anything else means engine. For
    /// example, code 205 goes to the fuel slot.
    /// </summary>
    public void PartSelectButtonClicked()
    {
        if (temporarySelectedPartCode.ToString().Substring(0, 1) == "1")
        {
            // Clears every highlight for this slot type before the preview is rebuilt.
            for (int i = 0; i < OBJ_PartHighlight_Warhead.Length; i++)
            {
                OBJ_PartHighlight_Warhead[i].SetActive(false);
            }

            // The previous preview is destroyed before AssemblePartsTest creates a new one below;
            // otherwise each selection would leave another model in the scene.
            DestroyImmediate(OBJ_AssembledPartTemp);
            CustomStructure.stMissileData missile = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex];
            // Only the warhead branch records the missile's missileID in
            // designSelectedOrderUiqueID.
            designSelectedOrderUiqueID = missile.missileID;
            missile.PartHead = LocalizationUI.dicPartData[temporarySelectedPartCode];

            // Shows each stat from the missile's own getters. Time and cost are reduced by the
            // effect value at the country's current level of tech entries 103 and 104, using the
            // factor (1 - 0.01 * effect). An effect of 20 turns a production time of 50 into 40
            // hours, shown with "N0" as "40". Maintenance starts from a fixed 0.1 and uses entry
            // 102, so an effect of 10 gives 0.09, shown with "N2".
            L_PartWindowRightMissileStats.text = LocalizationUI.GetItem("Damage") + " : " + missile.GetEachDamage() + "\n" +
                LocalizationUI.GetItem("Range") + " : " + missile.GetRange() + " km\n" +
                LocalizationUI.GetItem("Thrust") + " : " + missile.GetThrust() + "\n" +
                LocalizationUI.GetItem("Weight") + " : " + missile.GetEachWeight() + " t\n" +
                LocalizationUI.GetItem("Speed") + " : " + missile.GetEachSpeed() + "\n" +
                LocalizationUI.GetItem("Radiation") + " : " + missile.GetEachRadiation() + "\n" +
                LocalizationUI.GetItem("MissileProductionTime") + " : " + ((missile.GetProductionTime()) * (1f - 0.01f * StaticData.dicTechTable[103].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[103].currentTechLevel])).ToString("N0") + " " + LocalizationUI.GetItem("Hour") + "\n" +
                LocalizationUI.GetItem("MissileProductionCost") + " : M$ " + ((missile.GetProductionCost()) * (1f - 0.01f * StaticData.dicTechTable[104].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[104].currentTechLevel])).ToString("N2") + "\n" +
                LocalizationUI.GetItem("MissileMaintenanceCost") + " : M$ " + ((0.1f) * (1f - 0.01f * StaticData.dicTechTable[102].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[102].currentTechLevel])).ToString("N2");

            // The preview is built from the prefabs of all three current part codes, not just the
            // slot that changed. Every slot must therefore already hold a part whose code RO can
            // resolve.
            OBJ_AssembledPartTemp = AssemblePartsTest(RO.GetPartPrefabByCode(missile.PartHead.code),
                RO.GetPartPrefabByCode(missile.PartFuel.code),
                RO.GetPartPrefabByCode(missile.PartEngine.code));
            // Assigning transform.parent keeps the world position, so the local position is reset
            // to zero afterwards to center the model on the stage anchor. The scale is then set to
            // the fixed preview size.
            OBJ_AssembledPartTemp.transform.parent = OBJ_PartStageGroupPosition.transform;
            OBJ_AssembledPartTemp.transform.localPosition = Vector3.zero;
            OBJ_AssembledPartTemp.transform.localScale = new Vector3(2.777f, 2.777f, 2.777f);
        }
        else if (temporarySelectedPartCode.ToString().Substring(0, 1) == "2")
        {
            // Same flow as the warhead branch, applied to the fuel slot. The stats text and
            // preview are rebuilt in the same way.
            for (int i = 0; i < OBJ_PartHighlight_Fuel.Length; i++)
            {
                OBJ_PartHighlight_Fuel[i].SetActive(false);
            }

            DestroyImmediate(OBJ_AssembledPartTemp);
            CustomStructure.stMissileData missile = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex];
            missile.PartFuel = LocalizationUI.dicPartData[temporarySelectedPartCode];

            L_PartWindowRightMissileStats.text = LocalizationUI.GetItem("Damage") + " : " + missile.GetEachDamage() + "\n" +
                LocalizationUI.GetItem("Range") + " : " + missile.GetRange() + " km\n" +
                LocalizationUI.GetItem("Thrust") + " : " + missile.GetThrust() + "\n" +
                LocalizationUI.GetItem("Weight") + " : " + missile.GetEachWeight() + " t\n" +
                LocalizationUI.GetItem("Speed") + " : " + missile.GetEachSpeed() + "\n" +
                LocalizationUI.GetItem("Radiation") + " : " + missile.GetEachRadiation() + "\n" +
                LocalizationUI.GetItem("MissileProductionTime") + " : " + ((missile.GetProductionTime()) * (1f - 0.01f * StaticData.dicTechTable[103].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[103].currentTechLevel])).ToString("N0") + " " + LocalizationUI.GetItem("Hour") + "\n" +
                LocalizationUI.GetItem("MissileProductionCost") + " : M$ " + ((missile.GetProductionCost()) * (1f - 0.01f * StaticData.dicTechTable[104].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[104].currentTechLevel])).ToString("N2") + "\n" +
                LocalizationUI.GetItem("MissileMaintenanceCost") + " : M$ " + ((0.1f) * (1f - 0.01f * StaticData.dicTechTable[102].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[102].currentTechLevel])).ToString("N2");

            OBJ_AssembledPartTemp = AssemblePartsTest(RO.GetPartPrefabByCode(missile.PartHead.code),
                RO.GetPartPrefabByCode(missile.PartFuel.code),
                RO.GetPartPrefabByCode(missile.PartEngine.code));
            OBJ_AssembledPartTemp.transform.parent = OBJ_PartStageGroupPosition.transform;
            OBJ_AssembledPartTemp.transform.localPosition = Vector3.zero;
            OBJ_AssembledPartTemp.transform.localScale = new Vector3(2.777f, 2.777f, 2.777f);
        }
        else
        {
            // Every code whose first character is neither "1" nor "2" lands here and replaces the
            // engine slot.
            for (int i = 0; i < OBJ_PartHighlight_Engine.Length; i++)
            {
                OBJ_PartHighlight_Engine[i].SetActive(false);
            }

            DestroyImmediate(OBJ_AssembledPartTemp);
            CustomStructure.stMissileData missile = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex];
            missile.PartEngine = LocalizationUI.dicPartData[temporarySelectedPartCode];

            L_PartWindowRightMissileStats.text = LocalizationUI.GetItem("Damage") + " : " + missile.GetEachDamage() + "\n" +
                LocalizationUI.GetItem("Range") + " : " + missile.GetRange() + " km\n" +
                LocalizationUI.GetItem("Thrust") + " : " + missile.GetThrust() + "\n" +
                LocalizationUI.GetItem("Weight") + " : " + missile.GetEachWeight() + " t\n" +
                LocalizationUI.GetItem("Speed") + " : " + missile.GetEachSpeed() + "\n" +
                LocalizationUI.GetItem("Radiation") + " : " + missile.GetEachRadiation() + "\n" +
                LocalizationUI.GetItem("MissileProductionTime") + " : " + ((missile.GetProductionTime()) * (1f - 0.01f * StaticData.dicTechTable[103].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[103].currentTechLevel])).ToString("N0") + " " + LocalizationUI.GetItem("Hour") + "\n" +
                LocalizationUI.GetItem("MissileProductionCost") + " : M$ " + ((missile.GetProductionCost()) * (1f - 0.01f * StaticData.dicTechTable[104].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[104].currentTechLevel])).ToString("N2") + "\n" +
                LocalizationUI.GetItem("MissileMaintenanceCost") + " : M$ " + ((0.1f) * (1f - 0.01f * StaticData.dicTechTable[102].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[102].currentTechLevel])).ToString("N2");

            OBJ_AssembledPartTemp = AssemblePartsTest(RO.GetPartPrefabByCode(missile.PartHead.code),
                RO.GetPartPrefabByCode(missile.PartFuel.code),
                RO.GetPartPrefabByCode(missile.PartEngine.code));
            // The rebuilt preview is attached and sized the same way as in the other two branches,
            // so all slot changes look alike on the stage.
            OBJ_AssembledPartTemp.transform.parent = OBJ_PartStageGroupPosition.transform;
            OBJ_AssembledPartTemp.transform.localPosition = Vector3.zero;
            OBJ_AssembledPartTemp.transform.localScale = new Vector3(2.777f, 2.777f, 2.777f);
        }
    }
    #endregion
}

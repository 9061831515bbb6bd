/*
 * Drives the missile design tab: it builds a row of 20 slots from the player's country missile
 * list in Database, shows the selected design's model and stats on a stage, and handles creating,
 * renaming and disposing of designs. OpenMissileDesignTab does the full refresh, and
 * AddNewMissileDesign and MissileNameChanger edit the list and then call it to rebuild every slot.
 * The selection is shared through designSelectedOrderIndex and designSelectedOrderUiqueID. The
 * stage model lives in OBJ_StageMissileTemp, which is replaced when a slot is clicked and
 * destroyed by CloseMissileDesignTab. The disposal panel clamps missileDisposalCount to the
 * selected design's stock before subtracting it, and the two Init methods bind and label their
 * panels by scene object name.
 */
using UnityEngine;
using System;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Rebuilds the whole design strip from the current missile list: it restores the selection,
    /// fills the stage and stats, then lays out design, new, empty and closed slots in that order,
    /// so each slot index gets exactly one visible kind.
    /// </summary>
    private void OpenMissileDesignTab()
    {
        CloseAllMilitaryTabs();

        //closing all opened
        for(int i = 0; i < 20; i++)
        {
            // Every slot kind is hidden first so that slots from an earlier, longer layout don't
            // stay visible; only the kinds needed are switched on again below.
            OBJ_DesignGroupObject[i].SetActive(false);
            OBJ_DesignGroupObjectClosed[i].SetActive(false);
            OBJ_DesignGroupObjectEmpty[i].SetActive(false);
            OBJ_DesignGroupObjectNew[i].SetActive(false);
        }
        OBJ_MilitaryDesignListView.GetComponent<UIScrollView>().ResetPosition();

        // With no designs stored, the stage shows dashes instead of stats, and the selection index
        // is left as it is.
        if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Count == 0)
        {
            Input_MissileNameChanger.value = LocalizationUI.GetItem("NoMissile");
            LoadIndexMethod_NoMissile();
        }
        else
        {
            bool isIndexChanged = false;
            // The selection is found again by missile ID rather than by the stored index, so the
            // same design stays selected if its position in the list changes; when no ID matches,
            // the index keeps its previous value.
            for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Count; i++)
            {
                if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[i].missileID == designSelectedOrderUiqueID)
                {
                    isIndexChanged = true;
                    designSelectedOrderIndex = i;
                    break;
                }
            }
            // -1 means nothing is selected yet, so the first design is shown.
            if(designSelectedOrderIndex == -1)
            {
                designSelectedOrderIndex = 0;
                LoadIndexMethod_ForDesign(designSelectedOrderIndex);
            }
            else
            {
                LoadIndexMethod_ForDesign(designSelectedOrderIndex);
            }
            Input_MissileNameChanger.value = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex].missileName;
            
        }
        OBJ_MilitaryDesignPanel.SetActive(true);

        int counter = 0;
        int missileCounterForDesign = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Count;
        // The number of usable slots comes from the country's tech state; slots past it are drawn
        // as closed.
        int unlockedSlotCount = Database.instance.arCountryData[Database.instance.myCountryCode].tech.GetMaxSlotCount();

        //loading
        for (int i = 0; i < missileCounterForDesign; i++)
        {
            OBJ_DesignGroupObject[i].SetActive(true);
            // Slots sit 288 units apart starting at x = -431, so slot 2 lands at -431 + 576 = 145.
            OBJ_DesignGroupObject[i].transform.localPosition = new Vector3(-431f + (288f * i), 1, 0);
            CustomStructure.stMissileData temp = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[i];

            DesignGroupObject temps = OBJ_DesignGroupObject[i].GetComponent<DesignGroupObject>();
            temps.order = i;
            temps.SetName(temp.missileName);
            temps.thisMissileData = temp;
            temps.SetSlotOrder(temps.order);
            temps.SetCurrentCount(temp.count);

            // This zero is overwritten a few lines down once the queued production count is looked
            // up.
            temps.SetScheduledCount(0);

            temps.SetProductionOrderNum(i + 1);

            int tempCountToProduce = 0;
            // The loop scans the list for this slot's ID and keeps the last match's
            // countToProduce; since temp comes from the same list, that is normally the slot's own
            // value.
            foreach (CustomStructure.stMissileData sm in Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles)
            {
                if(sm.missileID == temps.thisMissileData.missileID)
                {
                    tempCountToProduce = sm.countToProduce;
                }
            }
            temps.SetScheduledCount(tempCountToProduce);

            // Activated designs show as standby, and the rest show as inactivated.
            if (temp.isActivated)
            {
                temps.SetStandby();
            }
            else
            {
                temps.SetInactivated();
            }
            OBJ_DesignGroupObjectHighlight[i].SetActive(false);

            // Each slot i draws through its own render texture militaryDesignMyMissileRender[i],
            // so a slot's preview never shares a texture with another slot.
            temps.ShowImage(i, RO.militaryDesignMyMissileRender[i]);
            temps.DestoryShowingMissile();
            temps.SetCamera(AssemblePartsTest(RO.GetPartPrefabByCode(temp.PartHead.code), RO.GetPartPrefabByCode(temp.PartFuel.code), RO.GetPartPrefabByCode(temp.PartEngine.code)));

            counter++;
        }

        // At most one "new design" slot (type 1) appears, right after the last design and only
        // while an unlocked slot is still free.
        if (counter < unlockedSlotCount)
        {
            OBJ_DesignGroupObjectNew[counter].SetActive(true);
            OBJ_DesignGroupObjectNew[counter].transform.localPosition = new Vector3(-431f + (288f * counter), 1, 0);
            OBJ_DesignGroupObjectNew[counter].GetComponent<DesignGroupObject>().type = 1;
            OBJ_DesignGroupObjectNew[counter].GetComponent<DesignGroupObject>().order = counter;
            counter++;
        }

        // The remaining unlocked slots are shown empty (type 3).
        for (int i = counter; i < unlockedSlotCount; i++)
        {
            OBJ_DesignGroupObjectEmpty[i].SetActive(true);
            OBJ_DesignGroupObjectEmpty[i].transform.localPosition = new Vector3(-431f + (288f * i), 1, 0);
            OBJ_DesignGroupObjectEmpty[i].GetComponent<DesignGroupObject>().type = 3;
            counter++;
        }

        string techName_105 = LocalizationUI.dicTechName[105];
        // Everything from counter up to 20 is closed. For example, with 2 designs and 5 unlocked
        // slots, slots 0–1 are designs, slot 2 is new, slots 3–4 are empty and slots 5–19 are
        // closed. Each closed label fills @1 with the name of tech 105 and @2 with the level that
        // slot needs.
        for (int i = counter; i < 20; i++)
        {
            OBJ_DesignGroupObjectClosed[i].SetActive(true);
            OBJ_DesignGroupObjectClosed[i].transform.localPosition = new Vector3(-431f + (288f * i), 1, 0);
            OBJ_DesignGroupObjectClosed[i].transform.Find("DesignActivation").GetComponent<UILabel>().text = LocalizationUI.GetItem("RequiredTechLevel").Replace("@1", techName_105).Replace("@2", StaticData.dicRequiredTech105BySlotIndex[i].ToString());
        }

        // The index is still -1 here only when the list was empty and nothing was selected before,
        // so the count check keeps the highlight off when there are no designs.
        if (designSelectedOrderIndex == -1)
        {
            if(Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Count > 0)
            {
                OBJ_DesignGroupObjectHighlight[0].SetActive(true);
            }
            
        }
        else
        {
            OBJ_DesignGroupObjectHighlight[designSelectedOrderIndex].SetActive(true);
        }
    }

    /// <summary>
    /// Clears the stage panel to placeholder dashes and empty part images for the case of no stored
    /// designs.
    /// </summary>
    private void LoadIndexMethod_NoMissile()
    {
        OBJ_DesignStageGroup.SetActive(true);

        Input_MissileNameChanger.value = LocalizationUI.GetItem("NoMissile");

        L_DesignSelectedMissileWarheadPartName.text = "-";
        L_DesignSelectedMissileFuelPartName.text = "-";
        L_DesignSelectedMissileEnginePartName.text = "-";
        S_DesignSelectedPartWarheadImage.mainTexture = null;
        S_DesignSelectedPartFuelImage.mainTexture = null;
        S_DesignSelectedPartEngineImage.mainTexture = null;

        // The three part panels share one layout of range, speed, weight and thrust, shown with
        // dashes.
        L_DesignSelectedMissileWarheadStats.text = LocalizationUI.GetItem("Range") + " : -" + "\n" + LocalizationUI.GetItem("Speed") + " : -" + "\n" + LocalizationUI.GetItem("Weight") + " : -" + "\n" + LocalizationUI.GetItem("Thrust") + " : -";
        L_DesignSelectedMissileFuelStats.text = LocalizationUI.GetItem("Range") + " : -" + "\n" + LocalizationUI.GetItem("Speed") + " : -" + "\n" + LocalizationUI.GetItem("Weight") + " : -" + "\n" + LocalizationUI.GetItem("Thrust") + " : -";
        L_DesignSelectedMissileEngineStats.text = LocalizationUI.GetItem("Range") + " : -" + "\n" + LocalizationUI.GetItem("Speed") + " : -" + "\n" + LocalizationUI.GetItem("Weight") + " : -" + "\n" + LocalizationUI.GetItem("Thrust") + " : -";
        L_DesignSelectedMissileStats.text =
            LocalizationUI.GetItem("Damage") + " : -\n" +
            LocalizationUI.GetItem("Range") + " : -\n" +
            LocalizationUI.GetItem("Thrust") + " : -\n" +
            LocalizationUI.GetItem("Weight") + " : -\n" +
            LocalizationUI.GetItem("Speed") + " : -\n" +
            LocalizationUI.GetItem("Radiation") + " : -\n" +
            LocalizationUI.GetItem("MissileProductionTime") + " : -\n" +
            LocalizationUI.GetItem("MissileProductionCost") + " : -\n" +
            LocalizationUI.GetItem("MissileMaintenanceCost") + " : -";
    }

    /// <summary>
    /// Reads the design at designSelectedOrderIndex rather than the index argument, so callers set
    /// that field first.
    /// </summary>
    private void LoadIndexMethod_ForDesign(int index)
    {
        OBJ_DesignStageGroup.SetActive(true);

        CustomStructure.stMissileData temp = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex];

        // A fresh model is assembled from the three part prefabs and placed at the stage position
        // at 3.5× scale. Only the reference in OBJ_StageMissileTemp is kept, and
        // CloseMissileDesignTab destroys it later.
        OBJ_StageMissileTemp = AssemblePartsTest(RO.GetPartPrefabByCode(temp.PartHead.code), RO.GetPartPrefabByCode(temp.PartFuel.code), RO.GetPartPrefabByCode(temp.PartEngine.code));
        OBJ_StageMissileTemp.transform.position = OBJ_DesignStagePosition.transform.position;
        OBJ_StageMissileTemp.transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);
        OBJ_StageMissileTemp.transform.localRotation = Quaternion.Euler(0, 0, 0);
        OBJ_StageMissileTemp.AddComponent<MissileShowScript>();

        Input_MissileNameChanger.value = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex].missileName;
        L_DesignSelectedMissileWarheadPartName.text = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex].PartHead.name;
        L_DesignSelectedMissileFuelPartName.text = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex].PartFuel.name;
        L_DesignSelectedMissileEnginePartName.text = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex].PartEngine.name;
        S_DesignSelectedPartWarheadImage.mainTexture = RO.GetPartTextureByCode(Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex].PartHead.code);
        S_DesignSelectedPartFuelImage.mainTexture = RO.GetPartTextureByCode(Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex].PartFuel.code);
        S_DesignSelectedPartEngineImage.mainTexture = RO.GetPartTextureByCode(Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex].PartEngine.code);

        // Each part panel repeats the whole missile's range, speed and thrust; only the weight
        // line is specific to that part.
        L_DesignSelectedMissileWarheadStats.text = LocalizationUI.GetItem("Range") + " : " + temp.GetRange() + " km" + "\n" + LocalizationUI.GetItem("Speed") + " : " + temp.GetEachSpeed() + "\n" + LocalizationUI.GetItem("Weight") + " : " + temp.PartHead.weight.ToString() + " t" + "\n" + LocalizationUI.GetItem("Thrust") + " : " + temp.GetThrust();
        L_DesignSelectedMissileFuelStats.text = LocalizationUI.GetItem("Range") + " : " + temp.GetRange() + " km" + "\n" + LocalizationUI.GetItem("Speed") + " : " + temp.GetEachSpeed() + "\n" + LocalizationUI.GetItem("Weight") + " : " + temp.PartFuel.weight.ToString() + " t" + "\n" + LocalizationUI.GetItem("Thrust") + " : " + temp.GetThrust();
        L_DesignSelectedMissileEngineStats.text = LocalizationUI.GetItem("Range") + " : " + temp.GetRange() + " km" + "\n" + LocalizationUI.GetItem("Speed") + " : " + temp.GetEachSpeed() + "\n" + LocalizationUI.GetItem("Weight") + " : " + temp.PartEngine.weight.ToString() + " t" + "\n" + LocalizationUI.GetItem("Thrust") + " : " + temp.GetThrust();
        // Tech levels lower the shown values by percent: the effect of the current level of tech
        // 103, 104 or 102 is scaled by 0.01 and subtracted from 1. For example, an effect of 20 on
        // a 50-hour production time shows "40", and an effect of 10 on the fixed 0.1 maintenance
        // base shows "0.09".
        L_DesignSelectedMissileStats.text =
            LocalizationUI.GetItem("Damage") + " : " + temp.GetEachDamage() + "\n" +
            LocalizationUI.GetItem("Range") + " : " + temp.GetRange() + " km" + "\n" +
            LocalizationUI.GetItem("Thrust") + " : " + temp.GetThrust() + "\n" +
            LocalizationUI.GetItem("Weight") + " : " + temp.GetEachWeight() + " t" + "\n" +
            LocalizationUI.GetItem("Speed") + " : " + temp.GetEachSpeed() + "\n" +
            LocalizationUI.GetItem("Radiation") + " : " + temp.GetEachRadiation() + "\n" +
            LocalizationUI.GetItem("MissileProductionTime") + " : " + (temp.GetProductionTime() * (1.0f - ((0.01f) * StaticData.dicTechTable[103].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[103].currentTechLevel]))).ToString("N0") + " " + LocalizationUI.GetItem("Hour") + "\n" +
            LocalizationUI.GetItem("MissileProductionCost") + " : M$ " + (temp.GetProductionCost() * (1.0f - ((0.01f) * StaticData.dicTechTable[104].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[104].currentTechLevel]))).ToString("N2") + "\n" +
            LocalizationUI.GetItem("MissileMaintenanceCost") + " : M$ " + (0.1f * (1.0f - ((0.01f) * StaticData.dicTechTable[102].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[102].currentTechLevel]))).ToString("N2");
    }
    
    /// <summary>
    /// Removes the stage model held at the time of closing.
    /// </summary>
    private void CloseMissileDesignTab()
    {
        Destroy(OBJ_StageMissileTemp);
    }

    /// <summary>
    /// Called when a design slot is clicked. The ID is stored alongside the index so the next
    /// OpenMissileDesignTab can find the same design again even if its position changes.
    /// </summary>
    public void MissileDesignBoxClicked(int order, CustomStructure.stMissileData paramSMD)
    {
        designSelectedOrderIndex = order;
        designSelectedOrderUiqueID = paramSMD.missileID;
        // The old stage model is kept so it can be destroyed only after its replacement is built.
        var temp = OBJ_StageMissileTemp;

        for (int i = 0; i < OBJ_DesignGroupObjectHighlight.Length; i++)
        {
            OBJ_DesignGroupObjectHighlight[i].SetActive(false);
        }
        // Only the clicked slot stays highlighted.
        OBJ_DesignGroupObjectHighlight[order].SetActive(true);

        // The stats are read from the list at the given order; paramSMD is used only for its ID.
        CustomStructure.stMissileData paramOBJ = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[order];

        OBJ_StageMissileTemp = AssemblePartsTest(RO.GetPartPrefabByCode(paramOBJ.PartHead.code), RO.GetPartPrefabByCode(paramOBJ.PartFuel.code), RO.GetPartPrefabByCode(paramOBJ.PartEngine.code));
        OBJ_StageMissileTemp.transform.position = OBJ_DesignStagePosition.transform.position;
        OBJ_StageMissileTemp.transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);
        OBJ_StageMissileTemp.transform.localRotation = Quaternion.Euler(0, 0, 0);
        
        // The show script is added only if the assembled model doesn't already carry one; Rot is
        // then called on it.
        if (OBJ_StageMissileTemp.GetComponent<MissileShowScript>() == null)
        {
            OBJ_StageMissileTemp.AddComponent<MissileShowScript>();
        }
        OBJ_StageMissileTemp.GetComponent<MissileShowScript>().Rot();

        Input_MissileNameChanger.value = paramOBJ.missileName;
        L_DesignSelectedMissileWarheadPartName.text = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[order].PartHead.name;
        L_DesignSelectedMissileFuelPartName.text = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[order].PartFuel.name;
        L_DesignSelectedMissileEnginePartName.text = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[order].PartEngine.name;
        S_DesignSelectedPartWarheadImage.mainTexture = RO.GetPartTextureByCode(Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[order].PartHead.code);
        S_DesignSelectedPartFuelImage.mainTexture = RO.GetPartTextureByCode(Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[order].PartFuel.code);
        S_DesignSelectedPartEngineImage.mainTexture = RO.GetPartTextureByCode(Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[order].PartEngine.code);

        L_DesignSelectedMissileWarheadStats.text = LocalizationUI.GetItem("Range") + " : " + paramOBJ.GetRange() + " km" + "\n" + LocalizationUI.GetItem("Speed") + " : " + paramOBJ.GetEachSpeed() + "\n" + LocalizationUI.GetItem("Weight") + " : " + paramOBJ.PartHead.weight.ToString() + " t" + "\n" + LocalizationUI.GetItem("Thrust") + " : " + paramOBJ.GetThrust();
        L_DesignSelectedMissileFuelStats.text = LocalizationUI.GetItem("Range") + " : " + paramOBJ.GetRange() + " km" + "\n" + LocalizationUI.GetItem("Speed") + " : " + paramOBJ.GetEachSpeed() + "\n" + LocalizationUI.GetItem("Weight") + " : " + paramOBJ.PartFuel.weight.ToString() + " t" + "\n" + LocalizationUI.GetItem("Thrust") + " : " + paramOBJ.GetThrust();
        L_DesignSelectedMissileEngineStats.text = LocalizationUI.GetItem("Range") + " : " + paramOBJ.GetRange() + " km" + "\n" + LocalizationUI.GetItem("Speed") + " : " + paramOBJ.GetEachSpeed() + "\n" + LocalizationUI.GetItem("Weight") + " : " + paramOBJ.PartEngine.weight + " t" + "\n" + LocalizationUI.GetItem("Thrust") + " : " + paramOBJ.GetThrust();
        
        L_DesignSelectedMissileStats.text =
            LocalizationUI.GetItem("Damage") + " : " + paramOBJ.GetEachDamage() + "\n" +
            LocalizationUI.GetItem("Range") + " : " + paramOBJ.GetRange() + " km" + "\n" +
            LocalizationUI.GetItem("Thrust") + " : " + paramOBJ.GetThrust() + "\n" +
            LocalizationUI.GetItem("Weight") + " : " + paramOBJ.GetEachWeight() + " t" + "\n" +
            LocalizationUI.GetItem("Speed") + " : " + paramOBJ.GetEachSpeed() + "\n" +
            LocalizationUI.GetItem("Radiation") + " : " + paramOBJ.GetEachRadiation() + "\n" +
            LocalizationUI.GetItem("MissileProductionTime") + " : " + (paramOBJ.GetProductionTime() * (1.0f - ((0.01f) * StaticData.dicTechTable[103].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[103].currentTechLevel]))).ToString("N0") + " " + LocalizationUI.GetItem("Hour") + "\n" +
            LocalizationUI.GetItem("MissileProductionCost") + " : M$ " + (paramOBJ.GetProductionCost() * (1.0f - ((0.01f) * StaticData.dicTechTable[104].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[104].currentTechLevel]))).ToString("N2") + "\n" +
            LocalizationUI.GetItem("MissileMaintenanceCost") + " : M$ " + (0.1f * (1.0f - ((0.01f) * StaticData.dicTechTable[102].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[102].currentTechLevel]))).ToString("N2");

        // The previous model is destroyed last, so the stage always holds a model while this runs.
        Destroy(temp);
    }

    /// <summary>
    /// Appends a design built from default parts and rebuilds the tab. The selection ID is not
    /// changed, so the previously selected design stays highlighted.
    /// </summary>
    public void AddNewMissileDesign()
    {
        CustomStructure.stMissileData temp = new CustomStructure.stMissileData();
        // The ID is a SHA-256 hash of a random number between 0 and 1 written as text;
        // OpenMissileDesignTab and production counts match designs by this value.
        temp.missileID = StaticData.SHA.GenerateSHA256String(UnityEngine.Random.Range(0f, 1f).ToString());
        temp.missileName = LocalizationUI.GetItem("NewMissileNamed");
        temp.count = 0;
        temp.countToProduce = 0;
        temp.isActivated = false;
        temp.missileType = CustomStructure.MissileType.Normal;
        temp.productionTimeElapsedEach = 0;
        // Count is read before the Add below, so with two designs already stored this is 1.
        temp.slotNumber = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Count - 1;

        // Every new design starts with parts 1001, 2001 and 3001 from the part table.
        CustomStructure.stMissilePartData tempMissilePart_1 = LocalizationUI.dicPartData[1001];
        CustomStructure.stMissilePartData tempMissilePart_2 = LocalizationUI.dicPartData[2001];
        CustomStructure.stMissilePartData tempMissilePart_3 = LocalizationUI.dicPartData[3001];

        temp.PartHead = tempMissilePart_1;
        temp.PartFuel = tempMissilePart_2;
        temp.PartEngine = tempMissilePart_3;
        
        Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Add(temp);
        OpenMissileDesignTab();
    }

    public void MissileNameChanger()
    {
        // With no designs there is nothing to rename, so the input is ignored.
        if(Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Count < 1)   //not available
        {
            return;
        }

        CustomStructure.stMissileData temp = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex];
        temp.missileName = Input_MissileNameChanger.value;

        // The edited value is written back into the list at the same index so the stored design
        // carries the new name.
        Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex] = temp;
        Input_MissileNameChanger.value = temp.missileName;
        Debug.Log("changed name " + Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex].missileName);

        Debug.Log("changing missile uid " + Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex].missileID);

        // Rebuilding the tab refreshes the slot's name label to match.
        OpenMissileDesignTab();
    }

    #region Missile Dispose

    /// <summary>
    /// GameObject.Find only finds active objects, so this must run while the panel is still active;
    /// hiding it is the last step.
    /// </summary>
    private void InitMissileDisposePanel()
    {
        OBJ_MissileDisposePanel = GameObject.Find("MilitaryMissileDisposalPanel");

        GameObject.Find("MilitaryMissileDisposalTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("MissileDisposeTitle");
        GameObject.Find("MilitaryMissileDisposalYesButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Dispose");
        GameObject.Find("MilitaryMissileDisposalCancelButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Cancel");

        INPUT_MissileDispose = GameObject.Find("MilitaryMissileDisposalInput").GetComponent<UIInput>();
        
        OBJ_MissileDisposePanel.SetActive(false);
    }

    public void OpenMissileDisposalPanel()
    {
        // Each opening starts the disposal amount at zero.
        missileDisposalCount = 0;
        OBJ_MissileDisposePanel.SetActive(true);
    }

    public void MissileDisposeYesButtonClickd()
    {
        // Nothing is disposed when the amount is zero.
        if (missileDisposalCount == 0)
        {
            return;
        }

        CustomStructure.stMissileData temp = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex];
        // missileDisposalCount has already been clamped to the design's current count by the two
        // setters below, so the stored count can't drop below zero through this path.
        temp.count -= missileDisposalCount;
        Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex] = temp;
        // Only the selected slot's count label is refreshed; the rest of the strip is not rebuilt.
        OBJ_DesignGroupObject[designSelectedOrderIndex].GetComponent<DesignGroupObject>().SetCurrentCount(temp.count);

        OBJ_MissileDisposePanel.SetActive(false);
    }

    public void MissileDisposeNoButtonClicked()
    {
        OBJ_MissileDisposePanel.SetActive(false);
    }

    /// <summary>
    /// Adjusts the amount by a step (negative to lower it) and clamps it to between 0 and the
    /// selected design's stock. For example, with 7 in stock, 5 + 10 gives 7.
    /// </summary>
    public void ChangeMissileDisposeNum(int count)
    {
        missileDisposalCount += count;

        if (missileDisposalCount < 0)
        {
            missileDisposalCount = 0;
        }

        if(missileDisposalCount > Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex].count)
        {
            missileDisposalCount = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex].count;
        }

        // "##,0" groups the thousands, so 1234 shows as "1,234" (the separator depends on the
        // culture).
        INPUT_MissileDispose.value = missileDisposalCount.ToString("##,0");
    }

    public void InputMissileDisposeCount()
    {
        int result = 0;
        // TryParse sets result to 0 when parsing fails, and the default integer style rejects
        // group separators, so text like "1,234" becomes 0.
        bool loadSuccess = Int32.TryParse(INPUT_MissileDispose.value, out result);

        if(result < 0)
        {
            result = 0;
        }

        if(result > Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex].count)
        {
            result = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex].count;
        }

        // The parsed amount is stored after the same clamping as ChangeMissileDisposeNum, but the
        // input text is not rewritten; UpdateMissileDisposeNum does that.
        missileDisposalCount = result;
    }

    public void UpdateMissileDisposeNum()
    {
        INPUT_MissileDispose.value = missileDisposalCount.ToString("##,0");
    }
    #endregion

    #region Missile Production Window

    /// <summary>
    /// Binds the production window's labels and input by scene name and fills in localized titles.
    /// It must run while these objects are active, because GameObject.Find skips inactive ones.
    /// </summary>
    private void InitMissileProductionWindow()
    {
        OBJ_MissileProductionWindow = GameObject.Find("ProdWindow");
        L_MissileProduceName = GameObject.Find("MPTopTitle").GetComponent<UILabel>();

        L_MissileProductionButton = GameObject.Find("MPOrderButtonLabel").GetComponent<UILabel>();
        L_MPInfo = GameObject.Find("MPInfo").GetComponent<UILabel>();
        L_MPEstimatedMBudget = GameObject.Find("MPEstimatedMBudget").GetComponent<UILabel>();
        L_MPLeftStats = GameObject.Find("MPLeftStats").GetComponent<UILabel>();
        L_MPMilitaryBudget = GameObject.Find("MPBudgetNum").GetComponent<UILabel>();
        L_MPScienceLevel = GameObject.Find("MPScLvNum").GetComponent<UILabel>();
        L_MPDirectInput = GameObject.Find("MPInputButton").GetComponent<UIInput>();
        OBJ_MilitaryProduceRenderStagePosition = GameObject.Find("MilitaryProduceRenderStagePosition");

        // The ten count buttons are labeled 1 to 10 with the localized "Gae" unit suffix.
        for (int i = 1; i< 10 + 1; i++)
        {
            GameObject.Find("MPButtonCountButton" + i.ToString()).transform.Find("MPButtonCountLabel").GetComponent<UILabel>().text = i.ToString() + LocalizationUI.GetItem("Gae");
        }
        GameObject.Find("MPInputUnitLabel1").GetComponent<UILabel>().text = "1" + LocalizationUI.GetItem("Gae");
        GameObject.Find("MPInputUnitLabel10").GetComponent<UILabel>().text = "10" + LocalizationUI.GetItem("Gae");
        GameObject.Find("MPInputUnitLabel100").GetComponent<UILabel>().text = "100" + LocalizationUI.GetItem("Gae");

        GameObject.Find("MPBudgetTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("MilitaryBudget");
        GameObject.Find("MPScLvTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("ScienceLevel");
        GameObject.Find("MPBottomTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("Production");
        GameObject.Find("MPRightTopTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("ProductionInfo");
        GameObject.Find("MPCancelButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Cancel");

        // The window is hidden only after every lookup above has finished.
        OBJ_MissileProductionWindow.SetActive(false);
    }
    #endregion
}

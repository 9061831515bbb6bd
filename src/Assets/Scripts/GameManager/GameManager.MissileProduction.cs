/*
 * Drives the missile production and part-change screens for the player's country, reading and
 * writing the design at designSelectedOrderIndex in the country's listMyMissiles. Opening the
 * production window shows the design's stats and a 3D preview. The count controls keep
 * countToProduce and the order button text in step through UpdateCountToProduce. The order button
 * compares the order cost against the military budget and combined GDP, then either shows a
 * warning or calls ProduceMissiles. Production cost, time and maintenance are shown reduced by a
 * percentage read from tech entries 104, 103 and 102 at the country's current level. Part changes
 * go from the ask panel, to a grid of parts built once at init and grouped by the first digit of
 * the part code, to CompletePartSelection, which swaps the part into the design and clears its
 * production counts.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using CustomStructure;
using CustomExtensions;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// A design with a nuclear warhead is refused until the country's nuclear program is Completed;
    /// a message is shown and the military window stays as it was. Otherwise the military window is
    /// swapped for the production window, the labels are filled, the count display is refreshed
    /// with the count left from the last use, and the preview model is rebuilt.
    /// </summary>
    public void OpenMissileProductionWindow()
    {
        stMissileData missileData = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex];
        if (missileData.PartHead.nuclear == true && Database.instance.arCountryData[Database.instance.myCountryCode].nuclearProgram.developmentStatus != Database.NuclearDevelopmentStatus.Completed)
        {
            OpenWrongWindowUI(LocalizationUI.GetItem("HasNoNuclearTechnology"));
            return;
        }

        OBJ_MilitaryWindow.SetActive(false);
        OBJ_MissileProductionWindow.SetActive(true);

        stMissileData mD = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex];
        L_MissileProduceName.text = mD.missileName;
        // availableMilitaryBudget is held in single units and shown in millions, so 2,500,000,000
        // displays as M$ 2,500.
        L_MPMilitaryBudget.text = "M$ " + (Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget * 0.000001).ToString("##,0.##");
        L_MPScienceLevel.text = Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevel.ToString("0");
        // Each reduced value is base * (1 - 0.01 * effect), where effect is the tech table value
        // at the country's current level for that tech. For example, a cost of 5 with effect 20
        // shows 4.00. Maintenance uses a fixed base of 0.1.
        L_MPLeftStats.text =
            LocalizationUI.GetItem("Damage") + " : " + mD.GetEachDamage() +
            "\n" + LocalizationUI.GetItem("Range") + " : " + mD.GetRange() + " km" +
            "\n" + LocalizationUI.GetItem("Thrust") + " : " + mD.GetThrust() +
            "\n" + LocalizationUI.GetItem("Weight") + " : " + mD.GetEachWeight() + " t" +
            "\n" + LocalizationUI.GetItem("Speed") + " : " + mD.GetEachSpeed() +
            "\n" + LocalizationUI.GetItem("Radiation") + " : " + mD.GetEachRadiation() +
            "\n" + LocalizationUI.GetItem("MissileProductionTime") + " : " + (mD.GetProductionTime() * (1f - 0.01f * StaticData.dicTechTable[103].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[103].currentTechLevel])).ToString("N0") + " "  + LocalizationUI.GetItem("Hour") +
            "\n" + LocalizationUI.GetItem("MissileProductionCost") + " : M$ " + (mD.GetProductionCost() * (1f - 0.01f * StaticData.dicTechTable[104].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[104].currentTechLevel])).ToString("N2") +
            "\n" + LocalizationUI.GetItem("MissileMaintenanceCost") + " : M$ " + (0.1f * (1f - 0.01f * StaticData.dicTechTable[102].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[102].currentTechLevel])).ToString("N2");

        UpdateCountToProduce(countToProduce);

        // The previous preview is destroyed first so reopening the window does not stack models on
        // the stage.
        if (OBJ_ProduceMissileTemp != null)
        {
            DestroyImmediate(OBJ_ProduceMissileTemp);
        }
        OBJ_ProduceMissileTemp = AssemblePartsTest(RO.GetPartPrefabByCode(mD.PartHead.code), RO.GetPartPrefabByCode(mD.PartFuel.code), RO.GetPartPrefabByCode(mD.PartEngine.code));
        OBJ_ProduceMissileTemp.transform.parent = OBJ_MilitaryProduceRenderStagePosition.transform;
        OBJ_ProduceMissileTemp.transform.localPosition = Vector3.zero;
        OBJ_ProduceMissileTemp.transform.localScale = new Vector3(2.777f, 2.777f, 2.777f);

        // The tutorial step hook fires only in tutorial scene 4.
        if (StaticData.isTutorial == true && StaticData.loadingTutorialSceneNumber == 4)
        {
            Tut4015();
        }
    }

    public void CloseMissileProductionWindow()
    {
        OBJ_MilitaryWindow.SetActive(true);
        OBJ_MissileProductionWindow.SetActive(false);
    }

    /// <summary>
    /// Sets an absolute count from a preset button; no bounds check is done here.
    /// </summary>
    public void MissileProduceNumberClicked(int number)
    {
        countToProduce = number;
        UpdateCountToProduce(number);
    }

    /// <summary>
    /// Codes 0, 2 and 4 add 1, 10 and 100 with no upper limit. Codes 1, 3 and 5 subtract the same
    /// amounts but clamp at zero, so 7 minus 10 gives 0 rather than -3. Any other code leaves the
    /// count unchanged but still refreshes the labels.
    /// </summary>
    public void MissileProduceArrowClicked(int buttonCode)
    {
        switch (buttonCode)
        {
            case 0: // 1 up
                countToProduce++;
                break;
            case 1: // 1 down
                if (countToProduce > 0)
                {
                    countToProduce--;
                }
                break;
            case 2: // 10 up
                countToProduce += 10;
                break;
            case 3: // 10 down
                if (countToProduce < 10)
                {
                    countToProduce = 0;
                }
                else
                {
                    countToProduce -= 10;
                }
                break;
            case 4: // 100 up
                countToProduce += 100;
                break;
            case 5: // 100 down
                if (countToProduce < 100)
                {
                    countToProduce = 0;
                }
                else
                {
                    countToProduce -= 100;
                }
                break;
        }
        UpdateCountToProduce(countToProduce);
    }

    /// <summary>
    /// Recomputes the order button text, the per-unit and total cost, and the budget left after the
    /// order, all from the given number. It writes labels only and does not change countToProduce.
    /// </summary>
    private void UpdateCountToProduce(int number)
    {
        stMissileData mD = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex];
        // Language codes 1 and 2 put the count before the order word; all others put the order
        // word first and the count on its own line.
        if(StaticData.gameLanguageCode == 1 || StaticData.gameLanguageCode == 2)
        {
            L_MissileProductionButton.text = number.ToString("N0") + LocalizationUI.GetItem("Gae") + "\n" + LocalizationUI.GetItem("OrderMissiles");
        }
        else
        {
            L_MissileProductionButton.text = LocalizationUI.GetItem("OrderMissiles") + "\n" + number.ToString("N0") + "\n" + LocalizationUI.GetItem("Missiles");
        }
        int tLevel = Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[104].currentTechLevel;
        // Per-unit cost in millions after the tech 104 discount. ProduceOrderButtonClicked and
        // ProduceMissiles use the same formula, so the preview matches what is charged.
        double productionCost = mD.GetProductionCost() * (1f - StaticData.dicTechTable[104].listTechEffectByLevel[tLevel] * 0.01f);
        L_MPInfo.text = LocalizationUI.GetItem("ProductionCostOne") + " : M$ " + productionCost.ToString("N2") +
            "\n" + LocalizationUI.GetItem("ProductionCount") + " : " + number.ToString("N0") +
            "\n" + LocalizationUI.GetItem("TotalProductionCost") + " : M$ " + (productionCost * number).ToString("N2");

        // Converts the total order cost to single budget units: 4.0 per unit times 25 units is
        // 100,000,000, so a budget of 250,000,000 displays as M$ 150.00. The shown result is
        // negative when the order exceeds the budget.
        double estimatedBudgetAfterProduction = productionCost * 1000000 * number;
        L_MPEstimatedMBudget.text = LocalizationUI.GetItem("EstimatedMilitaryBudgetAfterProduction") + " M$ : " + ((Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget - estimatedBudgetAfterProduction) * 0.000001).ToString("N2");
    }

    /// <summary>
    /// Only a parsed value above zero is accepted. Text that is not an integer, zero or a negative
    /// value leaves countToProduce and the labels as they were.
    /// </summary>
    public void UpdateProductionCountByDirectInput()
    {
        int n = 0;
        bool isSuccess = int.TryParse(L_MPDirectInput.value, out n);
        if (isSuccess == true && n > 0)
        {
            countToProduce = n;
            UpdateCountToProduce(n);
        }
    }

    /// <summary>
    /// Adds the GDP of every country in listMyMergedCountry to the player's own, then decides by
    /// how far below zero the budget would fall. More than 15% of that GDP opens the stronger
    /// warning, more than 10% the milder one, and anything else produces at once. Example: with GDP
    /// 1,000,000,000, budget 50,000,000 and order cost 200,000,000, the budget falls to
    /// -150,000,000. That is not below -150,000,000 but is below -100,000,000, so the 10% warning
    /// opens. The tutorial hook runs in every branch, including when a warning is shown.
    /// </summary>
    public void ProduceOrderButtonClicked()
    {
        stMissileData mD = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex];
        int tLevel = Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[104].currentTechLevel;
        double productionCost = mD.GetProductionCost() * (1f - StaticData.dicTechTable[104].listTechEffectByLevel[tLevel] * 0.01f);
        double requiredMissileProductionCost = productionCost * countToProduce * 1000000;
        double GDP = Database.instance.arCountryData[Database.instance.myCountryCode].GetGDP();
        for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Count; i++)
        {
            GDP += Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry[i]].GetGDP();
        }

        if (Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget - requiredMissileProductionCost < -(GDP * 0.15))
        {
            OpenProdWarningWindow15();
        }
        else if (Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget - requiredMissileProductionCost < -(GDP * 0.1))
        {
            OpenProdWarningWindow10();
        }
        else
        {
            ProduceMissiles();
        }

        if (StaticData.isTutorial == true)
        {
            Tut4018();
        }
    }

    /// <summary>
    /// Charges the order and queues it on the design, reading countToProduce at call time. It is
    /// reached from the order button or from the warning's proceed button, both with the same
    /// count. The budget is reduced with no floor and can go negative.
    /// </summary>
    public void ProduceMissiles()
    {
        stMissileData mD = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex];
        int addedProductionCount = countToProduce;
        int tLevel = Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[104].currentTechLevel;
        double productionCost = mD.GetProductionCost() * (1f - StaticData.dicTechTable[104].listTechEffectByLevel[tLevel] * 0.01f);
        double estimatedBudgetAfterProduction = productionCost * addedProductionCount * 1000000;
        Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget = Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget - estimatedBudgetAfterProduction;

        // Adds to any count already queued rather than replacing it, so two orders of 10 leave 20
        // to produce.
        mD.countToProduce += addedProductionCount;
        mD.isProducing = true;

        // The edited record is assigned back to its slot so the list holds the new count and
        // producing flag.
        Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex] = mD;

        // Budget labels are refreshed before the window closes. The design tab is then rebuilt to
        // show the producing state.
        UpdateMilitaryManagementBudget();

        PlayMissileProductionOrderSound();

        CloseMissileProductionWindow();
        OpenMissileProductionMessagePanel();

        OpenMissileDesignTab();
    }

    /// <summary>
    /// Finds the design by missileID and swaps it with its left neighbour. A design that is already
    /// first, or one whose ID is not in the list (itemIndex stays 0), returns without change.
    /// </summary>
    public void ChangeProducingOrderToLeft(DesignGroupObject dgo)
    {
        int itemIndex = 0;
        for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Count; i++)
        {
            if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[i].missileID == dgo.thisMissileData.missileID)
            {
                itemIndex = i;
                break;
            }
        }

        if (itemIndex == 0)
        {
            return;
        }

        Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Swap(itemIndex, itemIndex - 1);

        OpenMissileDesignTab();
    }

    /// <summary>
    /// Moves the design one slot right by taking out its right neighbour and inserting that
    /// neighbour at the design's index. With [A, B, C] and A at 0, B is removed giving [A, C], then
    /// inserted at 0 giving [B, A, C]. The last design returns without change.
    /// </summary>
    public void ChangeProducingOrderToRight(DesignGroupObject dgo)
    {
        int itemIndex = 0;
        for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Count; i++)
        {
            if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[i].missileID == dgo.thisMissileData.missileID)
            {
                itemIndex = i;
                break;
            }
        }
        Debug.Log("found Index " + itemIndex.ToString());
        if (itemIndex == Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Count - 1)
        {
            return;
        }

        stMissileData temp = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[itemIndex + 1];
        Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.RemoveAt(itemIndex + 1);
        Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Insert(itemIndex, temp);

        OpenMissileDesignTab();
    }

    /// <summary>
    /// Must run before OpenMissileProductionMessagePanel, since it caches the panel the coroutine
    /// toggles. GameObject.Find only sees active objects, so the panel is found first and hidden
    /// afterwards.
    /// </summary>
    private void InitMissileProductionMessagePanel()
    {
        OBJ_MissileProductionMessagePanel = GameObject.Find("MilitaryProduceBeginMessagePanel");
        GameObject.Find("MilitaryProduceBeginMessageLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("MissileProduceBeginMessage");
        OBJ_MissileProductionMessagePanel.SetActive(false);
    }

    private void OpenMissileProductionMessagePanel()
    {
        StartCoroutine(AutoMissileProductionMessagePanel());
    }

    /// <summary>
    /// Shows the panel for 2.5 seconds, then hides it. Closing it early by button does not stop the
    /// coroutine, which still sets it inactive when the wait ends.
    /// </summary>
    private IEnumerator AutoMissileProductionMessagePanel()
    {
        OBJ_MissileProductionMessagePanel.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        OBJ_MissileProductionMessagePanel.SetActive(false);
    }

    public void CloseMissileProductionBeginMessagePanel()
    {
        OBJ_MissileProductionMessagePanel.SetActive(false);
    }

    // PRODUCTION WARNING
    private void InitProdWarningWindow()
    {
        // Caches the warning window and its text label. The text starts as the 10% message and is
        // overwritten by whichever Open method runs.
        OBJ_ProdWarningWindow = GameObject.Find("ProdWarningWindow");

        L_ProdWarningText = GameObject.Find("ProdWarningText").GetComponent<UILabel>();
        L_ProdWarningText.text = LocalizationUI.GetItem("ProductionGDPWarning10");

        GameObject.Find("ProdWarningYesButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Proceed");
        GameObject.Find("ProdWarningNoButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Cancel");

        OBJ_ProdWarningWindow.SetActive(false);
    }

    /// <summary>
    /// Both warning levels share one window and differ only in the text. The proceed button then
    /// calls ProduceMissiles with the current count.
    /// </summary>
    private void OpenProdWarningWindow10()
    {
        OBJ_ProdWarningWindow.SetActive(true);
        L_ProdWarningText.text = LocalizationUI.GetItem("ProductionGDPWarning10");
    }

    private void OpenProdWarningWindow15()
    {
        OBJ_ProdWarningWindow.SetActive(true);
        L_ProdWarningText.text = LocalizationUI.GetItem("ProductionGDPWarning15");
    }

    public void CloseProdWarningWindow()
    {
        OBJ_ProdWarningWindow.SetActive(false);
    }

    /// <summary>
    /// Proceeds past either warning level. By the time the window is hidden, ProduceMissiles has
    /// already closed the production window and rebuilt the design tab.
    /// </summary>
    public void ProdWarningProceedButtonClicked()
    {
        ProduceMissiles();
        OBJ_ProdWarningWindow.SetActive(false);
    }

    // Missile Part Change related process
    private void InitMissilePartSelectionWindow()
    {
        // Builds the part grids once. Every key of dicPartData is sorted into warhead, fuel or
        // engine by its first digit (1, 2 or 3). Each part gets a selection group prefab under the
        // matching view, with image, name, stats and a hidden highlight. The highlight arrays are
        // resized to each group's count, so index i of an array matches the i-th group created.
        OBJ_PartWindow = GameObject.Find("PartsWindow");

        OBJ_PartsChangeCompleteButtonCover = GameObject.Find("PWCover");
        OBJ_PartsChangeCompleteButtonCover.SetActive(false);

        L_PartWindowRightMissileStats = GameObject.Find("PWRightMissileStats").GetComponent<UILabel>();

        OBJ_PartStageGroupPosition = GameObject.Find("MilitaryPartsStagePosition");

        OBJ_PartWindow_WarheadView = GameObject.Find("PWLeftView_Head");
        OBJ_PartWindow_FuelView = GameObject.Find("PWLeftView_Fuel");
        OBJ_PartWindow_EngineView = GameObject.Find("PWLeftView_Engine");

        // Selects keys whose decimal form starts with 1: a key of 1005 qualifies, a key of 2001
        // does not.
        List<int> select = new List<int>((from int t in LocalizationUI.dicPartData.Keys.ToArray() where (t.ToString().Substring(0, 1) == "1") select t));
        Array.Resize(ref OBJ_PartHighlight_Warhead, select.Count);
        for (int i = 0; i < select.Count; i = i + 1)
        {
            GameObject temp = Instantiate(PREF_PartWindowSelectionGroup, Vector3.zero, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
            temp.transform.parent = OBJ_PartWindow_WarheadView.transform;
            // A grid of five columns 275 apart and rows 220 apart, starting at the top-left (-550,
            // 403.3). For i = 7 the column is 2 and the row is 1, giving (0, 183.3).
            temp.transform.localPosition = new Vector3(-550f + 275f * (i % 5), 403.3f - 220f * (i / 5), 0f);
            temp.transform.localScale = Vector3.one;

            PartSelectionObject pso = temp.GetComponent<PartSelectionObject>();
            // The code set here is what PartClicked later compares against the design's part to
            // place the highlight.
            pso.code = select[i];
            pso.Init();

            temp.transform.Find("PWPartImage").GetComponent<UITexture>().mainTexture = RO.GetPartTextureByCode(select[i]);
            temp.transform.Find("PWPartTitle").GetComponent<UILabel>().text = LocalizationUI.dicPartData[select[i]].name;
            temp.transform.Find("PWPartStats").GetComponent<UILabel>().text =
                LocalizationUI.GetItem("Damage") + " : " + LocalizationUI.dicPartData[select[i]].range +
                "\n" + LocalizationUI.GetItem("Weight") + " : " + LocalizationUI.dicPartData[select[i]].weight + " t" +
                "\n" + LocalizationUI.GetItem("Radiation") + " : " + LocalizationUI.dicPartData[select[i]].radiation +
                "\n" + LocalizationUI.GetItem("Price") + " : M$ " + LocalizationUI.dicPartData[select[i]].price;

            // Highlights start hidden; PartClicked turns on the one whose group matches the chosen
            // part.
            OBJ_PartHighlight_Warhead[i] = temp.transform.Find("PWPartHighlight").gameObject;
            OBJ_PartHighlight_Warhead[i].SetActive(false);
        }

        // Fuel parts, keys starting with 2, use the same grid layout under the fuel view.
        select = new List<int>((from int t in LocalizationUI.dicPartData.Keys.ToArray() where (t.ToString().Substring(0, 1) == "2") select t));
        Array.Resize(ref OBJ_PartHighlight_Fuel, select.Count);
        for (int i = 0; i < select.Count; i = i + 1)
        {
            GameObject temp = Instantiate(PREF_PartWindowSelectionGroup, Vector3.zero, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
            temp.transform.parent = OBJ_PartWindow_FuelView.transform;
            temp.transform.localPosition = new Vector3(-550f + 275f * (i % 5), 403.3f - 220f * (i / 5), 0f);
            temp.transform.localScale = Vector3.one;

            PartSelectionObject pso = temp.GetComponent<PartSelectionObject>();
            pso.code = select[i];
            pso.Init();

            temp.transform.Find("PWPartImage").GetComponent<UITexture>().mainTexture = RO.GetPartTextureByCode(select[i]);
            temp.transform.Find("PWPartTitle").GetComponent<UILabel>().text = LocalizationUI.dicPartData[select[i]].name;
            temp.transform.Find("PWPartStats").GetComponent<UILabel>().text =
                LocalizationUI.GetItem("Range") + " : " + LocalizationUI.dicPartData[select[i]].range +
                "\n" + LocalizationUI.GetItem("Weight") + " : " + LocalizationUI.dicPartData[select[i]].weight + " t" +
                "\n" + LocalizationUI.GetItem("Price") + " : M$ " + LocalizationUI.dicPartData[select[i]].price;

            OBJ_PartHighlight_Fuel[i] = temp.transform.Find("PWPartHighlight").gameObject;
            OBJ_PartHighlight_Fuel[i].SetActive(false);
        }

        // Engine parts, keys starting with 3, use the same grid layout under the engine view.
        select = new List<int>((from int t in LocalizationUI.dicPartData.Keys.ToArray() where (t.ToString().Substring(0, 1) == "3") select t));
        Array.Resize(ref OBJ_PartHighlight_Engine, select.Count);
        for (int i = 0; i < select.Count; i = i + 1)
        {
            GameObject temp = Instantiate(PREF_PartWindowSelectionGroup, Vector3.zero, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
            temp.transform.parent = OBJ_PartWindow_EngineView.transform;
            temp.transform.localPosition = new Vector3(-550f + 275f * (i % 5), 403.3f - 220f * (i / 5), 0f);
            temp.transform.localScale = Vector3.one;

            PartSelectionObject pso = temp.GetComponent<PartSelectionObject>();
            pso.code = select[i];
            pso.Init();

            temp.transform.Find("PWPartImage").GetComponent<UITexture>().mainTexture = RO.GetPartTextureByCode(select[i]);
            temp.transform.Find("PWPartTitle").GetComponent<UILabel>().text = LocalizationUI.dicPartData[select[i]].name;
            temp.transform.Find("PWPartStats").GetComponent<UILabel>().text =
                LocalizationUI.GetItem("Weight") + " : " + LocalizationUI.dicPartData[select[i]].weight + " t" +
                "\n" + LocalizationUI.GetItem("Thrust") + " : " + LocalizationUI.dicPartData[select[i]].radiation +
                "\n" + LocalizationUI.GetItem("Price") + " : M$ " + LocalizationUI.dicPartData[select[i]].price;

            OBJ_PartHighlight_Engine[i] = temp.transform.Find("PWPartHighlight").gameObject;
            OBJ_PartHighlight_Engine[i].SetActive(false);
        }

        // All three views and the window start hidden; PartChangeAskOKButtonClicked shows one view
        // per visit.
        ClosePartsViewAll();
        InitPartDetailPanel();

        OBJ_PartWindow.SetActive(false);
    }

    private void ClosePartsViewAll()
    {
        OBJ_PartWindow_WarheadView.SetActive(false);
        OBJ_PartWindow_FuelView.SetActive(false);
        OBJ_PartWindow_EngineView.SetActive(false);
    }

    /// <summary>
    /// Only records which view to show (0 warhead, 1 fuel, any other value engine) and asks for
    /// confirmation. The window itself opens in PartChangeAskOKButtonClicked.
    /// </summary>
    public void OpenPartSelectionWindow(int mode)
    {
        partWindowMode = mode;
        OBJ_PartChangeAskPanel.SetActive(true);
    }

    /// <summary>
    /// Destroys the assembled preview built when the window opened, so each visit starts with a
    /// fresh model.
    /// </summary>
    public void ClosePartSelectionWindow()
    {
        ClosePartsViewAll();
        OBJ_PartWindow.SetActive(false);
        OBJ_MilitaryWindow.SetActive(true);
        DestroyImmediate(OBJ_AssembledPartTemp);
    }

    /// <summary>
    /// Applies temporarySelectedPartCode to the design by its first digit: 1 sets the warhead, 2
    /// the fuel, and any other value the engine. Changing a part clears both the queued production
    /// count and the built count. It also cancels a serial attack when the changed design is the
    /// selected missile slot.
    /// </summary>
    public void CompletePartSelection()
    {
        ClosePartSelectionWindow();

        stMissileData mData = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex];

        if (temporarySelectedPartCode.ToString().Substring(0, 1) == "1")
        {
            mData.PartHead = LocalizationUI.dicPartData[temporarySelectedPartCode];
        }
        else if (temporarySelectedPartCode.ToString().Substring(0, 1) == "2")
        {
            mData.PartFuel = LocalizationUI.dicPartData[temporarySelectedPartCode];
        }
        else
        {
            mData.PartEngine = LocalizationUI.dicPartData[temporarySelectedPartCode];
        }

        if (mData.countToProduce > 0)
        {
            mData.countToProduce = 0;
        }
        mData.count = 0;

        if (Database.instance.selectedMissileSlotNumber == designSelectedOrderIndex)
        {
            SerialAttackCancel();
        }

        // Written back before MissileDesignBoxClicked so the design box is refreshed from the
        // changed record.
        Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex] = mData;

        MissileDesignBoxClicked(designSelectedOrderIndex, Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex]);

        OpenMissileDesignTab();
    }

    /// <summary>
    /// Clears every highlight in the chosen part's group, then turns on the one whose selection
    /// group code equals the selected part. Child index i is used directly as the highlight index,
    /// so this relies on the view's children being the selection groups in creation order.
    /// </summary>
    public void PartClicked(GameObject obj)
    {
        stMissileData mData = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex];

        if (temporarySelectedPartCode.ToString().Substring(0, 1) == "1")
        {
            for (int i = 0; i < OBJ_PartHighlight_Warhead.Length; i = i + 1)
            {
                OBJ_PartHighlight_Warhead[i].SetActive(false);
            }
            mData.PartHead = LocalizationUI.dicPartData[temporarySelectedPartCode];
            for (int i = 0; i < OBJ_PartWindow_WarheadView.transform.childCount; i = i + 1)
            {
                if (OBJ_PartWindow_WarheadView.transform.GetChild(i).GetComponent<PartSelectionObject>() != null)
                {
                    if (OBJ_PartWindow_WarheadView.transform.GetChild(i).GetComponent<PartSelectionObject>().code == mData.PartHead.code)
                    {
                        OBJ_PartHighlight_Warhead[i].SetActive(true);
                    }
                }
            }
        }
        else if (temporarySelectedPartCode.ToString().Substring(0, 1) == "2")
        {
            for (int i = 0; i < OBJ_PartHighlight_Fuel.Length; i = i + 1)
            {
                OBJ_PartHighlight_Fuel[i].SetActive(false);
            }
            mData.PartFuel = LocalizationUI.dicPartData[temporarySelectedPartCode];
            for (int i = 0; i < OBJ_PartWindow_FuelView.transform.childCount; i = i + 1)
            {
                if (OBJ_PartWindow_FuelView.transform.GetChild(i).GetComponent<PartSelectionObject>() != null)
                {
                    if (OBJ_PartWindow_FuelView.transform.GetChild(i).GetComponent<PartSelectionObject>().code == mData.PartFuel.code)
                    {
                        OBJ_PartHighlight_Fuel[i].SetActive(true);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < OBJ_PartHighlight_Engine.Length; i = i + 1)
            {
                OBJ_PartHighlight_Engine[i].SetActive(false);
            }
            mData.PartEngine = LocalizationUI.dicPartData[temporarySelectedPartCode];
            for (int i = 0; i < OBJ_PartWindow_EngineView.transform.childCount; i = i + 1)
            {
                if (OBJ_PartWindow_EngineView.transform.GetChild(i).GetComponent<PartSelectionObject>() != null)
                {
                    if (OBJ_PartWindow_EngineView.transform.GetChild(i).GetComponent<PartSelectionObject>().code == mData.PartEngine.code)
                    {
                        OBJ_PartHighlight_Engine[i].SetActive(true);
                    }
                }
            }
        }

        // Opens the detail panel for the clicked group. The part is only applied to the stored
        // design when CompletePartSelection runs.
        OpenPartDetailPanel(obj);
    }

    /// <summary>
    /// Hides the military window and the ask panel and shows only the view chosen by
    /// partWindowMode. It then fills the right-side stats from the current design with the same
    /// tech discounts as the production window, and replaces the assembled preview.
    /// </summary>
    public void PartChangeAskOKButtonClicked()
    {
        OBJ_MilitaryWindow.SetActive(false);
        OBJ_PartChangeAskPanel.SetActive(false);
        OBJ_PartWindow.SetActive(true);
        ClosePartsViewAll();
        if (partWindowMode == 0)
        {
            OBJ_PartWindow_WarheadView.SetActive(true);
        }
        else if (partWindowMode == 1)
        {
            OBJ_PartWindow_FuelView.SetActive(true);
        }
        else
        {
            OBJ_PartWindow_EngineView.SetActive(true);
        }


        stMissileData mD = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[designSelectedOrderIndex];
        L_PartWindowRightMissileStats.text =
            LocalizationUI.GetItem("Damage") + " : " + mD.GetEachDamage() +
        "\n" + LocalizationUI.GetItem("Range") + " : " + mD.GetRange() + " km" +
        "\n" + LocalizationUI.GetItem("Thrust") + " : " + mD.GetThrust() +
        "\n" + LocalizationUI.GetItem("Weight") + " : " + mD.GetEachWeight() + " t" +
        "\n" + LocalizationUI.GetItem("Speed") + " : " + mD.GetEachSpeed() +
        "\n" + LocalizationUI.GetItem("Radiation") + " : " + mD.GetEachRadiation() +
        "\n" + LocalizationUI.GetItem("MissileProductionTime") + " : " + (mD.GetProductionTime() * (1f - 0.01f * StaticData.dicTechTable[103].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[103].currentTechLevel])).ToString("N0") + " " + LocalizationUI.GetItem("Hour") +
        "\n" + LocalizationUI.GetItem("MissileProductionCost") + " : M$ " + (mD.GetProductionCost() * (1f - 0.01f * StaticData.dicTechTable[104].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[104].currentTechLevel])).ToString("N2") +
        "\n" + LocalizationUI.GetItem("MissileMaintenanceCost") + " : M$ " + (0.1f * (1f - 0.01f * StaticData.dicTechTable[102].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[102].currentTechLevel])).ToString("N2");


        // The previous preview is destroyed before a new one is assembled from the design's head,
        // fuel and engine prefabs. The new one is parented to the parts stage at scale 2.777.
        GameObject tTemp = OBJ_AssembledPartTemp;
        DestroyImmediate(tTemp);
        OBJ_AssembledPartTemp = AssemblePartsTest(RO.GetPartPrefabByCode(mD.PartHead.code), RO.GetPartPrefabByCode(mD.PartFuel.code), RO.GetPartPrefabByCode(mD.PartEngine.code));
        OBJ_AssembledPartTemp.transform.parent = OBJ_PartStageGroupPosition.transform;
        OBJ_AssembledPartTemp.transform.localPosition = Vector3.zero;
        OBJ_AssembledPartTemp.transform.localScale = new Vector3(2.777f, 2.777f, 2.777f);
    }

    /// <summary>
    /// Closing the ask panel leaves partWindowMode set but opens nothing.
    /// </summary>
    public void PartChangeAskCancelButtonClicked()
    {
        OBJ_PartChangeAskPanel.SetActive(false);
    }
}

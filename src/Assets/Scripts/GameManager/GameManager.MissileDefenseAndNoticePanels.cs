/*
 * Runs a set of NGUI popup panels on the partial GameManager: ordering, cancelling and discarding
 * MD missiles, intelligence notices and their detail view, and independence and denuclearization
 * confirmations, plus several background coroutines. Each panel's Init method caches labels
 * through GameObject.Find, fills localized text and then hides the panel. GameObject.Find only
 * returns active objects, so every Init must run while its panel is still active. The MD
 * production handlers share countToProduce_MD, clamp it against the effect of tech 205, and redraw
 * through UpdateCountToProduce_MD, which prices missiles with the discount from tech 204. Orders,
 * refunds, discards, sales and independence write directly into Database.instance.arCountryData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public partial class GameManager : MonoBehaviour
{
    #region MilitaryProduceMDMissilePanel

    void InitMilitaryProduceMDMissilePanel()
    {
        // All lookups below depend on this panel and its children being active, because the panel
        // is only hidden at the end of the method.
        OBJ_MilitaryProduceMDMissilePanel = GameObject.Find("MilitaryProduceMDMissilePanel");

        L_MilitaryProduceMDMissileName = GameObject.Find("MDProduceTopTitle").GetComponent<UILabel>();
        L_MilitaryMDMissileStats = GameObject.Find("MDLeftStats").GetComponent<UILabel>();
        L_MilitaryMDProduceInfo = GameObject.Find("MDProduceInfo").GetComponent<UILabel>();
        L_MilitaryMDProduceBudget = GameObject.Find("MDProduceEstimatedMBudget").GetComponent<UILabel>();
        Input_MilitaryMDProduceCount = GameObject.Find("MDInputButton").GetComponent<UIInput>();
        L_MilitaryMDMissileProductionButton = GameObject.Find("MDOrderButtonLabel").GetComponent<UILabel>();
        L_MilitaryMDScheduledCount = GameObject.Find("MDRightScheduledText").GetComponent<UILabel>();
        L_MilitaryMDInstalledCount = GameObject.Find("MDRightInstalledText").GetComponent<UILabel>();
        L_MilitaryMDMaintenanceText = GameObject.Find("MDRightMaintenanceText").GetComponent<UILabel>();

        GameObject.Find("MDProduceTopTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("MDProduceTitle");
        GameObject.Find("MDProduceBottomTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("MDProduceTitleBottom");
        GameObject.Find("MDRightStatusTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("ScheduledInProduction");
        GameObject.Find("MDRightInstalledTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("InstalledMDMissiles");
        GameObject.Find("MDDiscardButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("DiscardMDMissilesButton");
        GameObject.Find("MDRightMaintenanceTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("MDCurrentlyMaintenanceCost");
        GameObject.Find("MDCancelButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Cancel");
        GameObject.Find("MDProduceRightTopTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("ProductionBoard");

        // Labels the ten quick-count buttons, MDButtonCountButton1 through MDButtonCountButton10,
        // with their own number followed by the localized "Gae" suffix, e.g. button 3 shows "3"
        // plus that suffix.
        for (int i = 1; i < 11; i++)
        {
            GameObject.Find("MDButtonCountButton" + i).transform.Find("MDButtonCountLabel").GetComponent<UILabel>().text = i + LocalizationUI.GetItem("Gae");
        }
        GameObject.Find("MDInputUnitLabel1").GetComponent<UILabel>().text = 1 + LocalizationUI.GetItem("Gae");
        GameObject.Find("MDInputUnitLabel10").GetComponent<UILabel>().text = 10 + LocalizationUI.GetItem("Gae");
        GameObject.Find("MDInputUnitLabel100").GetComponent<UILabel>().text = 100 + LocalizationUI.GetItem("Gae");

        // These fixed figures are only text. Pricing comes from mdMissileOriginalCost and tech 204
        // in UpdateCountToProduce_MD, and opening the panel clears this label.
        L_MilitaryMDMissileStats.text = LocalizationUI.GetItem("MDMissileProductionTime") + "30" + LocalizationUI.GetItem("Hour") + "\n" +
        LocalizationUI.GetItem("MDMissileProductionCost") + " : $ 1M\n" + LocalizationUI.GetItem("MDMissileMaintenanceCost") + " : $ 0.1M";
        GameObject.Find("MDRightDescriptionText").GetComponent<UILabel>().text = LocalizationUI.GetItem("DescriptionMD");

        OBJ_MilitaryProduceMDMissilePanel.SetActive(false);
    }

    void OpenMilitaryMDMissileProductionPanel()
    {
        // Each opening starts from an empty order, and the call to UpdateCountToProduce_MD reloads
        // the installed, scheduled and maintenance figures from the database.
        countToProduce_MD = 0;
        UpdateCountToProduce_MD(0);

        // The stats text set during Init is blanked here, so it does not show once the panel has
        // been opened.
        L_MilitaryMDMissileStats.text = string.Empty;

        CloseAllMilitaryTabs();

        OBJ_MilitaryProduceMDMissilePanel.SetActive(true);
    }

    /// <summary>
    /// Sets the order count to the clicked amount rather than adding to it. The cap is the tech 205
    /// effect at the country's current level of that tech, truncated to int.
    /// </summary>
    public void MilitaryMDProduceCountButtonClicked(int clickedCount)
    {
        // Tech Check
        int techLevel = Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[205].currentTechLevel;
        int techMaxMDMissile = (int)StaticData.dicTechTable[205].listTechEffectByLevel[techLevel];

        // Only installed missiles count against the cap here, not scheduled ones. For example,
        // with a cap of 20, 15 installed and a click of 10, the count becomes 5 and the warning
        // opens. If installed already exceeds the cap, the result is negative because there is no
        // floor here.
        if (clickedCount + Database.instance.arCountryData[Database.instance.myCountryCode].mdMissileCount > techMaxMDMissile)
        {
            clickedCount = techMaxMDMissile - Database.instance.arCountryData[Database.instance.myCountryCode].mdMissileCount;
            OpenWrongWindowUI(LocalizationUI.GetItem("MDTechBlockedMessage").Replace("@1", LocalizationUI.dicTechName[205]));
        }

        countToProduce_MD = clickedCount;

        UpdateCountToProduce_MD(clickedCount);
    }

    /// <summary>
    /// Redraws every label on the production panel from the given count and the current database
    /// values. Every handler in this panel calls it after changing countToProduce_MD.
    /// </summary>
    void UpdateCountToProduce_MD(int number)
    {
        // Language codes 1 and 2 put the number before the suffix. Other languages put the order
        // text first and the number on its own line.
        if(StaticData.gameLanguageCode == 1 || StaticData.gameLanguageCode == 2)
        {
            L_MilitaryMDMissileProductionButton.text = number.ToString("N0") + LocalizationUI.GetItem("Gae") + "\n" + LocalizationUI.GetItem("OrderMissiles");
        } else
        {
            L_MilitaryMDMissileProductionButton.text = LocalizationUI.GetItem("OrderMissiles") + "\n" + number.ToString("N0") + "\n" + LocalizationUI.GetItem("Missiles");
        }

        float tempNum = number;

        // Get Cost
        int techLevel = Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[204].currentTechLevel;
        // The tech 204 effect is read as a percentage discount. An effect of 10 multiplies the
        // original cost by 0.9, so an original cost of 1,000,000 becomes 900,000 and displays as
        // "0.90".
        double reducedCost = mdMissileOriginalCost * (1 - StaticData.dicTechTable[204].listTechEffectByLevel[techLevel] * 0.01f);

        // Amounts are shown in millions by multiplying by 0.000001. The total uses the float copy
        // of the count times the unit cost.
        L_MilitaryMDProduceInfo.text = LocalizationUI.GetItem("ProductionCostOneMD") + " : M$ " + (reducedCost * 0.000001).ToString("N2") + "\n" +
           LocalizationUI.GetItem("ProductionCountMD") + " : " + number.ToString("N0") + "\n" + LocalizationUI.GetItem("TotalProductionCostMD") + " : M$ " + (tempNum * reducedCost * 0.000001).ToString("N2");
        
        double requiredBudget = number * reducedCost;
        double countryMilitaryBudget = Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget;

        // Shows the budget minus the order cost in millions. The result is not clamped, so a large
        // count shows a negative figure.
        L_MilitaryMDProduceBudget.text = LocalizationUI.GetItem("EstimatedMilitaryBudgetAfterProduction") + " : M$ " + ((countryMilitaryBudget - requiredBudget) / 1000000).ToString("N2");

        L_MilitaryMDInstalledCount.text = Database.instance.arCountryData[Database.instance.myCountryCode].mdMissileCount.ToString();
        L_MilitaryMDScheduledCount.text = Database.instance.arCountryData[Database.instance.myCountryCode].mdScheduledCount.ToString();
        // Maintenance is 0.1 M$ per installed missile; scheduled missiles are not counted. For
        // example, 12 installed shows "M$ 1.20".
        L_MilitaryMDMaintenanceText.text = "M$ " + (Database.instance.arCountryData[Database.instance.myCountryCode].mdMissileCount * 0.1f).ToString("#0.00");
    }

    /// <summary>
    /// Places the order. The scheduled count grows by countToProduce_MD, and the full price is
    /// taken from availableMilitaryBudget at once.
    /// </summary>
    public void MilitaryMDMissileOrder()
    {
        // Tech Check
        int techLevel = Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[205].currentTechLevel;
        int techMaxMDMissile = (int)StaticData.dicTechTable[205].listTechEffectByLevel[techLevel];

        // Unlike the count buttons, this check also counts scheduled missiles. With a cap of 20,
        // 10 installed, 5 scheduled and 8 requested, 23 exceeds 20. The count is reset to cap
        // minus installed, which is 10, the warning opens and nothing is ordered. The labels are
        // not redrawn in this branch.
        if (countToProduce_MD + Database.instance.arCountryData[Database.instance.myCountryCode].mdMissileCount + Database.instance.arCountryData[Database.instance.myCountryCode].mdScheduledCount > techMaxMDMissile)
        {
            countToProduce_MD = techMaxMDMissile - Database.instance.arCountryData[Database.instance.myCountryCode].mdMissileCount;
            OpenWrongWindowUI(LocalizationUI.GetItem("MDTechBlockedMessage").Replace("@1", LocalizationUI.dicTechName[205]));
            return;
        }

        int techLevel2 = Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[204].currentTechLevel;
        // Uses the same tech 204 discount formula as UpdateCountToProduce_MD, so the deducted
        // price matches the displayed one.
        double reducedCost = mdMissileOriginalCost * (1 - StaticData.dicTechTable[204].listTechEffectByLevel[techLevel2] * 0.01f);

        double needCost = countToProduce_MD * reducedCost;

        Database.instance.arCountryData[Database.instance.myCountryCode].mdScheduledCount += countToProduce_MD;
        Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget -= needCost;

        // The count is reset only after the database is updated, so the redraw shows the new
        // scheduled count and the reduced budget.
        countToProduce_MD = 0;
        UpdateCountToProduce_MD(countToProduce_MD);
        UpdateMilitaryManagementBudget();
    }

    public void MilitaryMDDirectInput()
    {
        // int.Parse throws on empty or non-numeric input, which aborts the handler before any
        // label changes. Negative values are not rejected.
        countToProduce_MD = int.Parse(Input_MilitaryMDProduceCount.value);

        // Tech Check
        int techLevel = Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[205].currentTechLevel;
        int techMaxMDMissile = (int)StaticData.dicTechTable[205].listTechEffectByLevel[techLevel];

        // This path checks the typed number against the cap alone, without adding installed or
        // scheduled missiles.
        if(countToProduce_MD > techMaxMDMissile)
        {
            countToProduce_MD = techMaxMDMissile;
            OpenWrongWindowUI(LocalizationUI.GetItem("MDTechBlockedMessage").Replace("@1", LocalizationUI.dicTechName[205]));
        }

        UpdateCountToProduce_MD(countToProduce_MD);
    }

    public void MilitaryMDProductionCancelButtonClicked()
    {
        OpenMDProductionCancelPanel();
    }

    /// <summary>
    /// Adds a signed step to the current count. The cap clamp runs first and the zero floor second,
    /// so if installed already exceeds the cap, the count ends at 0. For example, with a cap of 20,
    /// 18 installed and a current count of 1, a step of +10 gives 11, which is then clamped to 2.
    /// </summary>
    public void MilitaryMDProductionArrowButtonClicked(int value)
    {
        countToProduce_MD += value;

        // Tech Check
        int techLevel = Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[205].currentTechLevel;
        int techMaxMDMissile = (int)StaticData.dicTechTable[205].listTechEffectByLevel[techLevel];

        if (countToProduce_MD + Database.instance.arCountryData[Database.instance.myCountryCode].mdMissileCount > techMaxMDMissile)
        {
            countToProduce_MD = techMaxMDMissile - Database.instance.arCountryData[Database.instance.myCountryCode].mdMissileCount;
            OpenWrongWindowUI(LocalizationUI.GetItem("MDTechBlockedMessage").Replace("@1", LocalizationUI.dicTechName[205]));
        }

        if (countToProduce_MD < 0)
        {
            countToProduce_MD = 0;
        }

        UpdateCountToProduce_MD(countToProduce_MD);
    }

    #endregion

    #region MilitaryMDProductionCancelPanel

    void InitMilitaryMDProductionCancelPanel()
    {
        OBJ_MilitaryMDProductionCancelPanel = GameObject.Find("MilitaryProduceMDProductionCancelPanel");

        string text = LocalizationUI.GetItem("MDProductionCancelText1") + "\n" + LocalizationUI.GetItem("MDProductionCancelText2");

        GameObject.Find("MilitaryMDProductionCancelText").GetComponent<UILabel>().text = text;

        GameObject.Find("MilitaryProduceMDProductionCancelYesButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("MDProductionCancelYes");
        GameObject.Find("MilitaryProduceMDProductionCancelNoButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("MDProductionCancelNo");

        OBJ_MilitaryMDProductionCancelPanel.SetActive(false);
    }

    /// <summary>
    /// The confirmation opens only when there is scheduled production. With nothing scheduled, the
    /// cancel button does nothing.
    /// </summary>
    public void OpenMDProductionCancelPanel()
    {
        if (Database.instance.arCountryData[Database.instance.myCountryCode].mdScheduledCount > 0)
        {
            OBJ_MilitaryMDProductionCancelPanel.SetActive(true);
        }
    }

    public void MDProductionCancelYesButtonClicked()
    {
        // Refunds a fixed 200,000 per scheduled missile, independent of the price paid under the
        // tech 204 discount. For example, 5 scheduled missiles return 1,000,000. The production
        // panel labels are not redrawn here.
        double cancelledCost = Database.instance.arCountryData[Database.instance.myCountryCode].mdScheduledCount * 200000d;
        Database.instance.arCountryData[Database.instance.myCountryCode].mdScheduledCount = 0;
        Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget += cancelledCost;

        OBJ_MilitaryMDProductionCancelPanel.SetActive(false);
    }

    public void CloseMDProductionCancelPanel()
    {
        OBJ_MilitaryMDProductionCancelPanel.SetActive(false);
    }
    #endregion

    #region MilitaryMDDiscardPanel

    void InitMilitaryMDDiscardPanel()
    {
        OBJ_MilitaryMDDiscardPanel = GameObject.Find("MilitaryProduceMDProductionDiscardlPanel");
        Input_MilitaryMDDiscardCount = GameObject.Find("MDDiscardNumInput").GetComponent<UIInput>();

        GameObject.Find("MDDiscardText").GetComponent<UILabel>().text = LocalizationUI.GetItem("MDDiscardText");
        GameObject.Find("MDDiscardConfirmButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Confirm");
        GameObject.Find("MDDiscardCancelButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Cancel");

        OBJ_MilitaryMDDiscardPanel.SetActive(false);
    }

    public void OpenMDDiscardPanel()
    {
        // Each opening starts the discard count at 0 and mirrors it into the input field.
        tempMDDiscardCount = 0;
        Input_MilitaryMDDiscardCount.value = tempMDDiscardCount.ToString();
        OBJ_MilitaryMDDiscardPanel.SetActive(true);
    }

    public void MDDiscardArrowUp()
    {
        // The up arrow is capped at the number of installed missiles, so a discard can never
        // exceed what is installed.
        tempMDDiscardCount++;
        if (tempMDDiscardCount > Database.instance.arCountryData[Database.instance.myCountryCode].mdMissileCount)
        {
            tempMDDiscardCount = Database.instance.arCountryData[Database.instance.myCountryCode].mdMissileCount;
        }
        Input_MilitaryMDDiscardCount.value = tempMDDiscardCount.ToString();
    }

    public void MDDiscardArrowDown()
    {
        tempMDDiscardCount--;
        if(tempMDDiscardCount < 0)
        {
            tempMDDiscardCount = 0;
        }
        Input_MilitaryMDDiscardCount.value = tempMDDiscardCount.ToString();
    }

    public void MilitaryMDDiscardConfirmButtonClicked()
    {
        // A count of zero or less makes the confirm button a no-op and leaves the panel open.
        if (tempMDDiscardCount <= 0)
            return;

        // Only installed missiles are reduced. The redraw that follows keeps the pending order
        // count and updates the installed and maintenance labels.
        Database.instance.arCountryData[Database.instance.myCountryCode].mdMissileCount -= tempMDDiscardCount;
        UpdateCountToProduce_MD(countToProduce_MD);

        OBJ_MilitaryMDDiscardPanel.SetActive(false);
    }

    public void MDDiscardInputChanged()
    {
        // int.Parse throws on empty or non-numeric text. Only the upper bound is clamped, and the
        // field is rewritten only when that clamp applies.
        tempMDDiscardCount = int.Parse(Input_MilitaryMDDiscardCount.value);

        if(tempMDDiscardCount > Database.instance.arCountryData[Database.instance.myCountryCode].mdMissileCount)
        {
            tempMDDiscardCount = Database.instance.arCountryData[Database.instance.myCountryCode].mdMissileCount;
            Input_MilitaryMDDiscardCount.value = Database.instance.arCountryData[Database.instance.myCountryCode].mdMissileCount.ToString();
        }
    }

    public void MilitaryMDDiscardCancelButtonClicked()
    {
        OBJ_MilitaryMDDiscardPanel.SetActive(false);
    }

    #endregion

    #region IntelligenceNoticePanel

    void InitIntelligenceNoticePanel()
    {
        OBJ_IntelligenceNoticePanel = GameObject.Find("IntelligenceNoticePanel");
        L_IntelligecenNoticeText = GameObject.Find("IntelligenceNoticeText").GetComponent<UILabel>();
        L_IntelligenceNoticeMissionNumber = GameObject.Find("IntelligenceNoticeReportNumber").GetComponent<UILabel>();

        GameObject.Find("IntelligenceNoticeTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("IntelligenceReportTitle");

        // The second assignment replaces the first, so after Init the label holds
        // IntelligenceReportText2 with its @1 placeholder removed.
        L_IntelligecenNoticeText.text = LocalizationUI.GetItem("IntelligenceReportText1");
        L_IntelligecenNoticeText.text = LocalizationUI.GetItem("IntelligenceReportText2").Replace("@1", string.Empty);

        GameObject.Find("IntelligenceNoticeButtonLabel0").GetComponent<UILabel>().text = LocalizationUI.GetItem("IntelligenceNoticeButton0");
        L_IntelligenceNoticeButton1 = GameObject.Find("IntelligenceNoticeButtonLabel1").GetComponent<UILabel>();
        L_IntelligenceNoticeButton1.text = LocalizationUI.GetItem("IntelligenceNoticeButton1").Replace("@1", string.Empty);
        GameObject.Find("IntelligenceNoticeButtonLabel2").GetComponent<UILabel>().text = LocalizationUI.GetItem("IntelligenceNoticeButton2");

        OBJ_IntelligenceNoticePanel.SetActive(false);
    }

    /// <summary>
    /// Closes the notice and re-enables country clicks without changing listIntelligenceData.
    /// </summary>
    void IntelligenceNoticeNotifyLater()
    {
        countryClickBlock = false;
        OBJ_IntelligenceNoticePanel.SetActive(false);
    }

    /// <summary>
    /// Handles the notice buttons: 0 opens the detail panel, 1 sells the report, and any other code
    /// postpones it. Every path closes the notice and re-enables country clicks.
    /// </summary>
    public void IntelligenceNoticeButtonClicked(int buttonCode)  // 0 : Open, 1 : Sell
    {
        // The mission number is read before any branch removes the entry at
        // currentIntelligenceDataIndex.
        L_IntelligenceNoticeMissionNumber.text = listIntelligenceData[currentIntelligenceDataIndex].missionCode;

        if (buttonCode == 0)
        {
            // The detail panel reads the entry at currentIntelligenceDataIndex, so it must open
            // before that entry is removed.
            OpenIntelligenceCheckDetailPanel();

            listIntelligenceData.RemoveAt(currentIntelligenceDataIndex);
        } else if(buttonCode == 1)
        {
            // The news text shows sellingPrice in millions, but the budget is credited with a
            // fixed 100,000,000. The message is built before RemoveAt because it reads the entry.
            AddNews(Database.instance.myCountryCode, LocalizationUI.GetItem("IntelligenceInformationSold").Replace("@1", "M$ " + (listIntelligenceData[currentIntelligenceDataIndex].sellingPrice * 0.000001).ToString("N0")));

            listIntelligenceData.RemoveAt(currentIntelligenceDataIndex);

            Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget += 100000000;
        } else
        {
            // Postponing changes entry 0, not the entry at currentIntelligenceDataIndex. The entry
            // is copied to a local, changed and written back, which keeps the change if
            // IntelligenceData is a value type. daySinceStart records when the postponement began.
            Database.IntelligenceData tempData = listIntelligenceData[0];
            tempData.notifyLaterStatus = true;
            tempData.startedDayForLater = daySinceStart;
            listIntelligenceData[0] = tempData;
        }

        OBJ_IntelligenceNoticePanel.SetActive(false);
        countryClickBlock = false;
    }

    #endregion

    #region IntelligenceCheckDetailPanel

    void InitIntelligenceCheckDetailPanel()
    {
        OBJ_IntelligenceCheckDetailPanel = GameObject.Find("IntelligenceCheckDetailPanel");
        L_IntelligenceCheckDetailText = GameObject.Find("IntelligenceCheckDetailText").GetComponent<UILabel>();
        L_IntelligenceCheckDetailMissionNumber = GameObject.Find("IntelligenceCheckDetailMissionNumber").GetComponent<UILabel>();

        GameObject.Find("IntelligenceCheckDetailOKButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("CommonDone");

        OBJ_IntelligenceCheckDetailPanel.SetActive(false);
    }

    void OpenIntelligenceCheckDetailPanel()
    {
        // Blocks country clicks until IntelligenceCheckDetailDoneButtonClicked clears the flag.
        countryClickBlock = true;
        OBJ_IntelligenceCheckDetailPanel.SetActive(true);

        L_IntelligenceCheckDetailMissionNumber.text = listIntelligenceData[currentIntelligenceDataIndex].missionCode;

        // Only ColonySell and LowStabilityCountry set the text. For any other type the label keeps
        // its previous content and no stability coroutine starts.
        switch (listIntelligenceData[currentIntelligenceDataIndex].IntelligenceType)
        {
            case Database.IntelligenceType.ColonySell:
                StartCoroutine(AutoIntelligenceStability(listIntelligenceData[currentIntelligenceDataIndex].code_colony));
                L_IntelligenceCheckDetailText.text = LocalizationUI.GetItem("IntelligenceNoticeWeakInfo1").Replace("@1", Database.instance.arCountryData[listIntelligenceData[currentIntelligenceDataIndex].code_colony].countryName);
                L_IntelligenceCheckDetailText.text += LocalizationUI.GetItem("IntelligenceNoticeWeakInfo2");
                break;
            case Database.IntelligenceType.LowStabilityCountry:
                StartCoroutine(AutoIntelligenceStability(listIntelligenceData[currentIntelligenceDataIndex].code_weak));
                L_IntelligenceCheckDetailText.text = LocalizationUI.GetItem("IntelligenceNoticeWeakInfo1").Replace("@1", Database.instance.arCountryData[listIntelligenceData[currentIntelligenceDataIndex].code_weak].countryName);
                L_IntelligenceCheckDetailText.text += LocalizationUI.GetItem("IntelligenceNoticeWeakInfo2");
                break;
        }
    }

    /// <summary>
    /// Temporarily lowers a country's stability to 20. A country already below 20 is left alone.
    /// </summary>
    IEnumerator AutoIntelligenceStability(int countryCode)
    {
        if (Database.instance.arCountryData[countryCode].countryStability < 20f)
            yield break;

        float original = Database.instance.arCountryData[countryCode].countryStability;
        Database.instance.arCountryData[countryCode].countryStability = 20f;

        // Runs 30 one-second waits, and after each one pauses until gameIsRunning is true, so the
        // effect lasts at least 30 seconds.
        for (int i = 0; i < 30; i++)
        {
            yield return new WaitForSeconds(1f);
            yield return new WaitUntil(() => gameIsRunning == true);
        }

        // Adds back the amount removed instead of restoring the saved value, so changes made
        // during the wait are kept. For example, if the original is 65 and stability rises from 20
        // to 25 meanwhile, the result is 70. Only the upper bound of 100 is clamped.
        Database.instance.arCountryData[countryCode].countryStability += original - 20f;
        if (Database.instance.arCountryData[countryCode].countryStability > 100)
        {
            Database.instance.arCountryData[countryCode].countryStability = 100;
        }
    }

    public void IntelligenceCheckDetailDoneButtonClicked()
    {
        countryClickBlock = false;
        OBJ_IntelligenceCheckDetailPanel.SetActive(false);
    }

    #endregion

    #region IndependenceAskPanel

    void InitIndependenceAskPanel()
    {
        OBJ_IndependenceAskPanel = GameObject.Find("IndependenceAskPanel");
        L_IndependenceAskText = GameObject.Find("IndependenceAskText").GetComponent<UILabel>();

        GameObject.Find("IndependenceAskTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("IndependenceTitle");
        GameObject.Find("IndependenceAskYesButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Proceed");
        GameObject.Find("IndependenceAskNoButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("No");

        OBJ_IndependenceAskPanel.SetActive(false);
    }

    void OpenIndependenceAskPanel()
    {
        countryClickBlock = true;
        OBJ_IndependenceAskPanel.SetActive(true);
        // Acts on Database.instance.selectedCountryCode, which ProceedIndependence also reads, so
        // the selection must not change while the panel is open.
        L_IndependenceAskText.text = LocalizationUI.GetItem("IndependenceAskText1").Replace("@1", Database.instance.arCountryData[Database.instance.selectedCountryCode].countryName);
        L_IndependenceAskText.text += LocalizationUI.GetItem("IndependenceAskText2");
    }

    /// <summary>
    /// Releases the selected country. It resets both status fields to Normal, zeroes friendship in
    /// both directions for country codes 0 to 122, sets stability to 30, and removes the country
    /// from the player's colony list.
    /// </summary>
    public void ProceedIndependence()
    {
        int cCode = Database.instance.selectedCountryCode;

        Database.instance.arCountryData[cCode].countryStatus = Database.CountryStatus.Normal;
        Database.instance.arCountryData[cCode].countryStatusItself = Database.CountryStatusItself.Normal;

        for(int i = 0; i < 123; i++)
        {
            Database.instance.arCountryData[cCode].friendship[i] = 0;
            // The loop covers the selected country's own index, so its friendship with itself is
            // zeroed too.
            Database.instance.arCountryData[i].friendship[cCode] = 0;
        }

        Database.instance.arCountryData[cCode].countryStability = 30f;
        // List.Remove returns false and changes nothing if the code is not in the list.
        Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Remove(cCode);

        AddNews(cCode, LocalizationUI.GetItem("IndependenceNews").Replace("@1", Database.instance.arCountryData[cCode].countryName).Replace("@2", Database.instance.arCountryData[Database.instance.myCountryCode].countryName));
        PlayAlarmSound1();

        OBJ_IndependenceAskPanel.SetActive(false);
        countryClickBlock = false;
        // The information window is refreshed only when it is open, so it does not show the old
        // colony status.
        if(OBJ_CountryInfoWindow.activeSelf)
        {
            UpdateInformationWindow();
        }
    }

    public void CancelIndependence()
    {
        OBJ_IndependenceAskPanel.SetActive(false);
        countryClickBlock = false;
    }

    #endregion

    #region DenuclearizationAskPanel

    void InitDenuclearizationAskPanel()
    {
        OBJ_DenuclearizationAskPanel = GameObject.Find("MilitaryDenuclearizationAskPanel");

        GameObject.Find("DenukeAskText").GetComponent<UILabel>().text = LocalizationUI.GetItem("DenuclearizationAskText");

        GameObject.Find("DenukeAskYesButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Proceed");
        GameObject.Find("DenukeAskNoButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("No");

        OBJ_DenuclearizationAskPanel.SetActive(false);
    }

    public void OpenDenuclearizationAskPanel()
    {
        OBJ_DenuclearizationAskPanel.SetActive(true);
    }

    public void DenuclearizationAskYesButtonClicked()
    {
        // DenuclearizationButtonClicked does the actual work; this panel only confirms the choice
        // before hiding itself.
        DenuclearizationButtonClicked();

        OBJ_DenuclearizationAskPanel.SetActive(false);
    }

    public void DenuclearizationAskNoButonClicked()
    {
        OBJ_DenuclearizationAskPanel.SetActive(false);
    }

    #endregion

    /// <summary>
    /// Acts as a watchdog for UpdateLawsCo. If updateLawsCoCurrently is unchanged after 30 waits of
    /// 0.25 seconds, each followed by a wait for gameIsRunning, a new UpdateLawsCo is started. That
    /// wait is at least 7.5 seconds.
    /// </summary>
    IEnumerator AutoUpdateLawsBakcupCo()
    {
        while(true)
        {
            int tempCurrently = updateLawsCoCurrently;

            for (int i = 0; i < 30; i++)
            {
                yield return new WaitForSeconds(0.25f);
                yield return new WaitUntil(() => gameIsRunning == true);
            }

            if(tempCurrently == updateLawsCoCurrently)
            {
                StartCoroutine(UpdateLawsCo());
            }
        }
    }

    /// <summary>
    /// Sums population and GDP over the country and every merged country, then derives GDP per
    /// capita. For example, a GDP of 3,000,000,000 over 1,500,000 people shows "$ 2,000".
    /// </summary>
    void UpdateMainLabel(int cCode)
    {
        double population = 0;
        double gdp = 0;
        for (int i = 0; i < Database.instance.arCountryData[cCode].listMyMergedCountry.Count; i++)
        {
            population += Database.instance.arCountryData[Database.instance.arCountryData[cCode].listMyMergedCountry[i]].countryPopulation;
            gdp += Database.instance.arCountryData[Database.instance.arCountryData[cCode].listMyMergedCountry[i]].GetGDP();
        }
        population += Database.instance.arCountryData[cCode].countryPopulation;
        gdp += Database.instance.arCountryData[cCode].GetGDP();

        // A population of 0 makes the double division give Infinity or NaN. The "##,#" format
        // renders an exact zero as an empty string.
        L_MainGDPPC.text = "$ " + (gdp / population).ToString("##,#");
        L_MainGDP.text = "$ " + gdp.ToString("##,#");
        L_MainPop.text = population.ToString("##,#");
    }

    /// <summary>
    /// Every 0.5 seconds, shows the first queued negotiation whenever the popup is closed. It does
    /// not remove the item from listNegotiations.
    /// </summary>
    IEnumerator AutoNegotiationShowPopupCo()
    {
        while(true)
        {
            yield return new WaitForSeconds(0.5f);
            if(listNegotiations.Count > 0 && !OBJ_NegotiationPopupPanel.activeSelf)
            {
                OpenNegotiationPopupPanel(listNegotiations[0]);
            }
        }
    }

    /// <summary>
    /// At random intervals of 10 to 75 seconds, any other country holding more than the player's
    /// missile count plus 10 may queue a negotiation for the player.
    /// </summary>
    IEnumerator AutoNegotiationForPlayerCo()
    {
        while (true)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(10f, 75f));

            List<int> listCountryStronger = new List<int>();

            int missileCountHave = 0;
            List<CustomStructure.stMissileData> lisMissileDataTemp = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles;

            for(int i = 0; i < lisMissileDataTemp.Count; i++)
            {
                missileCountHave += lisMissileDataTemp[i].count;
            }

            for(int i = 0; i < 123; i++)
            {
                if(i != Database.instance.myCountryCode)
                {
                    List<CustomStructure.stMissileData> lisMissileData = Database.instance.arCountryData[i].listMyMissiles;

                    int missileCount = 0;
                    for (int j = 0; j < lisMissileData.Count; j++)
                    {
                        missileCount += lisMissileData[j].count;
                    }

                    if (missileCount > missileCountHave + 10)
                    {
                        // One roll per stronger country: below 0.05 takes the first branch and
                        // 0.05 up to 0.1 takes the second. Both branches build identical data with
                        // choice codes 1000 to 4000. The remaining 90 percent queue nothing.
                        float randomNum = UnityEngine.Random.Range(0f, 1f);

                        if(randomNum < 0.05f)
                        {
                            // Treaty or Tecchnology Transfer
                            Database.NegotiationData negotiationData = new Database.NegotiationData();
                            negotiationData.listOpponentCode[0] = i;
                            negotiationData.choiceCode0 = 1000;
                            negotiationData.choiceCode1 = 2000;
                            negotiationData.choiceCode2 = 3000;
                            negotiationData.choiceCode3 = 4000;

                            // Time.time does not change within one frame, so every negotiation
                            // queued during the same loop pass gets the same ID.
                            negotiationData.negotiationID = StaticData.SHA.GenerateSHA256String(Time.time.ToString());

                            listNegotiations.Add(negotiationData);
                        } else if(randomNum < 0.1f)
                        {
                            // Trade
                            Database.NegotiationData negotiationData = new Database.NegotiationData();
                            negotiationData.listOpponentCode[0] = i;

                            negotiationData.choiceCode0 = 1000;
                            negotiationData.choiceCode1 = 2000;
                            negotiationData.choiceCode2 = 3000;
                            negotiationData.choiceCode3 = 4000;

                            negotiationData.negotiationID = StaticData.SHA.GenerateSHA256String(Time.time.ToString());

                            listNegotiations.Add(negotiationData);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the player's share of combined power among the competitors. It returns 0 when myCode
    /// is absent and 1 when it is the only entry.
    /// </summary>
    public float NegotiationMyGainingTerritoryRate(List<int> listCompetitorCodes, int myCode)
    {
        if (!listCompetitorCodes.Contains(myCode))
            return 0f;

        if (listCompetitorCodes.Count == 1)
            return 1f;

        List<float> listPower = new List<float>();
        float powerSum = 0f;

        for(int i = 0; i < listCompetitorCodes.Count; i++)
        {
            int missileCount = 0;
            for(int j = 0; j < Database.instance.arCountryData[listCompetitorCodes[i]].listMyMissiles.Count; j++)
            {
                missileCount += Database.instance.arCountryData[listCompetitorCodes[i]].listMyMissiles[j].count;
            }

            // Power is the total missile count plus three times scienceLevel. For example, 10
            // missiles with science 5 gives 25; against 40 missiles with science 5 (55), the share
            // is 25/80 = 0.3125.
            float thisPower = missileCount + (Database.instance.arCountryData[listCompetitorCodes[i]].scienceLevel * 3);
            listPower.Add(thisPower);

            powerSum += thisPower;
        }

        int myIndex = 0;
        // A duplicated myCode matches its first position. If every power is 0, the float division
        // gives NaN.
        for(int i = 0; i < listCompetitorCodes.Count; i++)
        {
            if(listCompetitorCodes[i] == myCode)
            {
                myIndex = i;
                break;
            }
        }

        Debug.Log("listPower " + listPower[myIndex].ToString() + " " + powerSum.ToString());

        float gainPoint = listPower[myIndex] / powerSum;
        return gainPoint;
    }

    #region Flag Change Saving/Loading

    /// <summary>
    /// Loads the per-slot flag-change array from the slot's FlagChanges.dat. If the file is absent,
    /// it builds 123 default entries with flagChanged false and countryCode equal to the index.
    /// </summary>
    void LoadFlagChangeData()
    {
        if (ES3.FileExists("Slot" + StaticData.selectedLoadingSlot + "/FlagChanges.dat"))
        {
            arFlagChangedOrNot = ES3.Load<Database.CustomCountryFlagChangeOrNot[]>("flagchanges", "Slot" + StaticData.selectedLoadingSlot + "/FlagChanges.dat");
        }
        else
        {
            arFlagChangedOrNot = new Database.CustomCountryFlagChangeOrNot[123];
            for (int i = 0; i < arFlagChangedOrNot.Length; i++)
            {
                arFlagChangedOrNot[i].flagChanged = false;
                arFlagChangedOrNot[i].countryCode = i;
            }

            // The defaults are saved at once, so later loads for this slot read the file instead
            // of rebuilding.
            ES3.Save<Database.CustomCountryFlagChangeOrNot[]>("flagchanges", arFlagChangedOrNot, "Slot" + StaticData.selectedLoadingSlot + "/FlagChanges.dat");
        }
    }

    #endregion

    /// <summary>
    /// Saves to selectedSaveSlotNum, closes the save/load window, and reports success through the
    /// same popup the warnings use.
    /// </summary>
    public void ImpleteSaveCall()
    {
        ImpleteSave(selectedSaveSlotNum);
        CloseSaveLoadWindow();
        
        OpenWrongWindowUI(LocalizationUI.GetItem("GameSaveSuccessful"));
    }
}

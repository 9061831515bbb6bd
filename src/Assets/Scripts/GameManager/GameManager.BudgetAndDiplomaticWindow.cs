/*
 * Lets the player rebalance their own country's seven budget shares and drives the diplomatic
 * window. ShareArrowClicked moves share into or out of the selected slot and takes it from, or
 * gives it to, the slots that are not held, keeping the sum near 1. It then refreshes the labels,
 * sliders and pie graph. BudgetGroupClicked must set selectedBudgetCode first, since every arrow
 * click returns at once while it is -1. InitDiplomaticWindow finds and localizes the window and
 * its sub-panels before hiding them. Open and Close swap the window with the map camera and basic
 * UI, and pause or resume play through gameIsRunning.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
    public void ShareArrowClicked(int buttonCode)
    {
        // No budget slot has been selected yet (the value is -1), so there is nothing to change.
        if(selectedBudgetCode == -1) { return; }
        // A held slot keeps its share fixed, so it cannot be the one being adjusted either.
        if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].hold) { return; }

        // Counts held slots across all seven. The selected slot is known to be unheld at this
        // point, so a count of 5 or fewer leaves at least one other slot to trade share with. This
        // keeps the divisions by targetIndexList.Count below away from zero on entry.
        int holdedSlots = 0;
        for(int i = 0; i < 7; i++)
        {
            if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[i].hold)
                holdedSlots++;
        }
        if(holdedSlots >=6) { return; }


        // Builds the list of slots that give or receive share: all seven, minus the selected one,
        // minus every held one.
        List<int> targetIndexList = new List<int>();

        for(int i = 0; i < 7; i++)
        {
            targetIndexList.Add(i);
        }
        targetIndexList.Remove(selectedBudgetCode);

        targetIndexList.RemoveAll(t =>
        {
            if (Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[t].hold) return true;
            return false;
        });

        float plusAmount = 0;
        float subAmount = 0;

        // Maps the eight arrow buttons to a step in share units, where 1 means 100%. Codes 0-3
        // raise the share by 0.1%, 1%, 10% or 20%, and codes 4-7 lower it by the same amounts. Any
        // other code leaves plusAmount at 0, which falls into the decrease branch and changes
        // nothing.
        switch (buttonCode)
        {
            case 0:
                plusAmount = 0.001f;
                break;
            case 1:
                plusAmount = 0.01f;
                break;
            case 2:
                plusAmount = 0.1f;
                break;
            case 3:
                plusAmount = 0.2f;
                break;
            case 4:
                plusAmount = -0.001f;
                break;
            case 5:
                plusAmount = -0.01f;
                break;
            case 6:
                plusAmount = -0.1f;
                break;
            case 7:
                plusAmount = -0.2f;
                break;
        }
        // Increase path: the selected slot gains plusAmount, and the same amount is taken from the
        // target slots.
        if (plusAmount > 0)
        {
            // Total share the target slots can give up.
            float subPercentage = 0;
            for (int i = 0; i < targetIndexList.Count; i++)
            {
                subPercentage += Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[targetIndexList[i]].budgetShare;
            }

            // The targets cannot cover the full step, so they are all zeroed and the selected slot
            // takes exactly what they had. For example, targets summing to 0.05 with a step of 0.1
            // add only 0.05. This path returns early, after refreshing the UI itself.
            if (subPercentage < plusAmount)
            {
                for (int i = 0; i < targetIndexList.Count; i++)
                {
                    Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[targetIndexList[i]].budgetShare = 0;
                }
                Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare += subPercentage;
                UpdateBudgetShareLabel();
                UpdateBudgetShareGraph();
                return;
            }

            Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare += plusAmount;
            // subAmount is what the targets must give up in total. If the selected share went
            // above 1, the overshoot is taken off subAmount, so the targets pay only the part that
            // brought it up to 1.
            subAmount = plusAmount;
            if (Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare > 1)
            {
                subAmount = subAmount - (Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare - 1);
            }

            // Splits the cost evenly. A target too small for its part is zeroed, and what it could
            // not pay is pushed onto the rest. For example, targets at 0.005, 0.3 and 0.3 with
            // subAmount 0.03 give each a part of 0.01. The first slot can give only 0.005, so it
            // is zeroed and dropped from the list, and plusAmountForSub becomes -0.005. The
            // remaining two then each owe (0.03 - 0.005) / 2 = 0.0125.
            float subForEach = subAmount / targetIndexList.Count;
            float plusAmountForSub = 0;
            for (int i = 0; i < targetIndexList.Count; i++)
            {
                if (Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[targetIndexList[i]].budgetShare - subForEach < 0)
                {
                    plusAmountForSub -= Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[targetIndexList[i]].budgetShare;
                    Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[targetIndexList[i]].budgetShare = 0;
                    targetIndexList.Remove(targetIndexList[i]);
                    subForEach = (subAmount + plusAmountForSub) / targetIndexList.Count;
                    // Setting i to -1 restarts the scan from the first remaining target, because
                    // removing an entry shifts the list and lowers the per-slot part. Slots that
                    // passed earlier must be checked again against the new, larger part.
                    i = -1;
                }
            }

            // Drops the amount already taken from zeroed slots. Only what the remaining targets
            // still owe is left, and it is split equally below.
            subAmount += plusAmountForSub;

            for (int i = 0; i < targetIndexList.Count; i++)
            {
                Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[targetIndexList[i]].budgetShare -= subAmount / targetIndexList.Count;
            }

            // Sums all seven slots, held ones included, to catch float drift from the repeated
            // even splits.
            float totalBudget = 0;
            for (int i = 0; i < 7; i++)
            {
                totalBudget += Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[i].budgetShare;
            }
            // If the sum is over 1, the scan keeps the target with the largest share, as it
            // updates on a greater value. That slot absorbs the whole excess.
            if(totalBudget > 1)
            {
                int minIndex = targetIndexList[0];
                float minValue = Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[minIndex].budgetShare;

                for(int i = 0; i < targetIndexList.Count; i++)
                {
                    if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[targetIndexList[i]].budgetShare > minValue)
                    {
                        minIndex = targetIndexList[i];
                        minValue = Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[targetIndexList[i]].budgetShare;
                    }
                }
                Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[minIndex].budgetShare -= totalBudget - 1;
            }

            // If the sum is under 1, the scan keeps the target with the smallest share and adds
            // the whole shortfall to it. This brings the total back to 1.
            if (totalBudget < 1)
            {
                int minIndex = targetIndexList[0];
                float minValue = Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[minIndex].budgetShare;

                for (int i = 0; i < targetIndexList.Count; i++)
                {
                    if (Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[targetIndexList[i]].budgetShare < minValue)
                    {
                        minIndex = targetIndexList[i];
                        minValue = Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[targetIndexList[i]].budgetShare;
                    }
                }
                Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[minIndex].budgetShare += 1-totalBudget;
            }
        }


        else
        {
            // Decrease path (plusAmount is 0 or negative): the selected slot loses share, and the
            // targets split what it actually lost.
            Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare += plusAmount;
            if (Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare < 0)
            {
                // The selected share went below zero, so it is clamped to 0. Only what it really
                // had is handed out. For example, a share of 0.05 with a step of -0.1 gives -0.05,
                // and subAmount = -(-0.1 - (-0.05)) = 0.05.
                subAmount = plusAmount - Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare;
                subAmount *= -1;
                Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare = 0;
            }
            else
            {
                // No clamp was needed, so the targets receive the full step, made positive.
                subAmount = plusAmount;
                subAmount *= -1;
            }

            // Each target gets an equal part. A zero step adds nothing, and no upper clamp is
            // applied here.
            float plusForEach = subAmount / targetIndexList.Count;

            for (int i = 0; i < targetIndexList.Count; i++)
            {
                Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[targetIndexList[i]].budgetShare += plusForEach;
            }
        }


        // Both refreshes run after any change that does not return early, so labels, sliders and
        // graph stay in step with the data.
        UpdateBudgetShareLabel();
        UpdateBudgetShareGraph();
    }

    /// <summary>
    /// Writes each of the seven shares as a percentage with two decimals, for example 0.1234 shown
    /// as "12.34%". The value goes to the localized share label and to the legend, and also moves
    /// that slot's slider.
    /// </summary>
    void UpdateBudgetShareLabel()
    {
        for (int i = 0; i < 7; i++)
        {
            L_BudgetShare[i].text = LocalizationUI.GetItem("BudgetShare") + " : " + (Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[i].budgetShare * 100).ToString("N2") + "%";
            SL_ShareSlider[i].value = Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[i].budgetShare;
            L_BudgetLegendShare[i].text = (Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[i].budgetShare * 100).ToString("N2") + "%";
        }
    }

    /// <summary>
    /// Draws a pie chart from radial-fill sprites. Each sprite fills by its share and is rotated by
    /// the running total of the shares before it, in degrees. For example, shares 0.25 then 0.5
    /// give the second slice a rotation of 90 and a fill of half the circle. Slider values are set
    /// here as well.
    /// </summary>
    void UpdateBudgetShareGraph()
    {
        float lastShare = 0;
        for (int i = 0; i < 7; i++)
        {
            float share = Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[i].budgetShare;
            OBJ_ShareGraph[i].GetComponent<UISprite>().fillAmount = share;
            OBJ_ShareGraph[i].transform.localRotation = Quaternion.Euler(0, 0, lastShare);
            lastShare += share * 360;

            SL_ShareSlider[i].value = share;
        }
    }

    
    
    /// <summary>
    /// Stores the chosen slot for ShareArrowClicked and moves the highlight to the clicked group.
    /// All children of the budget view are turned off first, then only the child that is obj is
    /// turned on. Each child needs LightOff and LightOn receivers, because SendMessage is called
    /// without DontRequireReceiver.
    /// </summary>
    public void BudgetGroupClicked(int budgetCode, GameObject obj)
    {
        selectedBudgetCode = budgetCode;

        for (int i = 0; i < OBJ_CountryDetailBudgetView.transform.childCount; i++)
        {
            OBJ_CountryDetailBudgetView.transform.GetChild(i).SendMessage("LightOff");
        }

        for (int i = 0; i < OBJ_CountryDetailBudgetView.transform.childCount; i++)
        {
            if (OBJ_CountryDetailBudgetView.transform.GetChild(i).gameObject == obj)
            {
                OBJ_CountryDetailBudgetView.transform.GetChild(i).SendMessage("LightOn");
            }
        }
    }

    /// <summary>
    /// Flips the legal state of one law of the player's country and recalculates the domestic law
    /// point total. The shared counter testCall goes up on every click.
    /// </summary>
    public void DomesticLawChangeButtonClicked(int code)
    {
        Database.instance.testCall++;
        if (Database.instance.arCountryData[Database.instance.myCountryCode].lawData[code].isLegal)
        {
            Database.instance.arCountryData[Database.instance.myCountryCode].lawData[code].isLegal = false;
        }
        else
        {
            Database.instance.arCountryData[Database.instance.myCountryCode].lawData[code].isLegal = true;
        }

        UpdateDomesticLawTotalPoints();
    }


    /// <summary>
    /// GameObject.Find only returns active objects, so every sub-panel init has to run while the
    /// window is still active. The window is hidden only after all of them have found their
    /// objects.
    /// </summary>
    void InitDiplomaticWindow()
    {
        OBJ_DiplomaticWindow = GameObject.Find("DiplomaticWindow");
        GameObject.Find("DiplomaticTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("DiplomaticWindowTitle");
        OBJ_DiplomaticTabEmp = GameObject.Find("DiTabSelectedEmp");
        GameObject.Find("DiTabButtonLabel0").GetComponent<UILabel>().text = LocalizationUI.GetItem("InternationalTreatyTab");
        GameObject.Find("DiTabButtonLabel1").GetComponent<UILabel>().text = LocalizationUI.GetItem("FriendshipTab");
        GameObject.Find("DiTabButtonLabel2").GetComponent<UILabel>().text = LocalizationUI.GetItem("IntelligenceTab");
        GameObject.Find("DiTabButtonLabel3").GetComponent<UILabel>().text = LocalizationUI.GetItem("AssistanceTab");
        GameObject.Find("DiTabButtonLabel4").GetComponent<UILabel>().text = LocalizationUI.GetItem("InvestmentTab");
        InitInternationalTreatyPanel();
        InitFreindshipPanel();
        InitIntelligencePanel();
        InitAssistanceWindow();
        InitInvestmentPanel();
        InitDiplomaticHelPanel();

        OBJ_DiplomaticWindow.SetActive(false);
    }

    /// <summary>
    /// Shows the diplomatic window in place of the map. It fires the close event, pauses the game
    /// and hides the country info window, the map camera and the basic UI. It then puts the tab
    /// highlight at the first tab's position, which fits opening on the international treaty panel.
    /// </summary>
    void OpenDiplomaticWindow()
    {
        OnCloseWindowEvent2.Invoke();
        gameIsRunning = false;
        CloseCountryInformationWindow();
        MCamera.gameObject.SetActive(false);
        OBJ_BasicUI.SetActive(false);
        OBJ_DiplomaticWindow.SetActive(true);
        OBJ_DiplomaticTabEmp.transform.localPosition = new Vector3(-811, 354.6f, 0);
        OpenInternationalTreatyPanel();
    }

    /// <summary>
    /// Reverses OpenDiplomaticWindow: resumes the game and restores the country info window, camera
    /// and basic UI, then hides the diplomatic window. It also calls OpenRBG2 and closes the attack
    /// window.
    /// </summary>
    public void CloseDiplomaticWindow()
    {
        gameIsRunning = true;
        OpenCountryInformationWindow();
        OpenRBG2();
        CloseAttackWindow();
        MCamera.gameObject.SetActive(true);
        OBJ_BasicUI.SetActive(true);
        OBJ_DiplomaticWindow.SetActive(false);
    }

    /// <summary>
    /// Caches the shared help panel and its label, then hides the panel until one of the help
    /// buttons opens it.
    /// </summary>
    void InitDiplomaticHelPanel()
    {
        OBJ_DiplomaticHelpPanel = GameObject.Find("DiHelpPanel");
        L_DiplomaticHelpText = GameObject.Find("DiHelpText").GetComponent<UILabel>();
        OBJ_DiplomaticHelpPanel.SetActive(false);
    }

    /// <summary>
    /// Each help opener fills the same label and sets its layout and font size before showing the
    /// panel. Those settings carry over between openers, so each one has to set them again.
    /// </summary>
    public void OpenDiplomaticHelpPanel_Achievement()
    {
        L_DiplomaticHelpText.text = LocalizationUI.GetItem("IntelligenceAchievementHelpMessage");
        L_DiplomaticHelpText.alignment = NGUIText.Alignment.Automatic;
        L_DiplomaticHelpText.fontSize = 45;
        OBJ_DiplomaticHelpPanel.SetActive(true);
    }

    public void OpenDiplomaticHelpPanel_TargetCountry()
    {
        L_DiplomaticHelpText.text = LocalizationUI.GetItem("IntelligenceTargetCountryHelpMessage");
        L_DiplomaticHelpText.alignment = NGUIText.Alignment.Automatic;
        L_DiplomaticHelpText.fontSize = 45;
        OBJ_DiplomaticHelpPanel.SetActive(true);
    }

    /// <summary>
    /// Joins six localized lines with newlines. This longer text uses left alignment and a smaller
    /// font (34) than the single-message helps (45).
    /// </summary>
    public void OpenDiplomaticHelpPanel_Investment()
    {
        L_DiplomaticHelpText.text = LocalizationUI.GetItem("InvestmentHelpMessage1");
        L_DiplomaticHelpText.text += "\n" + LocalizationUI.GetItem("InvestmentHelpMessage2");
        L_DiplomaticHelpText.text += "\n" + LocalizationUI.GetItem("InvestmentHelpMessage3");
        L_DiplomaticHelpText.text += "\n" + LocalizationUI.GetItem("InvestmentHelpMessage4");
        L_DiplomaticHelpText.text += "\n" + LocalizationUI.GetItem("InvestmentHelpMessage5");
        L_DiplomaticHelpText.text += "\n" + LocalizationUI.GetItem("InvestmentHelpMessage6");
        L_DiplomaticHelpText.alignment = NGUIText.Alignment.Left;
        L_DiplomaticHelpText.fontSize = 34;
        OBJ_DiplomaticHelpPanel.SetActive(true);
    }

    

    /// <summary>
    /// Caches every treaty-panel object and label, localizes fixed texts and builds the scrollable
    /// row lists from prefabs. Like the window init, it has to run before the sets and the panel
    /// are hidden at the end, or Find would not see them.
    /// </summary>
    void InitInternationalTreatyPanel()
    {
        OBJ_IntlTreatyPanel = GameObject.Find("IntlTreatyPanel");
        OBJ_TreatyJoinButton = GameObject.Find("TreatyJoinButton");
        OBJ_TreatyNewTreatyButton = GameObject.Find("TreatyNewTreatyButton");
        OBJ_TreatyConcludedSet = GameObject.Find("TreatyConcludedSet");
        OBJ_TreatyJoinedCountrySet = GameObject.Find("TreatyJoinedSet");
        OBJ_TreatySuggestSet = GameObject.Find("TreatySuggestSet");
        OBJ_TreatyExitSet = GameObject.Find("TreatyExitSet");
        OBJ_TreatyConcludedView = GameObject.Find("TreatyConcludedView");
        OBJ_TreatyJoinedCountryView = GameObject.Find("TreatyCountryView");
        OBJ_TreatySuggestView = GameObject.Find("TreatySuggestView");
        OBJ_TreatyExitConView = GameObject.Find("TreatyExitView1");
        OBJ_TreatyExitCountryView = GameObject.Find("TreatyExitCountryView");

        OBJ_TreatCreateButtonHighlight = GameObject.Find("TreatyNewTreatyButton").transform.Find("Highlight").gameObject;
        OBJ_TreatyConJoinButtonHighlight = GameObject.Find("TreatyJoinButton").transform.Find("Highlight").gameObject;

        GameObject.Find("TreatyCateButton0").transform.Find("TreatyCateButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("TreatyName0");
        GameObject.Find("TreatyCateButton1").transform.Find("TreatyCateButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("TreatyName1");
        GameObject.Find("TreatyCateButton2").transform.Find("TreatyCateButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("TreatyName2");
        GameObject.Find("TreatyCateButton3").transform.Find("TreatyCateButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("TreatyName3");
        GameObject.Find("TreatyCateButton6").transform.Find("TreatyCateButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("TreatyName6");
        L_TreatyConcludedTitle = GameObject.Find("TreatyConcludedTitle").GetComponent<UILabel>();
        L_TreatyJoinedCountryTitle = GameObject.Find("TreatyJoinedCountryTitle").GetComponent<UILabel>();
        L_TreatyExitConclucedTitle = GameObject.Find("TreatyExitSubTitle1").GetComponent<UILabel>();
        L_TreatyExitSubTitle2 = GameObject.Find("TreatyExitSubTitleBack2").GetComponent<UILabel>();
        GameObject.Find("TreatyConcludedTitle2").GetComponent<UILabel>().text = LocalizationUI.GetItem("SelectWhereToJoin");
        GameObject.Find("TreatySuggestTitle2").GetComponent<UILabel>().text = LocalizationUI.GetItem("SelectCountryToJoinTogether");
        GameObject.Find("TreatySuggestButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Suggest");
        GameObject.Find("TreatySelectedTreatyJoinButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Join");
        GameObject.Find("TreatyExitSubTitle2").GetComponent<UILabel>().text = LocalizationUI.GetItem("AllTreaties");
        L_TreatyName = GameObject.Find("TreatyName").GetComponent<UILabel>();
        L_TreatyText = GameObject.Find("TreatyText").GetComponent<UILabel>();
        L_TreatyStatus = GameObject.Find("TreatyStatus").GetComponent<UILabel>();
        L_TreatyReq = GameObject.Find("TreatyReqFriendship").GetComponent<UILabel>();
        L_TreatyEffect = GameObject.Find("TreatyEffect").GetComponent<UILabel>();
        L_TreatyConcludedTitle.text = LocalizationUI.GetItem("ExistingTreaties");
        L_TreatyJoinedCountryTitle.text = LocalizationUI.GetItem("CountriesJoined");
        L_TreatyExitConclucedTitle.text = LocalizationUI.GetItem("ExistingTreaties");
        L_TreatyExitSubTitle2.text = LocalizationUI.GetItem("CountriesJoined");

        GameObject.Find("TreatyStatusTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("CommonStatus");
        GameObject.Find("TreatyReqTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("ProposalRequirement");
        GameObject.Find("TreatyEffectTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("Effect");



        GameObject.Find("TreatyNewTreatyButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("ProposeNewTreaty");
        GameObject.Find("TreatyJoinButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("JoinTreaty");
        GameObject.Find("TreatyExitButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("ExitTreaty");
        GameObject.Find("TreatyExitButtonLabel2").GetComponent<UILabel>().text = LocalizationUI.GetItem("FriendshipDownMuch");

        
        // Category buttons are looked up by index. An index with no matching object is skipped,
        // leaving that array slot empty. Found buttons start unhighlighted, and each one's status
        // label is cached by the same index.
        for (int i = 0; i < OBJ_TreatyCategoryButton.Length; i++)
        {
            if(GameObject.Find("TreatyCateButton" + i.ToString()) != null)
            {
                OBJ_TreatyCategoryButton[i] = GameObject.Find("TreatyCateButton" + i.ToString());
                OBJ_TreatyCategoryButton[i].SendMessage("LightOff", SendMessageOptions.DontRequireReceiver);
                L_TreatyCateStatus[i] = OBJ_TreatyCategoryButton[i].transform.Find("TreatyCateStatus").GetComponent<UILabel>();
            }
        }

        // One concluded-treaty row per array slot, stacked 145 units apart from y = 308, so row 0
        // sits at 308 and row 1 at 163. Setting parent keeps world placement, which is why scale
        // and local position are set right after it.
        for (int i = 0; i < OBJ_TreatyConcludedGroup.Length; i++)
        {
            OBJ_TreatyConcludedGroup[i] = Instantiate(PREF_TreatyConcludedGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
            OBJ_TreatyConcludedGroup[i].transform.parent = OBJ_TreatyConcludedView.transform;
            OBJ_TreatyConcludedGroup[i].transform.localScale = Vector3.one;
            OBJ_TreatyConcludedGroup[i].transform.localPosition = new Vector3(0, 308 - 145 * i, 0);
            L_TreatyConcludedName[i] = OBJ_TreatyConcludedGroup[i].transform.Find("TreatyConName").GetComponent<UILabel>();
            L_TreatyJoinedCountryGroup[i] = OBJ_TreatyConcludedGroup[i].transform.Find("TreatyConNum").GetComponent<UILabel>();
        }

        // Joined-country rows are stacked 60.8 units apart, starting at y = 306.5.
        for (int i = 0; i < OBJ_TreatyJoinedCountryGroup.Length; i++)
        {
            OBJ_TreatyJoinedCountryGroup[i] = Instantiate(PREF_TreatyJoinedCountryGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
            OBJ_TreatyJoinedCountryGroup[i].transform.parent = OBJ_TreatyJoinedCountryView.transform;
            OBJ_TreatyJoinedCountryGroup[i].transform.localScale = Vector3.one;
            OBJ_TreatyJoinedCountryGroup[i].transform.localPosition = new Vector3(0, 306.5f - 60.8f * i, 0);
            S_TreatyJoinedCountryFlag[i] = OBJ_TreatyJoinedCountryGroup[i].transform.Find("TreatyJoinedCountryFlag").GetComponent<UISprite>();
            L_TreatyJoinedCountryName[i] = OBJ_TreatyJoinedCountryGroup[i].transform.Find("TreatyJoinedCountryName").GetComponent<UILabel>();
        }
        L_TreatySuggestTitle = GameObject.Find("TreatySuggestTitle").GetComponent<UILabel>();
        L_TreatySuggestTitle2 = GameObject.Find("TreatySuggestTitle2").GetComponent<UILabel>();
        // Builds a fixed 123 rows, so OBJ_TreatySuggestGroup and its flag and name arrays must
        // hold at least that many. Rows start at y = 346.6 and step 60.8 down, so the last row (i
        // = 122) sits at -7071.0.
        for (int i = 0; i < 123; i++)
        {
            OBJ_TreatySuggestGroup[i] = Instantiate(PREF_TreatySuggestGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
            OBJ_TreatySuggestGroup[i].transform.parent = OBJ_TreatySuggestView.transform;
            OBJ_TreatySuggestGroup[i].transform.localPosition = new Vector3(0, 346.6f - 60.8f * i, 0);
            OBJ_TreatySuggestGroup[i].transform.localScale = Vector3.one;
            S_TreatySuggestFlag[i] = OBJ_TreatySuggestGroup[i].transform.Find("TreatySuggestFlag").GetComponent<UISprite>();
            L_TreatySuggestName[i] = OBJ_TreatySuggestGroup[i].transform.Find("TreatySuggestName").GetComponent<UILabel>();
        }

        // Exit-view treaty rows use the same 145-unit spacing as the concluded list, again 123 of
        // them.
        for (int i = 0; i < 123; i++)
        {
            OBJ_TreatyExitConcludedGroup[i] = Instantiate(PREF_TreatyExitConcludedGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
            OBJ_TreatyExitConcludedGroup[i].transform.parent = OBJ_TreatyExitConView.transform;
            OBJ_TreatyExitConcludedGroup[i].transform.localScale = Vector3.one;
            OBJ_TreatyExitConcludedGroup[i].transform.localPosition = new Vector3(0, 308 - 145 * i, 0);
            L_TreatyExitConName[i] = OBJ_TreatyExitConcludedGroup[i].transform.Find("TreatyConName").GetComponent<UILabel>();
            L_TreatyExitConNum[i] = OBJ_TreatyExitConcludedGroup[i].transform.Find("TreatyConNum").GetComponent<UILabel>();
        }

        // Exit-view country rows reuse the joined-country prefab and its child names, on the
        // suggest list's layout.
        for (int i = 0; i < 123; i++)
        {
            OBJ_TreatyExitCountryGroup[i] = Instantiate(PREF_TreatyJoinedCountryGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
            OBJ_TreatyExitCountryGroup[i].transform.parent = OBJ_TreatyExitCountryView.transform;
            OBJ_TreatyExitCountryGroup[i].transform.localScale = Vector3.one;
            OBJ_TreatyExitCountryGroup[i].transform.localPosition = new Vector3(0, 346.6f - 60.8f * i, 0);
            S_TreatyExitCountryFlag[i] = OBJ_TreatyExitCountryGroup[i].transform.Find("TreatyJoinedCountryFlag").GetComponent<UISprite>();
            L_TreatyExitCountyName[i] = OBJ_TreatyExitCountryGroup[i].transform.Find("TreatyJoinedCountryName").GetComponent<UILabel>();
        }

        // All four treaty sets and the panel start hidden and are shown when needed.
        OBJ_TreatyConcludedSet.SetActive(false);
        OBJ_TreatyJoinedCountrySet.SetActive(false);
        OBJ_TreatySuggestSet.SetActive(false);
        OBJ_TreatyExitSet.SetActive(false);

        OBJ_IntlTreatyPanel.SetActive(false);

    }

    /// <summary>
    /// Makes the treaty panel the only visible diplomatic tab by hiding the other four, then
    /// refreshes the category statuses before the category buttons are opened.
    /// </summary>
    void OpenInternationalTreatyPanel()
    {
        OBJ_IntlTreatyPanel.SetActive(true);
        OBJ_FriendshipPanel.SetActive(false);
        OBJ_IntelligentPanel.SetActive(false);
        OBJ_AssistancePanel.SetActive(false);
        OBJ_InvestmentPanel.SetActive(false);
        UpdateCateButtonStatus();
        OpenCategoryButton();
    }
}

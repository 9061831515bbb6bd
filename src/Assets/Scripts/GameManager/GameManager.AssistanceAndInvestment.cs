/*
 * Builds and runs two diplomacy screens: a foreign-assistance window and an investment window.
 * Each Init method finds its scene objects, sets localized captions, creates one prefab row per
 * slot and hides its panel, so it must run before the matching Open method uses those rows.
 * Opening the assistance panel lists eligible countries on the left and the player's current
 * recipients on the right. Row clicks set assistanceLeftSelectedCountryCode, and the assist,
 * cancel and importance handlers edit the player's listAssistingCountry before
 * UpdateAssistanceRight redraws the right side with each recipient's share. The investment panel
 * lists countries that have a stock market and resets its detail area each time it opens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class GameManager : MonoBehaviour {

    /// <summary>
    /// Finds the assistance widgets, sets their captions and builds both row pools. It leaves the
    /// panel inactive, so OpenAssistancePanel must activate it before use.
    /// </summary>
    private void InitAssistanceWindow() {
        OBJ_AssistancePanel = GameObject.Find("DiAssistancePanel");
        OBJ_AssistanceLeftView = GameObject.Find("DiAssistanceLeftView");
        OBJ_AssistanceRightView = GameObject.Find("DiAssistanceRightView");
        OBJ_AssistanceLeftHighlight = GameObject.Find("AssistanceLeftHighlight");
        // The highlight stays hidden until AssistanceLeftCountryClicked moves it onto a clicked
        // row.
        OBJ_AssistanceLeftHighlight.SetActive(false);
        GameObject.Find("DiAssistanceLeftTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("AssistanceLeftTitle");
        GameObject.Find("DiAssistanceTopTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("AssistedCountryAndShare");
        GameObject.Find("DiAssistanceLeftTitle2").GetComponent<UILabel>().text = LocalizationUI.GetItem("AssistanceSubTitle");
        GameObject.Find("DiAssistanceAssistButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("AssistSelectedCountry");
        
        // One left row per country slot, 123 in all. Each row starts with countryCode equal to its
        // index, and its flag sprite is named after that index.
        Array.Resize(ref OBJ_AssistanceLeftGroup, 123);
        for (int i = 0; i < 123; i++) {
            OBJ_AssistanceLeftGroup[i] = Instantiate(PREF_AssistanceLeftGroup, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
            OBJ_AssistanceLeftGroup[i].GetComponent<DiAssistanceLeftGroup>().countryCode = i;
            OBJ_AssistanceLeftGroup[i].transform.parent = OBJ_AssistanceLeftView.transform;
            OBJ_AssistanceLeftGroup[i].transform.localScale = Vector3.one;
            // Rows stack downward 70 units apart: row 0 sits at y 312, row 1 at 242, row 2 at 172.
            OBJ_AssistanceLeftGroup[i].transform.localPosition = new Vector3(0, 312 - 70 * i, 0);

            OBJ_AssistanceLeftGroup[i].transform.Find("AssistanceFlag").GetComponent<UISprite>().spriteName = i.ToString();
            OBJ_AssistanceLeftGroup[i].transform.Find("AssistanceCountryName").GetComponent<UILabel>().text = Database.instance.arCountryData[i].countryName;
        }

        // The right pool also has 123 slots, one for each possible recipient. Its rows start
        // inactive and are shown only for entries in listAssistingCountry.
        Array.Resize(ref OBJ_AssistanceRightGroup, 123);
        for (int i = 0; i < 123; i++) {
            OBJ_AssistanceRightGroup[i] = Instantiate(PREF_AssistanceRightGroup, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
            OBJ_AssistanceRightGroup[i].GetComponent<DiAssistanceRightGroup>().countryCode = i;
            OBJ_AssistanceRightGroup[i].transform.parent = OBJ_AssistanceRightView.transform;
            OBJ_AssistanceRightGroup[i].transform.localScale = Vector3.one;
            // Lays the rows out as a two-column grid: even indexes go to x -270 and odd ones to x
            // 259, and each pair shares a row 433 units lower than the last. For example, i = 3
            // lands at (259, 223 - 433 = -210).
            OBJ_AssistanceRightGroup[i].transform.localPosition = new Vector3((i % 2 == 0) ? -270 : 259, 223 - (i / 2) * 433, 0);

            OBJ_AssistanceRightGroup[i].transform.Find("DiAssistanceRightHigh").Find("DiAssistanceRightHighLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("AssistanceHigh");
            OBJ_AssistanceRightGroup[i].transform.Find("DiAssistanceRightMedium").Find("DiAssistanceRightMediumLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("AssistanceMedium");                                   
            OBJ_AssistanceRightGroup[i].transform.Find("DiAssistanceRightLow").Find("DiAssistanceRightLowLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("AssistanceLow");
            OBJ_AssistanceRightGroup[i].transform.Find("DiAssistanceCancel").Find("DiAssistanceCancelLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("CancelAssistance");

            OBJ_AssistanceRightGroup[i].SetActive(false);
        }
        OBJ_AssistancePanel.SetActive(false);
    }
    
    /// <summary>
    /// Shows the assistance panel in place of the other diplomacy panels, then rebuilds both lists
    /// from current game data. It also clears any earlier selection, so the assist button does
    /// nothing until a row is picked again.
    /// </summary>
    private void OpenAssistancePanel() {
        OBJ_IntlTreatyPanel.SetActive(false);
        OBJ_FriendshipPanel.SetActive(false);
        OBJ_IntelligentPanel.SetActive(false);
        OBJ_InvestmentPanel.SetActive(false);

        OBJ_AssistancePanel.SetActive(true);

        // Scrolls the left list back to its top before rows are hidden and refilled, so it does
        // not start at a stale offset.
        OBJ_AssistanceLeftView.GetComponent<UIScrollView>().ResetPosition();

        assistanceLeftSelectedCountryCode = -1;
        OBJ_AssistanceLeftHighlight.SetActive(false);

        // Hides every left row first, so that rows past the new list length stay hidden when fewer
        // countries qualify than last time.
        for (int i = 0; i < 123; i++) {
            OBJ_AssistanceLeftGroup[i].SetActive(false);
        }

        List<int> leftCodes = new List<int>();

        // Only countries that are not Dead, Merged or Colony can receive assistance. The player's
        // own country is dropped from the list next.
        for (int i = 0; i < 123; i++) {
            if (Database.instance.arCountryData[i].countryStatusItself != Database.CountryStatusItself.Dead && Database.instance.arCountryData[i].countryStatusItself != Database.CountryStatusItself.Merged && Database.instance.arCountryData[i].countryStatusItself != Database.CountryStatusItself.Colony) {
                leftCodes.Add(i);
            }
        }

        leftCodes.Remove(Database.instance.myCountryCode);

        // Rows are filled in order from index 0, so row i shows country leftCodes[i] and not
        // country i once the list has been filtered.
        for (int i = 0; i < leftCodes.Count; i++) {
            OBJ_AssistanceLeftGroup[i].SetActive(true);
            // The friendship value shown is the sum of both directions: the player's friendship
            // toward the country plus that country's friendship toward the player.
            OBJ_AssistanceLeftGroup[i].SendMessage("SetFriendship", Database.instance.arCountryData[Database.instance.myCountryCode].friendship[leftCodes[i]] + Database.instance.arCountryData[leftCodes[i]].friendship[Database.instance.myCountryCode]);
            OBJ_AssistanceLeftGroup[i].SendMessage("SetInfo", leftCodes[i]);

            // If the map-selected country appears in the list, the view is scrolled to its row and
            // the row gets an OnClick. For i = 2 this gives clipOffset (2, -126) and local
            // position (-1.75, 66). The two values move in opposite directions so the row stays
            // inside the clip area.
            if (Database.instance.selectedCountryCode == leftCodes[i] && Database.instance.selectedCountryCode != Database.instance.myCountryCode) {
                OBJ_AssistanceLeftView.GetComponent<UIPanel>().clipOffset = new Vector2(2, 14 - 70 * i);
                OBJ_AssistanceLeftView.GetComponent<UIPanel>().transform.localPosition = new Vector3(-1.75f, -74 + 70 * i, 0);
                OBJ_AssistanceLeftGroup[i].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
        }

        // The right side shows one row per existing recipient, in list order. Slots past the count
        // are hidden first.
        int AssistedCountry = Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry.Count;

        for (int i = AssistedCountry; i < 123; i++) {
            OBJ_AssistanceRightGroup[i].SetActive(false);
        }

        for (int i = 0; i < AssistedCountry; i++) {
            OBJ_AssistanceRightGroup[i].SetActive(true);
            // The row's countryCode is overwritten with the recipient's code, because the index
            // set in InitAssistanceWindow no longer matches once rows are used in list order.
            OBJ_AssistanceRightGroup[i].GetComponent<DiAssistanceRightGroup>().countryCode = Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry[i].countryCode;
            OBJ_AssistanceRightGroup[i].SendMessage("SetFlag", SendMessageOptions.DontRequireReceiver);
        }
    }
    
    /// <summary>
    /// Called with the clicked left row. It records the chosen country for AssistSelectedCountry
    /// and moves the highlight onto the row's world position.
    /// </summary>
    public void AssistanceLeftCountryClicked(int countryCode, GameObject obj) {
        assistanceLeftSelectedCountryCode = countryCode;
        OBJ_AssistanceLeftHighlight.transform.position = obj.transform.position;
        OBJ_AssistanceLeftHighlight.SetActive(true);
    }
    
    /// <summary>
    /// Redraws the right side and shows each recipient's share of the player's aid. Aid from that
    /// budget is split by weight: Low counts 1, Medium 2, and any other level 3.
    /// </summary>
    private void UpdateAssistanceRight() {
        for (int i = 0; i < 123; i++) {
            OBJ_AssistanceRightGroup[i].SetActive(false);
        }

        int countLow = Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry.Count;
        int sum = 0;

        // First pass: sum the weights of all recipients. For example, one Medium and one High
        // recipient give sum 5. With no recipients, neither loop runs, so sum is never used as a
        // divisor.
        for (int i = 0; i < countLow; i++) {
            if (Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry[i].Importance == Database.AssistanceLevel.Low) {
                sum += 1;
            }
            else if (Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry[i].Importance == Database.AssistanceLevel.Medium) {
                sum += 2;
            }
            else {
                sum += 3;
            }
        }

        for (int i = 0; i < countLow; i++) {
            OBJ_AssistanceRightGroup[i].SetActive(true);
            float cof = 0.0f;
            // Total aid is the player's GDP times the budgetShare of arBudget[6] times taxRate. It
            // is recomputed for each row but does not change inside the loop.
            double amount = Database.instance.arCountryData[Database.instance.myCountryCode].GetGDP() * Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[6].budgetShare * Database.instance.arCountryData[Database.instance.myCountryCode].taxRate;

            int part = 0;
            if (Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry[i].Importance == Database.AssistanceLevel.Low) {
                part = 1;
            }
            else if (Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry[i].Importance == Database.AssistanceLevel.Medium) {
                part = 2;
            }
            else {
                part = 3;
            }

            // This row's part of the total. If the total is 100 and the weights sum to 5, a Medium
            // recipient gets 100 * 2 / 5 = 40.
            amount = amount * part / sum;
            int countryCode = Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry[i].countryCode;
            double gdp = Database.instance.arCountryData[countryCode].GetGDP();
            // The share is expressed per thousand of the recipient's GDP and capped at 80. For
            // example, 40 against a GDP of 10000 gives 0.004 * 1000 = 4.
            cof = (float)(amount / gdp);
            cof = cof * 1000;
            if (cof > 80.0f) {
                cof = 80.0f;
            }
            OBJ_AssistanceRightGroup[i].GetComponent<DiAssistanceRightGroup>().Set(Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry[i], cof);
        }
    }

    /// <summary>
    /// Removes every entry for the given recipient from the player's list, then redraws the right
    /// side. A code with no entry just triggers a redraw.
    /// </summary>
    public void CancelAssistance(int countryCode) {
        Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry.RemoveAll(obj => {
            if (obj.countryCode == countryCode) return true;
            return false;
        });

        UpdateAssistanceRight();
    }
    
    /// <summary>
    /// Adds the left-selected country as a new recipient. It returns early if nothing is selected
    /// (the code is -1) or the country is already in the list, so no country is listed twice.
    /// </summary>
    public void AssistSelectedCountry() {
        if (assistanceLeftSelectedCountryCode < 0) {
            return;
        }

        int AssistedCountry = Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry.Count;

        for (int i = 0; i < AssistedCountry; i++) {
            if (Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry[i].countryCode == assistanceLeftSelectedCountryCode) {
                return;
            }
        }

        Database.AssistanceData newData;
        newData = new Database.AssistanceData();
        newData.countryCode = assistanceLeftSelectedCountryCode;
        // New recipients start at Medium importance with nothing accumulated in
        // stackedAssistanceAmount.
        newData.Importance = Database.AssistanceLevel.Medium;
        newData.stackedAssistanceAmount = 0;

        Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry.Add(newData);
  
        UpdateAssistanceRight();
    }
    
    /// <summary>
    /// Changes one recipient's importance and redraws, which changes every recipient's share
    /// because the weight sum changes. An unknown country code does nothing.
    /// </summary>
    public void AssistanceImportanceClicked(int countryCode, Database.AssistanceLevel importance) {
        int AssistedCountry = Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry.Count;
        int index = -1;

        for (int i = 0; i < AssistedCountry; i++) {
            if (Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry[i].countryCode == countryCode) {
                index = i;
                break;
            }
        }

        if (index < 0) {
            return;
        }

        // The entry is copied to a local, changed, and stored back at the same index so that the
        // list holds the new importance.
        Database.AssistanceData data = Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry[index];
        data.Importance = importance;
        Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry[index] = data;


        UpdateAssistanceRight();
    }
    
    /// <summary>
    /// When invader attacks defender, members of the defender's treaty in listWorldTreaty[2] stop
    /// assisting the invader. If several such treaties contain the defender, the last one found
    /// wins. If none does, the list stays empty and nothing changes.
    /// </summary>
    public void CancelAssistanceByWar(int invader, int defender) {
        List<int> treatyCodes = new List<int>();
        
        for (int i = 0; i < Database.instance.listWorldTreaty[2].Count; i++) {
            if (Database.instance.listWorldTreaty[2][i].listTreatyMembers.Contains(defender)) {
                // This refers to the treaty's own member list and does not copy it. It is only
                // read below.
                treatyCodes = Database.instance.listWorldTreaty[2][i].listTreatyMembers;
            }
        }

        // The defender itself is a member, so its own aid to the invader is also cancelled.
        for (int i = 0; i < treatyCodes.Count; i++) {
            List<Database.AssistanceData> arAssistance = Database.instance.arCountryData[treatyCodes[i]].listAssistingCountry;

            for (int j = 0; j < arAssistance.Count; j++) {
                if (arAssistance[j].countryCode == invader) {
                    // Removes only the first matching entry for each member, then stops scanning
                    // that member. Each removal posts a news item under the defender, with @1
                    // replaced by the defender's name and @2 by the invader's name.
                    arAssistance.RemoveAt(j);
                    AddNews(defender, LocalizationUI.GetItem("AssistanceCancelledByWar").Replace("@1", Database.instance.arCountryData[defender].countryName).Replace("@2", Database.instance.arCountryData[invader].countryName));
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Finds the investment widgets, sets their captions and builds the country rows. It leaves the
    /// panel, the market-closed blocker and every row inactive until OpenInvestmentPanel runs.
    /// </summary>
    private void InitInvestmentPanel() {
        OBJ_InvestmentPanel = GameObject.Find("DiInvestmentPanel");
        L_InvestmentTradingAmount = GameObject.Find("DiInvestmenTradingAmountLabel").GetComponent<UILabel>();
        OBJ_InvestmentCountryHighlight = GameObject.Find("DiInvestmentCountryHighlight");
        OBJ_InvestmentRightGroup = GameObject.Find("DiInvestmentRightGroup");
        L_InvestmentMarketName = GameObject.Find("DiInvestmentIndexTitle").GetComponent<UILabel>();
        L_InvestmentCurrentIndex = GameObject.Find("DiInvestmentIndexPrice").GetComponent<UILabel>();
        L_InvestmentChanges = GameObject.Find("DiInvestmentIndexChanges").GetComponent<UILabel>();
        L_InvestmentRealProfit = GameObject.Find("DiInvestmentProfitLabel").GetComponent<UILabel>();
        L_InvestmentCurrentPrice = GameObject.Find("DiInvestmentCurrentPriceLabel").GetComponent<UILabel>();
        L_InvestmentAverageBuyPrice = GameObject.Find("DiInvestmentAverageBuyingPriceLabel").GetComponent<UILabel>();
        L_InvestmentBalance = GameObject.Find("DiInvestmentBalanceLabel").GetComponent<UILabel>();
        Input_InvestmentContractCount = GameObject.Find("DiInvestmentContractCountInput").GetComponent<UIInput>();

        // The blocker shows the localized market-closed text and starts hidden.
        // OpenInvestmentPanel also hides it again.
        OBJ_InvestmentMarketBlocker = GameObject.Find("DiInvestmentClosedBlockerGroup");
        GameObject.Find("MarketClosedText").GetComponent<UILabel>().text = LocalizationUI.GetItem("MarketClosedDisorderText");
        OBJ_InvestmentMarketBlocker.SetActive(false);

        GameObject CountryView = GameObject.Find("DiInvestmentCountryView");       
        // Four chart line segments and four forward markers, stored by index 0 to 3.
        OBJ_InvestmentChartLine[0] = GameObject.Find("ChartPointLine1");
        OBJ_InvestmentChartLine[1] = GameObject.Find("ChartPointLine2");
        OBJ_InvestmentChartLine[2] = GameObject.Find("ChartPointLine3");
        OBJ_InvestmentChartLine[3] = GameObject.Find("ChartPointLine4");
        OBJ_InvestmentChartForward[0] = GameObject.Find("ChartPointForward1");
        OBJ_InvestmentChartForward[1] = GameObject.Find("ChartPointForward2");
        OBJ_InvestmentChartForward[2] = GameObject.Find("ChartPointForward3");
        OBJ_InvestmentChartForward[3] = GameObject.Find("ChartPointForward4");

        GameObject.Find("DiInvestmentTopTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("InvestmentCountryTopTitle");
        GameObject.Find("DiInvestmentBuyingAmountTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("InvestTitleTradingSize");
        GameObject.Find("DiInvestmentBalanceTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("InvestTitleBalance");
        GameObject.Find("DiInvestmentAverageBuyingPriceTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("InvestTitleAverageBuyingPrice");
        GameObject.Find("DiInvestmentProfitTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("InvestTitleProfit");
        GameObject.Find("DiInvestmentCurrentPriceTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("InvestTitleCurrentPrice");
        GameObject.Find("DiInvestmentBuyButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("InvestLongButton");
        GameObject.Find("DiInvestmentSellButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("InvestShortButton");
        // The count field's caption adds "(M$)" to the localized word for count.
        GameObject.Find("DiInvestmentContractCountTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("Count") + "(M$)";        

        // One row per slot of OBJ_InvestmentCountryGorup, spaced 97 units apart: row 0 sits at y
        // 300 and row 1 at 203. Each row's flag, name and funded components are cached in parallel
        // arrays with the same index.
        for (int i = 0; i < OBJ_InvestmentCountryGorup.Length; i++) {
            OBJ_InvestmentCountryGorup[i] = Instantiate(PREF_InvestmentCountryGroup, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
            OBJ_InvestmentCountryGorup[i].transform.parent = CountryView.transform;
            OBJ_InvestmentCountryGorup[i].transform.localScale = Vector3.one;
            OBJ_InvestmentCountryGorup[i].transform.localPosition = new Vector3(0, 300 - 97 * i, 0);
           
            S_InvestmentCountryFlag[i] = OBJ_InvestmentCountryGorup[i].transform.Find("InvestmentFlag").GetComponent<UISprite>();           
            L_InvestmentCountryName[i] = OBJ_InvestmentCountryGorup[i].transform.Find("InvestmentName").GetComponent<UILabel>();           
            L_InvestmentFunded[i] = OBJ_InvestmentCountryGorup[i].transform.Find("InvestmentFunded").GetComponent<UILabel>();           

            OBJ_InvestmentCountryGorup[i].SetActive(false);
        }

        // The chart has four price labels (VY0 to VY3), five date labels (VX0 to VX4) and five
        // point objects.
        L_InvestmentPrice[0] = GameObject.Find("VY0").GetComponent<UILabel>();
        L_InvestmentPrice[1] = GameObject.Find("VY1").GetComponent<UILabel>();
        L_InvestmentPrice[2] = GameObject.Find("VY2").GetComponent<UILabel>();
        L_InvestmentPrice[3] = GameObject.Find("VY3").GetComponent<UILabel>();
        L_InvestmentDate[0] = GameObject.Find("VX0").GetComponent<UILabel>();
        L_InvestmentDate[1] = GameObject.Find("VX1").GetComponent<UILabel>();
        L_InvestmentDate[2] = GameObject.Find("VX2").GetComponent<UILabel>();
        L_InvestmentDate[3] = GameObject.Find("VX3").GetComponent<UILabel>();
        L_InvestmentDate[4] = GameObject.Find("VX4").GetComponent<UILabel>();
        OBJ_InvestmentChartPoint[0] = GameObject.Find("InvestmentChartPoint0");
        OBJ_InvestmentChartPoint[1] = GameObject.Find("InvestmentChartPoint1");
        OBJ_InvestmentChartPoint[2] = GameObject.Find("InvestmentChartPoint2");
        OBJ_InvestmentChartPoint[3] = GameObject.Find("InvestmentChartPoint3");
        OBJ_InvestmentChartPoint[4] = GameObject.Find("InvestmentChartPoint4");

        OBJ_InvestmentPanel.SetActive(false);
    }

    /// <summary>
    /// Shows the investment panel in place of the other diplomacy panels and lists each investable
    /// country in its own row.
    /// </summary>
    private void OpenInvestmentPanel() {
        OBJ_IntlTreatyPanel.SetActive(false);
        OBJ_FriendshipPanel.SetActive(false);
        OBJ_IntelligentPanel.SetActive(false);
        OBJ_AssistancePanel.SetActive(false);

        OBJ_InvestmentPanel.SetActive(true);

        List<int> leftCodes = new List<int>();

        // A country qualifies if it has a stock market and is Independent, Puppet or Colony.
        // Unlike the assistance list, colonies are included here and the player's own country is
        // not removed.
        for (int i = 0; i < 123; i++) {
            if (Database.instance.arCountryData[i].stockMarket.exist) {
                if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Independent ||
                    Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet ||
                    Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Colony) {
                    leftCodes.Add(i);
                }
            }
        }

        // Every row is hidden and its funded mark cleared first, so a reused row does not keep an
        // old "$".
        for (int i = 0; i < OBJ_InvestmentCountryGorup.Length; i++) {
            OBJ_InvestmentCountryGorup[i].SetActive(false);
            L_InvestmentFunded[i].text = string.Empty;
        }

        if (leftCodes.Count > 0) {
            for (int i = 0; i < leftCodes.Count; i++) {
                OBJ_InvestmentCountryGorup[i].SetActive(true);
                L_InvestmentCountryName[i].text = Database.instance.arCountryData[leftCodes[i]].countryName;
                S_InvestmentCountryFlag[i].spriteName = leftCodes[i].ToString();

                // A "$" marks countries where investmentBalanceContracts is nonzero, whether the
                // value is positive or negative.
                if (Database.instance.arCountryData[leftCodes[i]].stockMarket.investmentBalanceContracts != 0) {
                    L_InvestmentFunded[i].text = "$";
                }

                // The row's countryCode is set to the listed country, because row order follows
                // leftCodes rather than country codes.
                OBJ_InvestmentCountryGorup[i].GetComponent<DiplomaticInvestmentCountryGroup>().countryCode = leftCodes[i];
            }
        }

        // The highlight, the detail group and the blocker start hidden on every open, so no
        // country is shown as selected until a row is picked.
        OBJ_InvestmentCountryHighlight.SetActive(false);
        OBJ_InvestmentRightGroup.SetActive(false);
        OBJ_InvestmentMarketBlocker.SetActive(false);
    }
}

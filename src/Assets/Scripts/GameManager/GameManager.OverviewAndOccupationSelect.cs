/*
 * Builds and drives two windows of the partial GameManager: an overview window with five tabbed
 * panels (world news, domestic news, world summary, Nobel prizes, world ranking) and an occupation
 * choice window. The Init methods look up scene objects by name, fill in localized labels, store
 * references in shared fields and then hide their window, so they must run before any Open method.
 * Each overview panel reads country data from Database.instance every time it opens and rebuilds
 * its label text. The ranking tab re-sorts the eligible countries by the chosen statistic into 123
 * prebuilt row objects. Opening the overview pauses the game and hides the main camera and basic
 * UI, and closing it brings them back.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{

    #region 종합 정보 관련 - 초기화
    /// <summary>
    /// Must run while OverviewWindow and its children are active, because GameObject.Find only
    /// returns active objects; that is also why the window is deactivated as the very last step. It
    /// fills the shared OBJ_, L_ and S_ fields that every other overview method relies on.
    /// </summary>
    private void InitOverviewWindow()
    {
        OBJ_OverviewWindow = GameObject.Find("OverviewWindow");

        GameObject.Find("OverviewTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("OverviewTitle");

        // Tab labels 0 to 4 follow the same order as the five panels found below: world news,
        // domestic news, world summary, Nobel prize, ranking.
        GameObject.Find("OverviewTabButtonLabel0").GetComponent<UILabel>().text = LocalizationUI.GetItem("WorldNewsTab");
        GameObject.Find("OverviewTabButtonLabel1").GetComponent<UILabel>().text = LocalizationUI.GetItem("DomesticNewsTab");
        GameObject.Find("OverviewTabButtonLabel2").GetComponent<UILabel>().text = LocalizationUI.GetItem("WorldSummaryTab");
        GameObject.Find("OverviewTabButtonLabel3").GetComponent<UILabel>().text = LocalizationUI.GetItem("NobelPrizeTab");
        GameObject.Find("OverviewTabButtonLabel4").GetComponent<UILabel>().text = LocalizationUI.GetItem("WorldRankingTab");

        // Panels are the containers that get switched on and off; the matching Views below hold
        // the UIScrollView whose position each Open method resets.
        OBJ_OVWorldNewsPanel = GameObject.Find("OVWorldNewsPanel");
        OBJ_OVDomesticNewsPanel = GameObject.Find("OVDomesticNewsPanel");
        OBJ_OVWorldSummaryPanel = GameObject.Find("OVWorldSummaryPanel");
        OBJ_OVNobelPrizePanel = GameObject.Find("OVNobelPrizePanel");
        OBJ_OVRankingPanel = GameObject.Find("OVRankingPanel");

        OBJ_OVWorldNewsView = GameObject.Find("OVWorldNewsView");
        OBJ_OVDomesticNewsView = GameObject.Find("OVDomesticNewsView");
        OBJ_OVWorldSummaryView = GameObject.Find("OVWorldSummaryView");
        OBJ_OVNobelPrizeView = GameObject.Find("OVNobelPrizeView");
        OBJ_OVRankingView = GameObject.Find("OVRankingView");

        OBJ_OverviewTabEmp = GameObject.Find("OverviewTabSelectedEmp");

        // News, Nobel and summary content each render as one long label whose whole text is
        // rebuilt on every open.
        L_OVWorldNewsText = GameObject.Find("OVWorldNewsText").GetComponent<UILabel>();
        L_OVDomesticNewsText = GameObject.Find("OVDomesticNewsText").GetComponent<UILabel>();
        L_OVNobelPrizeText = GameObject.Find("OVNobelPrizeText").GetComponent<UILabel>();
        L_OVWorldSummaryText = GameObject.Find("OVWorldSummaryText").GetComponent<UILabel>();

        OBJ_RankingTabEmp = GameObject.Find("OVRankingTabEmp");

        GameObject.Find("OVWorldNewsDamageShowButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("ShowDamageMessageButton");

        //순위 그룹 생성
        GameObject TempGameObject = GameObject.Find("OVRankingView");
        // One row per country slot, exactly 123, the same count the ranking, Nobel and summary
        // loops use, so OBJ_RankingGroup, S_RankingFlag, L_RankingRank, L_RankingName and
        // L_RankingValue must each hold at least 123 entries.
        for (int i = 0; i < 123; i++)
        {
            OBJ_RankingGroup[i] = Instantiate(PREF_RankingGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
            // Assigning parent keeps the world transform, so the local scale is reset to one
            // afterwards to keep the prefab's size under the view.
            OBJ_RankingGroup[i].transform.parent = TempGameObject.transform;
            OBJ_RankingGroup[i].transform.localScale = Vector3.one;
            // Rows stack downward 85 units apart starting at y = 320: row 0 at 320, row 1 at 235,
            // row 10 at -530, and the last row, 122, at -10050.
            OBJ_RankingGroup[i].transform.localPosition = new Vector3(-205, 320 - (85 * i), 0);

            // The prefab must have children named Flag, Rank, CountryName and Value; their
            // components are stored by row index so ranking updates write to them without further
            // lookups.
            S_RankingFlag[i] = OBJ_RankingGroup[i].transform.Find("Flag").GetComponent<UISprite>();
            L_RankingRank[i] = OBJ_RankingGroup[i].transform.Find("Rank").GetComponent<UILabel>();
            L_RankingName[i] = OBJ_RankingGroup[i].transform.Find("CountryName").GetComponent<UILabel>();
            L_RankingValue[i] = OBJ_RankingGroup[i].transform.Find("Value").GetComponent<UILabel>();

            // Rows start hidden; OverviewRankingTopButtonClicked activates only as many as there
            // are ranked countries.
            OBJ_RankingGroup[i].SetActive(false);
        }

        // The player's own entry has separate labels, shown apart from the scrolled list.
        L_RankingMyRank = GameObject.Find("OVRankingMyRank").GetComponent<UILabel>();
        L_RankingMyCountryName = GameObject.Find("OVRankingMyCountryName").GetComponent<UILabel>();
        L_RankingMyValue = GameObject.Find("OVRankingMyValue").GetComponent<UILabel>();
        S_RankingMyCountryFlag = GameObject.Find("OVRankingMyFlag").GetComponent<UISprite>();

        // The seven statistic labels appear in the same order as the branches of
        // OverviewRankingTopButtonClicked: codes 0 to 5, then any other code for science level.
        GameObject.Find("OVRankingGDPButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("GDPLong");
        GameObject.Find("OVRankingGDPPCButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("GDPPC");
        GameObject.Find("OVRankingPopulationButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Population");
        GameObject.Find("OVRankingDictatorshipButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("DictatorshipPoint");
        GameObject.Find("OVRankingRadiationButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Radiation");
        GameObject.Find("OVRankingPollutionButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("EnvironmentPollution");
        GameObject.Find("OVRankingScienceLevelButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("ScienceLevel");

        OBJ_OverviewWindow.SetActive(false);
    }

    /// <summary>
    /// Pauses the game by clearing gameIsRunning and hides the rest of the game UI;
    /// OnCloseWindowEvent2 is invoked first, before any of this happens.
    /// </summary>
    public void OpenOverviewWindow()
    {
        OnCloseWindowEvent2.Invoke();

        gameIsRunning = false;
        CloseCountryInformationWindow();
        MCamera.gameObject.SetActive(false);
        OBJ_BasicUI.SetActive(false);
        OBJ_OverviewWindow.SetActive(true);

        // Places the tab cursor on the first tab so it matches OpenWorldNewsPanel, which is the
        // panel shown every time the window opens.
        OBJ_OverviewTabEmp.transform.localPosition = new Vector3(-811.0f, 354.6f, 0.0f);
        OpenWorldNewsPanel();
    }

    /// <summary>
    /// Reverses OpenOverviewWindow: resumes the game, reopens the country information window, calls
    /// OpenRBG2 and CloseAttackWindow, and restores the camera and basic UI before hiding the
    /// overview.
    /// </summary>
    public void CloseOverviewWindow()
    {
        gameIsRunning = true;
        OpenCountryInformationWindow();
        OpenRBG2();
        CloseAttackWindow();
        MCamera.gameObject.SetActive(true);
        OBJ_BasicUI.SetActive(true);
        OBJ_OverviewWindow.SetActive(false);
    }

    /// <summary>
    /// The tab openers call this before showing their own panel (the summary opener does the same
    /// steps inline), so only one of the five panels is visible at a time.
    /// </summary>
    private void CloseAllSummaryPanel()
    {
        OBJ_OVDomesticNewsPanel.SetActive(false);
        OBJ_OVWorldSummaryPanel.SetActive(false);
        OBJ_OVNobelPrizePanel.SetActive(false);
        OBJ_OVWorldNewsPanel.SetActive(false);
        OBJ_OVRankingPanel.SetActive(false);

    }

    private void OpenWorldNewsPanel()
    {
        CloseAllSummaryPanel();
        OBJ_OVWorldNewsPanel.SetActive(true);
        // Resetting the scroll view returns the list to its starting position instead of leaving
        // it where an earlier visit left it.
        OBJ_OVWorldNewsView.GetComponent<UIScrollView>().ResetPosition();
        // The last list entry is treated as the newest: it gets the localized Latest prefix, and
        // the loop then walks back to index 0. For entries [A, B, C] the label reads "Latest : C",
        // then "B", then "A", one per line.
        if (listWorldNewsLogForSummary.Count > 0)
        {
            string tempAllText = string.Empty;

            tempAllText = LocalizationUI.GetItem("Latest") + " : " + listWorldNewsLogForSummary[listWorldNewsLogForSummary.Count - 1].text + "\n";

            for (int i = listWorldNewsLogForSummary.Count - 2; i >= 0; i--)
            {
                tempAllText = tempAllText + listWorldNewsLogForSummary[i].text + "\n";
            }
            L_OVWorldNewsText.text = tempAllText;
        }
        else
        {
            // An empty log clears any text left from an earlier open.
            L_OVWorldNewsText.text = string.Empty;
        }
    }

    private void OpenNobelPrizePanel()
    {
        CloseAllSummaryPanel();
        OBJ_OVNobelPrizePanel.SetActive(true);
        OBJ_OVNobelPrizeView.GetComponent<UIScrollView>().ResetPosition();

        // Lists all 123 countries in index order, whatever their status, each as its name and
        // Nobel prize count. The bracketed hex codes are NGUI color tags that give the name and
        // the count different colors, and [-] ends the name's color.
        string tempAllText = LocalizationUI.GetItem("NobelPrizeWinnerTitle") + "\n";

        for (int i = 0; i < 123; i++)
        {
            tempAllText = tempAllText + "[" + "2587D0" + "FF]" + Database.instance.arCountryData[i].countryName + "[-][" + "A79472" + "FF] - " + Database.instance.arCountryData[i].nobelPrizeCount.ToString()  + "\n";
        }
        L_OVNobelPrizeText.text = tempAllText;
    }

    private void OpenDomesticNewsPanel()
    {
        CloseAllSummaryPanel();
        OBJ_OVDomesticNewsPanel.SetActive(true);
        OBJ_OVDomesticNewsView.GetComponent<UIScrollView>().ResetPosition();
        // Same newest-first build as the world news panel, applied to the domestic log.
        if (listDomesticNewsLogForSummary.Count > 0)
        {
            string tempAllText = string.Empty;

            tempAllText = LocalizationUI.GetItem("Latest") + " : " + listDomesticNewsLogForSummary[listDomesticNewsLogForSummary.Count - 1].text + "\n";

            for (int i = listDomesticNewsLogForSummary.Count - 2; i >= 0; i--)
            {
                tempAllText = tempAllText + listDomesticNewsLogForSummary[i].text + "\n";
            }
            L_OVDomesticNewsText.text = tempAllText;
        }
        else
        {
            L_OVDomesticNewsText.text = string.Empty;
        }
    }

    private void OpenRankingPanel()
    {
        CloseAllSummaryPanel();
        OBJ_OVRankingPanel.SetActive(true);
        OBJ_OVRankingView.GetComponent<UIScrollView>().ResetPosition();
        // Puts the ranking cursor on the first button and ranks by GDP (code 0), so the cursor and
        // the list agree each time the panel opens.
        OBJ_RankingTabEmp.transform.localPosition = new Vector3(0.0f, 372.0f, 0.0f);
        OverviewRankingTopButtonClicked(0);
    }

    private void OpenWorldSummaryPanel()
    {
        OBJ_OVDomesticNewsPanel.SetActive(false);
        OBJ_OVWorldSummaryPanel.SetActive(true);
        OBJ_OVNobelPrizePanel.SetActive(false);
        OBJ_OVWorldNewsPanel.SetActive(false);
        OBJ_OVRankingPanel.SetActive(false);

        OBJ_OVWorldSummaryView.GetComponent<UIScrollView>().ResetPosition();

        // Population and GDP are summed over all 123 slots without any filter on country status.
        double TempCountryPopulation = 0.0;
        double TempGDP = 0.0;
        double TempDeadCountry = 0.0;
        int TempCountryMerged = 0;
        int TempCountryColonized = 0;
        int TempPuppetState = 0;
        int TempRuinedCountry = 0;
        int TempNobelPrize = 0;

        for (int i = 0; i < 123; i++)
        {
            TempCountryPopulation = TempCountryPopulation + Database.instance.arCountryData[i].countryPopulation;
        }

        for (int i = 0; i < 123; i++)
        {
            TempGDP = TempGDP + Database.instance.arCountryData[i].GetGDP();
        }

        for (int i = 0; i < 123; i++)
        {
            TempDeadCountry = Database.instance.worldSummary.deadCount;
        }

        // '##,#' groups digits with the current culture's separator and rounds to whole units, so
        // 1234567.8 becomes 1,234,568; a value of exactly zero formats as an empty string because
        // no digit is forced. The country count line prints the fixed constant 123.
        string TempAllText =
            LocalizationUI.GetItem("WorldSummaryWorldPopulation") + " : " + TempCountryPopulation.ToString("##,#") + "\n" +
            LocalizationUI.GetItem("WorldSummaryWorldGDP") + " : $ " + TempGDP.ToString("##,#") + "\n" +
            LocalizationUI.GetItem("WorldSummaryDeadCount") + " : " + TempDeadCountry.ToString("##,#") + "\n" +
            LocalizationUI.GetItem("WorldSummaryCountryCount") + " : " + 123.ToString() + "\n" +
            LocalizationUI.GetItem("WorldSummaryMergedCountryCount") + " : " + TempCountryMerged.ToString() + "\n" +
            LocalizationUI.GetItem("WorldSummaryColonizedCountryCount") + " : " + TempCountryColonized.ToString() + "\n" +
            LocalizationUI.GetItem("WorldSummaryRuinedCountryCount") + " : " + TempRuinedCountry .ToString() + "\n" +
            LocalizationUI.GetItem("WorldSummaryPuppetCountryCount") + " : " + TempPuppetState.ToString() + "\n" +
            LocalizationUI.GetItem("WorldSummaryNobelPrizeAwardees") + " : " + TempNobelPrize.ToString();

        L_OVWorldSummaryText.text = TempAllText;
    }

    #endregion

    #region 종합 정보 관련 - 세계 순위 열기 (순위 탭 버튼 선택 커서)
    /// <summary>
    /// Moves the ranking cursor onto the clicked button in world space; it does not change the
    /// list, which OverviewRankingTopButtonClicked rebuilds.
    /// </summary>
    public void OverviewRankingTabButtonEmp(GameObject obj)
    {
        OBJ_RankingTabEmp.transform.position = obj.transform.position;
    }
    #endregion

    #region 종합 정보 관련 - 세계 순위 열기 (순위 탭 버튼)
    /// <summary>
    /// Ranks by one statistic: 0 GDP, 1 GDP per capita, 2 population, 3 dictatorship points, 4
    /// radiation, 5 pollution, and any other code, negatives included, science level. Every branch
    /// repeats the same steps and changes only the value it reads and its format, so a change to
    /// one branch usually needs the same change in the other six.
    /// </summary>
    public void OverviewRankingTopButtonClicked(int buttonCode)
    {
        // All rows are hidden first so that rows from a longer earlier list do not stay visible
        // when fewer countries qualify.
        for (int i = 0; i < OBJ_RankingGroup.Length; i++)
        {
            OBJ_RankingGroup[i].SetActive(false);
        }

        List<int> tempValueShow = new List<int>();

        for (int i = 0; i < 123; i++)
        {
            // Only countries whose status is not Colony, Dead or Merged are ranked; the list holds
            // their indices into arCountryData in ascending order.
            if (Database.instance.arCountryData[i].countryStatusItself != Database.CountryStatusItself.Colony && Database.instance.arCountryData[i].countryStatusItself != Database.CountryStatusItself.Dead && Database.instance.arCountryData[i].countryStatusItself != Database.CountryStatusItself.Merged)
            {
                tempValueShow.Add(i);
            }
        }

        //해체된 국가는 무조건 표시 X
        if (buttonCode == 0)
        {
            List<int> tempValueShow2 = new List<int>();

            // If no country qualifies, reading tempValueShow[0] here throws
            // ArgumentOutOfRangeException before any row is filled.
            int candidateNum = tempValueShow[0];
            double candidateValue = Database.instance.arCountryData[tempValueShow[0]].GetGDP();

            // Selection sort in descending order: each pass finds the largest remaining value,
            // moves that country's index into tempValueShow2 and removes it, so the loop makes one
            // pass per country. The strict < keeps the first of any equal values, so ties rank by
            // lower country index. Example: indices [0, 1, 2] with GDP [5, 9, 9] are ranked 1,
            // then 2, then 0.
            while (tempValueShow.Count > 0)
            {
                // candidateNum is a position in tempValueShow, not a country code, which is why
                // the chosen country is read through tempValueShow[candidateNum] below.
                candidateNum = 0;
                candidateValue = Database.instance.arCountryData[tempValueShow[0]].GetGDP();

                for (int i = 0; i < tempValueShow.Count; i++)
                {
                    if (candidateValue < Database.instance.arCountryData[tempValueShow[i]].GetGDP())
                    {
                        candidateNum = i;
                        candidateValue = Database.instance.arCountryData[tempValueShow[i]].GetGDP();
                    }
                }

                tempValueShow2.Add(tempValueShow[candidateNum]);
                tempValueShow.RemoveAt(candidateNum);
            }

            //tempValueShow2 List에 있는 배열 순서대로 순위 표시

            for (int i = 0; i < tempValueShow2.Count; i++)
            {
                // Row i shows rank i+1. The flag sprite is looked up by the country index as a
                // string, so the atlas needs sprites named 0 to 122.
                L_RankingRank[i].text = (i + 1).ToString() + ".";
                L_RankingName[i].text = Database.instance.arCountryData[tempValueShow2[i]].countryName;
                // Grouped and rounded to whole units like the world summary, so a GDP of zero
                // shows as "$ " with no digits.
                L_RankingValue[i].text = "$ " + Database.instance.arCountryData[tempValueShow2[i]].GetGDP().ToString("##,#");
                S_RankingFlag[i].spriteName = tempValueShow2[i].ToString();

                OBJ_RankingGroup[i].SetActive(true);
            }
            //여기 아래부터는 나의 데이터 변경입니다.
            int tempRank = tempValueShow2.FindIndex(val => val == Database.instance.myCountryCode);
            // FindIndex gives a zero-based position, hence the +1. When the player's country is
            // not in the list because its status is Colony, Dead or Merged, FindIndex returns -1
            // and the label shows 0.
            tempRank += 1;
            L_RankingMyRank.text = tempRank.ToString() + ".";
            // The player's own name, flag and value are read directly from arCountryData, so they
            // are shown even when the country has no rank.
            L_RankingMyCountryName.text = Database.instance.arCountryData[Database.instance.myCountryCode].countryName;
            S_RankingMyCountryFlag.spriteName = Database.instance.myCountryCode.ToString();
            L_RankingMyValue.text = "$ " + Database.instance.arCountryData[Database.instance.myCountryCode].GetGDP().ToString("##,#");
        }
        else if (buttonCode == 1)
        {
            List<int> tempValueShow2 = new List<int>();

            int candidateNum = tempValueShow[0];
            // Same sort as the GDP branch, keyed on GDPPC, and shown with the same dollar prefix.
            double candidateValue = Database.instance.arCountryData[tempValueShow[0]].GDPPC;

            while (tempValueShow.Count > 0)
            {
                candidateNum = 0;
                candidateValue = Database.instance.arCountryData[tempValueShow[0]].GDPPC;

                for (int i = 0; i < tempValueShow.Count; i++)
                {
                    if (candidateValue < Database.instance.arCountryData[tempValueShow[i]].GDPPC)
                    {
                        candidateNum = i;
                        candidateValue = Database.instance.arCountryData[tempValueShow[i]].GDPPC;
                    }
                }

                tempValueShow2.Add(tempValueShow[candidateNum]);
                tempValueShow.RemoveAt(candidateNum);
            }

            //tempValueShow2 List에 있는 배열 순서대로 순위 표시

            for (int i = 0; i < tempValueShow2.Count; i++)
            {
                L_RankingRank[i].text = (i + 1).ToString() + ".";
                L_RankingName[i].text = Database.instance.arCountryData[tempValueShow2[i]].countryName;
                L_RankingValue[i].text = "$ " + Database.instance.arCountryData[tempValueShow2[i]].GDPPC.ToString("##,#");
                S_RankingFlag[i].spriteName = tempValueShow2[i].ToString();

                OBJ_RankingGroup[i].SetActive(true);
            }

            //여기 아래부터는 나의 데이터 변경입니다.
            int tempRank = tempValueShow2.FindIndex(val => val == Database.instance.myCountryCode);
            tempRank += 1;
            L_RankingMyRank.text = tempRank.ToString() + ".";
            L_RankingMyCountryName.text = Database.instance.arCountryData[Database.instance.myCountryCode].countryName;
            S_RankingMyCountryFlag.spriteName = Database.instance.myCountryCode.ToString();
            L_RankingMyValue.text = "$ " + Database.instance.arCountryData[Database.instance.myCountryCode].GDPPC.ToString("##,#");
        }
        else if (buttonCode == 2)
        {
            List<int> tempValueShow2 = new List<int>();

            int candidateNum = tempValueShow[0];
            // Same sort, keyed on population.
            double candidateValue = Database.instance.arCountryData[tempValueShow[0]].countryPopulation;

            while (tempValueShow.Count > 0)
            {
                candidateNum = 0;
                candidateValue = Database.instance.arCountryData[tempValueShow[0]].countryPopulation;

                for (int i = 0; i < tempValueShow.Count; i++)
                {
                    if (candidateValue < Database.instance.arCountryData[tempValueShow[i]].countryPopulation)
                    {
                        candidateNum = i;
                        candidateValue = Database.instance.arCountryData[tempValueShow[i]].countryPopulation;
                    }
                }

                tempValueShow2.Add(tempValueShow[candidateNum]);
                tempValueShow.RemoveAt(candidateNum);
            }

            //tempValueShow2 List에 있는 배열 순서대로 순위 표시

            for (int i = 0; i < tempValueShow2.Count; i++)
            {
                L_RankingRank[i].text = (i + 1).ToString() + ".";
                L_RankingName[i].text = Database.instance.arCountryData[tempValueShow2[i]].countryName;
                // From population onward, values are printed without the dollar prefix.
                L_RankingValue[i].text = Database.instance.arCountryData[tempValueShow2[i]].countryPopulation.ToString("##,#");
                S_RankingFlag[i].spriteName = tempValueShow2[i].ToString();

                OBJ_RankingGroup[i].SetActive(true);
            }

            //여기 아래부터는 나의 데이터 변경입니다.
            int tempRank = tempValueShow2.FindIndex(val => val == Database.instance.myCountryCode);
            tempRank += 1;
            L_RankingMyRank.text = tempRank.ToString() + ".";
            L_RankingMyCountryName.text = Database.instance.arCountryData[Database.instance.myCountryCode].countryName;
            S_RankingMyCountryFlag.spriteName = Database.instance.myCountryCode.ToString();
            L_RankingMyValue.text = Database.instance.arCountryData[Database.instance.myCountryCode].countryPopulation.ToString("##,#");
        }
        else if (buttonCode == 3)
        {
            List<int> tempValueShow2 = new List<int>();

            int candidateNum = tempValueShow[0];
            // Same sort, keyed on dictatorship points.
            double candidateValue = Database.instance.arCountryData[tempValueShow[0]].dictatorshipPoint;

            while (tempValueShow.Count > 0)
            {
                candidateNum = 0;
                candidateValue = Database.instance.arCountryData[tempValueShow[0]].dictatorshipPoint;

                for (int i = 0; i < tempValueShow.Count; i++)
                {
                    if (candidateValue < Database.instance.arCountryData[tempValueShow[i]].dictatorshipPoint)
                    {
                        candidateNum = i;
                        candidateValue = Database.instance.arCountryData[tempValueShow[i]].dictatorshipPoint;
                    }
                }

                tempValueShow2.Add(tempValueShow[candidateNum]);
                tempValueShow.RemoveAt(candidateNum);
            }

            //tempValueShow2 List에 있는 배열 순서대로 순위 표시

            for (int i = 0; i < tempValueShow2.Count; i++)
            {
                L_RankingRank[i].text = (i + 1).ToString() + ".";
                L_RankingName[i].text = Database.instance.arCountryData[tempValueShow2[i]].countryName;
                L_RankingValue[i].text = Database.instance.arCountryData[tempValueShow2[i]].dictatorshipPoint.ToString("##,#");
                S_RankingFlag[i].spriteName = tempValueShow2[i].ToString();

                OBJ_RankingGroup[i].SetActive(true);
            }

            //여기 아래부터는 나의 데이터 변경입니다.
            int tempRank = tempValueShow2.FindIndex(val => val == Database.instance.myCountryCode);
            tempRank += 1;
            L_RankingMyRank.text = tempRank.ToString() + ".";
            L_RankingMyCountryName.text = Database.instance.arCountryData[Database.instance.myCountryCode].countryName;
            S_RankingMyCountryFlag.spriteName = Database.instance.myCountryCode.ToString();
            L_RankingMyValue.text = Database.instance.arCountryData[Database.instance.myCountryCode].dictatorshipPoint.ToString("##,#");
        }
        else if (buttonCode == 4)
        {
            List<int> tempValueShow2 = new List<int>();

            int candidateNum = tempValueShow[0];
            // Same sort, keyed on radiation status.
            double candidateValue = Database.instance.arCountryData[tempValueShow[0]].radiationStatus;

            while (tempValueShow.Count > 0)
            {
                candidateNum = 0;
                candidateValue = Database.instance.arCountryData[tempValueShow[0]].radiationStatus;

                for (int i = 0; i < tempValueShow.Count; i++)
                {
                    if (candidateValue < Database.instance.arCountryData[tempValueShow[i]].radiationStatus)
                    {
                        candidateNum = i;
                        candidateValue = Database.instance.arCountryData[tempValueShow[i]].radiationStatus;
                    }
                }

                tempValueShow2.Add(tempValueShow[candidateNum]);
                tempValueShow.RemoveAt(candidateNum);
            }

            //tempValueShow2 List에 있는 배열 순서대로 순위 표시

            for (int i = 0; i < tempValueShow2.Count; i++)
            {
                L_RankingRank[i].text = (i + 1).ToString() + ".";
                L_RankingName[i].text = Database.instance.arCountryData[tempValueShow2[i]].countryName;
                L_RankingValue[i].text = Database.instance.arCountryData[tempValueShow2[i]].radiationStatus.ToString("##,#");
                S_RankingFlag[i].spriteName = tempValueShow2[i].ToString();

                OBJ_RankingGroup[i].SetActive(true);
            }

            //여기 아래부터는 나의 데이터 변경입니다.
            int tempRank = tempValueShow2.FindIndex(val => val == Database.instance.myCountryCode);
            tempRank += 1;
            L_RankingMyRank.text = tempRank.ToString() + ".";
            L_RankingMyCountryName.text = Database.instance.arCountryData[Database.instance.myCountryCode].countryName;
            S_RankingMyCountryFlag.spriteName = Database.instance.myCountryCode.ToString();
            L_RankingMyValue.text = Database.instance.arCountryData[Database.instance.myCountryCode].radiationStatus.ToString("##,#");
        }
        else if (buttonCode == 5)
        {
            List<int> tempValueShow2 = new List<int>();

            int candidateNum = tempValueShow[0];
            // Same sort, keyed on pollution.
            double candidateValue = Database.instance.arCountryData[tempValueShow[0]].pollution;

            while (tempValueShow.Count > 0)
            {
                candidateNum = 0;
                candidateValue = Database.instance.arCountryData[tempValueShow[0]].pollution;

                for (int i = 0; i < tempValueShow.Count; i++)
                {
                    if (candidateValue < Database.instance.arCountryData[tempValueShow[i]].pollution)
                    {
                        candidateNum = i;
                        candidateValue = Database.instance.arCountryData[tempValueShow[i]].pollution;
                    }
                }

                tempValueShow2.Add(tempValueShow[candidateNum]);
                tempValueShow.RemoveAt(candidateNum);
            }

            //tempValueShow2 List에 있는 배열 순서대로 순위 표시

            for (int i = 0; i < tempValueShow2.Count; i++)
            {
                L_RankingRank[i].text = (i + 1).ToString() + ".";
                L_RankingName[i].text = Database.instance.arCountryData[tempValueShow2[i]].countryName;
                L_RankingValue[i].text = Database.instance.arCountryData[tempValueShow2[i]].pollution.ToString("##,#");
                S_RankingFlag[i].spriteName = tempValueShow2[i].ToString();

                OBJ_RankingGroup[i].SetActive(true);
            }

            //여기 아래부터는 나의 데이터 변경입니다.
            int tempRank = tempValueShow2.FindIndex(val => val == Database.instance.myCountryCode);
            tempRank += 1;
            L_RankingMyRank.text = tempRank.ToString() + ".";
            L_RankingMyCountryName.text = Database.instance.arCountryData[Database.instance.myCountryCode].countryName;
            S_RankingMyCountryFlag.spriteName = Database.instance.myCountryCode.ToString();
            L_RankingMyValue.text = Database.instance.arCountryData[Database.instance.myCountryCode].pollution.ToString("##,#");
        }
        else
        {
            List<int> tempValueShow2 = new List<int>();

            int candidateNum = tempValueShow[0];
            // Same sort, keyed on science level, but the values are formatted with '##,0', so a
            // level of zero prints as 0 rather than the empty string the other formats give.
            double candidateValue = Database.instance.arCountryData[tempValueShow[0]].scienceLevel;

            while (tempValueShow.Count > 0)
            {
                candidateNum = 0;
                candidateValue = Database.instance.arCountryData[tempValueShow[0]].scienceLevel;

                for (int i = 0; i < tempValueShow.Count; i++)
                {
                    if (candidateValue < Database.instance.arCountryData[tempValueShow[i]].scienceLevel)
                    {
                        candidateNum = i;
                        candidateValue = Database.instance.arCountryData[tempValueShow[i]].scienceLevel;
                    }
                }

                tempValueShow2.Add(tempValueShow[candidateNum]);
                tempValueShow.RemoveAt(candidateNum);
            }

            //tempValueShow2 List에 있는 배열 순서대로 순위 표시

            for (int i = 0; i < tempValueShow2.Count; i++)
            {
                L_RankingRank[i].text = (i + 1).ToString() + ".";
                L_RankingName[i].text = Database.instance.arCountryData[tempValueShow2[i]].countryName;
                L_RankingValue[i].text = Database.instance.arCountryData[tempValueShow2[i]].scienceLevel.ToString("##,0");
                S_RankingFlag[i].spriteName = tempValueShow2[i].ToString();

                OBJ_RankingGroup[i].SetActive(true);
            }

            //여기 아래부터는 나의 데이터 변경입니다.
            int tempRank = tempValueShow2.FindIndex(val => val == Database.instance.myCountryCode);
            tempRank += 1;
            L_RankingMyRank.text = tempRank.ToString() + ".";
            L_RankingMyCountryName.text = Database.instance.arCountryData[Database.instance.myCountryCode].countryName;
            S_RankingMyCountryFlag.spriteName = Database.instance.myCountryCode.ToString();
            L_RankingMyValue.text = Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevel.ToString("##,0");
        }
    }
    #endregion

    #region 점령 설정 창 관련 - 초기화
    /// <summary>
    /// Like the overview init, this runs while the window is active so GameObject.Find can reach
    /// its children, and it hides the window at the end. Button labels 0 to 4 are the five
    /// occupation choices: direct merger, gradual merger, colonization, puppet state and ruined
    /// country.
    /// </summary>
    private void InitOccupationSelectWindow()
    {
        OBJ_OccupationSelectWindow = GameObject.Find("OccupationSelectWindow");

        L_OccText = GameObject.Find("OccText").GetComponent<UILabel>();
        L_OccName = GameObject.Find("OccName").GetComponent<UILabel>();
        S_Occflag = GameObject.Find("OccFlag").GetComponent<UISprite>();

        GameObject.Find("OccButtonLabel0").GetComponent<UILabel>().text = LocalizationUI.GetItem("OccupationDirectMergence");
        GameObject.Find("OccButtonLabel1").GetComponent<UILabel>().text = LocalizationUI.GetItem("OccupationGradualMergence");
        GameObject.Find("OccButtonLabel2").GetComponent<UILabel>().text = LocalizationUI.GetItem("OccupationColonization");
        GameObject.Find("OccButtonLabel3").GetComponent<UILabel>().text = LocalizationUI.GetItem("OccupationPuppetState");
        GameObject.Find("OccButtonLabel4").GetComponent<UILabel>().text = LocalizationUI.GetItem("OccupationRuinedCountry");

        OBJ_OccupationSelectWindow.SetActive(false);
    }
    #endregion

    #region 점령 설정 창 관련 - 열기
    private void OpenOccupationSelectWindow(int countryCode)
    {
        L_OccText.text = LocalizationUI.GetItem("OccupationText1").Replace("@1", Database.instance.arCountryData[countryCode].countryName) + "\n\n" + LocalizationUI.GetItem("OccupationText2");
        L_OccName.text = Database.instance.arCountryData[countryCode].countryName;
        S_Occflag.spriteName = countryCode.ToString();
        CloseCountryInformationWindow(); //국가 정보 창을 닫음.
        OBJ_OccupationSelectWindow.SetActive(true);
        PlayWinSound();
    }

    #endregion

    #region 점령 설정 창 관련 - 닫기
    /// <summary>
    /// Removes the front entry of listOccupiedCountryByPlayer, so occupied countries are handled
    /// first in, first out; on an empty list RemoveAt(0) throws ArgumentOutOfRangeException.
    /// </summary>
    private void RemoveOccCodeFromList() //점령 국가 선택시 리스트에서 삭제
    {
        listOccupiedCountryByPlayer.RemoveAt(0);
    }

    /// <summary>
    /// Only hides the window; removing the handled country is done by RemoveOccCodeFromList, so a
    /// caller that finishes a choice needs both.
    /// </summary>
    private void CloseOccupationSelectWindow() //점령 창 닫기
    {
        OBJ_OccupationSelectWindow.SetActive(false);
    }
    #endregion
}

/*
 * Routes clicks from the right-hand country buttons and from the tab buttons inside the
 * country-detail, military, politics, diplomatic and overview windows to the methods that open
 * each panel, and moves each window's tab highlight to the clicked tab. It also runs two endless
 * coroutines on the shared Database.instance data. CalendarCo advances daySinceStart one game day
 * at a time and, in a fixed order within each day, handles the player's queued missiles, other
 * countries' scheduled MD missiles, science and tech points, and drifting stock prices.
 * AutoGradualMergenceCheck scores each country the player is gradually merging. Both coroutines
 * stop at every wait while gameIsRunning is false, and the negotiation block and the merge timer
 * both read the daySinceStart that the calendar keeps.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Database;
using DG.Tweening;

public partial class GameManager : MonoBehaviour
{
    // 각종 창(Window)
    public delegate void delWindows();
    public event delWindows OnCloseWindowEvent2;

    // 우측 버튼 그룹(왼쪽 버튼 선택 시에만 보이는 버튼들)
    public void RightButtonClicked(int code)
    {
        // Dispatches the right-hand button group by index: 0–3 and 7–8 open information windows, 4
        // toggles the attack window, 5 asks about independence, 6 tries to suggest a negotiation
        // with the selected country and 9 releases it. Any code without a case does nothing.
        switch (code)
        {
            case 0:
                OpenCountryDetailWindow();
                break;

            case 1:
                OpenMilitaryWindow();
                break;

            case 2:
                OpenPoliticsWindow();
                break;

            case 3:
                OpenDiplomaticWindow();
                break;

            case 4:
                // Button 4 works as a toggle on the attack window's active state. Closing restores
                // the right buttons, closes both the attack and confirm windows and calls
                // BackCountryColor_All. Opening hides the right buttons before the window appears.
                if (OBJ_AttackWindow.activeSelf)
                {
                    OpenRightButtonsForClosingAttackWindow();
                    CloseAttackWindow();
                    CloseAttackConfirmWindow();
                    BackCountryColor_All();
                }
                else
                {
                    CloseRightButtonsForAttackWindow();
                    OpenAttackWindow();
                }
                break;

            case 5:
                OpenIndependenceAskPanel();
                break;

            case 6:
                // Only an independent or puppet country can receive a negotiation. Colonies,
                // merged, dead and any other status fall to the error branch at the end of this
                // if.
                if (Database.instance.arCountryData[Database.instance.selectedCountryCode].countryStatusItself == CountryStatusItself.Independent ||
                   Database.instance.arCountryData[Database.instance.selectedCountryCode].countryStatusItself == CountryStatusItself.Puppet)
                {
                    bool cantBeUnited = false;
                    
                    // cantBeUnited becomes true if the player is in any treaty of
                    // listWorldTreaty[3]. listNumber ends as the index of the last such treaty,
                    // and only that one treaty is checked for the selected country below.
                    int listNumber = 0;
                    // 같은 연합에 속한 국가와는 외교 불가
                    for (int i = 0; i < Database.instance.listWorldTreaty[3].Count; i++)
                    {
                        if (Database.instance.listWorldTreaty[3][i].listTreatyMembers.Contains(Database.instance.myCountryCode))
                        {
                            listNumber = i;
                            cantBeUnited = true;
                        }
                    }
                    if (cantBeUnited)
                    {
                        // A shared membership stops here with an error. The break leaves the whole
                        // switch, so neither the blocked message nor the tutorial step below runs.
                        if (Database.instance.listWorldTreaty[3][listNumber].listTreatyMembers.Contains(Database.instance.selectedCountryCode))
                        {
                            OpenWrongWindowUI(LocalizationUI.GetItem("NegotiationUnavailableWithAlly"));
                            PlayErrorSound();
                            break;
                        }
                    }
                    // 플레이어의 병합국 및 식민지 국가와도 외교 불가
                    if(Database.instance.selectedCountryCode != Database.instance.myCountryCode)
                    {
                        // unavailable becomes true if the selected code is in the player's merged
                        // list. The colony list is searched only when the merged search found
                        // nothing.
                        bool unavailable = false;
                        for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Count; i++)
                        {
                            int code2 = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry[i];
                            if(code2 == Database.instance.selectedCountryCode)
                            {
                                unavailable = true;
                                break;
                            }
                        }
                        if (!unavailable)
                        {
                            for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Count; i++)
                            {
                                int code2 = Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony[i];
                                if (code2 == Database.instance.selectedCountryCode)
                                {
                                    unavailable = true;
                                    break;
                                }
                            }
                        }
                        // A blocked state also lands in the else branch here, and the
                        // remaining-days message further down is then shown as well.
                        if (!unavailable && !negoBlockingData.isBlocked)
                        {
                            SuggestNegotiation();
                        }
                        else
                        {
                            OpenWrongWindowUI(LocalizationUI.GetItem("NegotiationSuggestionImpossible"));
                            PlayErrorSound();
                        }
                    }
                    else
                    {
                        // 자국
                        OpenWrongWindowUI(LocalizationUI.GetItem("NegotiationSuggestionImpossible"));
                        PlayErrorSound();
                        break;
                    }                
                }
                else
                {
                    OpenWrongWindowUI(LocalizationUI.GetItem("NegotiationSuggestionImpossible"));
                    PlayErrorSound();
                    break;
                }

                // 차단되지 않았다면 성공
                if (!negoBlockingData.isBlocked)
                {
                    // In tutorial scene 6, a path that is not blocked calls Tut6016.
                    if (StaticData.isTutorial)
                    {
                        if(StaticData.loadingTutorialSceneNumber == 6)
                        {
                            Tut6016();
                        }
                    }
                }
                // 차단되었다면 실패
                else
                {
                    // Days still blocked equal the blocking length minus the days elapsed since it
                    // began. For example, blockingDay 30, startedDay 100 and daySinceStart 112
                    // give 30 − 12 = 18, which replaces @1 in the localized text.
                    int remainingDays = negoBlockingData.blockingDay - (daySinceStart - negoBlockingData.startedDay);
                    OpenWrongWindowUI(LocalizationUI.GetItem("NegotiationBlockedMessage").Replace("@1", remainingDays.ToString()));
                    PlayErrorSound();
                }
                break;

            case 7:
                OpenDiplomaticWindow();
                OpenAssistancePanel();
                // Opening a specific panel here bypasses DiplomaticTabButtonClicked, so the tab
                // highlight is moved by hand to a fixed position for that panel.
                OBJ_DiplomaticTabEmp.transform.localPosition = new Vector3(-811f, -44f, 0f);
                break;

            case 8:
                OpenDiplomaticWindow();
                OpenIntelligencePanel();
                // Same as case 7, with the highlight placed at the intelligence tab's fixed
                // height.
                OBJ_DiplomaticTabEmp.transform.localPosition = new Vector3(-811f, 91.09f, 0f);
                break;


            case 9:
                ReleaseSelectedCountry();
                break;
        }        
    }

    // 테스트 코드 (서버 불사) - 임시로 바로 건설시킴
    public void SetMissileTest(int att, int receiver, int count = 1)
    {
        // The attacker is passed last and the receiver first, matching SetMissileMultiple's
        // parameter order rather than this method's.
        SetMissileMultiple(receiver, count, att);
    }

    /// <summary>
    /// OpenRBG1/CloseRBG1 and OpenRBG2/CloseRBG2 only switch the two right button groups on and
    /// off. The second group also decides whether the independence button shows.
    /// </summary>
    private void OpenRBG1()
    {
        OBJ_RightButtonGroup.SetActive(true);
    }
    private void OpenRBG2()
    {
        // -1 means no country is selected; in that case neither the group nor the independence
        // button is touched.
        if (Database.instance.selectedCountryCode != -1)
        {
            OBJ_RightButtonGroup2.SetActive(true);

            // The independence button shows only for a colony whose dominant country is the
            // player. It is set to hidden in every other case, so the state from a previous
            // selection does not carry over.
            if (Database.instance.arCountryData[Database.instance.selectedCountryCode].countryStatusItself == CountryStatusItself.Colony)
            {
                if (Database.instance.arCountryData[Database.instance.selectedCountryCode].myColonyDominant == Database.instance.myCountryCode)
                {
                    OBJ_RightButton_Independence.SetActive(true);
                }
                else
                {
                    OBJ_RightButton_Independence.SetActive(false);
                }
            }
            else
            {
                OBJ_RightButton_Independence.SetActive(false);
            }
        }
    }

    private void CloseRBG1()
    {
        OBJ_RightButtonGroup.SetActive(false);
    }

    private void CloseRBG2()
    {
        OBJ_RightButtonGroup2.SetActive(false);
    }

    public void MoveMilitaryTabEmp(GameObject obj)
    {
        // Keeps the highlight at a fixed local x of -811 and copies the clicked tab button's local
        // y. The other Move…TabEmp methods follow the same pattern for their own highlights.
        OBJ_MilitaryTabSelectedEmp.transform.localPosition = new Vector3(-811.0f, obj.transform.localPosition.y, 0f);
    }

    public void MilitaryTabButtonClicked(int buttonCode)
    {
        // Codes without a case, such as 1, open nothing, just like code 6.
        switch (buttonCode)
        {
            case 0:
                OpenMissileManagementTab();
                break;

            case 2:
                OpenMissileDesignTab();
                break;

            case 3:
                OpenTechPanel(100);
                break;

            case 4:
                // 군사 패널에서는 인공위성 배치만 볼 수 있도록
                OpenArtificialSatellitePanel();
                break;

            case 5:
                OpenMilitaryMDMissileProductionPanel();
                break;

            case 6:
                // 이 버튼은 따로 패널 열지 않음
                break;
        }
    }

    public void MovePoliticsTabEmp(GameObject obj)
    {
        OBJ_PoliticsTabSelectedEmp.transform.localPosition = new Vector3(-811.0f, obj.transform.localPosition.y, 0f);
    }

    public void PoliticsTabButtonClicked(int buttonCode)
    {
        // Maps politics tab indices 0–2 to their panels; other indices do nothing.
        switch (buttonCode)
        {
            case 0:
                OpenPoliticalSystemTab();
                break;

            case 1:
                OpenLangSelectionTab();
                break;

            case 2:
                OpenDomesticLawPanel();
                break;

        }
    }

    public void MoveCountryDetailTabEmp(GameObject obj)
    {
        OBJ_CountryDetailTabEmp.transform.localPosition = new Vector3(-811.0f, obj.transform.localPosition.y, 0f);
    }

    public void CountryDetailTabButtonClicked(int buttonCode)
    {
        // Maps country-detail tab indices 0–2 to the overview, budget and budget-detail panels.
        switch (buttonCode)
        {
            case 0:
                OpenCountryDetailPanel();
                break;

            case 1:
                OpenCDBudgetPanel();
                break;

            case 2:
                OpenBudgetDetailPanel();
                break;
        }
    }

    public void MoveDiplomaticTabEmp(GameObject obj)
    {
        OBJ_DiplomaticTabEmp.transform.localPosition = new Vector3(-811.0f, obj.transform.localPosition.y, 0f);
    }

    public void DiplomaticTabButtonClicked(int buttonCode)
    {
        // The intelligence and assistance panels are also reachable directly from
        // RightButtonClicked cases 8 and 7, which set this window's highlight themselves.
        switch (buttonCode)
        {
            case 0:
                OpenInternationalTreatyPanel();
                break;

            case 1:
                OpenFriendshipPanel();
                break;

            case 2:
                OpenIntelligencePanel();
                break;

            case 3:
                OpenAssistancePanel();
                break;

            case 4:
                OpenInvestmentPanel();
                break;
        }
    }

    public void MoveOverviewTabEmp(GameObject obj)
    {
        OBJ_OverviewTabEmp.transform.localPosition = new Vector3(-811.0f, obj.transform.localPosition.y, 0f);
    }

    public void OverviewTabButtonClicked(int buttonCode)
    {
        // Maps overview tab indices 0–4 to the news, summary, prize and ranking panels.
        switch (buttonCode)
        {
            case 0:
                OpenWorldNewsPanel();
                break;

            case 1:
                OpenDomesticNewsPanel();
                break;

            case 2:
                OpenWorldSummaryPanel();
                break;

            case 3:
                OpenNobelPrizePanel();
                break;

            case 4:
                OpenRankingPanel();
                break;
        }
    }

    private void StartCalendar()
    {
        // The label is looked up by object name, so a GameObject named TopCalendarNum with a
        // UILabel must exist when this runs. CalendarCo writes to that label immediately.
        L_MainCalendar = GameObject.Find("TopCalendarNum").GetComponent<UILabel>();
        StartCoroutine(CalendarCo());
    }

    IEnumerator CalendarCo()
    {
        // The clock restarts from a fixed start value on every call. The label text comes from
        // GetDateByLang, and daySinceStart is incremented below.
        currentDateTime = new System.DateTime(2018, 1, 1, 0, 0, 0);
        L_MainCalendar.text = GetDateByLang();
        // Four 0.5 s waits, each followed by a pause while gameIsRunning is false, delay the first
        // day by at least 2 s of running time.
        for (int i = 0; i < 4; i++)
        {
            yield return new WaitForSeconds(0.5f);
            yield return new WaitUntil(() => gameIsRunning == true);
        } // 시뮬레 실행되며 딜레이 조금 설정
        // Each pass of this loop is one game day. It contains 15 waits of 0.2 s, so a day lasts 3
        // s while the game runs. Every wait is followed by WaitUntil, so a pause freezes the day
        // midway. The work between waits always runs in the same order: missiles, MD stock,
        // science, then stock prices.
        while (true)
        {
            // daySinceStart is the counter that the negotiation block and gradual merging compare
            // against.
            daySinceStart += 1;
            L_MainCalendar.text = GetDateByLang();

            // 미사일 제조율 계산은 캘린더에서
            int maxLoop = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Count;
            for(int i = 0; i < maxLoop; i++)
            {
                if(Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[i].countToProduce > 0)
                {
                    // The entry is copied into stData, changed, and stored back into the list at
                    // the end of this if.
                    CustomStructure.stMissileData stData = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[i];
                    // Daily progress is 0.2666 scaled by tech 103's effect at the player's current
                    // level, read as a percentage. An effect of 0 gives 0.2666, so the fourth day
                    // reaches 1.0664 and finishes one missile. An effect of 50 gives 0.3999,
                    // finishing one on the third day at 1.1997.
                    stData.productionTimeElapsedEach += 0.2666f * (1f + 0.01f * StaticData.dicTechTable[103].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[103].currentTechLevel]);
                    // Progress must be strictly greater than 1, and at most one missile finishes
                    // per day. The surplus over 1 carries over to the next missile.
                    if (stData.productionTimeElapsedEach > 1f)
                    {
                        stData.count += 1;
                        stData.countToProduce -= 1;
                        stData.productionTimeElapsedEach -= 1f;

                        // Attack slots are reloaded only while the attack window is open, so new
                        // stock shows there at once.
                        if (OBJ_AttackWindow.activeSelf)
                        {
                            LoadAttackSlot();
                        }
                    }
                    Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[i] = stData;
                }
                
            }

            // These are the first two of the day's fifteen 0.2 s waits.
            yield return new WaitForSeconds(0.2f);
            yield return new WaitUntil(() => gameIsRunning == true);
            yield return new WaitForSeconds(0.2f);
            yield return new WaitUntil(() => gameIsRunning == true);

            // Codes 0 to 122 are walked directly. Each country other than the player's turns at
            // most one scheduled MD missile into stock per day.
            for (int i = 0; i < 123; i++)
            {
                // 자국을 제외한 국가의 예정된 MD 미사일 생산
                if (Database.instance.arCountryData[i].mdScheduledCount > 0 && i != Database.instance.myCountryCode)
                {
                    Database.instance.arCountryData[i].mdScheduledCount--;
                    Database.instance.arCountryData[i].mdMissileCount++;
                }
            }

            // 15~21 / 7시간 / 1 간격
            for (int i = 0; i < 6; i++)
            {
                yield return new WaitForSeconds(0.2f);
                yield return new WaitUntil(() => gameIsRunning == true);
            }

            // 전 세계 과학 예산 합산
            double WorldScienceBudgetSum = 0d;
            for (int i = 0; i < 123; i++)
            {
                // 지배국가(병합,식민지) 및 멸망국가 제외
                if (Database.instance.arCountryData[i].countryStatusItself != CountryStatusItself.Colony &&
                   Database.instance.arCountryData[i].countryStatusItself != CountryStatusItself.Dead &&
                   Database.instance.arCountryData[i].countryStatusItself != CountryStatusItself.Merged)
                {
                    // 감축 해결
                    WorldScienceBudgetSum +=
                        (Database.instance.arCountryData[i].arBudget[3].budgetShare * Database.instance.arCountryData[i].GetGDP() * Database.instance.arCountryData[i].taxRate);
                }
            }

            yield return new WaitForSeconds(0.2f);
            yield return new WaitUntil(() => gameIsRunning == true);

            // 기술력 상승
            for (int i = 0; i < 123; i++)
            {
                // 지배국가(병합,식민지) 및 멸망국가 제외
                if (Database.instance.arCountryData[i].countryStatusItself != CountryStatusItself.Colony &&
                   Database.instance.arCountryData[i].countryStatusItself != CountryStatusItself.Dead &&
                   Database.instance.arCountryData[i].countryStatusItself != CountryStatusItself.Merged)
                {
                    // 감축 해결
                    double tempGDP =
                        Database.instance.arCountryData[i].GetGDP() * Database.instance.arCountryData[i].taxRate * Database.instance.arCountryData[i].arBudget[3].budgetShare;
                    // Daily gain is (200000 × share of the world science budget + 1500) / 240. A
                    // country holding 10% of the world sum gets (20000 + 1500) / 240 ≈ 89.6 points
                    // a day, so its sciencePoint first passes 1000 on the 12th day.
                    Database.instance.arCountryData[i].sciencePoint += ((float)(200000.0d * (tempGDP / WorldScienceBudgetSum)) + 1500.0f) / 240.0f;
                    // At most one tech point is granted per day, and the remainder above 1000
                    // carries over.
                    if (Database.instance.arCountryData[i].sciencePoint > 1000f)
                    {
                        Database.instance.arCountryData[i].sciencePoint -= 1000f;
                        Database.instance.arCountryData[i].tech.availableTechPoint += 1;
                    }
                }
            }

            // 0~03 / 6시간 / 1.5 간격
            for (int i = 0; i < 4; i++)
            {
                yield return new WaitForSeconds(0.2f);
                yield return new WaitUntil(() => gameIsRunning == true);
            }

            // 주가 체크
            if (listStockMarketUpwards.Count > 0)
            {
                // Each entry is a countdown that makes one country's index drift up. After
                // RemoveAt, i-- keeps the loop from skipping the entry that moved into slot i.
                for (int i = 0; i < listStockMarketUpwards.Count; i++)
                {
                    // 국유화 되었어도 기록은 남아있으니 반드시 exist 체크
                    if (Database.instance.arCountryData[listStockMarketUpwards[i].countryCode].stockMarket.exist)
                    {
                        Database.StockPriceDirection direction = listStockMarketUpwards[i];
                        direction.remainingDays--;
                        int tempLastNumber = Database.instance.arCountryData[listStockMarketUpwards[i].countryCode].stockMarket.listLastFourDays.Count - 1;
                        // If the country has no price history, nothing is stored back, so this
                        // entry's remainingDays stays the same for that day.
                        if (tempLastNumber >= 0 && Database.instance.arCountryData[listStockMarketUpwards[i].countryCode].stockMarket.listLastFourDays.Count > 0)
                        {
                            Database.PriceWithDay price = Database.instance.arCountryData[listStockMarketUpwards[i].countryCode].stockMarket.listLastFourDays[tempLastNumber];
                            // 75%의 확률로 0.5% 주가 변동
                            if (UnityEngine.Random.Range(0f, 1f) < 0.75f)
                            {
                                price.indexValue *= 1.005f;
                            }
                            // The changed price is written into the last slot. The direction is
                            // then either removed, once remainingDays reaches 0 or less, or stored
                            // back with its lower count.
                            Database.instance.arCountryData[listStockMarketUpwards[i].countryCode].stockMarket.listLastFourDays[Database.instance.arCountryData[listStockMarketUpwards[i].countryCode].stockMarket.listLastFourDays.Count - 1] = price;
                            if (direction.remainingDays <= 0)
                            {
                                listStockMarketUpwards.RemoveAt(i);
                                i--;
                            }
                            else
                            {
                                listStockMarketUpwards[i] = direction;
                            }
                        }
                    }
                    else
                    {
                        // 국유화 되면 리스트에서 삭제
                        listStockMarketUpwards.RemoveAt(i);
                        i--;
                    }
                }
            }

            // Mirror of the upward list with the same countdown and removal rules. Here a
            // successful roll multiplies the newest price by 0.995, so four successes give about
            // 0.9801.
            if (listStockMarketDownwards.Count > 0)
            {
                for (int i = 0; i < listStockMarketDownwards.Count; i++)
                {
                    // 국유화 되었어도 기록은 남아있으니 반드시 exist 체크
                    if (Database.instance.arCountryData[listStockMarketDownwards[i].countryCode].stockMarket.exist)
                    {
                        Database.StockPriceDirection direction = listStockMarketDownwards[i];
                        direction.remainingDays--;
                        int tempLastNumber = Database.instance.arCountryData[listStockMarketDownwards[i].countryCode].stockMarket.listLastFourDays.Count - 1;
                        if (tempLastNumber >= 0 && Database.instance.arCountryData[listStockMarketDownwards[i].countryCode].stockMarket.listLastFourDays.Count > 0)
                        {
                            Database.PriceWithDay price = Database.instance.arCountryData[listStockMarketDownwards[i].countryCode].stockMarket.listLastFourDays[tempLastNumber];
                            // 75%의 확률로 0.5% 주가 변동
                            if (UnityEngine.Random.Range(0f, 1f) < 0.75f)
                            {
                                price.indexValue *= 0.995f;
                            }
                            Database.instance.arCountryData[listStockMarketDownwards[i].countryCode].stockMarket.listLastFourDays[Database.instance.arCountryData[listStockMarketDownwards[i].countryCode].stockMarket.listLastFourDays.Count - 1] = price;
                            if (direction.remainingDays <= 0)
                            {
                                listStockMarketDownwards.RemoveAt(i);
                                i--;
                            }
                            else
                            {
                                listStockMarketDownwards[i] = direction;
                            }
                        }
                    }
                    else
                    {
                        // 국유화 되면 리스트에서 삭제
                        listStockMarketDownwards.RemoveAt(i);
                        i--;
                    }
                }
            }

            // 09~15 / 6시간 / 3 간격
            for (int i = 0; i < 2; i++)
            {
                yield return new WaitForSeconds(0.2f);
                yield return new WaitUntil(() => gameIsRunning == true);
            }
        }
    }

    private IEnumerator AutoGradualMergenceCheck()
    {
        while (true)
        {
            // This runs every 1.4 s of running time, independent of the calendar. With a 3 s day,
            // a country is checked about twice per game day.
            yield return new WaitForSeconds(1.4f);
            yield return new WaitUntil(() => gameIsRunning == true);

            if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyGradualMergingCountry.Count > 0)
            {
                for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].listMyGradualMergingCountry.Count; i++)
                {
                    int code = Database.instance.arCountryData[Database.instance.myCountryCode].listMyGradualMergingCountry[i];

                    // 병합 시작으로부터 360일 이내
                    if (daySinceStart < Database.instance.arCountryData[code].gradualMergenceStartedDay + 360)
                    {
                        // 수치를 검토하고 가합이 6점 이상이 되면 완전 병합 및 배열에서 이동
                        int point = 0;

                        // 선거 항목
                        if (Database.instance.arCountryData[code].listGradualMergenceCategory[0].completed)
                        {
                            // 만족 상태 지속
                            point += Database.instance.arCountryData[code].listGradualMergenceCategory[0].point;
                        }
                        // 만족 상태라면 완료시키고 수치 획득
                        else
                        {
                            // 모국어가 같으면
                            if (Database.instance.arCountryData[Database.instance.myCountryCode].languageCode == Database.instance.arCountryData[code].languageCode)
                            {
                                string tempMessage = LocalizationUI.GetItem("GotGradualMergencePoint");
                                // @1 is replaced by the category's point and @2 by this country's
                                // name.
                                AddNews(Database.instance.myCountryCode, tempMessage.Replace("@1", Database.instance.arCountryData[code].listGradualMergenceCategory[0].point.ToString()).Replace("@2", Database.instance.arCountryData[code].countryName));

                                // 수치 획득 후 완료
                                Database.GradualMergenceCategory gmCategory = Database.instance.arCountryData[code].listGradualMergenceCategory[0];
                                gmCategory.completed = true;
                                Database.instance.arCountryData[code].listGradualMergenceCategory[0] = gmCategory;
                                point += gmCategory.point;

                                // 정보창 열려 있으면 갱신
                                if (OBJ_CountryInfoWindow.activeSelf)
                                {
                                    // The info window is refreshed only when the country being
                                    // processed is the selected one.
                                    if (Database.instance.selectedCountryCode == Database.instance.arCountryData[Database.instance.myCountryCode].listMyGradualMergingCountry[i])
                                    {
                                        UpdateInformationWindow();
                                    }
                                }
                            }
                        }

                        // 거주 항목 - 병합시작으로부터 45일
                        if (Database.instance.arCountryData[code].listGradualMergenceCategory[1].completed)
                        {
                            // 만족 상태 지속
                            point += Database.instance.arCountryData[code].listGradualMergenceCategory[1].point;
                        }
                        else
                        {
                            // 시간이 만족한 상태
                            if ((daySinceStart - Database.instance.arCountryData[code].gradualMergenceStartedDay >= 45))
                            {
                                string tempMessage = LocalizationUI.GetItem("GotGradualMergencePoint");
                                AddNews(Database.instance.myCountryCode, tempMessage.Replace("@1", Database.instance.arCountryData[code].listGradualMergenceCategory[1].point.ToString()).Replace("@2", Database.instance.arCountryData[code].countryName));

                                // 수치 획득 후 완료
                                Database.GradualMergenceCategory gmCategory = Database.instance.arCountryData[code].listGradualMergenceCategory[1];
                                gmCategory.completed = true;
                                Database.instance.arCountryData[code].listGradualMergenceCategory[1] = gmCategory;
                                point += gmCategory.point;

                                // 정보창 열려 있으면 갱신
                                if (OBJ_CountryInfoWindow.activeSelf)
                                {
                                    if (Database.instance.selectedCountryCode == Database.instance.arCountryData[Database.instance.myCountryCode].listMyGradualMergingCountry[i])
                                    {
                                        UpdateInformationWindow();
                                    }
                                }
                            }
                        }

                        // 통화 항목 - 병합시작으로부터 120일
                        if (Database.instance.arCountryData[code].listGradualMergenceCategory[2].completed)
                        {
                            // 만족 상태 지속
                            point += Database.instance.arCountryData[code].listGradualMergenceCategory[2].point;
                        }
                        else
                        {
                            // 시간이 만족한 상태
                            if ((daySinceStart - Database.instance.arCountryData[code].gradualMergenceStartedDay >= 120))
                            {
                                string tempMessage = LocalizationUI.GetItem("GotGradualMergencePoint");
                                AddNews(Database.instance.myCountryCode, tempMessage.Replace("@1", Database.instance.arCountryData[code].listGradualMergenceCategory[2].point.ToString()).Replace("@2", Database.instance.arCountryData[code].countryName));

                                // 수치 획득 후 완료
                                Database.GradualMergenceCategory gmCategory = Database.instance.arCountryData[code].listGradualMergenceCategory[2];
                                gmCategory.completed = true;
                                Database.instance.arCountryData[code].listGradualMergenceCategory[2] = gmCategory;
                                point += gmCategory.point;

                                // 정보창 열려 있으면 갱신
                                if (OBJ_CountryInfoWindow.activeSelf)
                                {
                                    if (Database.instance.selectedCountryCode == Database.instance.arCountryData[Database.instance.myCountryCode].listMyGradualMergingCountry[i])
                                    {
                                        UpdateInformationWindow();
                                    }
                                }
                            }
                        }


                        // 핵미사일x 해외 공격 기지 항목
                        if (Database.instance.arCountryData[code].listGradualMergenceCategory[4].completed)
                        {
                            // 만족 상태 지속
                            point += Database.instance.arCountryData[code].listGradualMergenceCategory[4].point;
                        }
                        else
                        {
                            // 조건을 충족시킬 만한 미사일 개수 확인
                            int missiletotalCount = Database.instance.arCountryData[code].overseasAttackPoint.listInstalledMissiles.Count;
                            int recordCount = 0;

                            for (int j = 0; j < missiletotalCount; j++)
                            {
                                CustomStructure.stMissileData tempStMissile = Database.instance.arCountryData[code].overseasAttackPoint.listInstalledMissiles[j];
                                if (tempStMissile.PartHead.nuclear == false)
                                {
                                    recordCount += 1;
                                }
                            }

                            if (recordCount > 0)
                            {
                                string tempMessage = LocalizationUI.GetItem("GotGradualMergencePoint");
                                AddNews(Database.instance.myCountryCode, tempMessage.Replace("@1", Database.instance.arCountryData[code].listGradualMergenceCategory[4].point.ToString()).Replace("@2", Database.instance.arCountryData[code].countryName));

                                // 수치 획득 후 완료
                                Database.GradualMergenceCategory gmCategory = Database.instance.arCountryData[code].listGradualMergenceCategory[4];
                                gmCategory.completed = true;
                                Database.instance.arCountryData[code].listGradualMergenceCategory[4] = gmCategory;
                                point += gmCategory.point;

                                // 정보창 열려 있으면 갱신
                                if (OBJ_CountryInfoWindow.activeSelf)
                                {
                                    if (Database.instance.selectedCountryCode == Database.instance.arCountryData[Database.instance.myCountryCode].listMyGradualMergingCountry[i])
                                    {
                                        UpdateInformationWindow();
                                    }
                                }
                            }
                        }

                        // 핵미사일o 해외 공격 기지 항목
                        if (Database.instance.arCountryData[code].listGradualMergenceCategory[5].completed)
                        {
                            // 만족 상태 지속
                            point += Database.instance.arCountryData[code].listGradualMergenceCategory[5].point;
                        }
                        else
                        {
                            // 조건을 충족시킬 만한 미사일 개수 확인
                            int missiletotalCount = Database.instance.arCountryData[code].overseasAttackPoint.listInstalledMissiles.Count;
                            // This counts the same installed missiles as above, but looks for
                            // nuclear heads.
                            int recordCount = 0;

                            for (int j = 0; j < missiletotalCount; j++)
                            {
                                CustomStructure.stMissileData tempStMissile = Database.instance.arCountryData[code].overseasAttackPoint.listInstalledMissiles[j];
                                if (tempStMissile.PartHead.nuclear == true)
                                {
                                    recordCount += 1;
                                }
                            }

                            if (recordCount > 0)
                            {
                                string tempMessage = LocalizationUI.GetItem("GotGradualMergencePoint");
                                AddNews(Database.instance.myCountryCode, tempMessage.Replace("@1", Database.instance.arCountryData[code].listGradualMergenceCategory[5].point.ToString()).Replace("@2", Database.instance.arCountryData[code].countryName));

                                // 수치 획득 후 완료
                                Database.GradualMergenceCategory gmCategory = Database.instance.arCountryData[code].listGradualMergenceCategory[5];
                                gmCategory.completed = true;
                                Database.instance.arCountryData[code].listGradualMergenceCategory[5] = gmCategory;
                                point += gmCategory.point;

                                // 정보창 열려 있으면 갱신
                                if (OBJ_CountryInfoWindow.activeSelf)
                                {
                                    if (Database.instance.selectedCountryCode == Database.instance.arCountryData[Database.instance.myCountryCode].listMyGradualMergingCountry[i])
                                    {
                                        UpdateInformationWindow();
                                    }
                                }
                            }
                        }

                        // 점수가 충족되는 상태
                        if (point >= 6)
                        {
                            Database.instance.arCountryData[code].myMergeDominant = Database.instance.myCountryCode;
                            Database.instance.arCountryData[code].countryStatusItself = CountryStatusItself.Merged;
                            Database.instance.arCountryData[code].countryStatus = CountryStatus.MyCountry;

                            string tempMessage2 = LocalizationUI.GetItem("OccupationDirectMergenceMessage");
                            AddNews(Database.instance.myCountryCode, tempMessage2.Replace("@1", Database.instance.arCountryData[code].countryName).Replace("@2", Database.instance.arCountryData[Database.instance.myCountryCode].countryName));

                            // The list is changed while the for loop is running, so break ends the
                            // pass. Any other merging countries are checked on the next pass 1.4 s
                            // later.
                            Database.instance.arCountryData[Database.instance.myCountryCode].listMyGradualMergingCountry.Remove(code);
                            Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Add(code);
                            break;
                        }
                    }
                    else
                    {
                        // 시간을 초과한 상태 - 점수 달성에 360일 이상이 걸림
                        // 기존 병합국가는 지배국가로 이동, 강제 병합된 국가는 식민지
                        Database.instance.arCountryData[Database.instance.myCountryCode].listMyGradualMergingCountry.Remove(code);
                        Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Add(code);
                        Database.instance.arCountryData[code].myColonyDominant = Database.instance.myCountryCode;

                        // 식민지 색깔로 변경
                        if (!OBJ_AttackWindow.activeSelf)
                        {
                            tsCountryOnEarth[code].GetComponent<MeshRenderer>().material = Mat_Nation_Colony;
                        }

                        // 병합국에서 정지역 이탈
                        for (int n = 0; n < Database.instance.arCountryData[code].listMyMergedCountry.Count; n++)
                        {
                            // Each country the expired country had merged gets the player as merge
                            // dominant, joins the player's merged list and takes the player's
                            // colour.
                            int c = Database.instance.arCountryData[code].listMyMergedCountry[n];
                            Database.instance.arCountryData[c].myMergeDominant = Database.instance.myCountryCode;
                            Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Add(c);

                            // 지배국 색깔 변경
                            if (!OBJ_AttackWindow.activeSelf)
                            {
                                tsCountryOnEarth[c].GetComponent<MeshRenderer>().material = Mat_Nation_MyCountry;
                            }
                        }

                        // 식민지에서 이탈 
                        for (int k = 0; k < Database.instance.arCountryData[code].listMyColony.Count; k++)
                        {
                            // Likewise, each colony of the expired country gets the player as
                            // colony dominant, joins the player's colony list and takes the colony
                            // colour.
                            int c = Database.instance.arCountryData[code].listMyColony[k];
                            Database.instance.arCountryData[c].myColonyDominant = Database.instance.myCountryCode;
                            Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Add(c);

                            // 식민지로 색깔 변경
                            if (!OBJ_AttackWindow.activeSelf)
                            {
                                tsCountryOnEarth[c].GetComponent<MeshRenderer>().material = Mat_Nation_Colony;
                            }
                        }
                    }
                }
            }
        }
    }
}

/*
 * Runs the long-lived background coroutines of the world simulation. They generate intelligence
 * offers and show them one at a time, advance each country's stock index day by day, resolve the
 * player's spy missions, start AI nuclear programs, and end wars, either through random mass
 * ceasefires or when an enemy's friendship toward the player recovers. Each is an endless
 * while(true) loop paced by WaitForSeconds, and most also wait on gameIsRunning so they stop
 * advancing while the game is paused. They all read and write the shared
 * Database.instance.arCountryData array indexed by country code, and
 * Database.instance.myCountryCode marks the player's country. IntelligenceSpawner fills
 * listIntelligenceData, and IntelligenceShowCo consumes it and hands the chosen entry's position
 * to the notice panel through currentIntelligenceDataIndex.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Endless producer for listIntelligenceData. Each round waits 2 seconds three times, each wait
    /// followed by one until gameIsRunning, so about 6 seconds of running time pass between rolls.
    /// A new offer is rolled only while the player's country owns at least one artificial
    /// satellite.
    /// </summary>
    IEnumerator IntelligenceSpawner()
    {
        while (true)
        {
            for (int i = 0; i < 3; i++)
            {
                yield return new WaitForSeconds(2f);
                yield return new WaitUntil(() => gameIsRunning);
            }

            if (Database.instance.arCountryData[Database.instance.myCountryCode].listArtificialSatellite.Count > 0)
            {
                // The clamp leaves 0.01353 unchanged because it already lies between 0.002 and 1,
                // so each round has about a 1.35% chance of producing an offer.
                float chanceForHalfHour = Mathf.Clamp(0.01353f, 0.002f, 1f);
                if (UnityEngine.Random.Range(0f, 1f) < chanceForHalfHour)
                {
                    // The fair coin splits offers evenly: colony sales priced at 150,000,000 and
                    // low-stability reports priced at 100,000,000.
                    if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
                    {
                        Database.IntelligenceData data = new Database.IntelligenceData();
                        data.IntelligenceType = Database.IntelligenceType.ColonySell;
                        data.sellingPrice = 150000000;
                        // The uid is the SHA-256 hash of a random float's text, so it differs
                        // between offers as long as the drawn floats differ.
                        data.uid = StaticData.SHA.GenerateSHA256String(UnityEngine.Random.Range(0f, 1f).ToString());
                        // The mission code is two random letters plus a number from 1 to 9999,
                        // padded to four digits. The int overload of Random.Range excludes its
                        // upper bound. For example, the letters K and P with 42 give KP0042.
                        data.missionCode = GetAlphabetRandom() + GetAlphabetRandom() + UnityEngine.Random.Range(1, 10000).ToString("0000");

                        // Candidates are the other countries with Country or Puppet status that
                        // own at least one colony. The player's country is excluded.
                        List<int> listTargetCountries = new List<int>();
                        for (int i = 0; i < 123; i++)
                        {
                            if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Country || Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet)
                            {
                                if (Database.instance.arCountryData[i].listMyColony.Count > 0 && i != Database.instance.myCountryCode)
                                {
                                    listTargetCountries.Add(i);
                                }
                            }
                        }

                        // When no country qualifies, the offer built above is dropped and nothing
                        // is added this round.
                        if (listTargetCountries.Count > 0)
                        {
                            // Random.Range(0, Count) picks a uniformly random valid index because
                            // the upper bound is excluded.
                            int selectedCountry = listTargetCountries[UnityEngine.Random.Range(0, listTargetCountries.Count)];
                            data.code_colony = selectedCountry;
                            listIntelligenceData.Add(data);
                        }
                    }
                    else
                    {
                        Database.IntelligenceData data = new Database.IntelligenceData();
                        data.IntelligenceType = Database.IntelligenceType.LowStabilityCountry;
                        data.sellingPrice = 100000000;
                        data.uid = StaticData.SHA.GenerateSHA256String(UnityEngine.Random.Range(0f, 1f).ToString());
                        data.missionCode = GetAlphabetRandom() + GetAlphabetRandom() + UnityEngine.Random.Range(1, 10000).ToString("0000");

                        // Here any other country with Country or Puppet status qualifies, with no
                        // colony requirement.
                        List<int> listTargetCountries = new List<int>();
                        for (int i = 0; i < 123; i++)
                        {
                            if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Country || Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet)
                            {
                                if (i != Database.instance.myCountryCode)
                                {
                                    listTargetCountries.Add(i);
                                }
                            }
                        }

                        if (listTargetCountries.Count > 0)
                        {
                            int selectedCountry = listTargetCountries[UnityEngine.Random.Range(0, listTargetCountries.Count)];
                            // This offer type stores its target in code_weak, while colony sales
                            // use code_colony.
                            data.code_weak = selectedCountry;
                            listIntelligenceData.Add(data);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns one of 23 single capital letters with equal odds. Random.Range(0, 23) yields 0 to
    /// 22, so every listed case can be returned.
    /// </summary>
    string GetAlphabetRandom()
    {
        switch (UnityEngine.Random.Range(0, 23))
        {
            case 0:
                return "A";
            case 1:
                return "B";
            case 2:
                return "C";
            case 3:
                return "D";
            case 4:
                return "E";
            case 5:
                return "F";
            case 6:
                return "G";
            case 7:
                return "H";
            case 8:
                return "J";
            case 9:
                return "K";
            case 10:
                return "L";
            case 11:
                return "M";
            case 12:
                return "N";
            case 13:
                return "O";
            case 14:
                return "P";
            case 15:
                return "Q";
            case 16:
                return "R";
            case 17:
                return "W";
            case 18:
                return "X";
            case 19:
                return "Y";
            case 20:
                return "Z";
            case 21:
                return "U";
            case 22:
                return "T";
            default:
                return "A";
        }
    }

    /// <summary>
    /// Endless consumer that shows at most one intelligence offer at a time. Once per second of
    /// running time, if offers are waiting and the notice panel is hidden, it fills the panel from
    /// the first eligible entry and records that entry's position in currentIntelligenceDataIndex.
    /// It then opens the panel, sets countryClickBlock and stops scanning.
    /// </summary>
    IEnumerator IntelligenceShowCo()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            yield return new WaitUntil(() => gameIsRunning);

            // Checking activeSelf keeps an open panel from being overwritten by the next offer.
            // Scanning resumes only after the panel is closed.
            if (listIntelligenceData.Count > 0 && !OBJ_IntelligenceNoticePanel.activeSelf)
            {
                for (int i = 0; i < listIntelligenceData.Count; i++)
                {
                    if (!listIntelligenceData[i].notifyLaterStatus)//아직 선택하지 않은 첩보
                    {
                        L_IntelligecenNoticeText.text = LocalizationUI.GetItem("IntelligenceReportText1");
                        // sellingPrice is scaled by 0.000001 so it reads in millions: 150,000,000
                        // shows as M$ 150 and 100,000,000 as M$ 100. That amount replaces @1 in
                        // the localized text and in the button label.
                        L_IntelligecenNoticeText.text += LocalizationUI.GetItem("IntelligenceReportText2").Replace("@1", "M$ " + ((listIntelligenceData[i].sellingPrice * 0.000001).ToString("N0")));
                        L_IntelligenceNoticeButton1.text = LocalizationUI.GetItem("IntelligenceNoticeButton1").Replace("@1", "M$ " + ((listIntelligenceData[i].sellingPrice * 0.000001).ToString("N0")));
                        L_IntelligenceNoticeMissionNumber.text = listIntelligenceData[i].missionCode;

                        currentIntelligenceDataIndex = i;
                        OBJ_IntelligenceNoticePanel.SetActive(true);
                        countryClickBlock = true;
                        // Break stops at the first qualifying entry, so only one offer is shown
                        // per check.
                        break;
                    }
                    else if (daySinceStart - listIntelligenceData[i].startedDayForLater >= 14)
                    {
                        L_IntelligecenNoticeText.text = LocalizationUI.GetItem("IntelligenceReportText1");
                        L_IntelligecenNoticeText.text += LocalizationUI.GetItem("IntelligenceReportText2").Replace("@1", "M$ " + ((listIntelligenceData[i].sellingPrice * 0.000001).ToString("N0")));
                        L_IntelligenceNoticeButton1.text = LocalizationUI.GetItem("IntelligenceNoticeButton1").Replace("@1", "M$ " + ((listIntelligenceData[i].sellingPrice * 0.000001).ToString("N0")));
                        L_IntelligenceNoticeMissionNumber.text = listIntelligenceData[i].missionCode;

                        currentIntelligenceDataIndex = i;
                        OBJ_IntelligenceNoticePanel.SetActive(true);
                        countryClickBlock = true;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Advances the stock index of every country that has a stock market, one day at a time. It
    /// visits one country every 0.02 seconds of running time, so a full sweep of the 123 entries
    /// takes about 2.5 seconds.
    /// </summary>
    IEnumerator AutoStockMarket()
    {
        while (true)
        {
            for (int i = 0; i < 123; i++)
            {
                yield return new WaitForSeconds(0.02f);
                yield return new WaitUntil(() => gameIsRunning);

                if (Database.instance.arCountryData[i].stockMarket.exist)
                {
                    if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Country || Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet)
                    {
                        // Acts only when the newest recorded day is behind daySinceStart. The list
                        // must hold at least one entry because its last element is read.
                        if (Database.instance.arCountryData[i].stockMarket.listLastFourDays[Database.instance.arCountryData[i].stockMarket.listLastFourDays.Count - 1].daySince < daySinceStart)
                        {
                            List<Database.PriceWithDay> tempData = Database.instance.arCountryData[i].stockMarket.listLastFourDays;
                            // Fills every missing day in turn. If the last entry is day 10 and
                            // daySinceStart is 13, entries for days 11, 12 and 13 are appended,
                            // each derived from the one before it.
                            while (tempData[tempData.Count - 1].daySince < daySinceStart)
                            {
                                Database.PriceWithDay pwd = new Database.PriceWithDay();
                                pwd.daySince = tempData[tempData.Count - 1].daySince + 1;

                                // Each new day moves the index by one random fraction between 0
                                // and 3%, either up or down.
                                float maximumFluctuation = UnityEngine.Random.Range(0f, 0.03f);
                                // More enemies lower the odds of a rise. chanceOfIncrease is 0.18
                                // plus 0.02 per enemy, capped at 0.4 from 11 enemies on, and it is
                                // subtracted from 0.5 on the next line.
                                float chanceOfIncrease = Mathf.Clamp(0.18f + Database.instance.arCountryData[i].listEnemyData.Count * 0.02f, 0, 0.4f);
                                // Worked example: 2 enemies give 0.22, and a GDPPCGrowthRate of
                                // 0.01 adds 0.08, so the day rises with probability 0.5 - 0.22 +
                                // 0.08 = 0.36. The result is clamped to 0 to 1.
                                float chanceOfThisDay = Mathf.Clamp(0.5f - chanceOfIncrease + Database.instance.arCountryData[i].GDPPCGrowthRate * 8f, 0, 1);
                                // With a drawn fluctuation of 0.02 and a previous value of 1000,
                                // the new value is 1020 on a rise or 980 on a fall.
                                pwd.indexValue = tempData[tempData.Count - 1].indexValue * ((UnityEngine.Random.Range(0f, 1f) < chanceOfThisDay) ? (1 + maximumFluctuation) : (1 - maximumFluctuation));
                                tempData.Add(pwd);
                            }

                            // Trims from the front so that only the five most recent days remain,
                            // oldest first.
                            while (tempData.Count > 5)
                            {
                                tempData.RemoveAt(0);
                            }
                            Database.instance.arCountryData[i].stockMarket.listLastFourDays = tempData;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Every 1.5 seconds of running time, updates the progress of each of the player's spies that
    /// has a mission. Once 14 days have passed since a mission began, it resolves that mission as a
    /// success or a failure.
    /// </summary>
    IEnumerator AutoSpyMissions()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.5f);
            yield return new WaitUntil(() => gameIsRunning);

            for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].listSpy.Count; i++)
            {
                if (Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[i].hasMission)
                {
                    Database.SpyData tempData = Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[i];
                    // Progress is elapsed days divided by missionPeriod, clamped to 0 to 1. A
                    // mission started on day 10 with a period of 14 shows 0.5 on day 17.
                    tempData.missionCompleteRate = Mathf.Clamp((float)(daySinceStart - tempData.startedDay) / tempData.missionPeriod, 0, 1);

                    // Resolution happens once 14 or more days have passed since startedDay. The
                    // mission is then added to missionCompleted and hasMission is cleared,
                    // whatever the outcome.
                    if (daySinceStart - tempData.startedDay >= 14)
                    {
                        tempData.missionCompleted.Add(tempData.currentlyDoingMissionData);
                        tempData.hasMission = false;

                        // Random.Range(0f, 1f) draws a float that can include both ends, so a
                        // missionSuccessRate of 0.7 succeeds about 70% of the time.
                        if (UnityEngine.Random.Range(0f, 1f) < tempData.missionSuccessRate)
                        {
                            switch (tempData.currentlyDoingMissionData.missionKindCode)
                            {
                                // Each target that still has Country or Puppet status loses 8 to
                                // 11 stability (the int upper bound of 12 is excluded), with a
                                // floor of 0. Any other target only produces a status-change
                                // failure notice.
                                case 0://Assassination
                                    for (int j = 0; j < tempData.currentlyDoingMissionData.listTargetCountryCode.Count; j++)
                                    {
                                        int codeCountry = tempData.currentlyDoingMissionData.listTargetCountryCode[j];

                                        if (Database.instance.arCountryData[codeCountry].countryStatusItself == Database.CountryStatusItself.Country || Database.instance.arCountryData[codeCountry].countryStatusItself == Database.CountryStatusItself.Puppet)
                                        {
                                            AddNewsDomesticOnly(LocalizationUI.GetItem("MissionSuccessAssassinationMessage").Replace("@1", Database.instance.arCountryData[codeCountry].countryName));
                                            Database.instance.arCountryData[codeCountry].countryStability -= UnityEngine.Random.Range(8, 12);

                                            if (Database.instance.arCountryData[codeCountry].countryStability < 0)
                                            {
                                                Database.instance.arCountryData[codeCountry].countryStability = 0;
                                            }
                                        }
                                        else
                                        {
                                            AddNewsDomesticOnly(LocalizationUI.GetItem("MissionFailByStatusChange").Replace("@1", Database.instance.arCountryData[codeCountry].countryName));
                                        }
                                    }
                                    break;
                                // This case reads indices 0 and 1 directly, so it needs at least
                                // two target codes. When both targets are still countries or
                                // puppets, their mutual friendship drops by 15 each way and four
                                // news lines are posted.
                                case 1://Friendship
                                    int targetCountry1 = tempData.currentlyDoingMissionData.listTargetCountryCode[0];
                                    int targetCountry2 = tempData.currentlyDoingMissionData.listTargetCountryCode[1];

                                    if (Database.instance.arCountryData[targetCountry1].countryStatusItself == Database.CountryStatusItself.Country || Database.instance.arCountryData[targetCountry1].countryStatusItself == Database.CountryStatusItself.Puppet)
                                    {
                                        if (Database.instance.arCountryData[targetCountry2].countryStatusItself == Database.CountryStatusItself.Country || Database.instance.arCountryData[targetCountry2].countryStatusItself == Database.CountryStatusItself.Puppet)
                                        {
                                            Database.instance.arCountryData[targetCountry1].friendship[targetCountry2] -= 15;
                                            Database.instance.arCountryData[targetCountry2].friendship[targetCountry1] -= 15;
                                            AddNewsDomesticOnly(LocalizationUI.GetItem("MissionSuccessFriendshipMessage").Replace("@1", Database.instance.arCountryData[targetCountry1].countryName));
                                            AddNewsDomesticOnly(LocalizationUI.GetItem("MissionSuccessFriendshipResultMessage").Replace("@1", Database.instance.arCountryData[targetCountry1].countryName).Replace("@2", Database.instance.arCountryData[targetCountry2].countryName));
                                            AddNewsDomesticOnly(LocalizationUI.GetItem("MissionSuccessFriendshipMessage").Replace("@1", Database.instance.arCountryData[targetCountry2].countryName));
                                            AddNewsDomesticOnly(LocalizationUI.GetItem("MissionSuccessFriendshipResultMessage").Replace("@1", Database.instance.arCountryData[targetCountry1].countryName).Replace("@2", Database.instance.arCountryData[targetCountry2].countryName));
                                            // This break leaves the switch, which skips the
                                            // failure notices below.
                                            break;
                                        }
                                    }
                                    // Reached only when one or both targets have lost their
                                    // status. A failure notice is posted for each target that no
                                    // longer qualifies.
                                    if (Database.instance.arCountryData[targetCountry1].countryStatusItself != Database.CountryStatusItself.Country && Database.instance.arCountryData[targetCountry1].countryStatusItself != Database.CountryStatusItself.Puppet)
                                    {
                                        AddNewsDomesticOnly(LocalizationUI.GetItem("MissionFailByStatusChange").Replace("@1", Database.instance.arCountryData[targetCountry1].countryName));
                                    }
                                    if (Database.instance.arCountryData[targetCountry2].countryStatusItself != Database.CountryStatusItself.Country && Database.instance.arCountryData[targetCountry2].countryStatusItself != Database.CountryStatusItself.Puppet)
                                    {
                                        AddNewsDomesticOnly(LocalizationUI.GetItem("MissionFailByStatusChange").Replace("@1", Database.instance.arCountryData[targetCountry2].countryName));
                                    }
                                    break;
                                // Each still-valid target loses 10 to 99 missiles from the first
                                // entry of its missile list, never more than that entry holds.
                                // With 40 missiles and a roll of 75, 40 are destroyed and the
                                // count becomes 0. The target's missile list must have at least
                                // one entry.
                                case 2://Destroy Missile
                                    for (int j = 0; j < tempData.currentlyDoingMissionData.listTargetCountryCode.Count; j++)
                                    {
                                        int codeCountry = tempData.currentlyDoingMissionData.listTargetCountryCode[j];

                                        if (Database.instance.arCountryData[codeCountry].countryStatusItself == Database.CountryStatusItself.Country || Database.instance.arCountryData[codeCountry].countryStatusItself == Database.CountryStatusItself.Puppet)
                                        {
                                            int destroyedMissileCount = UnityEngine.Random.Range(10, 100);
                                            CustomStructure.stMissileData tempMissileData = Database.instance.arCountryData[codeCountry].listMyMissiles[0];
                                            if (destroyedMissileCount > tempMissileData.count)
                                            {
                                                destroyedMissileCount = tempMissileData.count;
                                            }
                                            tempMissileData.count -= destroyedMissileCount;
                                            // The edited entry is stored back at index 0 so the
                                            // lowered count takes effect.
                                            Database.instance.arCountryData[codeCountry].listMyMissiles[0] = tempMissileData;

                                            AddNewsDomesticOnly(LocalizationUI.GetItem("MissionSuccessMissileDestructionMessage").Replace("@1", Database.instance.arCountryData[codeCountry].countryName));
                                            // The custom format ##,# adds thousands separators, so
                                            // 1234 is shown as 1,234.
                                            AddNewsDomesticOnly(LocalizationUI.GetItem("MissionSuccessMissileDestructionResultMessage").Replace("@1", Database.instance.arCountryData[codeCountry].countryName).Replace("@2", destroyedMissileCount.ToString("##,#")));
                                        }
                                        else
                                        {
                                            AddNewsDomesticOnly(LocalizationUI.GetItem("MissionFailByStatusChange").Replace("@1", Database.instance.arCountryData[codeCountry].countryName));
                                        }
                                    }
                                    break;
                                // A still-valid target becomes a puppet in both
                                // countryStatusItself and countryStatus, and its mutual friendship
                                // with the player rises by 30 each way.
                                case 3://Rebellion
                                    for (int j = 0; j < tempData.currentlyDoingMissionData.listTargetCountryCode.Count; j++)
                                    {
                                        int codeCountry = tempData.currentlyDoingMissionData.listTargetCountryCode[j];

                                        if (Database.instance.arCountryData[codeCountry].countryStatusItself == Database.CountryStatusItself.Country || Database.instance.arCountryData[codeCountry].countryStatusItself == Database.CountryStatusItself.Puppet)
                                        {
                                            Database.instance.arCountryData[codeCountry].countryStatusItself = Database.CountryStatusItself.Puppet;
                                            Database.instance.arCountryData[codeCountry].countryStatus = Database.CountryStatus.Puppet;

                                            // The globe material is swapped only while the attack
                                            // window is closed.
                                            if (!OBJ_AttackWindow.activeSelf)
                                            {
                                                tsCountryOnEarth[codeCountry].GetComponent<MeshRenderer>().material = Mat_Nation_Puppet;
                                            }

                                            Database.instance.arCountryData[codeCountry].friendship[Database.instance.myCountryCode] += 30;
                                            Database.instance.arCountryData[Database.instance.myCountryCode].friendship[codeCountry] += 30;

                                            AddNewsDomesticOnly(LocalizationUI.GetItem("MissionSuccessRebellionMessage").Replace("@1", Database.instance.arCountryData[codeCountry].countryName));
                                            // This result also goes through AddNews for the target
                                            // country, while the other messages in this case go
                                            // only to domestic news.
                                            AddNews(codeCountry, LocalizationUI.GetItem("MissionSuccessRebellionResultMessage").Replace("@1", Database.instance.arCountryData[codeCountry].countryName));
                                        }
                                        else
                                        {
                                            AddNewsDomesticOnly(LocalizationUI.GetItem("MissionFailByStatusChange").Replace("@1", Database.instance.arCountryData[codeCountry].countryName));
                                        }
                                    }
                                    break;
                                // Each still-valid target gains 150 radiationStatus and gets both
                                // a domestic and a target news item.
                                case 4://Radiation Leak
                                    for (int j = 0; j < tempData.currentlyDoingMissionData.listTargetCountryCode.Count; j++)
                                    {
                                        int codeCountry = tempData.currentlyDoingMissionData.listTargetCountryCode[j];

                                        if (Database.instance.arCountryData[codeCountry].countryStatusItself == Database.CountryStatusItself.Country || Database.instance.arCountryData[codeCountry].countryStatusItself == Database.CountryStatusItself.Puppet)
                                        {
                                            Database.instance.arCountryData[codeCountry].radiationStatus += 150;

                                            AddNewsDomesticOnly(LocalizationUI.GetItem("MissionSuccessRadiationAttackMessage").Replace("@1", Database.instance.arCountryData[codeCountry].countryName));
                                            AddNews(codeCountry, LocalizationUI.GetItem("MissionSuccessRadiationAttackResultMessage").Replace("@1", Database.instance.arCountryData[codeCountry].countryName));
                                        }
                                        else
                                        {
                                            AddNewsDomesticOnly(LocalizationUI.GetItem("MissionFailByStatusChange").Replace("@1", Database.instance.arCountryData[codeCountry].countryName));
                                        }
                                    }
                                    break;
                            }
                            // Stores the updated spy entry, now without a mission, back into the
                            // spy list.
                            Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[i] = tempData;
                        }
                        else
                        {
                            // On failure, the spy's name is read here, before the RemoveAt on the
                            // next line takes the spy out of the list.
                            AddNewsDomesticOnly(LocalizationUI.GetItem("MissonFailureRemoveSpy").Replace("@1", Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[i].spyName));
                            Database.instance.arCountryData[Database.instance.myCountryCode].listSpy.RemoveAt(i);

                            //친밀도 감소
                            for (int j = 0; j < tempData.currentlyDoingMissionData.listTargetCountryCode.Count; j++)
                            {
                                // Each target's friendship with the player drops by a roll of 10
                                // to 19 in both directions. If the target's side falls below -50,
                                // both sides are set to -50. For example, 45 minus 15 leaves 30,
                                // while -40 minus 15 becomes -50.
                                int tempReduceFriendship = UnityEngine.Random.Range(10, 20);
                                int targetCountryCode = tempData.currentlyDoingMissionData.listTargetCountryCode[j];
                                Database.instance.arCountryData[targetCountryCode].friendship[Database.instance.myCountryCode] -= tempReduceFriendship;
                                Database.instance.arCountryData[Database.instance.myCountryCode].friendship[targetCountryCode] -= tempReduceFriendship;
                                if (Database.instance.arCountryData[targetCountryCode].friendship[Database.instance.myCountryCode] < -50)
                                {
                                    Database.instance.arCountryData[targetCountryCode].friendship[Database.instance.myCountryCode] = -50;
                                    Database.instance.arCountryData[Database.instance.myCountryCode].friendship[targetCountryCode] = -50;
                                }

                                AddNewsDomesticOnly(LocalizationUI.GetItem("MissionFailAnnouncement").Replace("@1", Database.instance.arCountryData[targetCountryCode].countryName));
                            }
                        }
                    }
                    else
                    {
                        // A mission still under 14 days only stores its refreshed
                        // missionCompleteRate.
                        Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[i] = tempData;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gives each AI country a small chance to start a nuclear program. One country is checked
    /// every 0.1 seconds of running time, so each gets a roll about every 12.3 seconds.
    /// </summary>
    IEnumerator AutoNuclearDeveloperAI()
    {
        while (true)
        {
            for (int i = 0; i < 123; i++)
            {
                yield return new WaitForSeconds(0.1f);
                yield return new WaitUntil(() => gameIsRunning);

                // Countries other than the player's with Country status roll 0.1% per visit, and
                // only if they are not already developing.
                if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Country && i != Database.instance.myCountryCode)
                {
                    if (UnityEngine.Random.Range(0f, 1f) < 0.001f && Database.instance.arCountryData[i].nuclearProgram.developmentStatus == Database.NuclearDevelopmentStatus.NotDeveloping)
                    {
                        // Starting a program adds the country to listNuclearDeveloperCode, marks
                        // it Developing with the current day as its start, sets the country itself
                        // as developer and announces it in the news.
                        Database.instance.listNuclearDeveloperCode.Add(i);
                        Database.instance.arCountryData[i].nuclearProgram.developmentStatus = Database.NuclearDevelopmentStatus.Developing;
                        Database.instance.arCountryData[i].nuclearProgram.startedDateCalendar = daySinceStart;
                        Database.instance.arCountryData[i].nuclearProgram.developerCode = i;
                        AddNews(i, LocalizationUI.GetItem("TryNuclearDevelopmentAI").Replace("@1", Database.instance.arCountryData[i].countryName));
                    }
                }
                // Puppets roll three times as often, 0.3% per visit, under the same conditions.
                if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet && i != Database.instance.myCountryCode)
                {
                    if (UnityEngine.Random.Range(0f, 1f) < 0.003f && Database.instance.arCountryData[i].nuclearProgram.developmentStatus == Database.NuclearDevelopmentStatus.NotDeveloping)
                    {
                        Database.instance.listNuclearDeveloperCode.Add(i);
                        Database.instance.arCountryData[i].nuclearProgram.developmentStatus = Database.NuclearDevelopmentStatus.Developing;
                        Database.instance.arCountryData[i].nuclearProgram.startedDateCalendar = daySinceStart;
                        Database.instance.arCountryData[i].nuclearProgram.developerCode = i;
                        AddNews(i, LocalizationUI.GetItem("TryNuclearDevelopmentAI").Replace("@1", Database.instance.arCountryData[i].countryName));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Periodically ends many wars at once. The outer index only counts rounds. Each round first
    /// waits 80 to 254 seconds of running time, then totals the entries in all enemy lists, and if
    /// the total is above 4 it cancels the wars of a random set of countries.
    /// </summary>
    IEnumerator AutoBattleCanceller()
    {
        while (true)
        {
            for (int i = 0; i < 123; i++)
            {
                int ran = UnityEngine.Random.Range(80, 255);
                for (int j = 0; j < ran; j++)
                {
                    yield return new WaitForSeconds(1f);
                    yield return new WaitUntil(() => gameIsRunning);
                }

                // The total is summed in four slices with 0.1-second pauses between them, so the
                // work spreads over several frames.
                int totalWars = 0;
                for (int j = 0; j < 30; j++)
                {
                    totalWars += Database.instance.arCountryData[j].listEnemyData.Count;
                }
                yield return new WaitForSeconds(0.1f);
                for (int j = 30; j < 60; j++)
                {
                    totalWars += Database.instance.arCountryData[j].listEnemyData.Count;
                }
                yield return new WaitForSeconds(0.1f);
                for (int j = 60; j < 90; j++)
                {
                    totalWars += Database.instance.arCountryData[j].listEnemyData.Count;
                }
                yield return new WaitForSeconds(0.1f);
                for (int j = 90; j < 123; j++)
                {
                    totalWars += Database.instance.arCountryData[j].listEnemyData.Count;
                }

                yield return new WaitForSeconds(0.1f);
                yield return new WaitUntil(() => gameIsRunning);

                if (totalWars > 4)
                {
                    // Each country with Country or Puppet status has an 80% chance to be picked,
                    // again in slices separated by short pauses.
                    List<int> listSelectedWarCancel = new List<int>();
                    yield return new WaitForSeconds(0.1f);
                    for (int j = 0; j < 20; j++)
                    {
                        if (UnityEngine.Random.Range(0f, 1f) > 0.2f)
                            if (Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Country || Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Puppet) listSelectedWarCancel.Add(j);
                    }
                    yield return new WaitForSeconds(0.1f);
                    for (int j = 20; j < 40; j++)
                    {
                        if (UnityEngine.Random.Range(0f, 1f) > 0.2f)
                            if (Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Country || Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Puppet) listSelectedWarCancel.Add(j);
                    }
                    yield return new WaitForSeconds(0.1f);
                    for (int j = 40; j < 60; j++)
                    {
                        if (UnityEngine.Random.Range(0f, 1f) > 0.2f)
                            if (Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Country || Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Puppet) listSelectedWarCancel.Add(j);
                    }
                    yield return new WaitForSeconds(0.1f);
                    for (int j = 60; j < 80; j++)
                    {
                        if (UnityEngine.Random.Range(0f, 1f) > 0.2f)
                            if (Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Country || Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Puppet) listSelectedWarCancel.Add(j);
                    }
                    yield return new WaitForSeconds(0.1f);
                    for (int j = 80; j < 100; j++)
                    {
                        if (UnityEngine.Random.Range(0f, 1f) > 0.2f)
                            if (Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Country || Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Puppet) listSelectedWarCancel.Add(j);
                    }
                    yield return new WaitForSeconds(0.1f);
                    for (int j = 100; j < 123; j++)
                    {
                        if (UnityEngine.Random.Range(0f, 1f) > 0.2f)
                            if (Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Country || Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Puppet) listSelectedWarCancel.Add(j);
                    }

                    //조약으로 전쟁을 취소하지 못하는 나라 삭제
                    for (int j = 0; j < Database.instance.listWorldTreaty[3].Count; j++)
                    {
                        // Removes every member of any treaty in listWorldTreaty[3] from the
                        // selection. List.Remove drops only the first match, which covers it
                        // because each code is added at most once.
                        for (int k = 0; k < Database.instance.listWorldTreaty[3][j].listTreatyMembers.Count; k++)
                        {
                            listSelectedWarCancel.Remove(Database.instance.listWorldTreaty[3][j].listTreatyMembers[k]);//멤버중에 해당되는 나라가 있을시 리스트에서 삭제
                        }
                    }

                    // The in-flight missiles are collected once, before the pauses below, so these
                    // arrays can still hold objects that are destroyed in the meantime.
                    GameObject[] OBJ_AttackingMissiles = GameObject.FindGameObjectsWithTag("Missile");
                    GameObject[] OBJ_AttackingMDMissiles = GameObject.FindGameObjectsWithTag("MDMissile");

                    for (int j = 0; j < listSelectedWarCancel.Count; j++)
                    {
                        // The short pause between countries spreads the cancellations over several
                        // frames.
                        yield return new WaitForSeconds(0.05f);
                        yield return new WaitUntil(() => gameIsRunning);

                        for (int k = 0; k < Database.instance.arCountryData[listSelectedWarCancel[j]].listEnemyData.Count; k++)
                        {
                            // code1 is the selected country and code2 is one of its enemies. Their
                            // friendship is reset to 0 both ways, and each is removed from the
                            // other's enemy list with RemoveAll, which drops every matching entry.
                            int code1 = listSelectedWarCancel[j];
                            int code2 = Database.instance.arCountryData[listSelectedWarCancel[j]].listEnemyData[k].enemyCode;

                            if (code1 != Database.instance.myCountryCode || code2 != Database.instance.myCountryCode)
                            {
                                Database.instance.arCountryData[code1].friendship[code2] = 0;
                                Database.instance.arCountryData[code2].friendship[code1] = 0;


                                Database.instance.arCountryData[code1].listEnemyData.RemoveAll((ed) =>
                                {
                                    if (ed.enemyCode == code2) return true;
                                    else return false;
                                });

                                Database.instance.arCountryData[code2].listEnemyData.RemoveAll((ed) =>
                                {
                                    if (ed.enemyCode == code1) return true;
                                    else return false;
                                });
                            }

                            for (int m = 0; m < OBJ_AttackingMissiles.Length; m++)//날아오던 핵미사일 파괴
                            {
                                // !obj == false relies on Unity's overloaded bool conversion and
                                // is true only while the GameObject still exists, so destroyed
                                // missiles are skipped. Together the four loops stop missiles and
                                // MD missiles flying between the two countries in either
                                // direction.
                                if (!OBJ_AttackingMissiles[m] == false && OBJ_AttackingMissiles[m].GetComponent<Missile>().targetCountryCode == code1 && OBJ_AttackingMissiles[m].GetComponent<Missile>().attackerCountryCode == code2)
                                    OBJ_AttackingMissiles[m].SendMessage("SelfDestroyCommand");
                            }
                            for (int m = 0; m < OBJ_AttackingMissiles.Length; m++)//날아오던 핵미사일 파괴
                            {
                                if (!OBJ_AttackingMissiles[m] == false && OBJ_AttackingMissiles[m].GetComponent<Missile>().targetCountryCode == code2 && OBJ_AttackingMissiles[m].GetComponent<Missile>().attackerCountryCode == code1)
                                    OBJ_AttackingMissiles[m].SendMessage("SelfDestroyCommand");
                            }

                            for (int m = 0; m < OBJ_AttackingMDMissiles.Length; m++)//날아오던 핵미사일 파괴
                            {
                                if (!OBJ_AttackingMDMissiles[m] == false && OBJ_AttackingMDMissiles[m].GetComponent<MDMissile>().countryCode == code1 && OBJ_AttackingMDMissiles[m].GetComponent<MDMissile>().destinationCountryCode == code2)
                                    OBJ_AttackingMDMissiles[m].SendMessage("SelfDestroyCommand");
                            }
                            for (int m = 0; m < OBJ_AttackingMDMissiles.Length; m++)//날아오던 핵미사일 파괴
                            {
                                if (!OBJ_AttackingMDMissiles[m] == false && OBJ_AttackingMDMissiles[m].GetComponent<MDMissile>().countryCode == code2 && OBJ_AttackingMDMissiles[m].GetComponent<MDMissile>().destinationCountryCode == code1)
                                    OBJ_AttackingMDMissiles[m].SendMessage("SelfDestroyCommand");
                            }

                            // While the attack window is closed and the player was one side of the
                            // war, the other country returns to Normal status and its globe
                            // material is reset.
                            if (!OBJ_AttackWindow.activeSelf)
                            {
                                if (code1 == Database.instance.myCountryCode)//1이 선공
                                {
                                    Database.instance.arCountryData[code2].countryStatus = Database.CountryStatus.Normal;
                                    tsCountryOnEarth[code2].GetComponent<MeshRenderer>().material = Mat_Nation_Normal;
                                }
                                if (code2 == Database.instance.myCountryCode)//2가 선공
                                {
                                    tsCountryOnEarth[code1].GetComponent<MeshRenderer>().material = Mat_Nation_Normal;
                                    Database.instance.arCountryData[code1].countryStatus = Database.CountryStatus.Normal;
                                }
                            }
                        }
                    }

                    // One news item for the whole round is posted under the first selected
                    // country.
                    if (listSelectedWarCancel.Count > 0)
                    {
                        AddNews(listSelectedWarCancel[0], LocalizationUI.GetItem("BattleCancelNews"));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ends the player's wars with enemies whose friendship has recovered. One country is checked
    /// every 0.2 seconds. This loop has no gameIsRunning wait, so it keeps sweeping while the game
    /// is paused.
    /// </summary>
    IEnumerator AutoBattleEnd()
    {
        while (true)
        {
            for (int i = 0; i < 123; i++)
            {
                yield return new WaitForSeconds(0.2f);

                if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Country || Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet)
                {
                    // A country counts as the player's enemy through countryStatus Enemy. The war
                    // ends once its friendship toward the player is above -25, for example after
                    // rising from -30 to -20.
                    if (Database.instance.arCountryData[i].countryStatus == Database.CountryStatus.Enemy && Database.instance.arCountryData[i].friendship[Database.instance.myCountryCode] > -25)
                    {
                        //our country
                        for (int j = 0; j < Database.instance.arCountryData[Database.instance.myCountryCode].listEnemyData.Count; j++)
                        {
                            // First removes the enemy's entry from the player's enemy list, then
                            // the loop below removes the player's entry from the enemy's list.
                            if (Database.instance.arCountryData[Database.instance.myCountryCode].listEnemyData[j].enemyCode == i)
                            {
                                Database.instance.arCountryData[Database.instance.myCountryCode].listEnemyData.RemoveAt(j);
                            }
                        }

                        //our enemy
                        for (int j = 0; j < Database.instance.arCountryData[i].listEnemyData.Count; j++)
                        {
                            if (Database.instance.arCountryData[i].listEnemyData[j].enemyCode == Database.instance.myCountryCode)
                            {
                                Database.instance.arCountryData[i].listEnemyData.RemoveAt(j);
                            }
                        }

                        //world
                        Database.instance.arCountryData[i].countryStatus = Database.CountryStatus.Normal;
                        // The country, every country it has merged and every colony it holds are
                        // repainted with the normal material.
                        tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Normal;
                        for (int j = 0; j < Database.instance.arCountryData[i].listMyMergedCountry.Count; j++)
                        {
                            tsCountryOnEarth[Database.instance.arCountryData[i].listMyMergedCountry[j]].GetComponent<MeshRenderer>().material = Mat_Nation_Normal;
                        }
                        for (int j = 0; j < Database.instance.arCountryData[i].listMyColony.Count; j++)
                        {
                            tsCountryOnEarth[Database.instance.arCountryData[i].listMyColony[j]].GetComponent<MeshRenderer>().material = Mat_Nation_Normal;
                        }
                    }
                }
            }
        }
    }
}

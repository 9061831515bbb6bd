/*
 * Runs the game's background world simulation as coroutines that each loop forever and pause while
 * gameIsRunning is false, plus a few ranking, rendering and setup helpers. The coroutines read and
 * change the shared Database.instance country data: treaty groups, friendship, population,
 * radiation, Nobel prize counts, nuclear programs and missile-defence stocks. Many of them report
 * changes through AddNews. The loops walk country codes 0 through 122 and spread the work over
 * time with short waits, so one full pass takes several seconds. Missile thumbnails are drawn once
 * with temporary cameras, and AutoCamCo removes those cameras a moment later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Every 10 to 29 running seconds, picks a random treaty type and two random eligible
    /// countries. On a coin flip it either founds a new two-member group for them or tries to add
    /// the first of them to an existing group of that type.
    /// </summary>
    IEnumerator AutoTreatyAI_V2()
    {
        // Treaty type codes this AI may act on. Types not in this list are never created or joined
        // here.
        List<int> listAvailableTreaties = new List<int>();
        listAvailableTreaties.Add(0);
        listAvailableTreaties.Add(1);
        listAvailableTreaties.Add(2);
        listAvailableTreaties.Add(3);
        listAvailableTreaties.Add(6);
        while (true)
        {
            // Integer Random.Range excludes its maximum, so ran is 10 to 29. Each one-second step
            // also waits out any pause, so a pause stretches the delay instead of being counted in
            // it.
            yield return new WaitForSeconds(0.3f);
            int ran = Random.Range(10, 30);
            for (int i = 0; i < ran; i++)
            {
                yield return new WaitForSeconds(1f);
                yield return new WaitUntil(() => gameIsRunning);
            }

            // Candidates are Normal countries that belong to no group of the chosen type.
            // Searching every group prevents a country from ending up in two groups of the same
            // type.
            List<int> listAlive = new List<int>();
            int treatyNumberToProcess = listAvailableTreaties[Random.Range(0, listAvailableTreaties.Count)];
            for (int i = 0; i < 123; i++)
            {
                if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Normal)
                {
                    bool isAdded = false;
                    for (int j = 0; j < Database.instance.listWorldTreaty[treatyNumberToProcess].Count; j++)
                    {
                        if (Database.instance.listWorldTreaty[treatyNumberToProcess][j].listTreatyMembers.Contains(i))
                        {
                            isAdded = true;
                        }
                    }
                    if (isAdded == false)
                    {
                        listAlive.Add(i);
                    }
                }
            }
            // The player's country is never chosen by this AI.
            listAlive.Remove(Database.instance.myCountryCode);
            // Two distinct countries are needed. Removing the first pick before drawing the second
            // guarantees they differ.
            if (listAlive.Count < 2)
            {
                continue;
            }

            int chosenCountryToProcess0 = listAlive[Random.Range(0, listAlive.Count)];
            listAlive.Remove(chosenCountryToProcess0);
            int chosenCountryToProcess1 = listAlive[Random.Range(0, listAlive.Count)];
            listAlive.Remove(chosenCountryToProcess1);
            // Only the first country's view of the second is checked. A pair is skipped when it is
            // below -10.
            if (Database.instance.arCountryData[chosenCountryToProcess0].friendship[chosenCountryToProcess1] < -10)
            {
                continue;
            }

            bool creating = Random.Range(0, 2) == 0 ? true : false;
            if (creating == true)
            {
                // Friendship rises by 15 in both directions. If the first country's value then
                // passes 50, both directions get another 50. For example, 40 becomes 55 and then
                // 105.
                Database.instance.arCountryData[chosenCountryToProcess0].friendship[chosenCountryToProcess1] += 15;
                Database.instance.arCountryData[chosenCountryToProcess1].friendship[chosenCountryToProcess0] += 15;
                if (Database.instance.arCountryData[chosenCountryToProcess0].friendship[chosenCountryToProcess1] > 50)
                {
                    Database.instance.arCountryData[chosenCountryToProcess0].friendship[chosenCountryToProcess1] += 50;
                    Database.instance.arCountryData[chosenCountryToProcess1].friendship[chosenCountryToProcess0] += 50;
                }

                Database.TreatyGroup newTreatyGroupTemp = new Database.TreatyGroup();
                newTreatyGroupTemp.listTreatyMembers = new List<int>();
                newTreatyGroupTemp.listTreatyMembers.Add(chosenCountryToProcess0);
                newTreatyGroupTemp.listTreatyMembers.Add(chosenCountryToProcess1);
                // The first country hosts the group. AutoTreatyExitAI never removes the host one
                // member at a time.
                newTreatyGroupTemp.hostCode = chosenCountryToProcess0;
                // The ID is a SHA-256 hash of the string form of a random float.
                newTreatyGroupTemp.treatyID = StaticData.SHA.GenerateSHA256String(Random.Range(0f, 1f).ToString());
                newTreatyGroupTemp.treatyStartedDay = daySinceStart;
                newTreatyGroupTemp.treatyTypeCode = treatyNumberToProcess;
                Database.instance.listWorldTreaty[treatyNumberToProcess].Add(newTreatyGroupTemp);
                AddNews(chosenCountryToProcess0, LocalizationUI.GetItem("TreatyJoinedNews").Replace("@1", Database.instance.arCountryData[chosenCountryToProcess0].countryName).Replace("@2", LocalizationUI.dicTreatyData["Name_" + treatyNumberToProcess.ToString()]));
                AddNews(chosenCountryToProcess1, LocalizationUI.GetItem("TreatyJoinedNews").Replace("@1", Database.instance.arCountryData[chosenCountryToProcess1].countryName).Replace("@2", LocalizationUI.dicTreatyData["Name_" + treatyNumberToProcess.ToString()]));
            }
            else
            {
                // Join branch: only chosenCountryToProcess0 can join. It goes to the open group
                // whose members like it most in total.
                if (Database.instance.listWorldTreaty[treatyNumberToProcess].Count > 0)
                {
                    int selectedTreatyToFriend = -1;
                    int maxfriendshipTotalToTreatyMembers = 0;
                    for (int i = 0; i < Database.instance.listWorldTreaty[treatyNumberToProcess].Count; i++)
                    {
                        // Groups with more than 10 members are full and are not considered.
                        if (Database.instance.listWorldTreaty[treatyNumberToProcess][i].listTreatyMembers.Count > 10)
                        {
                            continue;
                        }
                        int sumFriendshipToTreatyMembers = 0;
                        for (int j = 0; j < Database.instance.listWorldTreaty[treatyNumberToProcess][i].listTreatyMembers.Count; j++)
                        {
                            int memberCode = Database.instance.listWorldTreaty[treatyNumberToProcess][i].listTreatyMembers[j];
                            // This adds up each member's friendship toward the candidate, not the
                            // candidate's friendship toward the members.
                            sumFriendshipToTreatyMembers += Database.instance.arCountryData[memberCode].friendship[chosenCountryToProcess0];
                        }
                        // The best score starts at 0, so a group needs a positive total to be
                        // chosen. For example, members at 20, -5 and 10 give 25 and qualify, while
                        // a total of -3 never does.
                        if (sumFriendshipToTreatyMembers > maxfriendshipTotalToTreatyMembers)
                        {
                            bool checkingJoinable = false;
                            for (int j = 0; j < Database.instance.listWorldTreaty[treatyNumberToProcess][i].listTreatyMembers.Count; j++)
                            {
                                int memberCode = Database.instance.listWorldTreaty[treatyNumberToProcess][i].listTreatyMembers[j];
                                // Any single member below -40 makes that group ineligible, however
                                // high the total.
                                if (Database.instance.arCountryData[memberCode].friendship[chosenCountryToProcess0] < -40)
                                {
                                    checkingJoinable = true;
                                }
                            }
                            if (checkingJoinable == false)
                            {
                                maxfriendshipTotalToTreatyMembers = sumFriendshipToTreatyMembers;
                                selectedTreatyToFriend = i;
                            }
                        }
                    }

                    // No group was eligible, so this round ends without a change.
                    if (selectedTreatyToFriend < 0)
                    {
                        continue;
                    }

                    Database.instance.listWorldTreaty[treatyNumberToProcess][selectedTreatyToFriend].listTreatyMembers.Add(chosenCountryToProcess0);
                    AddNews(chosenCountryToProcess0, LocalizationUI.GetItem("TreatyJoinedNews").Replace("@1", Database.instance.arCountryData[chosenCountryToProcess0].countryName).Replace("@2", LocalizationUI.dicTreatyData["Name_" + treatyNumberToProcess.ToString()]));
                }
            }
        }
    }

    /// <summary>
    /// Every 10 to 29 running seconds, picks a random treaty type and a random group of that type.
    /// When the type has more than 60 members across all its groups, it removes one non-host member
    /// or dissolves a group of two or fewer.
    /// </summary>
    IEnumerator AutoTreatyExitAI()
    {
        List<int> listAvailableTreaties = new List<int>();
        listAvailableTreaties.Add(0);
        listAvailableTreaties.Add(1);
        listAvailableTreaties.Add(2);
        listAvailableTreaties.Add(3);
        listAvailableTreaties.Add(6);
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            int ran = Random.Range(10, 30);
            for (int i = 0; i < ran; i++)
            {
                yield return new WaitForSeconds(1f);
                yield return new WaitUntil(() => gameIsRunning);
            }

            // This uses the same treaty type codes as AutoTreatyAI_V2.
            int selectedTreatyToProcess = listAvailableTreaties[Random.Range(0, listAvailableTreaties.Count)];
            if (Database.instance.listWorldTreaty[selectedTreatyToProcess].Count == 0)
            {
                continue;
            }

            // Members are counted across every group of the type. The exit logic below runs only
            // when this total exceeds 60, so small treaty types never shrink here.
            int totalMembers = 0;
            for (int i = 0; i < Database.instance.listWorldTreaty[selectedTreatyToProcess].Count; i++)
            {
                totalMembers += Database.instance.listWorldTreaty[selectedTreatyToProcess][i].listTreatyMembers.Count;
            }
            int randomTreatyToRemove = Random.Range(0, Database.instance.listWorldTreaty[selectedTreatyToProcess].Count);
            // Groups that contain the player's country are left alone.
            if (Database.instance.listWorldTreaty[selectedTreatyToProcess][randomTreatyToRemove].listTreatyMembers.Contains(Database.instance.myCountryCode))
            {
                continue;
            }
            if (totalMembers > 60)
            {
                if (Database.instance.listWorldTreaty[selectedTreatyToProcess][randomTreatyToRemove].listTreatyMembers.Count > 2)
                {
                    // The host is removed from a copy, so the random pick can only be a non-host
                    // member. The real member list is then changed with Remove.
                    List<int> tempCodeList = new List<int>(Database.instance.listWorldTreaty[selectedTreatyToProcess][randomTreatyToRemove].listTreatyMembers);
                    tempCodeList.Remove(Database.instance.listWorldTreaty[selectedTreatyToProcess][randomTreatyToRemove].hostCode);
                    int selectedRemovePerson = tempCodeList[Random.Range(0, tempCodeList.Count)];
                    Database.instance.listWorldTreaty[selectedTreatyToProcess][randomTreatyToRemove].listTreatyMembers.Remove(selectedRemovePerson);
                    AddNews(selectedRemovePerson, LocalizationUI.GetItem("TreatyExitMessage").Replace("@1", Database.instance.arCountryData[selectedRemovePerson].countryName).Replace("@2", LocalizationUI.dicTreatyData["Name_" + selectedTreatyToProcess.ToString()]));
                }
                else if (Database.instance.listWorldTreaty[selectedTreatyToProcess][randomTreatyToRemove].listTreatyMembers.Count == 2)
                {
                    // With exactly two members, the whole group is dissolved. Both countries get
                    // an exit news item before the group is removed.
                    int c0 = Database.instance.listWorldTreaty[selectedTreatyToProcess][randomTreatyToRemove].listTreatyMembers[0];
                    int c1 = Database.instance.listWorldTreaty[selectedTreatyToProcess][randomTreatyToRemove].listTreatyMembers[1];
                    AddNews(c0, LocalizationUI.GetItem("TreatyExitMessage").Replace("@1", Database.instance.arCountryData[c0].countryName).Replace("@2", LocalizationUI.dicTreatyData["Name_" + selectedTreatyToProcess.ToString()]));
                    AddNews(c1, LocalizationUI.GetItem("TreatyExitMessage").Replace("@1", Database.instance.arCountryData[c1].countryName).Replace("@2", LocalizationUI.dicTreatyData["Name_" + selectedTreatyToProcess.ToString()]));
                    Database.instance.listWorldTreaty[selectedTreatyToProcess].RemoveAt(randomTreatyToRemove);
                }
                else if (Database.instance.listWorldTreaty[selectedTreatyToProcess][randomTreatyToRemove].listTreatyMembers.Count == 1)
                {
                    int c0 = Database.instance.listWorldTreaty[selectedTreatyToProcess][randomTreatyToRemove].listTreatyMembers[0];
                    AddNews(c0, LocalizationUI.GetItem("TreatyExitMessage").Replace("@1", Database.instance.arCountryData[c0].countryName).Replace("@2", LocalizationUI.dicTreatyData["Name_" + selectedTreatyToProcess.ToString()]));
                    Database.instance.listWorldTreaty[selectedTreatyToProcess].RemoveAt(randomTreatyToRemove);
                }
                else if (Database.instance.listWorldTreaty[selectedTreatyToProcess][randomTreatyToRemove].listTreatyMembers.Count == 0)
                {
                    // An empty group is removed without any news.
                    Database.instance.listWorldTreaty[selectedTreatyToProcess].RemoveAt(randomTreatyToRemove);
                }
            }
        }
    }

    /// <summary>
    /// Draws each activated missile of the player into its own render texture, MissileRen0,
    /// MissileRen1 and so on. Each missile gets a temporary camera that renders once and is removed
    /// shortly after by AutoCamCo.
    /// </summary>
    public void InitialMissileRenderTextureSetting()
    {
        GameObject goRenderStart = GameObject.Find("MilitaryManageRenderStartPosition");
        // The list is a copy, so RemoveAll only filters out non-activated missiles for rendering.
        // The player's stored list is unchanged.
        List<CustomStructure.stMissileData> tempListMyMissiles = new List<CustomStructure.stMissileData>(Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles);
        tempListMyMissiles.RemoveAll(md =>
        {
            if (md.isActivated == true)
                return false;
            else
                return true;
        });

        for (int i = 0; i < tempListMyMissiles.Count; i++)
        {
            GameObject newCamera = new GameObject();
            newCamera.name = "MissileCam";
            var cam = newCamera.AddComponent<Camera>();
            // Textures are loaded by position in the filtered list, so a matching MissileRen asset
            // must exist for every activated missile.
            cam.targetTexture = (RenderTexture)Resources.Load("RenderTex/MM/MissileRen" + i.ToString());
            newCamera.transform.parent = goRenderStart.transform;

            GameObject goMissile = AssemblePartsTest(RO.GetPartPrefabByCode(tempListMyMissiles[i].PartHead.code), RO.GetPartPrefabByCode(tempListMyMissiles[i].PartFuel.code), RO.GetPartPrefabByCode(tempListMyMissiles[i].PartEngine.code));
            goMissile.transform.parent = goRenderStart.transform;
            goMissile.transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);
            // Missile i sits at x = i * 5, so models 5 units apart do not show up in each other's
            // camera. Its camera below has the same x and y but z = 0, which puts it 2.27 units in
            // front.
            goMissile.transform.position = new Vector3(i * 5f, 46.5f, 2.27f);

            cam.transform.parent = goRenderStart.transform;
            cam.transform.localScale = Vector3.one;
            cam.transform.position = new Vector3(i * 5f, 46.5f, 0f);
            cam.transform.localRotation = Quaternion.Euler(0, 0, -13f);
            // Render draws one frame immediately into the target texture. It does not wait for the
            // normal camera update.
            cam.Render();

            // Cleanup is deferred so the camera and missile model live just long enough for the
            // render.
            StartCoroutine(AutoCamCo(newCamera, goMissile));
        }
    }
    /// <summary>
    /// Waits 0.1 seconds, then detaches and disables the camera before destroying it and the
    /// missile model. The render texture keeps the image drawn by the single Render call.
    /// </summary>
    IEnumerator AutoCamCo(GameObject obj_cam, GameObject obj_missile)
    {
        obj_cam.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        obj_cam.GetComponent<Camera>().targetTexture = null;
        obj_cam.GetComponent<Camera>().enabled = false;
        DestroyImmediate(obj_cam);
        DestroyImmediate(obj_missile);
    }

    /// <summary>
    /// Rank 1 plus the number of countries with a strictly higher GDP. Ties share a rank, and the
    /// country itself never counts because its GDP is not greater than its own. For example, if
    /// three countries are richer, the result is 4.
    /// </summary>
    int GetRanking_GDP(int countryCode)
    {
        int ranking = 1;
        double gdp = Database.instance.arCountryData[countryCode].GetGDP();
        for (int i = 0; i < 123; i++)
        {
            if (Database.instance.arCountryData[i].GetGDP() > gdp)
            {
                ranking++;
            }
        }
        return ranking;
    }

    /// <summary>
    /// Military points are the sum of missile counts plus scienceLevel * 3. The rank is 1 plus the
    /// number of countries whose points are strictly higher than the player's. For example, 12
    /// missiles and science level 3 give 21 points.
    /// </summary>
    int GetMilitaryRanking(int countryCode)
    {
        int ranking = 1;
        int missileTotal = 0;
        for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Count; i++)
        {
            missileTotal += Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[i].count;
        }
        float originMilitaryPoint = missileTotal + (Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevel * 3);

        for (int i = 0; i < 123; i++)
        {
            int targetMissileTotal = 0;
            for (int j = 0; j < Database.instance.arCountryData[i].listMyMissiles.Count; j++)
            {
                // For the player's own entry, missiles are not added. Only science * 3 counts
                // there, so that entry cannot beat a player who has any missiles.
                if (i != Database.instance.myCountryCode)
                {
                    targetMissileTotal += Database.instance.arCountryData[i].listMyMissiles[j].count;
                }
            }
            float targetMilitaryPoint = targetMissileTotal + (Database.instance.arCountryData[i].scienceLevel * 3);

            if (targetMilitaryPoint > originMilitaryPoint)
            {
                ranking++;
            }
        }
        return ranking;
    }

    /// <summary>
    /// Starting science level is based on GDP per capita. The integer upper bounds are exclusive:
    /// above 50000 gives 3 or 4, above 25000 gives 2 or 3, above 15000 gives 1 to 3, and anything
    /// else gives 0 or 1.
    /// </summary>
    int GetInitialScienceLevelRandom(int countryCode)
    {
        if (StaticData.dicInitialCountryData[countryCode].GDPPC > 50000f)
        {
            return Random.Range(3, 5);
        }
        else if (StaticData.dicInitialCountryData[countryCode].GDPPC > 25000f)
        {
            return Random.Range(2, 4);
        }
        else if (StaticData.dicInitialCountryData[countryCode].GDPPC > 15000f)
        {
            return Random.Range(1, 4);
        }
        else
        {
            return Random.Range(0, 2);
        }
    }

    /// <summary>
    /// Visits one country every 0.04 running seconds. Each visit may award a Nobel prize, and may
    /// move an existing prize to another Normal country when dictatorship is high or education
    /// spending is low.
    /// </summary>
    IEnumerator AutoNobelPrize()
    {
        while (true)
        {
            for (int i = 0; i < 123; i++)
            {
                yield return new WaitForSeconds(0.04f);
                yield return new WaitUntil(() => gameIsRunning);
                // Only countries with dictatorship below 50 can win. The chance per visit is point
                // / 12000. For example, science 4 and a budget share of 0.10 give 12 + 10 = 22,
                // which is about 0.18 percent.
                if (Database.instance.arCountryData[i].dictatorshipPoint < 50)
                {
                    int point = Database.instance.arCountryData[i].scienceLevel * 3 + (int)(Database.instance.arCountryData[i].arBudget[1].budgetShare * 100);
                    int prize = Random.Range(0, 12000);
                    if (prize < point)
                    {
                        Database.instance.arCountryData[i].nobelPrizeCount++;
                        AddNews(i, LocalizationUI.GetItem("NobelPrizeWinMessage").Replace("@1", Database.instance.arCountryData[i].countryName));
                    }
                }

                // A country above 90 dictatorship that holds at least one prize loses one prize
                // with a 10 percent chance per visit.
                if (Database.instance.arCountryData[i].nobelPrizeCount > 0 && Database.instance.arCountryData[i].dictatorshipPoint > 90 && Random.Range(0f, 1f) < 0.1f)
                {
                    List<int> listAlive = new List<int>();
                    for (int j = 0; j < 123; j++)
                    {
                        if (Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Normal)
                        {
                            listAlive.Add(j);
                        }
                    }
                    int newOwnerCode = i;
                    if (listAlive.Contains(i))
                    {
                        listAlive.Remove(i);
                    }
                    // At least two other Normal countries must exist. Otherwise continue moves on
                    // to the next country and also skips the education-budget check below for this
                    // visit.
                    if (listAlive.Count > 1)
                    {
                        newOwnerCode = listAlive[Random.Range(0, listAlive.Count)];
                    }
                    else
                    {
                        continue;
                    }
                    Database.instance.arCountryData[i].nobelPrizeCount--;
                    // The prize moves to a random other Normal country, so the world total stays
                    // the same.
                    Database.instance.arCountryData[newOwnerCode].nobelPrizeCount++;
                    AddNews(i, LocalizationUI.GetItem("NobelPrizeWinnerLeftMessageDictatorshipPoint").Replace("@1", Database.instance.arCountryData[i].countryName));
                }

                // arBudget[1] is the same budget share used in the award formula above. Below 3
                // percent, a held prize is lost with a 10 percent chance, under the same transfer
                // rules.
                if (Database.instance.arCountryData[i].arBudget[1].budgetShare < 0.03f && Database.instance.arCountryData[i].nobelPrizeCount > 0 && Random.Range(0f, 1f) < 0.1f)
                {
                    List<int> listAlive = new List<int>();
                    for (int j = 0; j < 123; j++)
                    {
                        if (Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Normal)
                        {
                            listAlive.Add(j);
                        }
                    }
                    int newOwnerCode = i;
                    if (listAlive.Contains(i))
                    {
                        listAlive.Remove(i);
                    }
                    if (listAlive.Count > 1)
                    {
                        newOwnerCode = listAlive[Random.Range(0, listAlive.Count)];
                    }
                    else
                    {
                        continue;
                    }
                    Database.instance.arCountryData[i].nobelPrizeCount--;
                    Database.instance.arCountryData[newOwnerCode].nobelPrizeCount++;
                    AddNews(i, LocalizationUI.GetItem("NobelPrizeWinnerLeftMessageEducationBudget").Replace("@1", Database.instance.arCountryData[i].countryName));
                }
            }
        }
    }

    /// <summary>
    /// Visits one country every 0.1 running seconds. It lowers high radiation in steps by tier,
    /// then removes a number of people that grows with the remaining radiation. The current index
    /// is stored in savedCurrentRadiationExposureOrder, so a restarted coroutine continues from
    /// that country.
    /// </summary>
    IEnumerator AutoRadiationExposure()
    {
        while (true)
        {
            // One random decay amount is used for the whole pass. Higher tiers add 1.5 or 3 to it,
            // and values of 30 or lower do not decay.
            float adjustment = Random.Range(2f, 10f);
            for (int i = savedCurrentRadiationExposureOrder; i < 123; i++)
            {
                yield return new WaitForSeconds(0.1f);
                yield return new WaitUntil(() => gameIsRunning);
                double died = 0f;
                if (Database.instance.arCountryData[i].radiationStatus > 250f)
                {
                    Database.instance.arCountryData[i].radiationStatus -= (adjustment + 3f);
                }
                else if (Database.instance.arCountryData[i].radiationStatus > 100f)
                {
                    Database.instance.arCountryData[i].radiationStatus -= (adjustment + 1.5f);
                }
                else if (Database.instance.arCountryData[i].radiationStatus > 30f)
                {
                    Database.instance.arCountryData[i].radiationStatus -= adjustment;
                }

                // Deaths are chosen from the value after decay. For example, 300 with an
                // adjustment of 5 drops to 292, which falls in the above-250 tier and gives 100 to
                // 299 deaths.
                if (Database.instance.arCountryData[i].radiationStatus > 2000f)
                {
                    died = Random.Range(100000, 1000000);
                }
                else if (Database.instance.arCountryData[i].radiationStatus > 1000f)
                {
                    died = Random.Range(10000, 100000);
                }
                else if (Database.instance.arCountryData[i].radiationStatus > 500f)
                {
                    died = Random.Range(1000, 10000);
                }
                else if (Database.instance.arCountryData[i].radiationStatus > 350f)
                {
                    died = Random.Range(300, 1000);
                }
                else if (Database.instance.arCountryData[i].radiationStatus > 250f)
                {
                    died = Random.Range(100, 300);
                }
                else if (Database.instance.arCountryData[i].radiationStatus > 100f)
                {
                    died = Random.Range(100, 200);
                }
                else if (Database.instance.arCountryData[i].radiationStatus > 50f)
                {
                    died = Random.Range(1, 100);
                }
                else
                {
                    // Nothing is reported for radiation of 50 or less. The index is advanced here
                    // because continue skips the increment at the end of the loop.
                    savedCurrentRadiationExposureOrder++;
                    continue;
                }

                Database.instance.arCountryData[i].countryPopulation -= died;
                if (Database.instance.arCountryData[i].countryPopulation < 1)
                {
                    Database.instance.arCountryData[i].countryPopulation = 1f;
                }
                // The "##,#" format groups digits with separators, for example 12,345.
                AddNews(i, LocalizationUI.GetItem("DiedByRadiationExposure").Replace("@1", died.ToString("##,#")));

                if (Database.instance.arCountryData[i].countryPopulation < 1f)
                {
                    Database.instance.arCountryData[i].countryStatusItself = Database.CountryStatusItself.Dead;
                    Database.instance.arCountryData[i].countryStatus = Database.CountryStatus.Dead;

                    if (Database.instance.arCountryData[i].stockMarket.investmentBalanceContracts != 0)
                    {
                        AddNewsDomesticOnly(LocalizationUI.GetItem("CountryRuinedInvestmentLoss").Replace("@1", "M$ " + Database.instance.arCountryData[i].stockMarket.investmentBalanceContracts.ToString("N2")).Replace("@1", Database.instance.arCountryData[i].countryName));
                    }

                    MakeRuinedCountry(i);
                    AddNews(i, "B" + LocalizationUI.GetItem("AutoRuinedCountryMessage").Replace("@1", Database.instance.arCountryData[i].countryName));
                }
                savedCurrentRadiationExposureOrder++;
            }
            // After the last country, the stored index is reset so the next pass starts at 0.
            savedCurrentRadiationExposureOrder = 0;
        }
    }

    /// <summary>
    /// Creates the single path curve object once and keeps its Bezier component. The object starts
    /// hidden until SetPathBezier shows it.
    /// </summary>
    void InitPathBezier()
    {
        OBJ_PathBezier = Instantiate(PREF_PathBezier, Vector3.zero, Quaternion.Euler(0f, 0f, 0f));
        OBJ_PathBezier.transform.localScale = Vector3.one;
        pathBezierScript = OBJ_PathBezier.GetComponent<Bezier>();
        OBJ_PathBezier.SetActive(false);
    }
    /// <summary>
    /// Tiling grows with distance and is clamped between 10 and 50. For example, a distance of 2
    /// gives 20, and 0.5 gives 5, which is raised to 10.
    /// </summary>
    public void SetPathBezier(Vector3 startPosition, Vector3 endPosition)
    {
        float dist = Vector3.Distance(startPosition, endPosition);
        pathBezierScript.SetPositions(startPosition, endPosition, dist);
        pathBezierScript.gameObject.GetComponent<LineRenderer>().material.SetTextureScale("_MainTex", new Vector2(Mathf.Clamp(dist * 10f, 10, 50), 1));
        // Turning the object off and on again makes Unity disable and re-enable its components, so
        // the ones that react to being enabled run again with the new positions.
        OBJ_PathBezier.SetActive(false);
        OBJ_PathBezier.SetActive(true);
    }

    /// <summary>
    /// Visits one other country every 0.11 running seconds and nudges its friendship with the
    /// player toward the middle, changing both directions by the same step. Only the other
    /// country's value toward the player picks the tier: below -35 rises with a 70 percent chance,
    /// -35 to -21 rises with 50 percent, above 35 falls with 25 percent, and values from -20 to 35
    /// stay the same.
    /// </summary>
    IEnumerator AutoFriendshipManagement()
    {
        while (true)
        {
            for (int i = 0; i < 123; i++)
            {
                yield return new WaitForSeconds(0.11f);
                yield return new WaitUntil(() => gameIsRunning);
                if (i != Database.instance.myCountryCode)
                {
                    if (Database.instance.arCountryData[i].friendship[Database.instance.myCountryCode] < -35)
                    {
                        if (Random.Range(0, 10) < 7)
                        {
                            Database.instance.arCountryData[i].friendship[Database.instance.myCountryCode] += 1;
                            Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i] += 1;
                        }
                    }
                    else if (Database.instance.arCountryData[i].friendship[Database.instance.myCountryCode] < -20)
                    {
                        if (Random.Range(0, 10) < 5)
                        {
                            Database.instance.arCountryData[i].friendship[Database.instance.myCountryCode] += 1;
                            Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i] += 1;
                        }
                    }
                    else if (Database.instance.arCountryData[i].friendship[Database.instance.myCountryCode] > 35)
                    {
                        if (Random.Range(0, 100) < 25)
                        {
                            Database.instance.arCountryData[i].friendship[Database.instance.myCountryCode]--;
                            Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i]--;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Every 0.4 running seconds, checks one country. A country with population of 1 or less that
    /// is not yet Dead is marked Dead and turned into a ruined country.
    /// </summary>
    IEnumerator AutoRuinedChecker()
    {
        while (true)
        {
            for (int i = 0; i < 123; i++)
            {
                yield return new WaitForSeconds(0.4f);
                yield return new WaitUntil(() => gameIsRunning);

                // The Dead check makes this run only once per country, even though population
                // stays at or below 1.
                if (Database.instance.arCountryData[i].countryPopulation <= 1f && Database.instance.arCountryData[i].countryStatusItself != Database.CountryStatusItself.Dead)
                {
                    Database.instance.arCountryData[i].countryStatusItself = Database.CountryStatusItself.Dead;
                    Database.instance.arCountryData[i].countryStatus = Database.CountryStatus.Dead;

                    if (Database.instance.arCountryData[i].stockMarket.investmentBalanceContracts != 0)
                    {
                        AddNewsDomesticOnly(LocalizationUI.GetItem("CountryRuinedInvestmentLoss").Replace("@1", "M$ " + Database.instance.arCountryData[i].stockMarket.investmentBalanceContracts.ToString("N2")).Replace("@1", Database.instance.arCountryData[i].countryName));
                    }

                    AddNews(i, "C" + LocalizationUI.GetItem("AutoRuinedCountryMessage").Replace("@1", Database.instance.arCountryData[i].countryName));
                    MakeRuinedCountry(i);
                }
            }
        }
    }

    /// <summary>
    /// Every 0.1 running seconds, looks for a developing nuclear program that started 80 or more
    /// days ago. It marks that program Developed, removes the country from the developer list and
    /// posts news.
    /// </summary>
    IEnumerator AutoNuclearDevelopment()
    {
        // The list may be missing from the loaded data, so it is created empty before the loop
        // reads it.
        if (Database.instance.listNuclearDeveloperCode == null)
        {
            Database.instance.listNuclearDeveloperCode = new List<int>();
        }

        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            yield return new WaitUntil(() => gameIsRunning);

            if (Database.instance.listNuclearDeveloperCode.Count > 0)
            {
                for (int i = 0; i < Database.instance.listNuclearDeveloperCode.Count; i++)
                {
                    if (Database.instance.arCountryData[Database.instance.listNuclearDeveloperCode[i]].nuclearProgram.developmentStatus == Database.NuclearDevelopmentStatus.Developing)
                    {
                        if (daySinceStart - Database.instance.arCountryData[Database.instance.listNuclearDeveloperCode[i]].nuclearProgram.startedDateCalendar >= 80)
                        {
                            int developerCode = Database.instance.listNuclearDeveloperCode[i];
                            Database.instance.arCountryData[developerCode].nuclearProgram.developmentStatus = Database.NuclearDevelopmentStatus.Developed;
                            Database.instance.listNuclearDeveloperCode.RemoveAt(i);
                            AddNews(developerCode, LocalizationUI.GetItem("NuclearProgramCompletedMessage").Replace("@1", Database.instance.arCountryData[developerCode].countryName));
                            // RemoveAt shifts the later entries down, so the scan stops here. At
                            // most one program completes per tick, and the rest are checked 0.1
                            // seconds later.
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sends SelfDestroyCommand to every Missile whose target is the given country and to every
    /// MDMissile owned by it. Each tagged object must carry the matching component.
    /// DontRequireReceiver avoids an error if nothing handles the message.
    /// </summary>
    public void DestroyAllMissilesWithMD(int targetCode)
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Missile");
        for (int i = 0; i < gos.Length; i++)
        {
            if (gos[i].GetComponent<Missile>().targetCountryCode == targetCode)
            {
                gos[i].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);
            }
        }

        GameObject[] gos2 = GameObject.FindGameObjectsWithTag("MDMissile");
        for (int i = 0; i < gos2.Length; i++)
        {
            if (gos2[i].GetComponent<MDMissile>().countryCode == targetCode)
            {
                gos2[i].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Turns one scheduled missile-defence unit of the player into a ready one per cycle. Each
    /// cycle waits a number of 1.5-second steps, and the level of tech 203 reduces that number.
    /// </summary>
    IEnumerator AutoPlayerMDProduction()
    {
        while (true)
        {
            int currentLevel = Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[203].currentTechLevel;
            float val = StaticData.dicTechTable[203].listTechEffectByLevel[currentLevel];
            float RL_cal = 1f - (val * 0.01f);
            // The step count is the number of integers below RL_cal * 2. A value of 0 gives 2
            // steps (3 seconds), 25 gives 0.75 * 2 = 1.5 and so 2 steps, and 60 gives 0.8 and so 1
            // step.
            for (int i = 0; i < RL_cal * 2f; i++)
            {
                yield return new WaitForSeconds(1.5f);
                yield return new WaitUntil(() => gameIsRunning);
            }
            if (Database.instance.arCountryData[Database.instance.myCountryCode].mdScheduledCount > 0)
            {
                Database.instance.arCountryData[Database.instance.myCountryCode].mdScheduledCount--;
                Database.instance.arCountryData[Database.instance.myCountryCode].mdMissileCount++;
            }
        }
    }

    /// <summary>
    /// Visits one AI country every 0.1 running seconds, covering Normal and Puppet countries. It
    /// adds 2 missile-defence units at a cost of 100000 each time, with tiers that depend on the
    /// current stock.
    /// </summary>
    IEnumerator AutoAIMDProduction()
    {
        while (true)
        {
            for (int i = 0; i < 123; i++)
            {
                yield return new WaitForSeconds(0.1f);
                yield return new WaitUntil(() => gameIsRunning);
                if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Normal || Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet)
                {
                    if (i != Database.instance.myCountryCode)
                    {
                        // Below 10 units there is an 80 percent chance to build even when the
                        // budget is not positive. For example, 9 becomes 11 and the budget may go
                        // below zero.
                        if (Database.instance.arCountryData[i].mdMissileCount < 10)
                        {
                            if (Random.Range(0f, 1f) < 0.8f)
                            {
                                Database.instance.arCountryData[i].mdMissileCount += 2;
                                Database.instance.arCountryData[i].availableMilitaryBudget -= 100000d;
                            }
                        }
                        else if (Database.instance.arCountryData[i].mdMissileCount < 100)
                        {
                            // From 10 to 99 units, a build happens on every visit while the budget
                            // is positive.
                            if (Database.instance.arCountryData[i].availableMilitaryBudget > 0)
                            {
                                Database.instance.arCountryData[i].mdMissileCount += 2;
                                Database.instance.arCountryData[i].availableMilitaryBudget -= 100000d;
                            }
                        }
                        else if (Database.instance.arCountryData[i].mdMissileCount < 200)
                        {
                            // From 100 to 199 units, a build needs a positive budget and passes a
                            // 20 percent chance. At 200 or more units, no further units are built.
                            if (Database.instance.arCountryData[i].availableMilitaryBudget > 0 && Random.Range(0f, 1f) < 0.2f)
                            {
                                Database.instance.arCountryData[i].mdMissileCount += 2;
                                Database.instance.arCountryData[i].availableMilitaryBudget -= 100000d;
                            }
                        }
                    }
                }
            }
        }
    }
}

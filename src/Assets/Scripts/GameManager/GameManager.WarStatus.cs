/*
 * Runs the war side of the simulation through endless coroutines and one event method, all of
 * which read and write the shared country table in Database.instance. The coroutines pause
 * whenever gameIsRunning is false. They release queued serial missile volleys in batches, count
 * down the player's mdCooldownRemainingTime, repaint country meshes from their status, scan
 * friendship values to open new hostilities, and restart AutoBattle when autoBattleCurrently stops
 * changing. EnemyProgress is called per attack: it marks the player's opponent (with its merged
 * countries and colonies) as Enemy, lowers mutual friendship across the treaty groups in
 * listWorldTreaty[3], refreshes EnemyData entries and cuts the receiver's stability. Mesh material
 * writes are skipped while OBJ_AttackWindow is open, so status can change without the globe
 * showing it until AutoEnemyColor repaints.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using static Database;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Wrapper around thisAttackIsPlayerAttackProp. AutoSerialAttack assigns it from the queued
    /// entry's isOverseasAttack just before each SetMissileMultiple call, so anything that reads it
    /// during that call sees the flag of the volley being fired.
    /// </summary>
    public bool thisAttackIsPlayerAttack
    {
        get => thisAttackIsPlayerAttackProp;
        set => thisAttackIsPlayerAttackProp = value;
    }


    /// <summary>
    /// Drains listSerialAttackData in volleys of at most five missiles. Each 0.05 s tick, every
    /// entry either accumulates time or, once elapsedInterval reaches interval, fires. Example:
    /// remainingCount 12 and interval 0.2 fire 5 (7 left, timer reset), later 5 more (2 left), then
    /// the last 2, at which point the entry is removed.
    /// </summary>
    IEnumerator AutoSerialAttack()
    {
        while (true)
        {
            // The wait length matches the 0.05 added to elapsedInterval below, so the intervals
            // are measured in these ticks. The WaitUntil that follows stops both firing and time
            // accrual while the game is paused.
            yield return new WaitForSeconds(0.05f);
            yield return new WaitUntil(() => gameIsRunning);

            // An empty queue skips the loop and just waits for the next tick.
            if (listSerialAttackData.Count > 0)
            {
                for (int i = 0; i < listSerialAttackData.Count; i++)
                {
                    // The entry is edited through this local and written back into the list at the
                    // same index, because a changed value must be stored in listSerialAttackData
                    // to carry over to the next tick.
                    SerialAttackData tempSerialAttackData = listSerialAttackData[i];
                    if (tempSerialAttackData.elapsedInterval >= tempSerialAttackData.interval)
                    {
                        // Set before firing so that SetMissileMultiple runs with this entry's flag
                        // rather than the previous entry's.
                        thisAttackIsPlayerAttack = tempSerialAttackData.isOverseasAttack;
                        // More than five left: fire a full batch of five, keep the entry, and
                        // restart its interval timer from zero.
                        if (listSerialAttackData[i].remainingCount > 5)
                        {
                            SetMissileMultiple(tempSerialAttackData.targetCode, 5, tempSerialAttackData.attackerCode,
                                tempSerialAttackData.isOverseasAttack);
                            tempSerialAttackData.remainingCount -= 5;
                            tempSerialAttackData.elapsedInterval = 0;
                            listSerialAttackData[i] = tempSerialAttackData;
                        }
                        else
                        {
                            // Five or fewer left: fire all that remain in one call and drop the
                            // entry, so a remainingCount of exactly 5 finishes here rather than in
                            // the branch above.
                            SetMissileMultiple(listSerialAttackData[i].targetCode, listSerialAttackData[i].remainingCount,
                                listSerialAttackData[i].attackerCode, listSerialAttackData[i].isOverseasAttack);
                            listSerialAttackData.RemoveAt(i);
                        }
                    }
                    else
                    {
                        // Not due yet, so add one tick's worth of time and store the updated entry
                        // back.
                        tempSerialAttackData.elapsedInterval += 0.05f;
                        listSerialAttackData[i] = tempSerialAttackData;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts down the player's own mdCooldownRemainingTime by 0.1 each 0.1 s of unpaused time.
    /// Other countries' cooldowns are not touched here.
    /// </summary>
    IEnumerator AutoMDCooldownTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            yield return new WaitUntil(() => gameIsRunning);

            // The value is only reduced while it is positive, so it stops after the first step
            // that takes it to zero or below. Starting at 0.05, one step leaves -0.05 and no
            // further steps follow.
            if (Database.instance.arCountryData[Database.instance.myCountryCode].mdCooldownRemainingTime > 0)
            {
                Database.instance.arCountryData[Database.instance.myCountryCode].mdCooldownRemainingTime -= 0.1f;
            }
        }
    }

    /// <summary>
    /// Returns 4 minus the effect value that tech 200's table lists for the country's current level
    /// of that tech. Example: a table effect of 0.5 at the current level gives 3.5. An effect above
    /// 4 would give a negative time.
    /// </summary>
    private float GetMDCooldownTime(int countryCode)
    {
        int techLevel = Database.instance.arCountryData[countryCode].tech.dicCountryTechData[200].currentTechLevel;
        float cooldownTime = 4 - StaticData.dicTechTable[200].listTechEffectByLevel[techLevel];
        return cooldownTime;
    }

    /// <summary>
    /// Applies the diplomatic and domestic fallout of one attack from realAttackerCode on
    /// realReceiverCode. It runs in four steps: mark Enemy status if the player is a party, lower
    /// friendship and refresh enemy lists between the two sides, cut the receiver's stability, then
    /// refresh the info window. isNuclear selects the larger friendship penalty and the nuclear
    /// stability formula.
    /// </summary>
    public void EnemyProgress(int realAttackerCode, int realReceiverCode, bool isNuclear = false)
    {
        //둘중 하나가 나일때
        if (realAttackerCode == Database.instance.myCountryCode)
        {
            // The player attacked someone, so the receiver becomes Enemy. Its own mesh material
            // comes from GetMaterialByCountryStatusWithCode, while its merged countries and
            // colonies below get Mat_Nation_Enemy directly.
            Database.instance.arCountryData[realReceiverCode].countryStatus = CountryStatus.Enemy;
            // While the attack window is open, only status is written here and the mesh keeps its
            // current material. AutoEnemyColor paints the Enemy material later, once no window
            // blocks it.
            if (!OBJ_AttackWindow.activeSelf)
            {
                tsCountryOnEarth[realReceiverCode].GetComponent<MeshRenderer>().material =
                    GetMaterialByCountryStatusWithCode(realReceiverCode);
            }

            //통합국가는
            for (int i = 0; i < Database.instance.arCountryData[realReceiverCode].listMyMergedCountry.Count; i++)
            {
                //통합국가보고
                int mergedCountry = Database.instance.arCountryData[realReceiverCode].listMyMergedCountry[i];
                // Each country in the receiver's listMyMergedCountry is also set to Enemy, so
                // attacking one member turns the whole merged group hostile to the player.
                Database.instance.arCountryData[mergedCountry].countryStatus = CountryStatus.Enemy;
                if (!OBJ_AttackWindow.activeSelf)
                {
                    tsCountryOnEarth[mergedCountry].GetComponent<MeshRenderer>().material = Mat_Nation_Enemy;
                }
            }

            //식민지도
            for (int i = 0; i < Database.instance.arCountryData[realReceiverCode].listMyColony.Count; i++)
            {
                //식민지보고
                int colony = Database.instance.arCountryData[realReceiverCode].listMyColony[i];
                // Colonies of the receiver follow the same rule and are set to Enemy as well.
                Database.instance.arCountryData[colony].countryStatus = CountryStatus.Enemy;
                if (!OBJ_AttackWindow.activeSelf)
                {
                    tsCountryOnEarth[colony].GetComponent<MeshRenderer>().material = Mat_Nation_Enemy;
                }
            }
        }

        // Mirror case in which the player was attacked. The attacker side, together with its
        // merged countries and colonies, becomes Enemy. Both blocks run only if a country attacks
        // itself while being the player.
        if (realReceiverCode == Database.instance.myCountryCode)
        {
            Database.instance.arCountryData[realAttackerCode].countryStatus = CountryStatus.Enemy;
            //메터리얼 변경.
            if (!OBJ_AttackWindow.activeSelf)
            {
                tsCountryOnEarth[realAttackerCode].GetComponent<MeshRenderer>().material =
                    GetMaterialByCountryStatusWithCode(realAttackerCode);
            }

            //통합국가는
            for (int i = 0; i < Database.instance.arCountryData[realAttackerCode].listMyMergedCountry.Count; i++)
            {
                //통합국가보고
                int mergedCountry = Database.instance.arCountryData[realAttackerCode].listMyMergedCountry[i];
                Database.instance.arCountryData[mergedCountry].countryStatus = CountryStatus.Enemy;
                if (!OBJ_AttackWindow.activeSelf)
                {
                    tsCountryOnEarth[mergedCountry].GetComponent<MeshRenderer>().material = Mat_Nation_Enemy;
                }
            }

            //식민지도
            for (int i = 0; i < Database.instance.arCountryData[realAttackerCode].listMyColony.Count; i++)
            {
                //식민지보고
                int colony = Database.instance.arCountryData[realAttackerCode].listMyColony[i];
                Database.instance.arCountryData[colony].countryStatus = CountryStatus.Enemy;
                if (!OBJ_AttackWindow.activeSelf)
                {
                    tsCountryOnEarth[colony].GetComponent<MeshRenderer>().material = Mat_Nation_Enemy;
                }
            }
        }


        // Finds the treaty in listWorldTreaty[3] that contains the attacker. The loop does not
        // break, so if the code appears in several treaties, the last matching index is kept.
        bool attackerHasJoinPD = false;
        int attackerTreatyIndex = -1;
        for (int i = 0; i < Database.instance.listWorldTreaty[3].Count; i++)
        {
            if (Database.instance.listWorldTreaty[3][i].listTreatyMembers.Contains(realAttackerCode))
            {
                attackerHasJoinPD = true;
                attackerTreatyIndex = i;
            }
        }

        // The same search for the receiver, producing receiverTreatyIndex. It stays -1 when the
        // receiver belongs to no treaty.
        bool receiverHasJoinPD = false;
        int receiverTreatyIndex = -1;
        for (int i = 0; i < Database.instance.listWorldTreaty[3].Count; i++)
        {
            if (Database.instance.listWorldTreaty[3][i].listTreatyMembers.Contains(realReceiverCode))
            {
                receiverHasJoinPD = true;
                receiverTreatyIndex = i;
            }
        }
        

        // Four cases follow: both sides in a treaty, only the attacker, only the receiver, or
        // neither. The treaty cases spread the friendship loss and enemy entries over every member
        // of the treaty group involved.
        if (attackerHasJoinPD)
        {
            if (receiverHasJoinPD)
            {
                List<int> listAttacker = Database.instance.listWorldTreaty[3][attackerTreatyIndex]
                    .listTreatyMembers;
                List<int> listReceiver = Database.instance.listWorldTreaty[3][receiverTreatyIndex]
                    .listTreatyMembers;


                // This first draw is always replaced by one of the branches below. Random.Range
                // with int arguments excludes the upper bound, so nuclear losses are 35 to 49 and
                // conventional losses are 8 to 12.
                int changeValue = Random.Range(35, 50);

                if (isNuclear)
                {
                    changeValue = Random.Range(35, 50);
                }
                else
                {
                    changeValue = Random.Range(8, 13);
                }

                // Every attacker-treaty member is paired with every receiver-treaty member.
                // Example: treaties of 3 and 4 members give 12 pairs, each losing the same
                // changeValue in both directions.
                for (int i = 0; i < listAttacker.Count; i++)
                {
                    for (int j = 0; j < listReceiver.Count; j++)
                    {
                        Database.instance.arCountryData[listAttacker[i]].friendship[listReceiver[j]] -= changeValue;
                        Database.instance.arCountryData[listReceiver[j]].friendship[listAttacker[i]] -= changeValue;

                        // The floor is checked only on the attacker's side of the pair, and when
                        // it triggers both directions are set to -50. Example: -45 and -30 minus
                        // 10 give -55 and -40, which both become -50.
                        if (Database.instance.arCountryData[listAttacker[i]].friendship[listReceiver[j]] < -50)
                        {
                            Database.instance.arCountryData[listAttacker[i]].friendship[listReceiver[j]] = -50;
                            Database.instance.arCountryData[listReceiver[j]].friendship[listAttacker[i]] = -50;
                        }


                        // A linear search for an existing EnemyData entry about this receiver
                        // member in the attacker member's list. It stops at the first match, so
                        // only one entry per enemy is refreshed.
                        int howManyEnemyList = Database.instance.arCountryData[listAttacker[i]].listEnemyData.Count;
                        bool enemyPrepared = false;
                        int index = -1;
                        for (int k = 0; k < howManyEnemyList; k++)
                        {
                            if (Database.instance.arCountryData[listAttacker[i]].listEnemyData[k].enemyCode ==
                                listReceiver[j])
                            {
                                enemyPrepared = true;
                                index = k;
                                break;
                            }
                        }

                        // A found entry has daysLeft reset to 7 and is written back at its index.
                        // Otherwise a new entry with 7 days is appended. Either way, after this
                        // step the list holds one entry for the pair that ends in 7 days.
                        if (enemyPrepared)
                        {
                            //이미 리스트에 들어있으므로 그냥 갱신
                            EnemyData eeeeeeeee = Database.instance.arCountryData[listAttacker[i]].listEnemyData[index];
                            eeeeeeeee.daysLeft = 7;
                            eeeeeeeee.enemyCode = listReceiver[j];
                            Database.instance.arCountryData[listAttacker[i]].listEnemyData[index] = eeeeeeeee;
                        }
                        else
                        {
                            //아직 리스트에 들어가 있지 않음. 들어감.
                            EnemyData eeeeeeee = new EnemyData();
                            eeeeeeee.daysLeft = 7;
                            eeeeeeee.enemyCode = listReceiver[j];

                            Database.instance.arCountryData[listAttacker[i]].listEnemyData.Add(eeeeeeee);
                        }

                        // The same find-or-add is done in the opposite direction, so the receiver
                        // member also lists the attacker member as an enemy with 7 days left.
                        int howManyEnemyList2 = Database.instance.arCountryData[listReceiver[j]].listEnemyData.Count;
                        bool enemyPrepared2 = false;
                        int index2 = -1;
                        for (int k = 0; k < howManyEnemyList2; k++)
                        {
                            if (Database.instance.arCountryData[listReceiver[j]].listEnemyData[k].enemyCode ==
                                listAttacker[i])
                            {
                                enemyPrepared2 = true;
                                index2 = k;
                                break;
                            }
                        }

                        if (enemyPrepared2)
                        {
                            //이미 리스트에 들어있으므로 그냥 갱신
                            EnemyData eeeeeeeee2 =
                                Database.instance.arCountryData[listReceiver[j]].listEnemyData[index2];
                            eeeeeeeee2.daysLeft = 7;
                            eeeeeeeee2.enemyCode = listAttacker[i];
                            Database.instance.arCountryData[listReceiver[j]].listEnemyData[index2] =
                                eeeeeeeee2;
                        }
                        else
                        {
                            //아직 리스트에 들어가 있지 않음. 들어감.
                            EnemyData eeeeeeee2 = new EnemyData();
                            eeeeeeee2.daysLeft = 7;
                            eeeeeeee2.enemyCode = listAttacker[i];

                            Database.instance.arCountryData[listReceiver[j]].listEnemyData.Add(eeeeeeee2);
                        }
                    }
                }
            }
            else
            {
                //여기는 리시버가 평화조약에 소속되어 있지 않을 때
                List<int> listAttacker = Database.instance.listWorldTreaty[3][attackerTreatyIndex]
                    .listTreatyMembers;

                // Only the attacker is in a treaty. Every member of that treaty loses the same
                // friendship with the single receiver, with the same -50 floor rule.
                int changeValue = 0;
                if (isNuclear)
                {
                    changeValue = Random.Range(35, 50);
                }
                else
                {
                    changeValue = Random.Range(8, 13);
                }

                for (int i = 0; i < listAttacker.Count; i++)
                {
                    Database.instance.arCountryData[listAttacker[i]].friendship[realReceiverCode] -= changeValue;
                    Database.instance.arCountryData[realReceiverCode].friendship[listAttacker[i]] -= changeValue;

                    if (Database.instance.arCountryData[listAttacker[i]].friendship[realReceiverCode] < -50)
                    {
                        Database.instance.arCountryData[listAttacker[i]].friendship[realReceiverCode] = -50;
                        Database.instance.arCountryData[realReceiverCode].friendship[listAttacker[i]] = -50;
                    }


                    // Each attacker-treaty member gets or refreshes a 7-day EnemyData entry naming
                    // the receiver.
                    int howManyEnemyList = Database.instance.arCountryData[listAttacker[i]].listEnemyData.Count;
                    bool enemyPrepared = false;
                    int index = -1;
                    for (int k = 0; k < howManyEnemyList; k++)
                    {
                        if (Database.instance.arCountryData[listAttacker[i]].listEnemyData[k].enemyCode ==
                            realReceiverCode)
                        {
                            enemyPrepared = true;
                            index = k;
                            break;
                        }
                    }

                    if (enemyPrepared)
                    {
                        //이미 리스트에 들어있으므로 그냥 갱신
                        EnemyData eeeeeeeee = Database.instance.arCountryData[listAttacker[i]].listEnemyData[index];
                        eeeeeeeee.daysLeft = 7;
                        eeeeeeeee.enemyCode = realReceiverCode;
                        Database.instance.arCountryData[listAttacker[i]].listEnemyData[index] = eeeeeeeee;
                    }
                    else
                    {
                        //아직 리스트에 들어가 있지 않음. 들어감.
                        EnemyData eeeeeeee = new EnemyData();
                        eeeeeeee.daysLeft = 7;
                        eeeeeeee.enemyCode = realReceiverCode;

                        Database.instance.arCountryData[listAttacker[i]].listEnemyData.Add(eeeeeeee);
                    }
                }
                
                // A second pass adds each attacker-treaty member to the receiver's enemy list. The
                // receiver therefore ends up with one entry per member of the attacking treaty,
                // not just one for the country that fired.
                for (int i = 0; i < listAttacker.Count; i++)
                {
                    bool enemyPrepared = false;
                    int index = -1;
                    for (int k = 0; k < Database.instance.arCountryData[realReceiverCode].listEnemyData.Count; k++)
                    {
                        if (Database.instance.arCountryData[realReceiverCode].listEnemyData[k].enemyCode == listAttacker[i])
                        {
                            enemyPrepared = true;
                            index = k;
                            break;
                        }
                    }

                    if (enemyPrepared)
                    {
                        //이미 리스트에 들어있으므로 그냥 갱신
                        EnemyData eeeeeeeee = Database.instance.arCountryData[realReceiverCode].listEnemyData[index];
                        eeeeeeeee.daysLeft = 7;
                        eeeeeeeee.enemyCode = listAttacker[i];
                        Database.instance.arCountryData[realReceiverCode].listEnemyData[index] = eeeeeeeee;
                    }
                    else
                    {
                        //아직 리스트에 들어가 있지 않음. 들어감.
                        EnemyData eeeeeeee = new EnemyData();
                        eeeeeeee.daysLeft = 7;
                        eeeeeeee.enemyCode = listAttacker[i];

                        Database.instance.arCountryData[realReceiverCode].listEnemyData.Add(eeeeeeee);
                    }
                }
            }
        }
        else
        {
            if (receiverHasJoinPD)
            {
                //여기는 어태커가 평화조약에 소속되어 있지 않고 리시버는 평화조약에 소속된 경우
                List<int> listReceiver = Database.instance.listWorldTreaty[3][receiverTreatyIndex]
                    .listTreatyMembers;

                // Only the receiver is in a treaty. This mirrors the previous branch, with the
                // lone attacker set against every member of the receiver's treaty.
                int changeValue = 0;
                if (isNuclear)
                {
                    changeValue = Random.Range(35, 50);
                }
                else
                {
                    changeValue = Random.Range(8, 13);
                }

                for (int i = 0; i < listReceiver.Count; i++)
                {
                    // Each receiver-treaty member and the attacker lose changeValue toward each
                    // other. The floor check uses the member's side and writes -50 to both.
                    Database.instance.arCountryData[listReceiver[i]].friendship[realAttackerCode] -= changeValue;
                    Database.instance.arCountryData[realAttackerCode].friendship[listReceiver[i]] -= changeValue;

                    if (Database.instance.arCountryData[listReceiver[i]].friendship[realAttackerCode] < -50)
                    {
                        Database.instance.arCountryData[listReceiver[i]].friendship[realAttackerCode] = -50;
                        Database.instance.arCountryData[realAttackerCode].friendship[listReceiver[i]] = -50;
                    }


                    int howManyEnemyList = Database.instance.arCountryData[listReceiver[i]].listEnemyData.Count;
                    bool enemyPrepared = false;
                    int index = -1;
                    for (int k = 0; k < howManyEnemyList; k++)
                    {
                        if (Database.instance.arCountryData[listReceiver[i]].listEnemyData[k].enemyCode ==
                            realAttackerCode)
                        {
                            enemyPrepared = true;
                            index = k;
                            break;
                        }
                    }

                    if (enemyPrepared)
                    {
                        //이미 리스트에 들어있으므로 그냥 갱신
                        EnemyData eeeeeeeee = Database.instance.arCountryData[listReceiver[i]].listEnemyData[index];
                        eeeeeeeee.daysLeft = 7;
                        eeeeeeeee.enemyCode = realAttackerCode;
                        Database.instance.arCountryData[listReceiver[i]].listEnemyData[index] = eeeeeeeee;
                    }
                    else
                    {
                        //아직 리스트에 들어가 있지 않음. 들어감.
                        EnemyData eeeeeeee = new EnemyData();
                        eeeeeeee.daysLeft = 7;
                        eeeeeeee.enemyCode = realAttackerCode;

                        Database.instance.arCountryData[listReceiver[i]].listEnemyData.Add(eeeeeeee);
                    }
                }
                
                // The attacker's own enemy list gains or refreshes one 7-day entry per
                // receiver-treaty member.
                for (int i = 0; i < listReceiver.Count; i++)
                {
                    bool enemyPrepared = false;
                    int index = -1;
                    for (int k = 0; k < Database.instance.arCountryData[realAttackerCode].listEnemyData.Count; k++)
                    {
                        if (Database.instance.arCountryData[realAttackerCode].listEnemyData[k].enemyCode == listReceiver[i])
                        {
                            enemyPrepared = true;
                            index = k;
                            break;
                        }
                    }

                    if (enemyPrepared)
                    {
                        //이미 리스트에 들어있으므로 그냥 갱신
                        EnemyData eeeeeeeee = Database.instance.arCountryData[realAttackerCode].listEnemyData[index];
                        eeeeeeeee.daysLeft = 7;
                        eeeeeeeee.enemyCode = listReceiver[i];
                        Database.instance.arCountryData[realAttackerCode].listEnemyData[index] = eeeeeeeee;
                    }
                    else
                    {
                        //아직 리스트에 들어가 있지 않음. 들어감.
                        EnemyData eeeeeeee = new EnemyData();
                        eeeeeeee.daysLeft = 7;
                        eeeeeeee.enemyCode = listReceiver[i];

                        Database.instance.arCountryData[realAttackerCode].listEnemyData.Add(eeeeeeee);
                    }
                }
            }
            else
            {
                //여기는 어태커와 리시버 둘다 평화조약에 소속되어 있지 않고 일반 국가들만 있을때.

                int changeValue = 0;
                if (isNuclear)
                {
                    changeValue = Random.Range(35, 50);
                }
                else
                {
                    changeValue = Random.Range(8, 13);
                }

                Database.instance.arCountryData[realAttackerCode].friendship[realReceiverCode] -= changeValue;
                Database.instance.arCountryData[realReceiverCode].friendship[realAttackerCode] -= changeValue;

                if (Database.instance.arCountryData[realAttackerCode].friendship[realReceiverCode] < -50)
                {
                    Database.instance.arCountryData[realAttackerCode].friendship[realReceiverCode] = -50;
                    Database.instance.arCountryData[realReceiverCode].friendship[realAttackerCode] = -50;
                }

                // Same find-or-add rule as the treaty branches: refresh daysLeft to 7 if the pair
                // is already listed, else append a new 7-day entry. It is done once per direction.
                int howManyEnemyList = Database.instance.arCountryData[realAttackerCode].listEnemyData.Count;
                bool enemyPrepared = false;
                int index = -1;
                for (int i = 0; i < howManyEnemyList; i++)
                {
                    if (Database.instance.arCountryData[realAttackerCode].listEnemyData[i].enemyCode ==
                        realReceiverCode)
                    {
                        enemyPrepared = true;
                        index = i;
                        break;
                    }
                }

                if (enemyPrepared)
                {
                    //이미 리스트에 들어있으므로 그냥 갱신
                    EnemyData eeeeeeeee = Database.instance.arCountryData[realAttackerCode].listEnemyData[index];
                    eeeeeeeee.daysLeft = 7;
                    eeeeeeeee.enemyCode = realReceiverCode;
                    Database.instance.arCountryData[realAttackerCode].listEnemyData[index] = eeeeeeeee;
                }
                else
                {
                    //아직 리스트에 들어가 있지 않음. 들어감.
                    EnemyData eeeeeeee = new EnemyData();
                    eeeeeeee.daysLeft = 7;
                    eeeeeeee.enemyCode = realReceiverCode;

                    Database.instance.arCountryData[realAttackerCode].listEnemyData.Add(eeeeeeee);
                }

                int howManyEnemyList2 = Database.instance.arCountryData[realReceiverCode].listEnemyData.Count;
                bool enemyPrepared2 = false;
                int index2 = -1;
                for (int i = 0; i < howManyEnemyList2; i++)
                {
                    if (Database.instance.arCountryData[realReceiverCode].listEnemyData[i].enemyCode ==
                        realAttackerCode)
                    {
                        enemyPrepared2 = true;
                        index2 = i;
                        break;
                    }
                }

                if (enemyPrepared2)
                {
                    //이미 리스트에 들어있으므로 그냥 갱신
                    EnemyData eeeeeeeee2 =
                        Database.instance.arCountryData[realReceiverCode].listEnemyData[index2];
                    eeeeeeeee2.daysLeft = 7;
                    eeeeeeeee2.enemyCode = realAttackerCode;
                    Database.instance.arCountryData[realReceiverCode].listEnemyData[index2] = eeeeeeeee2;
                }
                else
                {
                    //아직 리스트에 들어가 있지 않음. 들어감.
                    EnemyData eeeeeeee2 = new EnemyData();
                    eeeeeeee2.daysLeft = 7;
                    eeeeeeee2.enemyCode = realAttackerCode;

                    Database.instance.arCountryData[realReceiverCode].listEnemyData.Add(eeeeeeee2);
                }
            }
        }


        //정치 체제 안정성 수정
        float stabilityWeight = 1;

        // Receivers with political system codes 5 to 8 scale their stability loss by 1 minus
        // element 3 of that system's arEffectValue. Any other code keeps a weight of 1. Example: a
        // value of 0.2 there gives a weight of 0.8.
        if (Database.instance.arCountryData[realReceiverCode].politicalSystemCode == 5)
        {
            stabilityWeight =
                1f - StaticData.dicPoliticalSystemEffect[5].arEffectValue[3];
        }
        else if (Database.instance.arCountryData[realReceiverCode].politicalSystemCode == 6)
        {
            stabilityWeight =
                1f - StaticData.dicPoliticalSystemEffect[6].arEffectValue[3];
        }
        else if (Database.instance.arCountryData[realReceiverCode].politicalSystemCode == 7)
        {
            stabilityWeight =
                1f - StaticData.dicPoliticalSystemEffect[7].arEffectValue[3];
        }
        else if (Database.instance.arCountryData[realReceiverCode].politicalSystemCode == 8)
        {
            stabilityWeight =
                1f - StaticData.dicPoliticalSystemEffect[8].arEffectValue[3];
        }


        // attackerPopu is read but not used by the calculations below.
        double receiverPopu = Database.instance.arCountryData[realReceiverCode].countryPopulation;
        double attackerPopu = Database.instance.arCountryData[realAttackerCode].countryPopulation;


        if (isNuclear)
        {
            // Nuclear hits scale by 0.3 times 40,000,000 over the receiver's population, clamped
            // to 0.1..1.2. Example: 20,000,000 people gives 2, clamped to 1.2, for 0.36.
            // 400,000,000 gives 0.1, for 0.03. A population of 0 makes the double division
            // infinite, which clamps to 1.2.
            stabilityWeight *=
                (0.3f * Mathf.Clamp((float)(40000000 / receiverPopu), 0.1f, 1.2f));

            // The difficulty multiplier applies only when the player is the receiver: 0.25, 0.5,
            // 1, 1.2 or 1.5 from VeryEasy to VeryHard. AI-versus-AI hits are never scaled by
            // difficulty.
            if (realReceiverCode == Database.instance.myCountryCode)
            {
                if (gameDiffiulty == DifficultyLevel.VeryEasy)
                {
                    stabilityWeight *= 0.25f;
                }
                else if (gameDiffiulty == DifficultyLevel.Easy)
                {
                    stabilityWeight *= 0.5f;
                }
                else if (gameDiffiulty == DifficultyLevel.Normal)
                {
                }
                else if (gameDiffiulty == DifficultyLevel.Hard)
                {
                    stabilityWeight *= 1.2f;
                }
                else if (gameDiffiulty == DifficultyLevel.VeryHard)
                {
                    stabilityWeight *= 1.5f;
                }
            }


            //핵미사일인경우
            Database.instance.arCountryData[realReceiverCode].countryStability -= 5 * stabilityWeight;
        }
        else
        {
            // Conventional hits use 30,000,000 in the population ratio and the same 0.1..1.2
            // clamp. Example: 30,000,000 people gives 1, so the weight is 0.3 (times the
            // political-system factor).
            stabilityWeight *=
                (0.3f * Mathf.Clamp((float)(30000000 / receiverPopu), 0.1f, 1.2f));

            if (realReceiverCode == Database.instance.myCountryCode)
            {
                if (gameDiffiulty == DifficultyLevel.VeryEasy)
                {
                    stabilityWeight *= 0.25f;
                }
                else if (gameDiffiulty == DifficultyLevel.Easy)
                {
                    stabilityWeight *= 0.5f;
                }
                else if (gameDiffiulty == DifficultyLevel.Normal)
                {
                }
                else if (gameDiffiulty == DifficultyLevel.Hard)
                {
                    stabilityWeight *= 1.2f;
                }
                else if (gameDiffiulty == DifficultyLevel.VeryHard)
                {
                    stabilityWeight *= 1.5f;
                }
            }

            // Richer receivers lose less. The ratio of the receiver's GDPPC to worldAverageGDPPC
            // is clamped to 0.75..1.2 and divides the loss. Example: weight 0.3 at twice the
            // average GDPPC (clamped to 1.2) loses 0.25, and at half the average (clamped to 0.75)
            // loses 0.4.
            float weightByGDPPC = Mathf.Clamp((float)(Database.instance.arCountryData[realReceiverCode].GDPPC /
                                                      worldAverageGDPPC), 0.75f, 1.2f);

            Database.instance.arCountryData[realReceiverCode].countryStability -= stabilityWeight / weightByGDPPC;
        }

        // Refreshes the open country info panel only when it shows the receiver, so the lowered
        // stability appears immediately.
        if (OBJ_CountryInfoWindow.activeSelf && realReceiverCode == Database.instance.selectedCountryCode)
        {
            UpdateInformationWindow();
        }
    }


    /// <summary>
    /// Walks every country index in turn, one index per 0.02 s of unpaused time, and repaints its
    /// mesh. Example: 123 countries take about 2.5 s per full sweep. Nothing is painted while the
    /// attack window is open, and the player's own country is always skipped.
    /// </summary>
    IEnumerator AutoEnemyColor()
    {
        bool defaultColorProgress = false;
        while (true)
        {
            for (int i = 0; i < Database.instance.arCountryData.Length; i++)
            {
                yield return new WaitForSeconds(0.02f);
                yield return new WaitUntil(() => gameIsRunning);
                // Reset on each index so a decision made for one country never carries over to the
                // next.
                defaultColorProgress = false;

                //만약 전투창을 보고 있었다면 Material들을 갱신하지 않는다.
                if (!OBJ_AttackWindow.activeSelf)
                {
                    // Status-based painting happens only while the info window is closed.
                    // Treaty-partner painting below still runs when it is open.
                    if (!OBJ_CountryInfoWindow.activeSelf)
                    {
                        defaultColorProgress = true;
                    }

                    // The player's mesh is left as is here. AutoSetWar is what restores it to
                    // Mat_Nation_MyCountry.
                    if (i == Database.instance.myCountryCode)
                    {
                        continue;
                    }

                    bool funcallCompelete = false;


                    // A country that shares any treaty in listWorldTreaty[3] with the player is
                    // drawn with Mat_Nation_Ally whatever its countryStatus says.
                    for (int j = 0; j < Database.instance.listWorldTreaty[3].Count; j++)
                    {
                        if (Database.instance.listWorldTreaty[3][j].listTreatyMembers.Contains(i))
                        {
                            if (Database.instance.listWorldTreaty[3][j]
                                .listTreatyMembers.Contains(Database.instance.myCountryCode))
                            {
                                funcallCompelete = true;
                                break;
                            }
                        }
                    }

                    if (funcallCompelete)
                    {
                        //우리나라와 함께 평화조약에 가입되어 있는 경우
                        tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Ally;
                        // Cleared so the status switch below cannot overwrite the ally material
                        // just applied.
                        defaultColorProgress = false;
                    }


                    if (defaultColorProgress)
                    {
                        // Otherwise the material follows countryStatus one to one. A status not
                        // listed in the switch leaves the mesh unchanged.
                        switch (Database.instance.arCountryData[i].countryStatus)
                        {
                            case CountryStatus.Normal:
                                tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Normal;
                                break;
                            case CountryStatus.Ally:
                                tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Ally;
                                break;
                            case CountryStatus.Colony:
                                tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Colony;
                                break;
                            case CountryStatus.Dead:
                                tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Dead;
                                break;
                            case CountryStatus.Enemy:
                                tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Enemy;
                                break;
                            case CountryStatus.MyCountry:
                                tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_MyCountry;
                                break;
                            case CountryStatus.Puppet:
                                tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Puppet;
                                break;
                            case CountryStatus.NotUsed:
                                tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_None;
                                break;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Scans ordered pairs of countries for low friendship and turns some into mutual enemies. Each
    /// row i costs one 0.05 s wait, so a pass over 123 rows takes at least about 6 s. The first
    /// pass starts at currentFriendshipSearchingForWar, and every later pass starts at 0.
    /// </summary>
    IEnumerator AutoSetWar()
    {
        while (true)
        {
            for (int i = currentFriendshipSearchingForWar; i < 123; i++)
            {
                yield return new WaitForSeconds(0.05f);
                yield return new WaitUntil(() => gameIsRunning);


                // Only entries whose countryStatusItself is Country or Puppet take part, on both
                // the i and the j side. Other states are skipped without any friendship check.
                if (Database.instance.arCountryData[i].countryStatusItself == CountryStatusItself.Country ||
                    Database.instance.arCountryData[i].countryStatusItself == CountryStatusItself.Puppet)
                {
                    for (int j = 0; j < 123; j++)
                    {
                        if (Database.instance.arCountryData[j].countryStatusItself == CountryStatusItself.Country ||
                            Database.instance.arCountryData[j].countryStatusItself == CountryStatusItself.Puppet)
                        {
                            // Pairs of a country with itself are skipped. The treaty check that
                            // follows skips any pair sharing a treaty in listWorldTreaty[3], so
                            // treaty members never declare on each other here.
                            if (i != j) //자기자신이랑 친밀도가 낮지는 않을테니까 넘어간다.
                            {
                                bool funcallCompelete = false;

                                //같은 평화조약에 가입되어 있으면 스킵
                                
                                for (int k = 0; k < Database.instance.listWorldTreaty[3].Count; k++)
                                {
                                    if (Database.instance.listWorldTreaty[3][k]
                                        .listTreatyMembers.Contains(i))
                                    {
                                        if (Database.instance.listWorldTreaty[3][k]
                                            .listTreatyMembers.Contains(j))
                                        {
                                            funcallCompelete = true;
                                            break;
                                        }
                                    }
                                }

                                if (funcallCompelete)
                                {
                                    continue;
                                }


                                // Only i's friendship toward j is tested. Below -25, each pass has
                                // a 50% chance to act on the pair, so a hostile pair that misses
                                // now can be picked on a later pass or from the j,i side.
                                if (Database.instance.arCountryData[i].friendship[j] < -25
                                    && i != j && Random.Range(0f, 1f) < 0.50f)
                                {
                                    //Enemy 리스트에 넣는다.
                                    bool enemyPrepared = false;
                                    for (int k = 0; k < Database.instance.arCountryData[i].listEnemyData.Count; k++)
                                    {
                                        if (Database.instance.arCountryData[i].listEnemyData[k].enemyCode == j)
                                        {
                                            enemyPrepared = true;
                                            break;
                                        }
                                    }

                                    // New entries get 14 days. Unlike EnemyProgress, an existing
                                    // entry is left untouched, so its daysLeft is not refreshed
                                    // here.
                                    if (!enemyPrepared)
                                    {
                                        EnemyData eeeeeeee = new EnemyData();
                                        eeeeeeee.daysLeft = 14;
                                        eeeeeeee.enemyCode = j;

                                        Database.instance.arCountryData[i].listEnemyData.Add(eeeeeeee);
                                    }


                                    bool enemyPrepared2 = false;
                                    for (int k = 0; k < Database.instance.arCountryData[j].listEnemyData.Count; k++)
                                    {
                                        if (Database.instance.arCountryData[j].listEnemyData[k].enemyCode == i)
                                        {
                                            enemyPrepared2 = true;
                                            break;
                                        }
                                    }

                                    if (!enemyPrepared2)
                                    {
                                        EnemyData eeeeeeee2 = new EnemyData();
                                        eeeeeeee2.daysLeft = 14;
                                        eeeeeeee2.enemyCode = i;

                                        Database.instance.arCountryData[j].listEnemyData.Add(eeeeeeee2);
                                    }


                                    // When the player is i, the country j with its merged
                                    // countries and colonies becomes Enemy. Meshes are repainted
                                    // only if the attack window is closed, but status changes
                                    // either way.
                                    if (i == Database.instance.myCountryCode)
                                    {
                                        if (!OBJ_AttackWindow.activeSelf)
                                        {
                                            tsCountryOnEarth[j].GetComponent<MeshRenderer>().material =
                                                Mat_Nation_Enemy;
                                        }

                                        Database.instance.arCountryData[j].countryStatus = CountryStatus.Enemy;

                                        for (int k = 0;
                                            k < Database.instance.arCountryData[j].listMyMergedCountry.Count;
                                            k++)
                                        {
                                            int mergedCountry = Database.instance.arCountryData[j].listMyMergedCountry[k];
                                            if (!OBJ_AttackWindow.activeSelf)
                                            {
                                                tsCountryOnEarth[mergedCountry].GetComponent<MeshRenderer>().material =
                                                    Mat_Nation_Enemy;
                                            }

                                            Database.instance.arCountryData[mergedCountry].countryStatus = CountryStatus.Enemy;
                                        }

                                        for (int k = 0; k < Database.instance.arCountryData[j].listMyColony.Count; k++)
                                        {
                                            int colony = Database.instance.arCountryData[j].listMyColony[k];
                                            if (!OBJ_AttackWindow.activeSelf)
                                            {
                                                tsCountryOnEarth[colony].GetComponent<MeshRenderer>().material =
                                                    Mat_Nation_Enemy;
                                            }

                                            Database.instance.arCountryData[colony].countryStatus = CountryStatus.Enemy;
                                        }
                                    }

                                    // The mirror case, in which the player is j, marks i's whole
                                    // group as Enemy.
                                    if (j == Database.instance.myCountryCode)
                                    {
                                        if (!OBJ_AttackWindow.activeSelf)
                                        {
                                            tsCountryOnEarth[i].GetComponent<MeshRenderer>().material =
                                                Mat_Nation_Enemy;
                                        }

                                        Database.instance.arCountryData[i].countryStatus = CountryStatus.Enemy;

                                        for (int k = 0; k < Database.instance.arCountryData[i].listMyMergedCountry.Count;
                                            k++)
                                        {
                                            int mergedCountry = Database.instance.arCountryData[i].listMyMergedCountry[k];
                                            if (!OBJ_AttackWindow.activeSelf)
                                            {
                                                tsCountryOnEarth[mergedCountry].GetComponent<MeshRenderer>().material =
                                                    Mat_Nation_Enemy;
                                            }

                                            Database.instance.arCountryData[mergedCountry].countryStatus = CountryStatus.Enemy;
                                        }

                                        for (int k = 0; k < Database.instance.arCountryData[i].listMyColony.Count; k++)
                                        {
                                            int colony = Database.instance.arCountryData[i].listMyColony[k];
                                            if (!OBJ_AttackWindow.activeSelf)
                                            {
                                                tsCountryOnEarth[colony].GetComponent<MeshRenderer>().material =
                                                    Mat_Nation_Enemy;
                                            }

                                            Database.instance.arCountryData[colony].countryStatus = CountryStatus.Enemy;
                                        }
                                    }


                                    // After any hostility is added, the player's own mesh is put
                                    // back to Mat_Nation_MyCountry if it shows something else.
                                    if (tsCountryOnEarth[Database.instance.myCountryCode].GetComponent<MeshRenderer>()
                                            .material != Mat_Nation_MyCountry)
                                    {
                                        tsCountryOnEarth[Database.instance.myCountryCode].GetComponent<MeshRenderer>()
                                            .material = Mat_Nation_MyCountry;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // A completed pass resets the start row, so every later pass begins at the first
            // country.
            currentFriendshipSearchingForWar = 0;
        }
    }


    /// <summary>
    /// Watches autoBattleCurrently. It snapshots the value, waits 30 steps of 0.25 s (at least 7.5
    /// s, longer if the game pauses), and starts another AutoBattle coroutine only when the value
    /// is still the same after that span.
    /// </summary>
    IEnumerator AutoBattleBackupCo()
    {
        while (true)
        {
            int tempCurrently = autoBattleCurrently;
            for (int i = 0; i < 30; i++)
            {
                yield return new WaitForSeconds(0.25f);
                yield return new WaitUntil(() => gameIsRunning);
            }

            // Any change in the value during the wait, including one that returns to the same
            // number, counts as unchanged, so AutoBattle is started again in that case as well.
            if (tempCurrently == autoBattleCurrently)
            {
                StartCoroutine(AutoBattle());
            }
        }
    }
}

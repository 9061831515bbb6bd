/*
 * Runs the AI side of the war simulation as two endless coroutines and one setup method, all
 * reading and writing the shared country records in Database.instance. AutoBattle visits each
 * country in turn. Independent or puppet AI countries that have missiles act on a coin flip: they
 * prune their enemy list and sort the remaining enemies into those in direct missile range and
 * those reachable only through merged or colony territories. They then fire salvos of up to five
 * through SetMissileMultiple, and tech 402 can divert salvos aimed at the player. SetWarPattern
 * gives every country a random warPattern, and AutoSuddenWar combines that pattern with the
 * difficulty to occasionally set mutual friendship to -40. Both coroutines pause while
 * gameIsRunning is false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Runtime.InteropServices.ComTypes;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// 자동전투 로직 시작
    /// </summary>
    IEnumerator AutoBattle()
    {
        // Each pass of this endless loop visits every entry of arCountryData once. With at least
        // 0.04 s per visit, a sweep over 123 entries takes at least 4.92 s, and longer while the
        // game is paused. The coroutine has no exit of its own, so it keeps running until it is
        // stopped or its GameManager is disabled or destroyed.
        while(true)
        {
            for (int nCountryCode = 0; nCountryCode < Database.instance.arCountryData.Length; nCountryCode++)
            {
                // The fixed delay comes before the pause check. A country is therefore processed
                // only after the delay has elapsed and the game is running again, and the heavy
                // targeting work below is spread over many frames instead of running in one.
                yield return new WaitForSeconds(0.04f);
                yield return new WaitUntil(() => gameIsRunning == true);
                // autoBattleCurrently counts every visit, including visits to countries that then
                // do nothing because of their status, their missile stock or the 50% roll.
                autoBattleCurrently++;



                //  독립국가만
                if (Database.instance.arCountryData[nCountryCode].countryStatusItself == Database.CountryStatusItself.Independent ||
                    Database.instance.arCountryData[nCountryCode].countryStatusItself == Database.CountryStatusItself.Puppet)
                {
                    // 미사일 있고
                    if (Database.instance.arCountryData[nCountryCode].listMyMissiles[0].count > 0 &&
                        // 확률로 해당되는 국가
                        UnityEngine.Random.Range(0f, 1f) < 0.5f &&
                        // 내 국가 제외
                        nCountryCode != Database.instance.myCountryCode)
                    {
                        if (Database.instance.arCountryData[nCountryCode].listMyMissiles.Count < 1) continue;
                        // A country with no enemies does nothing this visit. `continue` moves to
                        // the next country code, which still waits out its own delay.
                        if (Database.instance.arCountryData[nCountryCode].listEnemyData.Count < 1) continue;


                        // 평화 / 동맹 예외처리
                        int iTargetCount = 0;
                        if (Database.instance.arCountryData[nCountryCode].listEnemyData.Count > 5) iTargetCount = 5;
                        else iTargetCount = Database.instance.arCountryData[nCountryCode].listEnemyData.Count;


                        // The search has no break, so when the country belongs to several groups
                        // in listWorldTreaty[3], nTreatyIndex ends on the last matching group.
                        // Only members of that one group are spared below.
                        int nTreatyIndex = -1;
                        bool isMine1 = false;
                        for (int i = 0; i < Database.instance.listWorldTreaty[3].Count; i++)
                        {
                            if (Database.instance.listWorldTreaty[3][i].listTreatyMembers.Contains(nCountryCode))
                            {
                                isMine1 = true;
                                nTreatyIndex = i;
                            }
                        }
                        if (isMine1)
                        {
                            // This removes every fellow member of that treaty group from the
                            // attacker's own listEnemyData. The change is permanent, so those
                            // countries stay off the enemy list for later visits too, not just for
                            // this volley.
                            for (int a = 0; a < Database.instance.arCountryData[nCountryCode].listEnemyData.Count; a++)
                            {
                                for (int i = 0; i < Database.instance.listWorldTreaty[3][nTreatyIndex].listTreatyMembers.Count; i++)
                                {
                                    if (Database.instance.arCountryData[nCountryCode].listEnemyData[a].enemyCode ==
                                        Database.instance.listWorldTreaty[3][nTreatyIndex].listTreatyMembers[i])
                                    {
                                        Database.instance.arCountryData[nCountryCode].listEnemyData.RemoveAt(a);
                                        // RemoveAt shifts the following entries down by one. The
                                        // a-- together with the outer a++ re-examines the entry
                                        // that slid into slot a. The break leaves the member scan
                                        // because the enemy it was checking is gone.
                                        a--;
                                        break;
                                    }
                                }
                            }
                        }




                        // listTargetCountry first collects every enemy that is still independent
                        // or a puppet. Out-of-range targets are moved out of it later, so by the
                        // time it is used it holds only enemies the home country can hit directly.
                        List<int> listTargetCountry = new List<int>();



                        // 대상국가 리스트 추가, 독립/괴뢰국가가 아닌 적국은 적국 목록에서 제거
                        for (int i = 0; i < Database.instance.arCountryData[nCountryCode].listEnemyData.Count; i++)
                        {
                            // enemyCode is used directly as an index into arCountryData, so every
                            // enemy entry must hold a valid country code.
                            int nEnemyCode = Database.instance.arCountryData[nCountryCode].listEnemyData[i].enemyCode;

                            // Enemies whose own status is neither independent nor puppet are not
                            // targeted. Every entry with their code is deleted from the attacker's
                            // enemy list instead.
                            if (Database.instance.arCountryData[nEnemyCode].countryStatusItself == Database.CountryStatusItself.Independent ||
                                Database.instance.arCountryData[nEnemyCode].countryStatusItself == Database.CountryStatusItself.Puppet)
                            {
                                listTargetCountry.Add(nEnemyCode);
                            }
                            else
                            {
                                for (int j = 0; j < Database.instance.arCountryData[nCountryCode].listEnemyData.Count; j++)
                                {
                                    if (Database.instance.arCountryData[nCountryCode].listEnemyData[j].enemyCode == nEnemyCode)
                                    {
                                        Database.instance.arCountryData[nCountryCode].listEnemyData.RemoveAt(j);
                                    }
                                }
                            }
                        }
                        // List.Remove deletes only the first occurrence. This drops the attacker's
                        // own code in case it appears among its enemies.
                        listTargetCountry.Remove(nCountryCode);








                        // 독립국가
                        // 공격 대상국가 리스트
                        List<int> listDefenseCountry = new List<int>();

                        // Only the first missile entry sets the range. The value is compared with
                        // Vector3.Angle results below, which are in degrees, so it acts as an
                        // angular bound.
                        float fMissileDistanceRange = Database.instance.arCountryData[nCountryCode].listMyMissiles[0].GetConvertedRange();



                        // 타겟 국가
                        // 내 국가 본토랑 멀다
                        List<AIOverseasAttackGroup> listForeverAlone = new List<AIOverseasAttackGroup>();
                        // Each target is tested once for direct range. Any target that fails the
                        // test yields at most one overseas group and is then removed from
                        // listTargetCountry.
                        for (int i = 0; i < listTargetCountry.Count; i++)
                        {
                            #region "조건 : 내 국가 본토에서 미사일 사정범위가 안된다. -> 타겟국가와 상대 국가의 병합 국가 또는 식민지에서 미사일 사정범위가 되는지. "


                            // 미사일 사정범위가 안된다.
                            if (Vector3.Angle(tsCountryOnEarth[listTargetCountry[i]].transform.position, tsCountryOnEarth[nCountryCode].transform.position) > fMissileDistanceRange)
                            {
                                // The overseas search runs in three stages, and a later stage runs
                                // only when the earlier ones found nothing. Stage one is home to
                                // target territory, stage two is attacker territory to target
                                // home, and stage three is attacker territory to target territory.
                                bool overseasReachable = false;
                                int overseasReachTargetCtyCode = -1;


                                // 타겟국가의 병합 국가와 거리 체크
                                for (int m = 0; m < Database.instance.arCountryData[listTargetCountry[i]].listMyMergedCountry.Count; m++)
                                {
                                    // The target's merged countries are tried first. The break
                                    // makes the first merged country within range of the
                                    // attacker's home the one chosen.
                                    if (Vector3.Angle(tsCountryOnEarth[Database.instance.arCountryData[listTargetCountry[i]].listMyMergedCountry[m]].transform.position,
                                        tsCountryOnEarth[nCountryCode].transform.position) < fMissileDistanceRange)
                                    {
                                        overseasReachTargetCtyCode = Database.instance.arCountryData[listTargetCountry[i]].listMyMergedCountry[m];
                                        overseasReachable = true;
                                        break;
                                    }
                                }

                                // 타겟국가의 식민지 국가와 거리 체크
                                if (!overseasReachable)
                                {
                                    for (int m = 0; m < Database.instance.arCountryData[listTargetCountry[i]].listMyColony.Count; m++)
                                    {
                                        // This colony loop has no break, so when several of the
                                        // target's colonies are in range, the last one in list
                                        // order is kept.
                                        if (Vector3.Angle(tsCountryOnEarth[Database.instance.arCountryData[listTargetCountry[i]].listMyColony[m]].transform.position,
                                            tsCountryOnEarth[nCountryCode].transform.position) < fMissileDistanceRange)
                                        {
                                            overseasReachTargetCtyCode = Database.instance.arCountryData[listTargetCountry[i]].listMyColony[m];
                                            overseasReachable = true;
                                        }
                                    }
                                }



                                // 해외 영토 사거리에 들어가져 있음
                                if (overseasReachable)
                                {
                                    // Stage one result: the home country itself launches, aimed at
                                    // the reachable merged country or colony of the enemy.
                                    AIOverseasAttackGroup attackGroup = new AIOverseasAttackGroup();
                                    attackGroup.attackingOverseasCountryCode = nCountryCode;
                                    attackGroup.targetCountryCode = overseasReachTargetCtyCode;
                                    listForeverAlone.Add(attackGroup);
                                }
                                else
                                {
                                    // Stage two looks for one of the attacker's own merged
                                    // countries, then colonies, that lies within range of the
                                    // enemy's home position.
                                    bool overseasReachable2 = false;
                                    int overseasReachTargetCtyCode2 = -1;



                                    // 내 국가의 병합 국가와 거리 체크
                                    for (int m = 0; m < Database.instance.arCountryData[nCountryCode].listMyMergedCountry.Count; m++)
                                    {
                                        if (Vector3.Angle(tsCountryOnEarth[Database.instance.arCountryData[nCountryCode].listMyMergedCountry[m]].transform.position,
                                            tsCountryOnEarth[listTargetCountry[i]].transform.position) < fMissileDistanceRange)
                                        {
                                            overseasReachTargetCtyCode2 = Database.instance.arCountryData[nCountryCode].listMyMergedCountry[m];
                                            overseasReachable2 = true; overseasReachTargetCtyCode2 = Database.instance.arCountryData[nCountryCode].listMyMergedCountry[m];
                                            break;
                                        }
                                    }
                                    // 내 국가의 식민지 국가와 거리 체크
                                    if (!overseasReachable2)
                                    {
                                        for (int m = 0; m < Database.instance.arCountryData[nCountryCode].listMyColony.Count; m++)
                                        {
                                            if (Vector3.Angle(tsCountryOnEarth[Database.instance.arCountryData[nCountryCode].listMyColony[m]].transform.position,
                                                tsCountryOnEarth[listTargetCountry[i]].transform.position) < fMissileDistanceRange)
                                            {
                                                overseasReachTargetCtyCode2 = Database.instance.arCountryData[nCountryCode].listMyColony[m];
                                                overseasReachable2 = true;
                                                break;
                                            }
                                        }
                                    }

                                    // 병합국가() or 식민지 국가() 순서
                                    if (overseasReachable2)
                                    {
                                        // Stage two result: the attacker's territory launches,
                                        // aimed at the enemy's home country.
                                        AIOverseasAttackGroup attackGroup = new AIOverseasAttackGroup();
                                        attackGroup.attackingOverseasCountryCode = overseasReachTargetCtyCode2;
                                        attackGroup.targetCountryCode = listTargetCountry[i];
                                        listForeverAlone.Add(attackGroup);
                                    }
                                    // 양쪽다 모 국가끼리
                                    // -> 양쪽다 해외영토 리스트 체크 (처음 사정거리에 들어온 국가가 출격국 이 되도록)
                                    else
                                    {
                                        // Stage three pairs the attacker's territories with the
                                        // enemy's in the order merged×merged, merged×colony,
                                        // colony×merged, colony×colony. Every loop condition tests
                                        // !doubleOverseasReachable, so after the first match all
                                        // remaining loops stop and at most one group is added. If
                                        // nothing matches, this target gets no group at all.
                                        bool doubleOverseasReachable = false;
                                        for (int m = 0; m < Database.instance.arCountryData[nCountryCode].listMyMergedCountry.Count && !doubleOverseasReachable; m++)
                                        {
                                            for (int n = 0; n < Database.instance.arCountryData[listTargetCountry[i]].listMyMergedCountry.Count && !doubleOverseasReachable; n++)
                                            {
                                                if (Vector3.Angle(tsCountryOnEarth[Database.instance.arCountryData[nCountryCode].listMyMergedCountry[m]].transform.position,
                                                    tsCountryOnEarth[Database.instance.arCountryData[listTargetCountry[i]].listMyMergedCountry[n]].transform.position) < fMissileDistanceRange)
                                                {
                                                    AIOverseasAttackGroup attackGroup = new AIOverseasAttackGroup();
                                                    attackGroup.attackingOverseasCountryCode = Database.instance.arCountryData[nCountryCode].listMyMergedCountry[m];
                                                    attackGroup.targetCountryCode = Database.instance.arCountryData[listTargetCountry[i]].listMyMergedCountry[n];
                                                    listForeverAlone.Add(attackGroup);
                                                    doubleOverseasReachable = true;
                                                    break;
                                                }
                                            }

                                            for (int n = 0; n < Database.instance.arCountryData[listTargetCountry[i]].listMyColony.Count && !doubleOverseasReachable; n++)
                                            {
                                                if (Vector3.Angle(tsCountryOnEarth[Database.instance.arCountryData[nCountryCode].listMyMergedCountry[m]].transform.position,
                                                    tsCountryOnEarth[Database.instance.arCountryData[listTargetCountry[i]].listMyColony[n]].transform.position) < fMissileDistanceRange)
                                                {
                                                    AIOverseasAttackGroup attackGroup = new AIOverseasAttackGroup();
                                                    attackGroup.attackingOverseasCountryCode = Database.instance.arCountryData[nCountryCode].listMyMergedCountry[m];
                                                    attackGroup.targetCountryCode = Database.instance.arCountryData[listTargetCountry[i]].listMyColony[n];
                                                    listForeverAlone.Add(attackGroup);
                                                    doubleOverseasReachable = true;
                                                    break;
                                                }
                                            }
                                        }

                                        for (int m = 0; m < Database.instance.arCountryData[nCountryCode].listMyColony.Count && !doubleOverseasReachable; m++)
                                        {
                                            for (int n = 0; n < Database.instance.arCountryData[listTargetCountry[i]].listMyMergedCountry.Count && !doubleOverseasReachable; n++)
                                            {
                                                if (Vector3.Angle(tsCountryOnEarth[Database.instance.arCountryData[nCountryCode].listMyColony[m]].transform.position,
                                                    tsCountryOnEarth[Database.instance.arCountryData[listTargetCountry[i]].listMyMergedCountry[n]].transform.position) < fMissileDistanceRange)
                                                {
                                                    AIOverseasAttackGroup attackGroup = new AIOverseasAttackGroup();
                                                    attackGroup.attackingOverseasCountryCode = Database.instance.arCountryData[nCountryCode].listMyColony[m];
                                                    attackGroup.targetCountryCode = Database.instance.arCountryData[listTargetCountry[i]].listMyMergedCountry[n];
                                                    listForeverAlone.Add(attackGroup);
                                                    doubleOverseasReachable = true;
                                                    break;
                                                }
                                            }

                                            for (int n = 0; n < Database.instance.arCountryData[listTargetCountry[i]].listMyColony.Count && !doubleOverseasReachable; n++)
                                            {
                                                if (Vector3.Angle(tsCountryOnEarth[Database.instance.arCountryData[nCountryCode].listMyColony[m]].transform.position,
                                                    tsCountryOnEarth[Database.instance.arCountryData[listTargetCountry[i]].listMyColony[n]].transform.position) < fMissileDistanceRange)
                                                {
                                                    AIOverseasAttackGroup attackGroup = new AIOverseasAttackGroup();
                                                    attackGroup.attackingOverseasCountryCode = Database.instance.arCountryData[nCountryCode].listMyColony[m];
                                                    attackGroup.targetCountryCode = Database.instance.arCountryData[listTargetCountry[i]].listMyColony[n];
                                                    listForeverAlone.Add(attackGroup);
                                                    doubleOverseasReachable = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                                // Every out-of-range target leaves the direct list whether or not
                                // an overseas group was found. The i-- keeps the loop from
                                // skipping the element that shifts into slot i.
                                listTargetCountry.Remove(listTargetCountry[i]);
                                i--;
                            }
                            #endregion
                        }




                        // 타겟 국가() - 추가 제거. 
                        // 모 국가와 병합된 국가 안전.
                        for (int m = 0; m < listTargetCountry.Count; m++)
                        {
                            // The attacker's own merged countries and colonies are never fired on
                            // directly from home, even if they are listed as enemies.
                            if (Database.instance.arCountryData[nCountryCode].listMyMergedCountry.Contains(listTargetCountry[m]))
                            {
                                listTargetCountry.Remove(listTargetCountry[m]);
                            }
                        }

                        // 모국가 식민지 국가 안전.
                        for (int m = 0; m < listTargetCountry.Count; m++)
                        {
                            if (Database.instance.arCountryData[nCountryCode].listMyColony.Contains(listTargetCountry[m]))
                            {
                                listTargetCountry.Remove(listTargetCountry[m]);
                            }
                        }



                        // When no direct target is left, `continue` also skips the three overseas
                        // firing loops below. Any groups just placed in listForeverAlone are then
                        // dropped without firing.
                        if (listTargetCountry.Count < 1) continue;


                        // The integer overload of Random.Range excludes its maximum, so this picks
                        // 1 to Count targets. For example, with Count 3 it picks 1, 2 or 3
                        // targets. Each pick is removed from listTargetCountry, so no country is
                        // chosen twice.
                        iTargetCount = UnityEngine.Random.Range(1, listTargetCountry.Count + 1);
                        for (int i = 0; i < iTargetCount; i++)
                        {
                            int n = listTargetCountry[UnityEngine.Random.Range(0, listTargetCountry.Count)];
                            listDefenseCountry.Add(n);
                            listTargetCountry.Remove(n);
                        }




                        // 01 외교관계 
                        for (int i = 0; i < listDefenseCountry.Count; i++)
                        {
                            // The salvo size is the smaller of 5 and the current stock of the
                            // first missile entry, read again for each target. For example, a
                            // stock of 3 gives 3 and a stock of 12 gives 5.
                            int iFireCnt;
                            if (Database.instance.arCountryData[nCountryCode].listMyMissiles[0].count > 5) iFireCnt = 5;
                            else iFireCnt = Database.instance.arCountryData[nCountryCode].listMyMissiles[0].count;

                            // AI targets are fired on straight from the attacker's home. The final
                            // false marks a home launch, as opposed to the true used for territory
                            // launches below.
                            if (listDefenseCountry[i] != Database.instance.myCountryCode)
                            {
                                SetMissileMultiple(listDefenseCountry[i], iFireCnt, nCountryCode, false);
                            }
                            else
                            {
                                // A salvo aimed at the player can be diverted only while tech 402
                                // is active in dicTechActivation. Otherwise it hits the player as
                                // planned.
                                if (dicTechActivation[402])
                                {
                                    // The player country's current level of tech 402 indexes
                                    // listTechEffectByLevel, so the level must lie within that
                                    // list.
                                    int nEspTechLevel = Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[402].currentTechLevel;
                                    // The effect is read as a percentage. For example, an effect
                                    // of 25 gives nChanceValue 0.75. A roll above 0.75 then
                                    // succeeds about 25% of the time.
                                    float nChanceValue = 1 - (StaticData.dicTechTable[402].listTechEffectByLevel[nEspTechLevel] * 0.01f);

                                    if (UnityEngine.Random.Range(0f, 1f) > nChanceValue)
                                    {
                                        int nTargetCountryCode = listDefenseCountry[i];


                                        // 대체 국가 지정 ...
                                        List<int> listSubTargetCountry = new List<int>();
                                        // Substitute candidates are codes 0 to 122 that are
                                        // independent or puppet, other than the player, and lie
                                        // less than 5 world units from the attacker's home. This
                                        // test uses Vector3.Distance on world positions, not the
                                        // angular range used for targeting.
                                        for (int j = 0; j < 123; j++)
                                        {
                                            if (Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Independent ||
                                                Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Puppet)
                                            {
                                                if (Vector3.Distance(tsCountryOnEarth[j].position, tsCountryOnEarth[nCountryCode].position) < 5f && j != Database.instance.myCountryCode)
                                                {
                                                    listSubTargetCountry.Add(j);
                                                }
                                            }
                                        }

                                        // If a substitute exists, one is chosen at random, a
                                        // hacking news item is credited to the attacker, the salvo
                                        // goes to the substitute and a sound plays. With no
                                        // candidates, the salvo still hits the player.
                                        if (listSubTargetCountry.Count > 0)
                                        {
                                            nTargetCountryCode = listSubTargetCountry[UnityEngine.Random.Range(0, listSubTargetCountry.Count)];

                                            AddNews(nCountryCode,
                                                GameManager.LocalizationUI.GetItem("MissileHackingSuccessMessage"));
                                            SetMissileMultiple(nTargetCountryCode, iFireCnt, nCountryCode, false);

                                            PlayHackingSuccessSound();
                                        }
                                        else
                                        {
                                            // No nearby substitute exists, so the diversion fails
                                            // silently and the player is hit.
                                            SetMissileMultiple(listDefenseCountry[i], iFireCnt, nCountryCode, false);
                                        }
                                    }
                                    else
                                    {
                                        SetMissileMultiple(listDefenseCountry[i], iFireCnt, nCountryCode, false);
                                    }
                                }
                                else
                                {
                                    SetMissileMultiple(listDefenseCountry[i], iFireCnt, nCountryCode, false);
                                }
                            }
                        }


                        // 01-1 본토에서 해외영토로 발사
                        for (int i = 0; i < listForeverAlone.Count; i++)
                        {
                            // 내 국가 본토에서 발사하는 것
                            if (listForeverAlone[i].attackingOverseasCountryCode == nCountryCode)
                            {
                                // Home-launched groups all come from stage one, whose targets are
                                // merged countries or colonies. The status test lets a group fire
                                // only while its target is still neither independent nor puppet at
                                // firing time.
                                if (Database.instance.arCountryData[listForeverAlone[i].targetCountryCode].countryStatusItself != Database.CountryStatusItself.Independent &&
                                    Database.instance.arCountryData[listForeverAlone[i].targetCountryCode].countryStatusItself != Database.CountryStatusItself.Puppet)
                                {
                                    int iFireCnt;
                                    if (Database.instance.arCountryData[nCountryCode].listMyMissiles[0].count > 5) iFireCnt = 5;
                                    else iFireCnt = Database.instance.arCountryData[nCountryCode].listMyMissiles[0].count;


                                    // Any target other than the player's code is hit from the home
                                    // country with the home-launch flag false.
                                    if (listForeverAlone[i].targetCountryCode != Database.instance.myCountryCode)
                                    {
                                        SetMissileMultiple(listForeverAlone[i].targetCountryCode, iFireCnt, nCountryCode, false);
                                    }
                                    // 나(플레이어)에게 쏘기 vs 해킹 성공
                                    else
                                    {
                                        // This is the same tech 402 diversion as above.
                                        // Substitutes are again measured from the attacker's home,
                                        // because that is where this salvo launches.
                                        if (dicTechActivation[402])
                                        {
                                            int nEspTechLevel = Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[402].currentTechLevel;
                                            float nChanceValue = 1 - (StaticData.dicTechTable[402].listTechEffectByLevel[nEspTechLevel] * 0.01f);

                                            if (UnityEngine.Random.Range(0f, 1f) > nChanceValue)
                                            {
                                                int nTargetCountryCode = listForeverAlone[i].attackingOverseasCountryCode;


                                                // 대체 국가 지정 ...
                                                List<int> listSubTargetCountry = new List<int>();
                                                for (int j = 0; j < 123; j++)
                                                {
                                                    if (Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Independent ||
                                                        Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Puppet)
                                                    {
                                                        if (Vector3.Distance(tsCountryOnEarth[j].position, tsCountryOnEarth[nCountryCode].position) < 5f && j != Database.instance.myCountryCode)
                                                        {
                                                            listSubTargetCountry.Add(j);
                                                        }
                                                    }
                                                }

                                                if (listSubTargetCountry.Count > 0)
                                                {
                                                    nTargetCountryCode = listSubTargetCountry[UnityEngine.Random.Range(0, listSubTargetCountry.Count)];

                                                    AddNews(nCountryCode,
                                                        GameManager.LocalizationUI.GetItem("MissileHackingSuccessMessage"));
                                                    SetMissileMultiple(nTargetCountryCode, iFireCnt, nCountryCode, false);

                                                    PlayHackingSuccessSound();
                                                }
                                                else
                                                {
                                                    // No substitute was found, so the salvo keeps its
                                                    // original territory target.
                                                    SetMissileMultiple(listForeverAlone[i].targetCountryCode, iFireCnt, nCountryCode, false);
                                                }
                                            }
                                            else
                                            {
                                                SetMissileMultiple(listForeverAlone[i].targetCountryCode, iFireCnt, nCountryCode, false);
                                            }
                                        }
                                        else
                                        {
                                            SetMissileMultiple(listForeverAlone[i].targetCountryCode, iFireCnt, nCountryCode, false);
                                        }
                                    }
                                }
                            }
                        }


                        // 01-2 해외영토에서 발사
                        for (int i = 0; i < listForeverAlone.Count; i++)
                        {
                            // This loop handles only groups launched from the attacker's
                            // territories, which come from stages two and three.
                            if (listForeverAlone[i].attackingOverseasCountryCode != nCountryCode)
                            {
                                // Groups whose target is a territory, from stage three, are
                                // skipped here and handled by the next loop. Only stage-two groups
                                // aimed at an independent or puppet home fire in this loop.
                                if (Database.instance.arCountryData[listForeverAlone[i].targetCountryCode].countryStatusItself != Database.CountryStatusItself.Independent
                                    && Database.instance.arCountryData[listForeverAlone[i].targetCountryCode].countryStatusItself != Database.CountryStatusItself.Puppet
                                    )
                                {
                                    continue;
                                }

                                int iFireCnt;
                                if (Database.instance.arCountryData[nCountryCode].listMyMissiles[0].count > 5) iFireCnt = 5;
                                else iFireCnt = Database.instance.arCountryData[nCountryCode].listMyMissiles[0].count;

                                if (listForeverAlone[i].targetCountryCode != Database.instance.myCountryCode)
                                {
                                    // The launching code is the attacker's territory, and the
                                    // final true marks the launch as coming from overseas. The
                                    // salvo size is still taken from nCountryCode's missile stock.
                                    SetMissileMultiple(listForeverAlone[i].targetCountryCode, iFireCnt, listForeverAlone[i].attackingOverseasCountryCode, true);
                                }
                                else
                                {
                                    if (dicTechActivation[402])
                                    {
                                        int nEspTechLevel = Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[402].currentTechLevel;
                                        float nChanceValue = 1 - (StaticData.dicTechTable[402].listTechEffectByLevel[nEspTechLevel] * 0.01f);

                                        if (UnityEngine.Random.Range(0f, 1f) > nChanceValue)
                                        {
                                            int nTargetCountryCode = listForeverAlone[i].targetCountryCode;


                                            // 대체 국가 지정 ...
                                            List<int> listSubTargetCountry = new List<int>();
                                            for (int j = 0; j < 123; j++)
                                            {
                                                if (Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Independent ||
                                                    Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Puppet)
                                                {
                                                    // Substitutes must lie within 5 world units of the
                                                    // launching territory rather than the attacker's
                                                    // home.
                                                    if (Vector3.Distance(tsCountryOnEarth[j].position, tsCountryOnEarth[listForeverAlone[i].attackingOverseasCountryCode].position) < 5f && j != Database.instance.myCountryCode)
                                                    {
                                                        listSubTargetCountry.Add(j);
                                                    }
                                                }
                                            }

                                            if (listSubTargetCountry.Count > 0)
                                            {
                                                nTargetCountryCode = listSubTargetCountry[UnityEngine.Random.Range(0, listSubTargetCountry.Count)];

                                                // The hacking news is credited to nCountryCode even
                                                // though the salvo was launched from one of its
                                                // territories.
                                                AddNews(nCountryCode,
                                                    GameManager.LocalizationUI.GetItem("MissileHackingSuccessMessage"));
                                                SetMissileMultiple(nTargetCountryCode, iFireCnt, listForeverAlone[i].attackingOverseasCountryCode, true);

                                                PlayHackingSuccessSound();
                                            }
                                            else
                                            {
                                                SetMissileMultiple(listForeverAlone[i].targetCountryCode, iFireCnt, listForeverAlone[i].attackingOverseasCountryCode, true);
                                            }
                                        }
                                        else
                                        {
                                            SetMissileMultiple(listForeverAlone[i].targetCountryCode, iFireCnt, listForeverAlone[i].attackingOverseasCountryCode, true);
                                        }
                                    }
                                    else
                                    {
                                        SetMissileMultiple(listForeverAlone[i].targetCountryCode, iFireCnt, listForeverAlone[i].attackingOverseasCountryCode, true);
                                    }
                                }
                            }
                        }


                        // 01-3 [타겟국가 == 내 국가] 또는 [타겟국가의 모국 == 내 국가]
                        for (int i = 0; i < listForeverAlone.Count; i++)
                        {
                            // This final loop fires the stage-three groups: territory launcher and
                            // territory target, meaning a target that is neither independent nor
                            // puppet.
                            if (listForeverAlone[i].attackingOverseasCountryCode != nCountryCode)
                            {
                                if (Database.instance.arCountryData[listForeverAlone[i].targetCountryCode].countryStatusItself != Database.CountryStatusItself.Independent
                                    && Database.instance.arCountryData[listForeverAlone[i].targetCountryCode].countryStatusItself != Database.CountryStatusItself.Puppet
                                    )
                                {
                                    int iFireCnt;
                                    if (Database.instance.arCountryData[nCountryCode].listMyMissiles[0].count > 5) iFireCnt = 5;
                                    else iFireCnt = Database.instance.arCountryData[nCountryCode].listMyMissiles[0].count;


                                    // The tech 402 diversion applies only when the target appears
                                    // in the player's merged list or colony list. The target code
                                    // is not compared with myCountryCode itself in this loop.
                                    bool IsTargetPlayerColony = false;
                                    for (int j = 0; j < Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Count; j++)
                                    {
                                        if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry[j] == listForeverAlone[i].targetCountryCode)
                                        {
                                            IsTargetPlayerColony = true;
                                            break;
                                        }
                                    }
                                    if (!IsTargetPlayerColony)
                                    {
                                        for (int j = 0; j < Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Count; j++)
                                        {
                                            if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony[j] == listForeverAlone[i].targetCountryCode)
                                            {
                                                IsTargetPlayerColony = true;
                                                break;
                                            }
                                        }
                                    }


                                    if (!IsTargetPlayerColony)
                                    {
                                        // The target belongs to an AI country, so it is hit with
                                        // no diversion roll.
                                        SetMissileMultiple(listForeverAlone[i].targetCountryCode, iFireCnt, listForeverAlone[i].attackingOverseasCountryCode, true);
                                    }
                                    else
                                    {
                                        if (dicTechActivation[402])
                                        {
                                            int nEspTechLevel = Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[402].currentTechLevel;
                                            float nChanceValue = 1 - (StaticData.dicTechTable[402].listTechEffectByLevel[nEspTechLevel] * 0.01f);

                                            if (UnityEngine.Random.Range(0f, 1f) > nChanceValue)
                                            {
                                                int nTargetCountryCode = listForeverAlone[i].targetCountryCode;


                                                // 대체 국가 지정 ...
                                                List<int> listSubTargetCountry = new List<int>();
                                                for (int j = 0; j < 123; j++)
                                                {
                                                    if (Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Independent ||
                                                        Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Puppet)
                                                    {
                                                        // As in the previous loop, substitutes are measured
                                                        // from the launching territory.
                                                        if (Vector3.Distance(tsCountryOnEarth[j].position, tsCountryOnEarth[listForeverAlone[i].attackingOverseasCountryCode].position) < 5f && j != Database.instance.myCountryCode)
                                                        {
                                                            listSubTargetCountry.Add(j);
                                                        }
                                                    }
                                                }

                                                if (listSubTargetCountry.Count > 0)
                                                {
                                                    nTargetCountryCode = listSubTargetCountry[UnityEngine.Random.Range(0, listSubTargetCountry.Count)];

                                                    AddNews(nCountryCode,
                                                        GameManager.LocalizationUI.GetItem("MissileHackingSuccessMessage"));
                                                    SetMissileMultiple(nTargetCountryCode, iFireCnt, listForeverAlone[i].attackingOverseasCountryCode, true);

                                                    PlayHackingSuccessSound();
                                                }
                                                else
                                                {
                                                    SetMissileMultiple(listForeverAlone[i].targetCountryCode, iFireCnt, listForeverAlone[i].attackingOverseasCountryCode, true);
                                                }
                                            }
                                            else
                                            {
                                                SetMissileMultiple(listForeverAlone[i].targetCountryCode, iFireCnt, listForeverAlone[i].attackingOverseasCountryCode, true);
                                            }
                                        }
                                        else
                                        {
                                            SetMissileMultiple(listForeverAlone[i].targetCountryCode, iFireCnt, listForeverAlone[i].attackingOverseasCountryCode, true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }



    /// <summary>
    /// Gives codes 0 to 122 a fresh random warPattern, overwriting any earlier value. A roll below
    /// 0.1 gives Aggressive (about 10%), below 0.75 gives Normal (about 65%), and anything else
    /// gives Defensive (about 25%). For example, a roll of 0.42 yields Normal. AutoSuddenWar reads
    /// these patterns to decide which countries may start conflicts.
    /// </summary>
    private void SetWarPattern()
    {
        for(int i = 0; i < 123; i++){
            // This is the float overload of Random.Range, so the roll can be any value from 0 to
            // 1, and each threshold splits the range by proportion.
            float typeVal = UnityEngine.Random.Range(0f, 1f);

            if(typeVal < 0.1f){ 
                Database.instance.arCountryData[i].warPattern = Database.WarPattern.Aggressive;
            }else if (typeVal < 0.75f){
                Database.instance.arCountryData[i].warPattern = Database.WarPattern.Normal;
            }else{
                Database.instance.arCountryData[i].warPattern = Database.WarPattern.Defensive;
            }
        }
    }



    /// <summary>
    /// 랜덤 전쟁 로직 시작
    /// </summary>
    IEnumerator AutoSuddenWar()
    {
        // normalMax and aggMax are the denominators of the per-visit chance that a country starts
        // a conflict. normalMax is reassigned from the difficulty at the start of every sweep. A
        // difficulty not listed keeps the previous sweep's value, which is 360 on the first sweep.
        int normalMax = 360;
        while (true)
        {
            switch (gameDiffiulty)
            {
                // Easier levels use larger denominators and therefore rarer conflicts. For
                // example, VeryEasy gives 1/1440 per visit while VeryHard gives 1/580.
                case Database.DifficultyLevel.VeryEasy: normalMax = 1440; break;
                case Database.DifficultyLevel.Easy: normalMax = 1000; break;
                case Database.DifficultyLevel.Normal: normalMax = 720; break;
                case Database.DifficultyLevel.Hard: normalMax = 600; break;
                case Database.DifficultyLevel.VeryHard: normalMax = 580; break;
            }

            // Unlike normalMax, aggMax is reset to 60 at the start of every sweep, so an unlisted
            // difficulty always gets 60 here.
            int aggMax = 60;
            switch (gameDiffiulty)
            {
                case Database.DifficultyLevel.VeryEasy: aggMax = 320; break;
                case Database.DifficultyLevel.Easy: aggMax = 280; break;
                case Database.DifficultyLevel.Normal: aggMax = 240; break;
                case Database.DifficultyLevel.Hard: aggMax = 200; break;
                case Database.DifficultyLevel.VeryHard: aggMax = 160; break;
            }


            // 국가 선정



            // 무작위 전쟁 대상국(국가) 선정 시도. 후보는 (0 ~ 123)의 국가
            for (int i = 0; i < 123; i++)
            {
                // With at least 0.15 s per country, one sweep over 123 codes lasts at least 18.45
                // s. Difficulty changes take effect only at the start of the next sweep.
                yield return new WaitForSeconds(0.15f);
                yield return new WaitUntil(() => gameIsRunning == true);




                // The player's country never starts a conflict here. Only fully independent
                // countries initiate, though puppets can still be chosen as targets below.
                if (i != Database.instance.myCountryCode)
                {
                    // 선정국가 : 마이너국가
                    if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Independent)
                    {


                        // 전쟁 선언하기 



                        // 전쟁 공포 아님
                        if (Database.instance.arCountryData[i].warPattern == Database.WarPattern.Normal)
                        {
                            // 전쟁 1개당 확률
                            if (Database.instance.arCountryData[i].listEnemyData.Count == 0)
                            {
                                // The integer Random.Range excludes normalMax, so the roll hits 0
                                // with probability 1/normalMax. On Normal difficulty that is 1/720
                                // per visit, about once per 720 sweeps. This branch runs only for
                                // countries that currently have no enemies.
                                int dnsRandWarDecVal = UnityEngine.Random.Range(0, normalMax);


                                if (dnsRandWarDecVal == 0)
                                {
                                    List<int> dnsRandomTarget = new List<int>();
                                    // The scan starts at a random code and wraps modulo 123, so
                                    // candidates are not biased toward low codes. For example,
                                    // with start 121 and i = 0, it checks 121, then 122, skips 0
                                    // as itself, then checks 1 and onward.
                                    int dnsStart = UnityEngine.Random.Range(0, 123);
                                    for (int j = 0; j < 123; j++)
                                    {
                                        int c = (dnsStart + j) % 123;
                                        if (c != i && (Database.instance.arCountryData[c].countryStatusItself == Database.CountryStatusItself.Independent ||
                                            Database.instance.arCountryData[c].countryStatusItself == Database.CountryStatusItself.Puppet))
                                        {
                                            dnsRandomTarget.Add(c);
                                        }
                                        // The scan stops as soon as two candidates are found. The
                                        // player is removed only afterwards, so if the player was
                                        // one of the two, just one candidate remains.
                                        if (dnsRandomTarget.Count > 1) break;
                                    }



                                    // 플레이어 국가 삭제
                                    dnsRandomTarget.Remove(Database.instance.myCountryCode);




                                    // 2. 평화조약 동맹 예외처리
                                    bool isMine1 = false;
                                    // As in AutoBattle, m ends on the last group in
                                    // listWorldTreaty[3] that contains i. Only that group's
                                    // members are removed from the candidates.
                                    int m = -1;
                                    for (int j = 0; j < Database.instance.listWorldTreaty[3].Count; j++)
                                    {
                                        if (Database.instance.listWorldTreaty[3][j].listTreatyMembers.Contains(i))
                                        {
                                            isMine1 = true;
                                            m = j;
                                        }
                                    }

                                    if (isMine1)
                                    {
                                        // Remove followed by a-- re-checks the slot that the next
                                        // candidate slid into. This way every candidate in the
                                        // group is dropped, even when both candidates are
                                        // adjacent.
                                        for (int a = 0; a < dnsRandomTarget.Count; a++)
                                        {
                                            if (Database.instance.listWorldTreaty[3][m].listTreatyMembers.Contains(dnsRandomTarget[a]))
                                            {
                                                dnsRandomTarget.Remove(dnsRandomTarget[a]);
                                                a--;
                                            }
                                        }
                                    }




                                    // 동맹국 체크
                                    bool isMine = false;
                                    // The same pruning is repeated against the last group in
                                    // listWorldTreaty[1] that contains i.
                                    int n = -1;
                                    for (int j = 0; j < Database.instance.listWorldTreaty[1].Count; j++)
                                    {
                                        if (Database.instance.listWorldTreaty[1][j].listTreatyMembers.Contains(i))
                                        {
                                            isMine = true;
                                            n = j;
                                        }
                                    }
                                    if (isMine)
                                    {
                                        for (int a = 0; a < dnsRandomTarget.Count; a++)
                                        {
                                            if (Database.instance.listWorldTreaty[1][n].listTreatyMembers.Contains(dnsRandomTarget[a]))
                                            {
                                                dnsRandomTarget.Remove(dnsRandomTarget[a]);
                                                a--;
                                            }
                                        }
                                    }




                                    // With no candidates left, nothing changes. With one, that
                                    // country is chosen. With two, both are chosen, because the
                                    // second pick is made from the single entry that remains.
                                    switch (dnsRandomTarget.Count)
                                    {
                                        case 1:

                                            // Both directions are set to -40, so each side records
                                            // the same value, and any earlier friendship value
                                            // between them is overwritten.
                                            Database.instance.arCountryData[i].friendship[dnsRandomTarget[0]] = -40;
                                            Database.instance.arCountryData[dnsRandomTarget[0]].friendship[i] = -40;
                                            break;


                                        case 2:

                                            int t = dnsRandomTarget[UnityEngine.Random.Range(0, dnsRandomTarget.Count)];
                                            Database.instance.arCountryData[i].friendship[t] = -40;
                                            Database.instance.arCountryData[t].friendship[i] = -40;
                                            dnsRandomTarget.Remove(t);


                                            int s = dnsRandomTarget[UnityEngine.Random.Range(0, dnsRandomTarget.Count)];
                                            Database.instance.arCountryData[i].friendship[s] = -40;
                                            Database.instance.arCountryData[s].friendship[i] = -40;
                                            break;
                                    }

                                }
                            }



                        }








                        // 전쟁 공포
                        else if (Database.instance.arCountryData[i].warPattern != Database.WarPattern.Defensive)
                        {
                            // 적대국 체크 (3개국)
                            if (Database.instance.arCountryData[i].listEnemyData.Count < 3)
                            {
                                // This branch is reached by any pattern other than Normal and
                                // Defensive, such as Aggressive. Such a country keeps rolling
                                // while it has fewer than 3 enemies. The chance is 1/aggMax per
                                // visit, for example 1/240 on Normal difficulty.
                                int dnsRandWarDecVal = UnityEngine.Random.Range(0, aggMax);


                                if (dnsRandWarDecVal == 0)
                                {
                                    List<int> listEnemy = new List<int>();
                                    // The candidates are every independent or puppet country among
                                    // codes 0 to 122. The player and the country itself are
                                    // removed afterwards.
                                    for (int j = 0; j < 123; j++)
                                    {
                                        if (Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Independent ||
                                            Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Puppet)
                                        {
                                            listEnemy.Add(j);
                                        }
                                    }
                                    listEnemy.Remove(Database.instance.myCountryCode);
                                    listEnemy.Remove(i);





                                    // 2. 평화조약 동맹 예외처리
                                    for (int j = 0; j < listEnemy.Count; j++)
                                    {
                                        // Unlike the Normal branch, this checks every group in
                                        // listWorldTreaty[3] that contains i. A candidate sharing
                                        // any one of them is dropped. The j-- re-checks the
                                        // shifted slot, and the break stops after the removal.
                                        for (int k = 0; k < Database.instance.listWorldTreaty[3].Count; k++)
                                        {
                                            if (Database.instance.listWorldTreaty[3][k].listTreatyMembers.Contains(i))
                                            {
                                                if (Database.instance.listWorldTreaty[3][k].listTreatyMembers.Contains(listEnemy[j]))
                                                {
                                                    listEnemy.Remove(listEnemy[j]);
                                                    j--;
                                                    break;
                                                }
                                            }
                                        }
                                    }




                                    // 동맹국 체크
                                    for (int j = 0; j < listEnemy.Count; j++)
                                    {
                                        // The same every-group pruning is repeated against
                                        // listWorldTreaty[1].
                                        for (int k = 0; k < Database.instance.listWorldTreaty[1].Count; k++)
                                        {
                                            if (Database.instance.listWorldTreaty[1][k].listTreatyMembers.Contains(i))
                                            {
                                                if (Database.instance.listWorldTreaty[1][k].listTreatyMembers.Contains(listEnemy[j]))
                                                {
                                                    listEnemy.Remove(listEnemy[j]);
                                                    j--;
                                                    break;
                                                }
                                            }
                                        }
                                    }






                                    // With one candidate, only that country gets the mutual -40.
                                    // With none, nothing changes. With more than one, two distinct
                                    // countries are chosen at random.
                                    if (listEnemy.Count == 1)
                                    {
                                        Database.instance.arCountryData[i].friendship[listEnemy[0]] = -40;
                                        Database.instance.arCountryData[listEnemy[0]].friendship[i] = -40;
                                    }
                                    else if (listEnemy.Count > 1)
                                    {
                                        int n = listEnemy[UnityEngine.Random.Range(0, listEnemy.Count)];
                                        Database.instance.arCountryData[i].friendship[n] = -40;
                                        Database.instance.arCountryData[n].friendship[i] = -40;
                                        // n is removed before the second pick, so m is always a
                                        // different country from n.
                                        listEnemy.Remove(n);


                                        int m = listEnemy[UnityEngine.Random.Range(0, listEnemy.Count)];
                                        Database.instance.arCountryData[i].friendship[m] = -40;
                                        Database.instance.arCountryData[m].friendship[i] = -40;
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }
    }
}

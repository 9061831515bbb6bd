/*
 * Handles a country whose stability has fallen to zero or below. The country is first detached
 * from treaties, missiles, hostility records and serial attack operations. It then goes to an
 * occupier chosen from the damage it has taken. If that occupier is the player, the country is
 * held in standby or ruined. If it is another country, the target is merged or colonized and its
 * sub-countries move over. If the selection settles on the target itself, the country is ruined.
 * AutoOccupationCheck repeats that check over all 123 country codes every 0.12 seconds, and the
 * early status check keeps a handled country from being processed again. AutoNaturalDisaster rolls
 * disasters one country at a time, with VerifySeasonNow choosing a season column from the date and
 * globe position. PeaceProcess sets friendship between two treaty blocs, and the remaining methods
 * serve the victory and defeat windows, all working on Database.instance and GameManager fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public partial class GameManager : MonoBehaviour
{
    #region Class Method
    /// <summary>
    /// Acts only when targetCountry's stability is at or below 0 and its countryStatusItself is
    /// none of the four statuses tested next, so repeated calls for the same country do nothing
    /// once one of those statuses is set. targetCountry is used as an index into arrays of country
    /// data, friendship tables and tsCountryOnEarth, so it must be a valid code in 0..122.
    /// </summary>
    public void OccupationCheck(int targetCountry)
    {
        if (Database.instance.arCountryData[targetCountry].countryStability <= 0f)
        {
            // Every outcome below sets one of these four statuses on the target, apart from the
            // case where the player already holds it in listOccupiedCountryByPlayer. Returning
            // here is what keeps the 0.12 second polling loop from running the whole process again
            // for a country already handled.
            if (Database.instance.arCountryData[targetCountry].countryStatusItself == Database.CountryStatusItself.Merged || Database.instance.arCountryData[targetCountry].countryStatusItself == Database.CountryStatusItself.Colony || Database.instance.arCountryData[targetCountry].countryStatusItself == Database.CountryStatusItself.Dead || Database.instance.arCountryData[targetCountry].countryStatusItself == Database.CountryStatusItself.OccupationStandby)
            {
                return;
            }

            //WorldTreaty 에서 삭제
            for (int i = 0; i < Database.instance.listWorldTreaty.Length; i++)
            {
                // The inner index is stepped back after RemoveAt so the treaty that slides into
                // slot j is still examined. Any treaty left with fewer than two members is
                // deleted, including one that had fewer than two before and never contained the
                // target.
                for (int j = 0; j < Database.instance.listWorldTreaty[i].Count; j++)
                {
                    if (Database.instance.listWorldTreaty[i][j].listTreatyMembers.Contains(targetCountry))
                    {
                        Database.instance.listWorldTreaty[i][j].listTreatyMembers.Remove(targetCountry);
                    }

                    if (Database.instance.listWorldTreaty[i][j].listTreatyMembers.Count < 2)
                    {
                        Database.instance.listWorldTreaty[i].RemoveAt(j);
                        j--;
                    }
                }
            }

            //핵 개발 취소
            Database.instance.arCountryData[targetCountry].nuclearProgram.developmentStatus = Database.NuclearDevelopmentStatus.NotDeveloping;


            //적 추출
            int occupyDomination = 105;

            // Occupier selection sums, for each Independent or Puppet country j, the damage
            // entries the target has recorded under j, and keeps the largest total. The comparison
            // is strict, so ties keep the lower code: totals of 30 from code 4 and 30 from code 9
            // give 4. The initial 105 never survives, because both branches below assign
            // occupyDomination.
            int maxDamageByEnemyCode = targetCountry;
            double maxDamageByEnemy = 0;
            for (int j = 0; j < 123; j++)
            {
                if (Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Independent || Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Puppet)
                {
                    // dicDamageByEnemy is read with every Independent or Puppet code j. Each value
                    // is a list whose damage fields are added into a double.
                    int sizeOfDamageExecution = Database.instance.arCountryData[targetCountry].dicDamageByEnemy[j].Count;
                    double damage = 0;
                    for (int k = 0; k < sizeOfDamageExecution; k++)
                    {
                        damage += Database.instance.arCountryData[targetCountry].dicDamageByEnemy[j][k].damage;
                    }

                    if (damage > maxDamageByEnemy)
                    {
                        maxDamageByEnemy = damage;
                        maxDamageByEnemyCode = j;
                    }
                }
            }

            // When no qualifying country has dealt any damage, the occupier is drawn uniformly
            // from every Independent or Puppet country other than the target. Random.Range with
            // int arguments excludes the upper bound, so with 3 candidates the index is 0, 1 or 2.
            if (maxDamageByEnemy == 0)
            {
                List<int> listCandidateCountryCode = new List<int>();
                for (int j = 0; j < 123; j++)
                {
                    if (Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Independent || Database.instance.arCountryData[j].countryStatusItself == Database.CountryStatusItself.Puppet)
                    {
                        listCandidateCountryCode.Add(j);
                    }
                }

                // Removing the target keeps the random draw from choosing the collapsing country
                // itself. List.Remove does nothing if the target was not a candidate.
                listCandidateCountryCode.Remove(targetCountry);

                occupyDomination = listCandidateCountryCode[UnityEngine.Random.Range(0, listCandidateCountryCode.Count)];
            }
            else
            {
                // This equals targetCountry only when the largest damage total is stored under the
                // target's own code. That case leads to the ruin branch at the end.
                occupyDomination = maxDamageByEnemyCode;
            }


            //미사일 삭제
            GameObject[] arMissileObject = GameObject.FindGameObjectsWithTag("Missile");
            // Missiles aimed at the target or launched by it are told to destroy themselves.
            // DontRequireReceiver means no error is raised when no SelfDestroyCommand handler
            // exists. The two tests are independent, so a missile matching both receives the
            // message twice.
            for (int i = 0; i < arMissileObject.Length; i++)
            {
                if (arMissileObject[i].GetComponent<Missile>().targetCountryCode == targetCountry)
                {
                    arMissileObject[i].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);
                }

                if (arMissileObject[i].GetComponent<Missile>().attackerCountryCode == targetCountry)
                {
                    arMissileObject[i].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);
                }
            }

            GameObject[] arMDMissileObject = GameObject.FindGameObjectsWithTag("MDMissile");
            // Same clean-up for objects tagged MDMissile, matched by their own countryCode or by
            // their destination.
            for (int i = 0; i < arMDMissileObject.Length; i++)
            {
                if (arMDMissileObject[i].GetComponent<MDMissile>().countryCode == targetCountry)
                {
                    arMDMissileObject[i].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);
                }

                if (arMDMissileObject[i].GetComponent<MDMissile>().destinationCountryCode == targetCountry)
                {
                    arMDMissileObject[i].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);
                }
            }

            //targetCountry 관련 적대 관계 자료 제거
            for (int i = 0; i < 123; i++)
            {
                // Each country loses at most one enemy entry naming the target, because the loop
                // breaks after the first match. Friendship between the target and every country,
                // the target included, is then set to 0 in both directions.
                for (int j = 0; j < Database.instance.arCountryData[i].listEnemyData.Count; j++)
                {
                    if (Database.instance.arCountryData[i].listEnemyData[j].enemyCode == targetCountry)
                    {
                        Database.instance.arCountryData[i].listEnemyData.RemoveAt(j);
                        break;
                    }
                }

                Database.instance.arCountryData[i].friendship[targetCountry] = 0;
                Database.instance.arCountryData[targetCountry].friendship[i] = 0;
            }

            //targetCountry 관련 연속 공격 작전 데이터 제거
            for (int i = 0; i < listSerialAttackData.Count; i++)
            {
                // This pass only calls SerialAttackCancel for the player's own operations against
                // the target and leaves those entries in the list. The ruin and standby branches
                // below remove entries aimed at the target; the merge and colony branches do not.
                if (listSerialAttackData[i].targetCode == targetCountry)
                {
                    if (listSerialAttackData[i].attackerCode == Database.instance.myCountryCode)
                    {
                        SerialAttackCancel();
                    }
                }
            }

            // Operations launched by the target are dropped here. i is decremented after RemoveAt
            // so the entry that moves into slot i is still checked.
            for (int i = 0; i < listSerialAttackData.Count; i++)
            {
                if (listSerialAttackData[i].attackerCode == targetCountry)
                {
                    listSerialAttackData.RemoveAt(i);
                    i--;
                }
            }

            // From here there are three outcomes: the player as occupier, another country as
            // occupier, or no occupier because the selection settled on the target itself.
            if (occupyDomination != targetCountry)
            {
                //오큐파이어가 플레이어의 국가인지?
                if (occupyDomination == Database.instance.myCountryCode)
                {
                    //동맹에 의해 인계 되었었는지?
                    if (!listOccupiedCountryByPlayer.Contains(targetCountry))
                    {
                        //인구가 1명 이하인지?
                        if (Database.instance.arCountryData[targetCountry].countryPopulation <= 1)
                        {
                            //멸망시키고
                            Database.instance.arCountryData[targetCountry].countryStatus = Database.CountryStatus.Dead;
                            // Reached when the player is the occupier, the target is not yet in
                            // listOccupiedCountryByPlayer, and its population is 1 or less. If the
                            // target is already in that list, the player branch does nothing more.
                            Database.instance.arCountryData[targetCountry].countryStatusItself = Database.CountryStatusItself.Dead;
                            tsCountryOnEarth[targetCountry].GetComponent<MeshRenderer>().material = Mat_Nation_Dead;


                            //서브국가들도 죽음 처리
                            for (int i = 0; i < Database.instance.arCountryData[targetCountry].listMyMergedCountry.Count; i++)
                            {
                                // Each country in the target's merged and colony lists is set Dead
                                // and drawn with the dead material. The entries themselves stay in
                                // the target's lists.
                                int tCountry = Database.instance.arCountryData[targetCountry].listMyMergedCountry[i];

                                tsCountryOnEarth[tCountry].GetComponent<MeshRenderer>().material = Mat_Nation_Dead;
                                Database.instance.arCountryData[tCountry].countryStatus = Database.CountryStatus.Dead;
                                Database.instance.arCountryData[tCountry].countryStatusItself = Database.CountryStatusItself.Dead;
                            }

                            for (int i = 0; i < Database.instance.arCountryData[targetCountry].listMyColony.Count; i++)
                            {
                                int tCountry = Database.instance.arCountryData[targetCountry].listMyColony[i];

                                tsCountryOnEarth[tCountry].GetComponent<MeshRenderer>().material = Mat_Nation_Dead;
                                Database.instance.arCountryData[tCountry].countryStatus = Database.CountryStatus.Dead;
                                Database.instance.arCountryData[tCountry].countryStatusItself = Database.CountryStatusItself.Dead;
                            }





                            //위 모든 국가의 적대 관계 자료 제거
                            for (int i = 0; i < 123; i++)
                            {
                                // Repeats the enemy-entry removal done before the branch. It
                                // matches only targetCountry and again removes at most one entry
                                // per country.
                                for (int j = 0; j < Database.instance.arCountryData[i].listEnemyData.Count; j++)
                                {
                                    if (Database.instance.arCountryData[i].listEnemyData[j].enemyCode == targetCountry)
                                    {
                                        Database.instance.arCountryData[i].listEnemyData.RemoveAt(j);
                                        break;
                                    }
                                }
                            }

                            //targetCountry 연계 연속 공격 작전 자료 제거
                            for (int i = 0; i < listSerialAttackData.Count; i++)
                            {
                                // After a removal, i is stepped back and continue skips the second
                                // test, whose bounds check keeps the index inside the list.
                                // Operations aimed at the target are removed whoever launched
                                // them, and the player's own also trigger SerialAttackCancel.
                                if (listSerialAttackData[i].attackerCode == targetCountry)
                                {
                                    listSerialAttackData.RemoveAt(i);
                                    i--;
                                    continue;
                                }

                                if (i < listSerialAttackData.Count && listSerialAttackData[i].targetCode == targetCountry)
                                {
                                    if (listSerialAttackData[i].attackerCode == Database.instance.myCountryCode)
                                    {
                                        listSerialAttackData.RemoveAt(i);
                                        i--;
                                        SerialAttackCancel();
                                    }
                                    else
                                    {
                                        listSerialAttackData.RemoveAt(i);
                                        i--;
                                    }
                                }
                            }

                            // The localized template has its @1 placeholder replaced by the
                            // country name. MakeRuinedCountry runs only after the clean-up above.
                            AddNews(targetCountry, LocalizationUI.GetItem("AutoRuinedCountryMessage").Replace("@1", Database.instance.arCountryData[targetCountry].countryName));

                            //폐허로 만들기 (완전 멸망)
                            MakeRuinedCountry(targetCountry);
                        }
                        else
                        {
                            //독립 과정 중지 처리
                            Database.instance.arCountryData[targetCountry].countryStatusItself = Database.CountryStatusItself.OccupationStandby;

                            //오큐하고 있는 국가 목록에 등재
                            listOccupiedCountryByPlayer.Add(targetCountry);

                            //우호도 강제 초기화
                            Database.instance.arCountryData[occupyDomination].friendship[targetCountry] = 2;
                            // Together with the line above, this sets friendship between the
                            // player and the target to 2 in both directions, replacing the 0
                            // written earlier. The target is now OccupationStandby and listed in
                            // listOccupiedCountryByPlayer, so later checks return early for it.
                            Database.instance.arCountryData[targetCountry].friendship[occupyDomination] = 2;

                            //연속 공격 작전 취소
                            for (int i = 0; i < listSerialAttackData.Count; i++)
                            {
                                // Every operation aimed at the target is removed, whoever launched
                                // it, with the same step-back of i after each RemoveAt.
                                // SerialAttackCancel runs after removal when the player launched
                                // the operation.
                                if (listSerialAttackData[i].targetCode == targetCountry)
                                {
                                    if (listSerialAttackData[i].attackerCode == Database.instance.myCountryCode)
                                    {
                                        listSerialAttackData.RemoveAt(i);
                                        i--;
                                        SerialAttackCancel();
                                    }
                                    else
                                    {
                                        listSerialAttackData.RemoveAt(i);
                                        i--;
                                    }
                                }
                            }

                            // The occupation effect is shown at the world position of the first
                            // child under the country's CenterGroup transform.
                            ShowOccupationEffect(tsCountryOnEarth[targetCountry].transform.Find("CenterGroup").GetChild(0).position);
                        }
                    }
                }
                else
                {
                    //인수 합병 기회가 주어지고
                    if (UnityEngine.Random.Range(0f, 1f) < 0.75f)
                    {
                        //합병 처리 (모든 하부 국가 이전 처리)
                        Database.instance.arCountryData[targetCountry].countryStatusItself = Database.CountryStatusItself.Merged;

                        //주변국들과 관계 약간 악화시키기
                        for (int i = 0; i < 123; i++)
                        {
                            // The other-country branch merges the target when a float drawn from 0
                            // to 1 is below 0.75 and colonizes it otherwise. In the merge, each
                            // country whose friendship toward the occupier is above -35 has a 70
                            // percent chance of losing 5 points in both directions, so 40 becomes
                            // 35, while values at -35 or below are untouched. The loop also covers
                            // the occupier itself and the target.
                            if (Database.instance.arCountryData[i].friendship[occupyDomination] > -35)
                            {
                                if (UnityEngine.Random.Range(0f, 1f) < 0.7f)
                                {
                                    Database.instance.arCountryData[i].friendship[occupyDomination] -= 5;
                                    Database.instance.arCountryData[occupyDomination].friendship[i] -= 5;

                                }
                            }
                        }

                        // Runs after the penalty loop, so whatever the penalty did to the target's
                        // values is replaced and the merged country ends with friendship 0 toward
                        // everyone.
                        for (int i = 0; i < 123; i++)
                        {
                            Database.instance.arCountryData[targetCountry].friendship[i] = 0;
                            Database.instance.arCountryData[i].friendship[targetCountry] = 0;
                        }


                        //하부 국가 이전 처리 (모든 하부 국가 이전 처리)
                        List<int> allSubordinationList = new List<int>();
                        // The target and its merged sub-countries point myMergeDominant at the
                        // occupier, and the Contains checks keep this step from adding duplicates
                        // to the occupier's lists. allSubordinationList collects only the
                        // sub-countries newly added to the occupier, so those already listed there
                        // are not recoloured below.
                        Database.instance.arCountryData[targetCountry].myMergeDominant = occupyDomination;

                        if (!Database.instance.arCountryData[occupyDomination].listMyMergedCountry.Contains(targetCountry))
                        {
                            Database.instance.arCountryData[occupyDomination].listMyMergedCountry.Add(targetCountry);
                        }

                        if (Database.instance.arCountryData[targetCountry].listMyMergedCountry.Count > 0)
                        {
                            for (int i = 0; i < Database.instance.arCountryData[targetCountry].listMyMergedCountry.Count; i++)
                            {
                                // A merged sub-country keeps its own countryStatusItself here;
                                // only its dominant changes.
                                int tCountry = Database.instance.arCountryData[targetCountry].listMyMergedCountry[i];

                                Database.instance.arCountryData[tCountry].myMergeDominant = occupyDomination;

                                if (!Database.instance.arCountryData[occupyDomination].listMyMergedCountry.Contains(tCountry))
                                {
                                    allSubordinationList.Add(tCountry);
                                    Database.instance.arCountryData[occupyDomination].listMyMergedCountry.Add(tCountry);
                                }
                            }
                        }

                        // Clearing after the copy means the target holds no merged countries, and
                        // after the next clear no colonies, once the transfer is done.
                        Database.instance.arCountryData[targetCountry].listMyMergedCountry.Clear();


                        if (Database.instance.arCountryData[targetCountry].listMyColony.Count > 0)
                        {
                            for (int i = 0; i < Database.instance.arCountryData[targetCountry].listMyColony.Count; i++)
                            {
                                int tCountry = Database.instance.arCountryData[targetCountry].listMyColony[i];

                                // Each colony of the target switches myColonyDominant to the
                                // occupier and joins its colony list unless it is already there.
                                Database.instance.arCountryData[tCountry].myColonyDominant = occupyDomination;

                                if (!Database.instance.arCountryData[occupyDomination].listMyColony.Contains(tCountry))
                                {
                                    allSubordinationList.Add(tCountry);
                                    Database.instance.arCountryData[occupyDomination].listMyColony.Add(tCountry);
                                }
                            }
                        }

                        Database.instance.arCountryData[targetCountry].listMyColony.Clear();


                        //플레이어 국가와 오큐파이어가 둘 다 참가한 NATO 가 존재 하는지?
                        int checkNATO = -1;
                        // Searches listWorldTreaty[3] for a treaty that has both the player's
                        // country and the occupier as members. The first match ends the search.
                        bool weCameFromSameNATO = false;
                        for (int i = 0; i < Database.instance.listWorldTreaty[3].Count; i++)
                        {
                            if (Database.instance.listWorldTreaty[3][i].listTreatyMembers.Contains(Database.instance.myCountryCode))
                            {
                                if (Database.instance.listWorldTreaty[3][i].listTreatyMembers.Contains(occupyDomination))
                                {
                                    weCameFromSameNATO = true;
                                    checkNATO = i;
                                    break;
                                }
                            }
                        }

                        if (weCameFromSameNATO)
                        {
                            // With a shared treaty, the target and the newly moved sub-countries
                            // become Ally and get the ally material. Otherwise they take Enemy or
                            // Normal, but only while OBJ_AttackWindow is inactive; while it is
                            // open, countryStatus and materials are left as they were.
                            Database.instance.arCountryData[targetCountry].countryStatus = Database.CountryStatus.Ally;
                            tsCountryOnEarth[targetCountry].GetComponent<MeshRenderer>().material = Mat_Nation_Ally;

                            for (int i = 0; i < allSubordinationList.Count; i++)
                            {
                                Database.instance.arCountryData[allSubordinationList[i]].countryStatus = Database.CountryStatus.Ally;
                                tsCountryOnEarth[allSubordinationList[i]].GetComponent<MeshRenderer>().material = Mat_Nation_Ally;
                            }
                        }
                        else
                        {
                            //정복 국가 자료 적용
                            if (!OBJ_AttackWindow.activeSelf)
                            {
                                // Only an occupier whose countryStatus is Enemy passes that status
                                // on. Any other occupier status, Ally included, gives Normal.
                                if (Database.instance.arCountryData[occupyDomination].countryStatus == Database.CountryStatus.Enemy)
                                {
                                    Database.instance.arCountryData[targetCountry].countryStatus = Database.CountryStatus.Enemy;
                                    tsCountryOnEarth[targetCountry].GetComponent<MeshRenderer>().material = Mat_Nation_Enemy;

                                    for (int i = 0; i < allSubordinationList.Count; i++)
                                    {
                                        Database.instance.arCountryData[allSubordinationList[i]].countryStatus = Database.CountryStatus.Enemy;
                                        tsCountryOnEarth[allSubordinationList[i]].GetComponent<MeshRenderer>().material = Mat_Nation_Enemy;
                                    }
                                }
                                else
                                {
                                    Database.instance.arCountryData[targetCountry].countryStatus = Database.CountryStatus.Normal;
                                    tsCountryOnEarth[targetCountry].GetComponent<MeshRenderer>().material = Mat_Nation_Normal;

                                    for (int i = 0; i < allSubordinationList.Count; i++)
                                    {
                                        Database.instance.arCountryData[allSubordinationList[i]].countryStatus = Database.CountryStatus.Normal;
                                        tsCountryOnEarth[allSubordinationList[i]].GetComponent<MeshRenderer>().material = Mat_Nation_Normal;
                                    }
                                }
                            }
                        }


                        // @1 becomes the target's name and @2 the occupier's, and the news item is
                        // filed under the occupier's code.
                        AddNews(occupyDomination, LocalizationUI.GetItem("OccupationDirectMergenceMessage").Replace("@1", Database.instance.arCountryData[targetCountry].countryName).Replace("@2", Database.instance.arCountryData[occupyDomination].countryName));

                        // A nonzero investmentBalanceContracts on the merged country produces a
                        // domestic-only news item showing the amount with an "M$ " prefix. The
                        // balance itself is not changed here.
                        if (Database.instance.arCountryData[targetCountry].stockMarket.investmentBalanceContracts != 0)
                        {
                            AddNewsDomesticOnly(LocalizationUI.GetItem("CountryMergedInvestmentLoss").Replace("@1", "M$ " + Database.instance.arCountryData[targetCountry].stockMarket.investmentBalanceContracts).Replace("@2", Database.instance.arCountryData[targetCountry].countryName));
                        }

                    }
                    else
                    {
                        //식민지화 처리 (완전 이전 처리)
                        Database.instance.arCountryData[targetCountry].countryStatusItself = Database.CountryStatusItself.Colony;

                        //주변국들과 관계 약간 악화시키기
                        for (int i = 0; i < 123; i++)
                        {
                            // Colonization applies the same above -35 test and 70 percent roll as
                            // the merge, but with a 10 point penalty in both directions, so 40
                            // drops to 30 on a hit.
                            if (Database.instance.arCountryData[i].friendship[occupyDomination] > -35)
                            {
                                if (UnityEngine.Random.Range(0f, 1f) < 0.7f)
                                {
                                    Database.instance.arCountryData[i].friendship[occupyDomination] -= 10;
                                    Database.instance.arCountryData[occupyDomination].friendship[i] -= 10;
                                }
                            }
                        }


                        //대륙간 탄도탄 개수 강제 갱신
                        if (Database.instance.arCountryData[targetCountry].listMyMissiles.Count > 0)
                        {
                            // Only the first entry of listMyMissiles has its count set to 0. The
                            // entry is copied to a local, changed and stored back. If
                            // stMissileData is a struct, the list indexer returns a copy, so
                            // assigning count directly through the indexer would not compile.
                            CustomStructure.stMissileData temp = Database.instance.arCountryData[targetCountry].listMyMissiles[0];
                            temp.count = 0;
                            Database.instance.arCountryData[targetCountry].listMyMissiles[0] = temp;
                        }



                        for (int i = 0; i < 123; i++)
                        {
                            // As in the merge branch, the target ends with friendship 0 toward
                            // every country in both directions.
                            Database.instance.arCountryData[targetCountry].friendship[i] = 0;
                            Database.instance.arCountryData[i].friendship[targetCountry] = 0;
                        }

                        // The target links to the occupier through myColonyDominant and joins its
                        // colony list unless already present.
                        Database.instance.arCountryData[targetCountry].myColonyDominant = occupyDomination;

                        if (!Database.instance.arCountryData[occupyDomination].listMyColony.Contains(targetCountry))
                        {
                            Database.instance.arCountryData[occupyDomination].listMyColony.Add(targetCountry);
                        }


                        List<int> allSubordinationList = new List<int>();

                        if (Database.instance.arCountryData[targetCountry].listMyMergedCountry.Count > 0)
                        {
                            for (int i = 0; i < Database.instance.arCountryData[targetCountry].listMyMergedCountry.Count; i++)
                            {
                                int tCountry = Database.instance.arCountryData[targetCountry].listMyMergedCountry[i];

                                // Every merged sub-country of the target is turned into a Colony
                                // of the occupier and goes into allSubordinationList. This differs
                                // from the merge branch, where only newly added ones are
                                // collected, so here all of them are recoloured below.
                                Database.instance.arCountryData[tCountry].countryStatusItself = Database.CountryStatusItself.Colony;
                                Database.instance.arCountryData[tCountry].myColonyDominant = occupyDomination;
                                Database.instance.arCountryData[occupyDomination].listMyColony.Add(tCountry);
                                allSubordinationList.Add(tCountry);
                            }
                        }

                        Database.instance.arCountryData[targetCountry].listMyMergedCountry.Clear();


                        if (Database.instance.arCountryData[targetCountry].listMyColony.Count > 0)
                        {
                            for (int i = 0; i < Database.instance.arCountryData[targetCountry].listMyColony.Count; i++)
                            {
                                int tCountry = Database.instance.arCountryData[targetCountry].listMyColony[i];

                                // The target's colonies move to the occupier with their
                                // countryStatusItself left as it is, and they are collected for
                                // recolouring.
                                Database.instance.arCountryData[tCountry].myColonyDominant = occupyDomination;
                                Database.instance.arCountryData[occupyDomination].listMyColony.Add(tCountry);
                                allSubordinationList.Add(tCountry);
                            }
                        }

                        Database.instance.arCountryData[targetCountry].listMyColony.Clear();



                        //플레이어 국가와 오큐파이어가 둘 다 참가한 NATO 가 존재 하는지?
                        int checkNATO = -1;
                        // Same shared-treaty search as in the merge branch, between the player's
                        // country and the occupier.
                        bool weCameFromSameNATO = false;
                        for (int i = 0; i < Database.instance.listWorldTreaty[3].Count; i++)
                        {
                            if (Database.instance.listWorldTreaty[3][i].listTreatyMembers.Contains(Database.instance.myCountryCode))
                            {
                                if (Database.instance.listWorldTreaty[3][i].listTreatyMembers.Contains(occupyDomination))
                                {
                                    weCameFromSameNATO = true;
                                    checkNATO = i;
                                    break;
                                }
                            }
                        }

                        if (weCameFromSameNATO)
                        {
                            // allSubordinationList here holds every former sub-country, so all of
                            // them take the target's new status and material.
                            Database.instance.arCountryData[targetCountry].countryStatus = Database.CountryStatus.Ally;
                            tsCountryOnEarth[targetCountry].GetComponent<MeshRenderer>().material = Mat_Nation_Ally;

                            for (int i = 0; i < allSubordinationList.Count; i++)
                            {
                                Database.instance.arCountryData[allSubordinationList[i]].countryStatus = Database.CountryStatus.Ally;
                                tsCountryOnEarth[allSubordinationList[i]].GetComponent<MeshRenderer>().material = Mat_Nation_Ally;
                            }
                        }
                        else
                        {
                            //정복 국가 자료 적용
                            if (!OBJ_AttackWindow.activeSelf)
                            {
                                if (Database.instance.arCountryData[occupyDomination].countryStatus == Database.CountryStatus.Enemy)
                                {
                                    Database.instance.arCountryData[targetCountry].countryStatus = Database.CountryStatus.Enemy;
                                    tsCountryOnEarth[targetCountry].GetComponent<MeshRenderer>().material = Mat_Nation_Enemy;

                                    for (int i = 0; i < allSubordinationList.Count; i++)
                                    {
                                        Database.instance.arCountryData[allSubordinationList[i]].countryStatus = Database.CountryStatus.Enemy;
                                        tsCountryOnEarth[allSubordinationList[i]].GetComponent<MeshRenderer>().material = Mat_Nation_Enemy;
                                    }
                                }
                                else
                                {
                                    Database.instance.arCountryData[targetCountry].countryStatus = Database.CountryStatus.Normal;
                                    tsCountryOnEarth[targetCountry].GetComponent<MeshRenderer>().material = Mat_Nation_Normal;

                                    for (int i = 0; i < allSubordinationList.Count; i++)
                                    {
                                        Database.instance.arCountryData[allSubordinationList[i]].countryStatus = Database.CountryStatus.Normal;
                                        tsCountryOnEarth[allSubordinationList[i]].GetComponent<MeshRenderer>().material = Mat_Nation_Normal;
                                    }
                                }
                            }
                        }

                        // Colonization news uses the same @1 and @2 pattern. No investment-loss
                        // item is produced on this path.
                        AddNews(occupyDomination, LocalizationUI.GetItem("OccupationColonizationMessage").Replace("@1", Database.instance.arCountryData[targetCountry].countryName).Replace("@2", Database.instance.arCountryData[occupyDomination].countryName));
                    }
                }
            }
            else
            {
                //점령국이 없으면 멸망
                Database.instance.arCountryData[targetCountry].countryStatus = Database.CountryStatus.Dead;
                // No country takes the target. It and each member of its merged and colony lists
                // are set Dead and drawn with the dead material, while the sub-country entries
                // remain in its lists.
                Database.instance.arCountryData[targetCountry].countryStatusItself = Database.CountryStatusItself.Dead;
                tsCountryOnEarth[targetCountry].GetComponent<MeshRenderer>().material = Mat_Nation_Dead;

                //서브국가들도 죽음 처리
                for (int i = 0; i < Database.instance.arCountryData[targetCountry].listMyMergedCountry.Count; i++)
                {
                    int tCountry = Database.instance.arCountryData[targetCountry].listMyMergedCountry[i];

                    tsCountryOnEarth[tCountry].GetComponent<MeshRenderer>().material = Mat_Nation_Dead;
                    Database.instance.arCountryData[tCountry].countryStatus = Database.CountryStatus.Dead;
                    Database.instance.arCountryData[tCountry].countryStatusItself = Database.CountryStatusItself.Dead;
                }

                for (int i = 0; i < Database.instance.arCountryData[targetCountry].listMyColony.Count; i++)
                {
                    int tCountry = Database.instance.arCountryData[targetCountry].listMyColony[i];

                    tsCountryOnEarth[tCountry].GetComponent<MeshRenderer>().material = Mat_Nation_Dead;
                    Database.instance.arCountryData[tCountry].countryStatus = Database.CountryStatus.Dead;
                    Database.instance.arCountryData[tCountry].countryStatusItself = Database.CountryStatusItself.Dead;
                }

                //위 모든 국가의 적대 관계 자료 제거
                for (int i = 0; i < 123; i++)
                {
                    // Again only entries naming targetCountry are removed, at most one per
                    // country.
                    for (int j = 0; j < Database.instance.arCountryData[i].listEnemyData.Count; j++)
                    {
                        if (Database.instance.arCountryData[i].listEnemyData[j].enemyCode == targetCountry)
                        {
                            Database.instance.arCountryData[i].listEnemyData.RemoveAt(j);
                            break;
                        }
                    }
                }

                //targetCountry 연계 연속 공격 작전 자료 제거
                for (int i = 0; i < listSerialAttackData.Count; i++)
                {
                    // Every operation launched by or aimed at the target is dropped, the player's
                    // included. SerialAttackCancel is not called on this path.
                    if (listSerialAttackData[i].attackerCode == targetCountry)
                    {
                        listSerialAttackData.RemoveAt(i);
                        i--;
                        continue;
                    }

                    if (i < listSerialAttackData.Count && listSerialAttackData[i].targetCode == targetCountry)
                    {
                        listSerialAttackData.RemoveAt(i);
                        i--;
                    }
                }

                // Same ruin news and MakeRuinedCountry call as the player-occupier ruin case.
                AddNews(targetCountry, LocalizationUI.GetItem("AutoRuinedCountryMessage").Replace("@1", Database.instance.arCountryData[targetCountry].countryName));

                //폐허로 만들기 (완전 멸망)
                MakeRuinedCountry(targetCountry);
            }

            // After any of the outcomes, BackCountryColor_All runs unless the attack window is
            // open. The information window is refreshed only when it is open and showing the
            // target.
            if (!OBJ_AttackWindow.activeSelf)
            {
                BackCountryColor_All();
            }

            if (OBJ_CountryInfoWindow.activeSelf)
            {
                if (Database.instance.selectedCountryCode == targetCountry)
                {
                    UpdateInformationWindow();
                }
            }
        }
    }

    /// <summary>
    /// Loops for the life of the coroutine, waiting 0.12 seconds and then checking every country
    /// code from 0 to 122. WaitForSeconds counts scaled time, so the loop stalls while
    /// Time.timeScale is 0, and it does not test gameIsRunning. A country that collapses earlier in
    /// a pass already has its new status when later countries pick occupiers, so it is not an
    /// Independent or Puppet candidate for them.
    /// </summary>
    private IEnumerator AutoOccupationCheck()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.12f);

            for (int i = 0; i < 123; i++)
            {
                OccupationCheck(i);
            }
        }
    }



    /// <summary>
    /// Sets gameIsRunning and gameIsEnded both to true, so play resumes while the ended flag stays
    /// set. Time.timeScale is set to 1, which lets the scaled-time waits in the coroutines here
    /// advance, and both the phase-out and victory windows are hidden.
    /// </summary>
    public void VictoryContinueGame()
    {
        gameIsRunning = true;
        gameIsEnded = true;
        Time.timeScale = 1f;
        OBJ_PhaseOutWindow.SetActive(false);
        OBJ_VictoryWindow.SetActive(false);
    }

    /// <summary>
    /// Loads the scene named "Lobby" by name, which has to be listed in the build's scenes.
    /// LoadScene without a mode replaces the current scene.
    /// </summary>
    public void VictoryLobbyButton()
    {
        SceneManager.LoadScene("Lobby");
    }

    /// <summary>
    /// Same scene load as the victory lobby button.
    /// </summary>
    public void LoseLobbyButton()
    {
        SceneManager.LoadScene("Lobby");
    }


    /// <summary>
    /// Visits country codes 0 to 122 in turn. For each one it waits 1.5 seconds of scaled time and
    /// then also waits until gameIsRunning is true, so no disaster is rolled while the game is
    /// stopped. currentCountryCode records the code being processed and is set back to 0 after a
    /// full pass, so each new sweep starts from the first country.
    /// </summary>
    private IEnumerator AutoNaturalDisaster()
    {
        int currentCountryCode = 0;
        while (true)
        {
            for (int i = currentCountryCode; i < 123; i++)
            {
                yield return new WaitForSeconds(1.5f);
                yield return new WaitUntil(() => gameIsRunning);

                currentCountryCode = i;

                // The base chance per visit is 0.1, reduced by the first satellite's
                // preventionRateNaturalDisaster. A rate of 0.4 gives 0.1 × 0.6 = 0.06. Only the
                // first satellite in the list affects the chance.
                float happen = 0.1f;
                if (Database.instance.arCountryData[i].listArtificialSatellite.Count > 0)
                {
                    happen *= 1f - Database.instance.arCountryData[i].listArtificialSatellite[0].preventionRateNaturalDisaster;
                }

                if (UnityEngine.Random.Range(0f, 1f) < happen)
                {
                    // Random.Range(0, 14) picks a disaster index from 0 to 13, which applies only
                    // if the season table holds "y" for that index and the current season column.
                    // A miss means no disaster on this visit; the index is not redrawn.
                    int season = VerifySeasonNow(i);

                    int selectedDisaster = UnityEngine.Random.Range(0, 14);
                    if (StaticData.dicNaturalDisasterSeason[selectedDisaster][season] == "y")
                    {
                        int damage = 0;
                        // Base damage is drawn from a range that widens with population, with the
                        // upper bound excluded, and a GDPPC above 30000 subtracts a further
                        // amount. For a population of 8,000,000 the draw is 7000 to 14999. A GDPPC
                        // of 40000 then subtracts 1000 to 2499, leaving 4501 to 13999.
                        double myPopulation = Database.instance.arCountryData[i].countryPopulation;
                        if (myPopulation < 5000000)
                        {
                            damage = UnityEngine.Random.Range(5000, 10000);

                            if (Database.instance.arCountryData[i].GDPPC > 30000)
                            {
                                damage -= 1000;
                            }
                        }
                        else if (myPopulation < 10000000)
                        {
                            damage = UnityEngine.Random.Range(7000, 15000);

                            if (Database.instance.arCountryData[i].GDPPC > 30000)
                            {
                                damage -= UnityEngine.Random.Range(1000, 2500);
                            }
                        }
                        else if (myPopulation < 30000000)
                        {
                            damage = UnityEngine.Random.Range(10000, 20000);

                            if (Database.instance.arCountryData[i].GDPPC > 30000)
                            {
                                damage -= UnityEngine.Random.Range(1000, 5000);
                            }
                        }
                        else if (myPopulation < 50000000)
                        {
                            damage = UnityEngine.Random.Range(10000, 30000);

                            if (Database.instance.arCountryData[i].GDPPC > 30000)
                            {
                                damage -= UnityEngine.Random.Range(2000, 5000);
                            }
                        }
                        else if (myPopulation < 100000000)
                        {
                            damage = UnityEngine.Random.Range(10000, 50000);

                            if (Database.instance.arCountryData[i].GDPPC > 30000)
                            {
                                damage -= UnityEngine.Random.Range(2000, 5000);
                            }
                        }
                        else if (myPopulation < 300000000)
                        {
                            damage = UnityEngine.Random.Range(15000, 60000);

                            if (Database.instance.arCountryData[i].GDPPC > 30000)
                            {
                                damage -= UnityEngine.Random.Range(2000, 5000);
                            }
                        }
                        else
                        {
                            damage = UnityEngine.Random.Range(20000, 70000);

                            if (Database.instance.arCountryData[i].GDPPC > 30000)
                            {
                                damage -= UnityEngine.Random.Range(2000, 5000);
                            }
                        }

                        // Any satellite at all cuts the damage to 80 percent, and the int cast
                        // drops the fraction. 12000 becomes 9600, and 4501 becomes 3600.
                        if (Database.instance.arCountryData[i].listArtificialSatellite.Count > 0)
                        {
                            damage = (int)((float)damage * 0.8f); //재난 피해 20% 흡수
                        }

                        // The damage is subtracted from countryPopulation as it is, with no lower
                        // limit applied here.
                        Database.instance.arCountryData[i].countryPopulation -= damage;

                        // The disaster name key is "DisasterName" followed by the index. The
                        // "##,#" format inserts group separators for the current culture, so 9600
                        // is shown as 9,600 under a culture that groups with commas.
                        AddNews(i, LocalizationUI.GetItem("DisasterHappenNews").Replace("@1", Database.instance.arCountryData[i].countryName) + " : " + LocalizationUI.GetItem("DisasterName" + selectedDisaster.ToString()) + ", " + LocalizationUI.GetItem("DisasterHappenDamage").Replace("@1", damage.ToString("##,#")));
                    }
                }
            }

            currentCountryCode = 0;
        }
    }

    /// <summary>
    /// Returns a season column from 0 to 3 for the disaster table. It uses the month of
    /// currentDateTime moved forward by daySinceStart days and the country's world y position. With
    /// y above 0, December to February give 3, March to May give 0, June to August give 1 and
    /// September to November give 2. With y at 0 or below, the value is two steps around, so
    /// January gives 3 above and 1 otherwise.
    /// </summary>
    private int VerifySeasonNow(int countryCode)
    {
        int month = currentDateTime.AddDays(daySinceStart).Month;


        // Covers months 1, 2 and 12; the later tests cover 3 to 5, 6 to 8, and 9 to 11 in the
        // final else.
        if (month < 3 || month > 11)
        {
            if (tsCountryOnEarth[countryCode].position.y > 0)
            {
                return 3;
            }
            else
            {
                return 1;
            }

        }
        else if (month >= 3 && month < 6)
        {
            if (tsCountryOnEarth[countryCode].position.y > 0)
            {
                return 0;
            }
            else
            {
                return 2;
            }
        }
        else if (month > 5 && month < 9)
        {
            if (tsCountryOnEarth[countryCode].position.y > 0)
            {
                return 1;
            }
            else
            {
                return 3;
            }
        }
        else
        {
            if (tsCountryOnEarth[countryCode].position.y > 0)
            {
                return 2;
            }
            else
            {
                return 0;
            }
        }

    }

    /// <summary>
    /// For each of the two countries, finds the first treaty in listWorldTreaty[3] that lists it
    /// and copies that treaty's members. Every member of the first set then has friendship with
    /// every member of the second set set, in both directions, to a value from 11 to 15.
    /// Random.Range(-15, -10) yields -15 to -11 and the sign is flipped, so -13 becomes 13. If
    /// either country is in no such treaty, its list stays empty and nothing changes, not even
    /// between the two countries themselves.
    /// </summary>
    private void PeaceProcess(int suggesterCode, int receiverCode)
    {
        List<int> listTreatyFaction1 = new List<int>();
        List<int> listTreatyFaction2 = new List<int>();

        bool weCameFromSameNATO = false;
        int checkNATO1 = 0;
        for (int i = 0; i < Database.instance.listWorldTreaty[3].Count; i++)
        {
            if (Database.instance.listWorldTreaty[3][i].listTreatyMembers.Contains(suggesterCode))
            {
                weCameFromSameNATO = true;
                checkNATO1 = i;
                break;
            }
        }

        if (weCameFromSameNATO)
        {
            // new List<int> copies the member list, so the loop below works on a snapshot of the
            // treaty members. weCameFromSameNATO only records that a treaty containing the
            // suggester was found.
            listTreatyFaction1 = new List<int>(Database.instance.listWorldTreaty[3][checkNATO1].listTreatyMembers);
        }

        bool weCameFromSameNATO2 = false;
        int checkNATO2 = 0;
        for (int i = 0; i < Database.instance.listWorldTreaty[3].Count; i++)
        {
            if (Database.instance.listWorldTreaty[3][i].listTreatyMembers.Contains(receiverCode))
            {
                weCameFromSameNATO2 = true;
                checkNATO2 = i;
                break;
            }
        }

        if (weCameFromSameNATO2)
        {
            listTreatyFaction2 = new List<int>(Database.instance.listWorldTreaty[3][checkNATO2].listTreatyMembers);
        }



        // Values are assigned, not added, so earlier friendship between these members is
        // overwritten. When both countries are in the same treaty, each member is also paired with
        // itself.
        for (int i = 0; i < listTreatyFaction1.Count; i++)
        {
            for (int j = 0; j < listTreatyFaction2.Count; j++)
            {
                int randomFriendlyValue = UnityEngine.Random.Range(-15, -10);
                Database.instance.arCountryData[listTreatyFaction1[i]].friendship[listTreatyFaction2[j]] = -randomFriendlyValue;
                Database.instance.arCountryData[listTreatyFaction2[j]].friendship[listTreatyFaction1[i]] = -randomFriendlyValue;
            }
        }
    }

    #endregion
}

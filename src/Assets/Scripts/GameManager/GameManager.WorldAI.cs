/*
 * Runs the world simulation for countries other than the player: treaty expiry, nuclear
 * stockpiling and strikes, missile part upgrades, pollution deaths and recovery, alliance and
 * language friendship, satellite launches, law changes, negotiation offers to the player, and
 * switching emptied countries to the dead state. Many routines are endless coroutines that walk
 * the 123 country slots of Database.instance.arCountryData with a short wait per slot, so one pass
 * is spread over several seconds instead of one frame. They share that array, the per-type lists
 * in Database.instance.listWorldTreaty and the player's myCountryCode. Several also wait on
 * gameIsRunning before each step, so they hold still while the game is stopped. RealismSettings
 * and SetCountryNameByLanguage are one-shot setup steps that write friendship values and localized
 * names into the same array.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Database;
using CustomStructure;
using System.Security.Cryptography;
using UnityEngine.UI;
public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Every 0.8 s, while the game runs, removes each type-6 treaty once 180 days have passed since
    /// it started. The treaty expires on the day daySinceStart reaches treatyStartedDay + 180, so a
    /// treaty started on day 40 goes on day 220.
    /// </summary>
    IEnumerator AutoTreatyExit()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.8f);
            // The fixed delay comes first, then the check only proceeds once gameIsRunning is
            // true.
            yield return new WaitUntil(() => gameIsRunning);
            for (int i = 0; i < Database.instance.listWorldTreaty[6].Count; i++)
            {
                if (daySinceStart >= Database.instance.listWorldTreaty[6][i].treatyStartedDay + 180)
                {
                    // World news is filed under the first member's code, so each type-6 treaty
                    // must keep at least one member. The domestic message is added only when the
                    // player belongs to the treaty.
                    AddNews(Database.instance.listWorldTreaty[6][i].listTreatyMembers[0], GameManager.LocalizationUI.GetItem("ExpiredTreatyMessage").Replace("@1", GameManager.LocalizationUI.GetItem("TreatyName6")));
                    if (Database.instance.listWorldTreaty[6][i].listTreatyMembers.Contains(Database.instance.myCountryCode))
                    {
                        AddNewsDomesticOnly(GameManager.LocalizationUI.GetItem("ExpiredTreatyMessageDomestic").Replace("@1", GameManager.LocalizationUI.GetItem("TreatyName6")));
                    }
                    Database.instance.listWorldTreaty[6].Remove(Database.instance.listWorldTreaty[6][i]);
                    // Removing shifts the next treaty into index i, so i is stepped back to check
                    // that treaty too instead of skipping it.
                    i--;
                }
            }
        }
    }
    IEnumerator AutoLiquidation()
    {
        while (true)
        {
            for (int i = 0; i < 123; i++)
            {
                if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet)
                {
                }
            }
        }
    }
    /// <summary>
    /// Applies fixed friendship offsets between pairs of country codes. Each offset goes through
    /// RealismFriendship, so both directions of a pair change together. Calls only add, so their
    /// order does not change the final values. A pair that appears more than once accumulates:
    /// 38/37 gets +30 and then +20, ending at +50 each way.
    /// </summary>
    void RealismSettings()
    {
        // The loop also reaches i = 78, and both additions then hit the same entry, so country
        // 78's friendship toward itself drops by 14.
        for (int i = 0; i < 123; i++)
        {
            RealismFriendship(78, i, -7);
        }
        RealismFriendship(114, 38, 20);
        RealismFriendship(38, 37, 30);
        RealismFriendship(38, 37, 20);
        RealismFriendship(64, 47, -12);
        RealismFriendship(71, 7, -12);
        RealismFriendship(71, 22, -12);
        RealismFriendship(71, 107, -12);
        RealismFriendship(119, 16, -12);
        RealismFriendship(00, 81, -12);
        RealismFriendship(80, 113, -12);
        RealismFriendship(48, 49, -15);
        RealismFriendship(48, 91, -15);
        RealismFriendship(51, 33, -15);
        RealismFriendship(51, 104, -15);
        RealismFriendship(51, 54, -15);
        RealismFriendship(51, 49, -12);
        RealismFriendship(51, 01, -12);
        RealismFriendship(51, 91, -12);
        RealismFriendship(51, 108, -12);
        RealismFriendship(51, 60, -12);
        RealismFriendship(51, 47, -5);
        RealismFriendship(51, 48, -5);
        RealismFriendship(46, 22, -12);
        RealismFriendship(46, 7, -12);
        RealismFriendship(46, 81, -12);
        RealismFriendship(22, 119, -12);
        RealismFriendship(22, 86, -10);
        RealismFriendship(22, 94, -5);
        RealismFriendship(22, 105, -10);
        RealismFriendship(22, 44, -8);
        RealismFriendship(107, 58, -10);
        RealismFriendship(107, 64, -10);
        RealismFriendship(107, 16, -10);
        RealismFriendship(86, 119, -10);
        RealismFriendship(40, 14, -10);
        RealismFriendship(40, 52, -12);
        RealismFriendship(40, 109, -13);
        RealismFriendship(40, 38, -5);
        RealismFriendship(90, 112, -19);
        RealismFriendship(90, 87, -15);
        RealismFriendship(90, 53, -15);
        RealismFriendship(90, 38, -15);
        RealismFriendship(90, 102, -7);
        RealismFriendship(52, 5, -5);
        RealismFriendship(98, 101, -12);
        RealismFriendship(96, 72, -10);
        RealismFriendship(63, 106, -10);
        RealismFriendship(65, 15, -10);
        RealismFriendship(69, 1, -10);
        RealismFriendship(69, 66, -8);
        RealismFriendship(34, 35, -8);
        RealismFriendship(33, 101, -8);
        RealismFriendship(20, 60, -15);
        RealismFriendship(115, 67, -10);
        RealismFriendship(115, 18, 40);
        RealismFriendship(115, 28, -15);
        RealismFriendship(115, 90, -16);
        RealismFriendship(115, 78, -20);
        RealismFriendship(115, 00, -10);
        RealismFriendship(115, 49, -5);
        RealismFriendship(115, 48, -10);
        RealismFriendship(115, 22, -10);
        RealismFriendship(115, 118, -10);
        RealismFriendship(11, 21, -10);
        RealismFriendship(13, 3, -10);
        RealismFriendship(13, 116, -12);
        RealismFriendship(13, 23, -5);
        RealismFriendship(13, 85, -5);
        RealismFriendship(23, 85, -6);
        RealismFriendship(23, 82, -6);
        RealismFriendship(53, 74, -10);
        RealismFriendship(38, 72, -10);
        RealismFriendship(38, 106, -10);
        RealismFriendship(38, 17, -10);
        RealismFriendship(38, 14, -6);
        RealismFriendship(7, 81, -5);
        RealismFriendship(114, 3, -10);
        RealismFriendship(74, 47, -10);
        RealismFriendship(109, 93, -10);
        RealismFriendship(37, 1, -10);
        RealismFriendship(37, 108, -5);
        RealismFriendship(47, 107, -8);
        RealismFriendship(107, 119, -8);
        RealismFriendship(97, 53, -10);
        RealismFriendship(97, 22, -10);
        RealismFriendship(53, 22, -15);
        RealismFriendship(78, 53, -5);

        // Every country gains 15 with 94, so 22/94, which took −5 above, ends at +10. The self
        // pair 94/94 gets +30.
        for (int i = 0; i < 123; i++)
        {
            RealismFriendship(i, 94, 15);
        }
        RealismFriendship(22, 73, 10);
        RealismFriendship(4, 75, 40);
        RealismFriendship(22, 78, 30);
        RealismFriendship(22, 81, 10);
        RealismFriendship(0, 48, 20);
        RealismFriendship(104, 49, 20);
        RealismFriendship(90, 55, 20);
        RealismFriendship(90, 22, 35);
        RealismFriendship(90, 40, 28);
        RealismFriendship(90, 14, 38);
        RealismFriendship(90, 93, 38);
        RealismFriendship(90, 28, 40);
        RealismFriendship(90, 118, 40);
        RealismFriendship(5, 45, 25);
        RealismFriendship(67, 28, 25);
        RealismFriendship(106, 70, 15);
        RealismFriendship(96, 12, 20);
        RealismFriendship(1, 108, 20);

        RealismFriendship(115, 97, 35);
        RealismFriendship(115, 53, 38);
        RealismFriendship(115, 51, 45);
        RealismFriendship(115, 87, 35);
        RealismFriendship(115, 74, 35);
        RealismFriendship(115, 50, 40);
        RealismFriendship(115, 69, 35);
        RealismFriendship(115, 37, 38);
        RealismFriendship(115, 114, 42);
        RealismFriendship(115, 4, 42);
        RealismFriendship(115, 75, 42);
        RealismFriendship(115, 89, 35);
        RealismFriendship(114, 97, 28);
        RealismFriendship(114, 88, 35);
        RealismFriendship(114, 52, 35);
        RealismFriendship(114, 53, 38);
        // The 97/96 pair is passed again two calls below, so it totals +56 each way.
        RealismFriendship(97, 96, 28);
        RealismFriendship(97, 74, 28);
        RealismFriendship(97, 96, 28);
        RealismFriendship(97, 38, 28);
        RealismFriendship(97, 50, 28);
        RealismFriendship(97, 4, 28);
        RealismFriendship(97, 51, 28);
        RealismFriendship(38, 109, 25);
        RealismFriendship(37, 40, 25);
        RealismFriendship(87, 45, 25);
        RealismFriendship(3, 85, 28);
        RealismFriendship(3, 74, 30);
        RealismFriendship(3, 53, 25);
        RealismFriendship(3, 22, 30);
        RealismFriendship(3, 90, 30);
        RealismFriendship(3, 81, 30);
        RealismFriendship(13, 46, 38);
        RealismFriendship(13, 53, 40);

        RealismFriendship(47, 119, 35);
        RealismFriendship(46, 90, 28);
        RealismFriendship(46, 37, 35);
        RealismFriendship(109, 55, 35);
        RealismFriendship(109, 117, 35);
        RealismFriendship(109, 110, 35);
        RealismFriendship(108, 69, 34);
    }
    /// <summary>
    /// Adds value to friendship[two] of country one and to friendship[one] of country two. Nothing
    /// here clamps the result.
    /// </summary>
    void RealismFriendship(int one, int two, int value)
    {
        Database.instance.arCountryData[one].friendship[two] += value;
        Database.instance.arCountryData[two].friendship[one] += value;
    }
    /// <summary>
    /// For each country object, fills its "AttackPointGroup" child with new empty GameObjects until
    /// the group has five children. Each new object is scaled to one and nudged by up to 0.02 on
    /// each local axis.
    /// </summary>
    void InitialAttackPointAdder()
    {
        for(int i = 0; i < tsCountryOnEarth.Length; i++)
        {
            Transform t = tsCountryOnEarth[i].Find("AttackPointGroup");
            if(t.childCount < 5)
            {
                while (t.childCount < 5)
                {
                    GameObject ee = new GameObject();
                    // Assigning transform.parent keeps the object's world position, so the jitter
                    // is added to whatever local position that assignment yields.
                    ee.transform.parent = t;
                    ee.transform.localScale = Vector3.one;
                    ee.transform.localPosition += new Vector3(Random.Range(-0.02f, 0.02f), Random.Range(-0.02f, 0.02f), Random.Range(-0.02f, 0.02f));
                    ee.name = "AttackPointGroup";
                }
            }
        }
    }
    /// <summary>
    /// Every 0.13 s, steps to the next country. Any non-player Normal or Puppet country that has
    /// finished its nuclear program and holds fewer than 5 weapons in listMyMissiles[1] gets a
    /// delayed batch. A full pass takes at least 123 × 0.13 ≈ 16 s, longer than the 9 s production
    /// delay, so the batch has normally arrived before the same country is checked again.
    /// </summary>
    IEnumerator AutoNuclearProductionAI()
    { 
        while (true)
        {
            for (int i = 0; i < 123; i++)
            {
                yield return new WaitForSeconds(0.13f);
                yield return new WaitUntil(() => gameIsRunning);
                if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Normal ||
                    Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet)
                {
                    if (i != Database.instance.myCountryCode)
                    {
                        if (Database.instance.arCountryData[i].nuclearProgram.developmentStatus == NuclearDevelopmentStatus.CompletedAndHave)
                        {
                            if (Database.instance.arCountryData[i].listMyMissiles[1].count < 5)
                            {
                                // The integer overload of Random.Range excludes its upper bound,
                                // so a batch holds 5 to 19 weapons.
                                int producingCount = Random.Range(5, 20);
                                StartCoroutine(AutoNuclearProductionFollowingCo(i, producingCount));
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Walks the player's enemy list and may queue a peace negotiation proposed by an enemy. It
    /// skips enemies already in a negotiation. It also skips enemies that sit in a type-3 treaty
    /// they do not host, and every enemy while the player sits in one they do not host. An offer is
    /// queued when the damage the enemy has taken from the player, as a share of its population,
    /// exceeds the reverse share by more than 0.3.
    /// </summary>
    IEnumerator AutoNegotiationSuggest()
    {
        while (true)
        {
            for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].listEnemyData.Count; i++)
            {
                // Spreads one pass over about 18 s: with 6 enemies each step waits 3 s. With no
                // enemies the loop body never runs, so this division is not reached.
                yield return new WaitForSeconds(18f / Database.instance.arCountryData[Database.instance.myCountryCode].listEnemyData.Count);
                // The enemy list can shrink during the wait, so the index is checked again before
                // it is used.
                if (i >= Database.instance.arCountryData[Database.instance.myCountryCode].listEnemyData.Count) break;
                EnemyData ed = Database.instance.arCountryData[Database.instance.myCountryCode].listEnemyData[i];
                bool isSkipped = false;
                for (int j = 0; j < listNegotiations.Count; j++)
                {
                    if (listNegotiations[j].listOpponentCode.Contains(ed.enemyCode))
                    {
                        isSkipped = true;
                        break;
                    }
                }
                if (isSkipped)
                {
                    continue;
                }
                bool isHostAI = false;
                List<int> listFoundMembers = new List<int>();
                // An enemy that hosts a type-3 treaty speaks for the whole treaty. Its member list
                // is copied so later edits to the treaty do not alter the negotiation.
                for (int x = 0; x < Database.instance.listWorldTreaty[3].Count; x++)
                {
                    if (Database.instance.listWorldTreaty[3][x].listTreatyMembers.Contains(ed.enemyCode))
                    {
                        if (Database.instance.listWorldTreaty[3][x].hostCode != ed.enemyCode)
                        {
                            isSkipped = true;
                            break;
                        }
                        else
                        {
                            isHostAI = true;
                            listFoundMembers = new List<int>(Database.instance.listWorldTreaty[3][x].listTreatyMembers);
                        }
                    }
                }
                if (isSkipped)
                {
                    continue;
                }
                List<int> listFoundMembersPlayer = new List<int>();
                bool foundPlayerInTreaty = false;
                // Only the first type-3 treaty containing the player is considered. A hosted
                // treaty turns the receivers into all of its members.
                for (int x = 0; x < Database.instance.listWorldTreaty[3].Count; x++)
                {
                    if (Database.instance.listWorldTreaty[3][x].listTreatyMembers.Contains(Database.instance.myCountryCode))
                    {
                        foundPlayerInTreaty = true;
                        if (Database.instance.listWorldTreaty[3][x].hostCode != Database.instance.myCountryCode)
                        {
                            isSkipped = true;
                            break;
                        }
                        else
                        {
                            listFoundMembersPlayer = new List<int>(Database.instance.listWorldTreaty[3][x].listTreatyMembers);
                            break;
                        }
                    }
                }
                if (isSkipped)
                {
                    continue;
                }
                // Only records whose attacker is the player are summed, giving the damage the
                // player dealt to this enemy.
                List<DamageData> listDam = Database.instance.arCountryData[ed.enemyCode].dicDamageByEnemy[Database.instance.myCountryCode];
                float damRateAI = 0;
                double damSumAI = 0;
                {
                    for (int j = 0; j < listDam.Count; j++)
                    {
                        if (listDam[j].attackerCode == Database.instance.myCountryCode)
                        {
                            damSumAI += listDam[j].damage;
                        }
                    }
                    // If the player dealt 3,000,000 damage to an enemy of 10,000,000 people, the
                    // enemy's rate is 0.3.
                    damRateAI = (float)(damSumAI / Database.instance.arCountryData[ed.enemyCode].countryPopulation);
                }
                List<DamageData> listDamPlayer = Database.instance.arCountryData[Database.instance.myCountryCode].dicDamageByEnemy[ed.enemyCode];
                float damRatePlayer = 0;
                double damSumPlayer = 0;
                {
                    for (int j = 0; j < listDamPlayer.Count; j++)
                    {
                        if (listDamPlayer[j].attackerCode == ed.enemyCode)
                        {
                            damSumPlayer += listDamPlayer[j].damage;
                        }
                    }
                    damRatePlayer = (float)(damSumPlayer / Database.instance.arCountryData[Database.instance.myCountryCode].countryPopulation);
                }
                // With the enemy at 0.3 and the player at 0, 0.3 is not greater than 0.3, so no
                // offer is made. The gap must be strictly more than 0.3.
                if (damRateAI > damRatePlayer + 0.3f)
                {
                    // negotiation
                    NegotiationData nd = new NegotiationData();
                    nd.isMySuggestion = false;
                    if (isHostAI) 
                    {
                        nd.listOpponentCode = listFoundMembers;
                        nd.groupOpponentHostCode = ed.enemyCode;
                    }
                    else
                    {
                        // The Add branches rely on NegotiationData supplying non-null lists; the
                        // hosted-treaty branches replace those lists with the copies.
                        nd.listOpponentCode.Add(ed.enemyCode);
                    }
                    if (foundPlayerInTreaty)
                    {
                        nd.listReceiverCode = listFoundMembersPlayer;
                    }
                    else
                    {
                        nd.listReceiverCode.Add(Database.instance.myCountryCode);
                    }
                    // The ID is the SHA-256 string of a random number's text, produced by the
                    // StaticData.SHA helper.
                    nd.negotiationID = StaticData.SHA.GenerateSHA256String(UnityEngine.Random.Range(0f, 1f).ToString());
                    nd.remainningTime = 10;
                    nd.listMustContainingOffers = new List<NegotiationOfferData>();
                    NegotiationOfferData nod = new NegotiationOfferData();
                    // Offer code 0 is placed in the required-offer list, so any deal on this
                    // negotiation must include it.
                    nod.offerCode = 0;
                    nd.listMustContainingOffers.Add(nod);
                    listNegotiations.Add(nd);
                }
            }
            // Yields at least one frame per pass, so an empty enemy list does not spin the loop
            // within a single frame.
            yield return null;
        }
    }
    /// <summary>
    /// Waits 9 s and then until the game runs, then adds producingCount to the country's
    /// listMyMissiles[1] entry.
    /// </summary>
    IEnumerator AutoNuclearProductionFollowingCo(int countryCode, int producingCount)
    {
        yield return new WaitForSeconds(9f);
        yield return new WaitUntil(() => gameIsRunning);
        // The entry is read into a local, changed and written back. This pattern is required when
        // stMissileData is a value type, because a field of a list element cannot be set in place.
        stMissileData smd = Database.instance.arCountryData[countryCode].listMyMissiles[1];
        smd.count += producingCount;
        Database.instance.arCountryData[countryCode].listMyMissiles[1] = smd;
    }
    /// <summary>
    /// After 30 waits of 3 s, each gated on gameIsRunning, raises friendship by 1 both ways between
    /// the player and every Normal or Puppet country sharing the player's languageCode. That is
    /// about one step per 90 s of running time, with no upper cap here.
    /// </summary>
    IEnumerator AutoSameOfficialLanguageCo()
    {
        while (true)
        {
            for (int i = 0; i < 30; i++)
            {
                yield return new WaitForSeconds(3f);
                yield return new WaitUntil(() => gameIsRunning);
            }
            int myLangCode = Database.instance.arCountryData[Database.instance.myCountryCode].languageCode;
            List<int> listCountrySame = new List<int>();
            for (int i = 0; i < 123; i++)
            {
                if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Normal ||
                    Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet)
                {
                    if (Database.instance.arCountryData[i].languageCode == myLangCode && i != Database.instance.myCountryCode)
                    {
                        listCountrySame.Add(i);
                    }
                }
            }
            for (int i = 0; i < listCountrySame.Count; i++)
            {
                Database.instance.arCountryData[listCountrySame[i]].friendship[Database.instance.myCountryCode]++;
                Database.instance.arCountryData[Database.instance.myCountryCode].friendship[listCountrySame[i]]++;
            }
        }
    }
    /// <summary>
    /// Every 0.2 s, picks the next non-player Normal or Puppet country. It upgrades one randomly
    /// chosen part of its first missile, listMyMissiles[0], to the next part code. The new code is
    /// bounded by the country's scienceLevel and by a top code for each part family.
    /// </summary>
    IEnumerator AutoMissilePartsAI()
    {
        while (true)
        {
            for (int i = 0; i < 123; i++)
            {
                yield return new WaitForSeconds(0.2f);
                yield return new WaitUntil(() => gameIsRunning);
                if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Normal ||
                    Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet)
                {
                    if (i != Database.instance.myCountryCode)
                    {
                        int sl = Database.instance.arCountryData[i].scienceLevel;
                        // Random.Range(0, 3) yields 0, 1 or 2, picking head, fuel or engine with
                        // equal odds.
                        switch (Random.Range(0, 3))
                        {
                            case 0:
                                int targetPart0 = Database.instance.arCountryData[i].listMyMissiles[0].PartHead.code;
                                targetPart0 += 1;
                                // With head 1003 and scienceLevel 1, the target 1004 is capped to
                                // 1002. The cap applies even when it is below the current code, so
                                // the part can move down.
                                if (targetPart0 > 1001 + sl)
                                {
                                    targetPart0 = 1001 + sl;
                                }
                                if (targetPart0 > 1008)
                                {
                                    targetPart0 = 1008;
                                }
                                {
                                    stMissileData sndsd = Database.instance.arCountryData[i].listMyMissiles[0];
                                    // The resulting code must exist as a key in dicPartData.
                                    sndsd.PartHead = GameManager.LocalizationUI.dicPartData[targetPart0];
                                    Database.instance.arCountryData[i].listMyMissiles[0] = sndsd;
                                }
                                break;
                            case 1:
                                int targetPart1 = Database.instance.arCountryData[i].listMyMissiles[0].PartFuel.code;
                                targetPart1 += 1;
                                if (targetPart1 > 2001 + sl)
                                {
                                    targetPart1 = 2001 + sl;
                                }
                                if (targetPart1 > 2010)
                                {
                                    targetPart1 = 2009;
                                }
                                {
                                    stMissileData sndsd = Database.instance.arCountryData[i].listMyMissiles[0];
                                    sndsd.PartFuel = GameManager.LocalizationUI.dicPartData[targetPart1];
                                    Database.instance.arCountryData[i].listMyMissiles[0] = sndsd;
                                }
                                break;
                            case 2:
                                int targetPart2 = Database.instance.arCountryData[i].listMyMissiles[0].PartEngine.code;
                                targetPart2 += 1;
                                if (targetPart2 > 3001 + sl)
                                {
                                    targetPart2 = 3001 + sl;
                                }
                                if (targetPart2 > 3010)
                                {
                                    targetPart2 = 3010;
                                }
                                {
                                    stMissileData sndsd = Database.instance.arCountryData[i].listMyMissiles[0];
                                    sndsd.PartEngine = GameManager.LocalizationUI.dicPartData[targetPart2];
                                    Database.instance.arCountryData[i].listMyMissiles[0] = sndsd;
                                }
                                break;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Every 0.2 s, for the next country, kills part of the population according to its pollution
    /// band. It reports the death toll as news and then cuts pollution by a tenth of the budget
    /// share in arBudget[2].
    /// </summary>
    IEnumerator AutoEnvironmentPollution()
    {
        while (true)
        {
            for (int i = 0; i < 123; i++)
            {
                yield return new WaitForSeconds(0.2f);
                yield return new WaitUntil(() => gameIsRunning);
                int death = 0;
                // The bands use strict comparisons. Pollution 600 falls in the second band and
                // kills 1,200, while pollution of exactly 100 kills no one.
                if (Database.instance.arCountryData[i].pollution > 1000f)
                {
                    death = (int)(Database.instance.arCountryData[i].pollution * 3f);
                    Database.instance.arCountryData[i].countryPopulation -= death;
                }
                else if (Database.instance.arCountryData[i].pollution > 500f)
                {
                    death = (int)(Database.instance.arCountryData[i].pollution * 2f);
                    Database.instance.arCountryData[i].countryPopulation -= death;
                } else if (Database.instance.arCountryData[i].pollution > 250f)
                {
                    death = (int)(Database.instance.arCountryData[i].pollution);
                    Database.instance.arCountryData[i].countryPopulation -= death;
                }else if (Database.instance.arCountryData[i].pollution > 100f)
                {
                    death = (int)(Database.instance.arCountryData[i].pollution * 0.5f);
                    Database.instance.arCountryData[i].countryPopulation -= death;
                }
                if (death > 0)
                {
                    AddNews(i, GameManager.LocalizationUI.GetItem("DeathByPollutionMessage").Replace("@1", death.ToString()));
                }
                float share = Database.instance.arCountryData[i].arBudget[2].budgetShare;
                // The cut is truncated to an integer, so a share of 9 gives 0.9, which becomes 0
                // and removes nothing.
                Database.instance.arCountryData[i].pollution -= (int)(share * 0.1f);
            }
        }
    }
    /// <summary>
    /// Roughly every 6 s (3 s, wait for gameIsRunning, 3 s), lowers pollution for each member of
    /// each type-2 treaty by 0.2 times that treaty's member count, floored at zero. With 5 members
    /// each loses 1.0 per pass. A country in two such treaties is reduced by both.
    /// </summary>
    IEnumerator AutoEnvorinmentProtection()
    {
        while (true)
        {
            yield return new WaitForSeconds(3f);
            yield return new WaitUntil(() => gameIsRunning);
            yield return new WaitForSeconds(3f);
            if(Database.instance.listWorldTreaty[2].Count > 0)
            {
                for(int i = 0; i < Database.instance.listWorldTreaty[2].Count; i++)
                {
                    for(int j = 0; j < Database.instance.listWorldTreaty[2][i].listTreatyMembers.Count; j++)
                    {
                        int tmj = Database.instance.listWorldTreaty[2][i].listTreatyMembers[j];
                        Database.instance.arCountryData[tmj].pollution -= (float)(0.2f * Database.instance.listWorldTreaty[2][i].listTreatyMembers.Count);
                        if (Database.instance.arCountryData[tmj].pollution < 0)
                        {
                            Database.instance.arCountryData[tmj].pollution = 0;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Every 1.5 s, lifts the negotiation block once more than blockingDay days have passed since
    /// startedDay. A block started on day 100 for 30 days clears from day 131.
    /// </summary>
    IEnumerator AutoNegotiationBlocker()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.5f);
            if (negoBlockingData.isBlocked) 
            {
                if (daySinceStart - negoBlockingData.startedDay > negoBlockingData.blockingDay)
                {
                    negoBlockingData.isBlocked = false;
                }
            }
        }
    }
    IEnumerator AutoEmmigration()
    {
        while (true)
        {
        }
    }
    void Nothing()
    {

    }
    /// <summary>
    /// Loads the CountryName CSV from Resources and writes each country's localized name and
    /// capital. The first grid index picks the column, two per language, and the second picks the
    /// country.
    /// </summary>
    void SetCountryNameByLanguage()
    {
        TextAsset ta = Resources.Load("Data/CountryName") as TextAsset;
        string[,] grid = CSVReader.SplitCsvGrid(ta.text);
        for (int i = 1; i < 123; i++)
        {
            // For gameLanguageCode 2 the name comes from column 5 and the capital from column 6.
            // The loop starts at 1, so country 0 keeps its existing names.
            Database.instance.arCountryData[i].countryName = grid[StaticData.gameLanguageCode * 2 + 1, i];
            Database.instance.arCountryData[i].countryCapitalName = grid[StaticData.gameLanguageCode * 2 + 2, i];
        }
    }
    /// <summary>
    /// Polls every 0.2 s while no type-3 treaty exists; otherwise, every 2 s, lifts friendship
    /// between every ordered pair of members of each treaty to at least 15.
    /// </summary>
    IEnumerator AutoAllianceFriendship()
    {
        while (true)
        {
            if (Database.instance.listWorldTreaty[3].Count == 0)
            {
                yield return new WaitForSeconds(0.2f);
            }
            else
            {
                yield return new WaitForSeconds(2f);
                for (int i = 0; i < Database.instance.listWorldTreaty[3].Count; i++)
                {
                    for (int j = 0; j < Database.instance.listWorldTreaty[3][i].listTreatyMembers.Count; j++)
                    {
                        for (int x = 0; x < Database.instance.listWorldTreaty[3][i].listTreatyMembers.Count; x++)
                        {
                            int j2 = Database.instance.listWorldTreaty[3][i].listTreatyMembers[j];
                            int x2 = Database.instance.listWorldTreaty[3][i].listTreatyMembers[x];
                            // Only the j2→x2 value is tested, yet both directions are set to 15.
                            // If a→b is 10 and b→a is 40, both end at 15.
                            if (Database.instance.arCountryData[j2].friendship[x2] < 15)
                            {
                                Database.instance.arCountryData[j2].friendship[x2] = 15;
                                Database.instance.arCountryData[x2].friendship[j2] = 15;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Every 0.1 s, lets the next country's pollution decay naturally by 1 with a chance that falls
    /// with the level. Above 300 it always decays, above 150 half the time, above 20 a quarter of
    /// the time, and otherwise with a 0.1% chance. A full pass takes about 12.3 s and ignores
    /// gameIsRunning.
    /// </summary>
    IEnumerator AutoEnvironmentRecovery()
    {
        while (true)
        {
            for (int i = 0; i < 123; i++)
            {
                yield return new WaitForSeconds(0.1f);
                if (Database.instance.arCountryData[i].pollution > 300f)
                {
                    Database.instance.arCountryData[i].pollution -= 1f;
                }
                else if (Database.instance.arCountryData[i].pollution > 150f)
                {
                    if (UnityEngine.Random.Range(0, 1f) < 0.5f)
                    {
                        Database.instance.arCountryData[i].pollution -= 1f;
                    }
                }
                else if (Database.instance.arCountryData[i].pollution > 20f)
                {
                    if (UnityEngine.Random.Range(0, 1f) < 0.25f)
                    {
                        Database.instance.arCountryData[i].pollution -= 1f;
                    }
                } else
                {
                    if (UnityEngine.Random.Range(0, 1f) < 0.001f)
                    {
                        Database.instance.arCountryData[i].pollution -= 1f;
                    }
                    // Only the lowest band floors pollution at zero after its decrement.
                    if (Database.instance.arCountryData[i].pollution < 0)
                    {
                        Database.instance.arCountryData[i].pollution = 0;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Makes a single pass over the country slots rather than repeating, waiting 0.05 s and for
    /// gameIsRunning before each Normal or Puppet country.
    /// </summary>
    IEnumerator AutoApology()
    {
        for (int i = 0; i < 123; i++)
        {
            if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Normal ||
                Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet)
            {
                yield return new WaitForSeconds(0.05f);
                yield return new WaitUntil(() => gameIsRunning);
                for (int x = 0; x < 123; x++)
                {
                    if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Normal ||
                        Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet)
                    {
                        if (i != x)
                        {
                            if (Database.instance.arCountryData[i].friendship[x] > -50)
                            {
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Turns any Normal, Colony or Puppet country whose population is 1 or less into Dead. It gives
    /// the country the dead material, removes it from every country's enemy list and hands it to
    /// MakeRuinedCountry.
    /// </summary>
    IEnumerator AutoCountryDeadCheck()
    {
        while (true)
        {
            for (int i = 0; i < 123; i++)
            {
                if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Normal ||
                    Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Colony ||
                    Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet)
                {
                    if (Database.instance.arCountryData[i].countryPopulation <= 1)
                    {
                        Database.instance.arCountryData[i].countryStatusItself = Database.CountryStatusItself.Dead;
                        tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Dead;
                        for (int j = 0; j < 123; j++)
                        {
                            for (int x = 0; x < Database.instance.arCountryData[j].listEnemyData.Count; x++)
                            {
                                if (Database.instance.arCountryData[j].listEnemyData[x].enemyCode == i)
                                {
                                    Database.instance.arCountryData[j].listEnemyData.RemoveAt(x);
                                }
                            }
                        }
                        MakeRuinedCountry(i);
                    }
                    // The 0.2 s wait follows each living country, so a pass over many living
                    // countries takes proportionally longer.
                    yield return new WaitForSeconds(0.2f);
                }
            }
            // Yields a frame after each pass, so the loop cannot spin within one frame when no
            // country is alive.
            yield return null;
        }
    }
    /// <summary>
    /// Every 0.15 s, checks the next country. One with stability below 5, a completed nuclear
    /// program, its nuclearAttacker flag set and at least one weapon launches nuclear strikes at a
    /// random subset of its living enemies within missile range, spreading the stock evenly across
    /// the targets.
    /// </summary>
    IEnumerator AutoAINuclearAttack()
    {
        while (true)
        {
            for (int i = 0; i < 123; i++)
            {
                yield return new WaitForSeconds(0.15f);
                if ((Database.instance.arCountryData[i].countryStability < 5) &&
                    Database.instance.arCountryData[i].nuclearProgram.developmentStatus == NuclearDevelopmentStatus.CompletedAndHave &&
                    nuclearAttacker[i])
                {
                    if (Database.instance.arCountryData[i].listMyMissiles[1].count > 0)
                    {
                        List<int> listEnemy = new List<int>();
                        List<int> listAttack = new List<int>();
                        for (int j = 0; j < Database.instance.arCountryData[i].listEnemyData.Count; j++)
                        {
                            listEnemy.Add(Database.instance.arCountryData[i].listEnemyData[j].enemyCode);
                        }
                        for (int j = 0; j < listEnemy.Count; j++)
                        {
                            if (Database.instance.arCountryData[listEnemy[j]].countryStatusItself == CountryStatusItself.Dead)
                            {
                                listEnemy.Remove(listEnemy[j]);
                            }
                        }
                        // Random.Range(1, n + 1) gives 1 to n, where n is the enemy count before
                        // dead enemies are dropped. Targets are drawn with replacement, so one
                        // enemy can be picked more than once.
                        int attackCountryCount = Random.Range(1, Database.instance.arCountryData[i].listEnemyData.Count + 1);
                        for (int j = 0; j < attackCountryCount && listEnemy.Count > 0; j++)
                        {
                            listAttack.Add(listEnemy[Random.Range(0, listEnemy.Count - 1)]);
                        }
                        for (int j = 0; j < listAttack.Count; j++)
                        {
                            // Vector3.Angle between the two position vectors gives, in degrees,
                            // the angle they form at the world origin. It is compared against the
                            // missile's converted range.
                            if (Vector3.Angle(tsCountryOnEarth[listAttack[j]].transform.position, tsCountryOnEarth[i].transform.position) > Database.instance.arCountryData[i].listMyMissiles[1].GetConvertedRange())
                            {
                                listAttack.Remove(listAttack[j]);
                            }
                        }
                        if (attackCountryCount > 0)
                        {
                            if (Database.instance.arCountryData[i].listMyMissiles[1].count > listAttack.Count)
                            {
                                // Each target gets an equal truncated share: 17 weapons over 3
                                // targets gives 5 each, uses 15 and keeps 2.
                                int countPerMissile = (int)((float)Database.instance.arCountryData[i].listMyMissiles[1].count / (float)listAttack.Count);
                                {
                                    stMissileData smd = Database.instance.arCountryData[i].listMyMissiles[1];
                                    smd.count -= countPerMissile * listAttack.Count;
                                    Database.instance.arCountryData[i].listMyMissiles[1] = smd;
                                }
                                for (int j = 0; j < listAttack.Count; j++)
                                {
                                    SetMissileMultipleNuclear(listAttack[j], countPerMissile, i, false);
                                }
                            }
                            else
                            {
                                // When targets outnumber weapons, targets are dropped from the
                                // front. With 2 weapons and 4 targets, the last 2 remain and get 1
                                // each.
                                while (listAttack.Count > Database.instance.arCountryData[i].listMyMissiles[1].count)
                                {
                                    listAttack.RemoveAt(0);
                                }
                                int countPerMissile = (int)((float)Database.instance.arCountryData[i].listMyMissiles[1].count / (float)listAttack.Count);
                                {
                                    stMissileData smd = Database.instance.arCountryData[i].listMyMissiles[1];
                                    smd.count -= countPerMissile * listAttack.Count;
                                    Database.instance.arCountryData[i].listMyMissiles[1] = smd;
                                }
                                for (int j = 0; j < listAttack.Count; j++)
                                {
                                    SetMissileMultipleNuclear(listAttack[j], countPerMissile, i, false);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Every 0.4 s, checks the next non-player Normal or Puppet country. One with no satellite, GDP
    /// per capita above 1.3 times the world average and more than 10,000,000 people has a 2% chance
    /// per check to launch one, which is then reported as news.
    /// </summary>
    IEnumerator AutoLaunchSatelliteAI()
    {
        while (true)
        {
            for (int i = 0; i < 123; i++)
            {
                yield return new WaitForSeconds(0.4f);
                if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Normal ||
                    Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet)
                {
                    if (i != Database.instance.myCountryCode)
                    {
                        if (Database.instance.arCountryData[i].listArtificialSatellite.Count < 1)
                        {
                            if (Database.instance.arCountryData[i].GDPPC > worldAverageGDPPC * 1.3d)
                            {
                                if (Database.instance.arCountryData[i].countryPopulation > 10000000)
                                {
                                    if (UnityEngine.Random.Range(0, 1f) < 0.02f)
                                    {
                                        Database.ArtificialSatellite artificialSatellite = new Database.ArtificialSatellite();
                                        artificialSatellite.lifetime_days = 240;
                                        // Tech 301's effect at the country's current level is a
                                        // percent, so 0.01 turns it into a fraction.
                                        artificialSatellite.preventionRateNaturalDisaster = StaticData.dicTechTable[301].listTechEffectByLevel[Database.instance.arCountryData[i].tech.dicCountryTechData[301].currentTechLevel] * 0.01f;
                                        double maintainanceFee = 10000000;
                                        // The base fee of 10,000,000 is cut by tech 303's percent.
                                        // An effect of 20 gives 8,000,000.
                                        maintainanceFee *= 1f - StaticData.dicTechTable[303].listTechEffectByLevel[Database.instance.arCountryData[i].tech.dicCountryTechData[303].currentTechLevel] * 0.01f;
                                        artificialSatellite.maintenanceFee = maintainanceFee;
                                        // The uid is the SHA-256 string of the current Time.time
                                        // text. The name is "MS-" followed by a number from 0 to
                                        // 999.
                                        artificialSatellite.uid = StaticData.SHA.GenerateSHA256String(Time.time.ToString());
                                        artificialSatellite.ownerCode = i;
                                        artificialSatellite.satelliteName = "MS-" + UnityEngine.Random.Range(0, 1000).ToString();
                                        Database.instance.arCountryData[i].listArtificialSatellite.Add(artificialSatellite);
                                        AddNews(i, GameManager.LocalizationUI.GetItem("SatelliteLaunchNewsAI").Replace("@1", Database.instance.arCountryData[i].countryName));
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
    /// Every 0.18 s, flips the isLegal flag of one randomly chosen law for the next non-player
    /// Normal or Puppet country.
    /// </summary>
    IEnumerator AutoLawChangeAI()
    {
        while (true)
        {
            for (int i = 0; i < 123; i++)
            {
                yield return new WaitForSeconds(0.18f);
                if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Normal ||
                    Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet)
                {
                    if (i != Database.instance.myCountryCode)
                    {
                        // The integer Random.Range excludes its upper bound, so the index runs
                        // from 0 to lawData.Length − 2.
                        int tLaw = UnityEngine.Random.Range(0, Database.instance.arCountryData[i].lawData.Length - 1);
                        if(Database.instance.arCountryData[i].lawData[tLaw].isLegal)
                        {
                            Database.instance.arCountryData[i].lawData[tLaw].isLegal = false;
                        }
                        else
                        {
                            Database.instance.arCountryData[i].lawData[tLaw].isLegal = true;
                        }
                    }
                }
            }
        }
    }
}

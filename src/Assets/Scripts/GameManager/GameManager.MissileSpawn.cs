/*
 * Spawns missile flights between countries on the globe and the interceptors that may rise against
 * them. The two multi-launch methods share one pipeline. They pick up to five impact points in the
 * target country, trim them to the launch count and deduct stock from the attacker's arsenal.
 * Then, for each point, they build a missile, hang it on a new pivot object placed at the chord
 * midpoint, and roll whether the defender answers with an interceptor. Each iteration overwrites
 * the trMissile and trTarget fields and reads them back within that same iteration, and both
 * methods read and clear thisAttackIsPlayerAttack. AutoFalse destroys every pivot created here
 * after a fixed amount of running time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Waits 90 steps of 0.25 s, which is 22.5 s in total, and after each step also waits until
    /// gameIsRunning is true, so time spent with the game stopped does not count. Destroying a
    /// pivot also destroys the missile parented under it, which is how each flight is cleared.
    /// Callers in this file pass only the first argument.
    /// </summary>
    private IEnumerator AutoFalse(GameObject obj_destroy, GameObject obj_destroy2 = null)
    {
        for(int i=0; i<90; i++)
        {
            yield return new WaitForSeconds(0.25f);
            yield return new WaitUntil(() => gameIsRunning);
        }


        // Unity's overloaded null test is also true for objects already destroyed, so an object
        // removed elsewhere during the wait is skipped rather than destroyed twice.
        if(obj_destroy != null) Destroy(obj_destroy);
        if(obj_destroy2 != null) Destroy(obj_destroy2);
    }
    
    /// <summary>
    /// Launches one missile from the plain PREF_Missile prefab. It flies from a random point of the
    /// player's country to a random point of targetCountryCode, with no stock deduction and no
    /// interceptor roll.
    /// </summary>
    [System.Obsolete]
    void SetMissile(int targetCountryCode)
    {
        UnityEngine.Debug.Log("Setting Missile target : " + targetCountryCode);
        trMissile = Instantiate(PREF_Missile, Vector3.zero, Quaternion.Euler(0, 0, 0)).transform;
        // Launch and impact points are the children of each country's first child object.
        // Random.Range with int bounds excludes the upper bound, so every drawn index is valid.
        trMissile.transform.position = tsCountryOnEarth[Database.instance.myCountryCode].transform.GetChild(0).GetChild(Random.Range(0, tsCountryOnEarth[Database.instance.myCountryCode].transform.GetChild(0).childCount)).position;
        int point = Random.Range(0, tsCountryOnEarth[targetCountryCode].GetChild(0).childCount);
        trTarget = tsCountryOnEarth[targetCountryCode].GetChild(0).GetChild(point);

        Missile tempMissile = trMissile.GetComponent<Missile>();
        tempMissile.targetPosition = trTarget.position;
        tempMissile.targetCountryCode = targetCountryCode;

        GameObject tempCenter = new GameObject();
        tempCenter.name = "OBJCenter_" + Time.time;
        Circulate tempCirculate = tempCenter.AddComponent<Circulate>();
        // Speed is 100 divided by the straight-line distance, so a 50-unit chord gives 2 and a
        // 100-unit chord gives 1.
        tempCirculate.ChangeSpeed(100 / Vector3.Distance(trMissile.position, trTarget.position));
        tempCenter.transform.position = trMissile.position;
        // The pivot is oriented while it still sits at the launch point, facing the target, with
        // its up axis along the normal of the plane through the world origin and both points.
        // Moving it to the midpoint on the next line leaves this rotation unchanged, so this order
        // matters.
        tempCenter.transform.LookAt(trTarget.position, Vector3.Cross(trMissile.position, trTarget.position));
        tempCenter.transform.position = new Vector3((trMissile.position.x + trTarget.position.x) * 0.5f, (trMissile.position.y + trTarget.position.y) * 0.5f, (trMissile.position.z + trTarget.position.z) * 0.5f);

        // Assigning parent keeps the missile's world position, so it stays at the launch point and
        // from then on moves with the pivot.
        trMissile.parent = tempCenter.transform;

        tempMissile.Set2(true);
        tempMissile.ClearTrail();
        tempMissile.InitMissile(this);

        // The pivot, and with it the missile, is destroyed after AutoFalse's running-time delay.
        StartCoroutine(AutoFalse(tempCenter));
        ShowGoEffect(trMissile.transform.position);
    }

    /// <summary>
    /// Fires up to five conventional missiles from attackerCode at targetCountryCode. Stock comes
    /// from one of three places: the player's selected active slot, listMyMissiles[0] for other
    /// countries, or the overseas point's selected slot when overseasAttack is set and the attack
    /// is flagged as the player's. The full launchingCount is deducted from stock. The number of
    /// flights equals the number of picked points left after trimming, which is never more than
    /// five.
    /// </summary>
    void SetMissileMultiple(int targetCountryCode, int launchingCount, int attackerCode, bool overseasAttack = false)
    {
        List<int> pickedPointsInInt = new List<int>();
        List<int> frontPickk = new List<int>();

        // This is the number of candidate impact points in the target country.
        int levelTargetChildCount = tsCountryOnEarth[targetCountryCode].GetChild(0).childCount;

        // a is the angle at the world origin between the two countries' first children. It is the
        // threshold for the front test below and is stored on every missile as distanceInAngle.
        float a = Vector3.Angle(tsCountryOnEarth[targetCountryCode].transform.GetChild(0).position, tsCountryOnEarth[attackerCode].transform.GetChild(0).position);

        if (attackerCode == Database.instance.myCountryCode) Database.instance.arCountryData[attackerCode].listMyMissiles[Database.instance.selectedMissileSlotNumber].GetConvertedRange();
        else Database.instance.arCountryData[attackerCode].listMyMissiles[0].GetConvertedRange();

        // A point counts as in front when its angle from the attacker's root position is smaller
        // than a. In other words, it lies angularly closer to the attacker than the target's
        // reference point does.
        for (int i = 0; i < levelTargetChildCount; i++)
        {
            if (Vector3.Angle(tsCountryOnEarth[targetCountryCode].GetChild(0).GetChild(i).position, tsCountryOnEarth[attackerCode].position) < a) // 사거리 내부의 타겟들만 모음
                frontPickk.Add(i);
        }

        // With fewer than five front points, the code falls back to the five points nearest the
        // attacker by straight-line distance and ignores the front test.
        if (frontPickk.Count < 5)
        {
            List<int> allTarget = new List<int>();
            for (int i = 0; i < levelTargetChildCount; i++) allTarget.Add(i);

            // When the country has fewer than five points, indices are repeated by wrapping. With
            // 3 points the list becomes 0,1,2,0,1, so five picks always exist and one point can be
            // picked twice.
            if (allTarget.Count < 5) for (int i = allTarget.Count; i < 5; i++) allTarget.Add(i % levelTargetChildCount);

            int closePick = allTarget[0];
            float closePickValue = Vector3.Distance(tsCountryOnEarth[attackerCode].position, tsCountryOnEarth[targetCountryCode].GetChild(0).GetChild(allTarget[0]).position);

            // Each pass is one selection step: reset the best to entry 0, scan for a strictly
            // shorter distance, take that entry and remove it. Five passes yield the five nearest
            // points in ascending distance. On ties the earlier entry wins.
            for (int i = 0; i < 5; i++) // 남는게 없을 경우 사거리 밖의 타겟포인트를 근접하게 5개마저 고름
            {
                closePickValue = Vector3.Distance(tsCountryOnEarth[attackerCode].position, tsCountryOnEarth[targetCountryCode].GetChild(0).GetChild(allTarget[0]).position);
                closePick = 0;
                for (int j = 0; j < allTarget.Count; j++)
                {
                    if (Vector3.Distance(tsCountryOnEarth[attackerCode].position, tsCountryOnEarth[targetCountryCode].GetChild(0).GetChild(allTarget[j]).position) < closePickValue)
                    {
                        closePickValue = Vector3.Distance(tsCountryOnEarth[attackerCode].position, tsCountryOnEarth[targetCountryCode].GetChild(0).GetChild(allTarget[j]).position);
                        closePick = j;
                    }
                }
                pickedPointsInInt.Add(allTarget[closePick]);
                allTarget.RemoveAt(closePick);
            }

        }
        else for (int i = 0; i < 5; i++)
            {
                // With five or more front points, five distinct ones are drawn at random, each
                // removed once drawn. Their order is random.
                int pick = Random.Range(0, frontPickk.Count);
                pickedPointsInInt.Add(frontPickk[pick]);
                frontPickk.RemoveAt(pick);
            }


        List<int> activatedMissileSlotCode = GetActivatedMissileList();
        // This is captured before the overseas branch below clears thisAttackIsPlayerAttack, so
        // the spawn loop still knows to read the overseas slot's data.
        bool playerOverseasAttack = thisAttackIsPlayerAttack;

        // Trims from the front down to launchingCount. In the nearest-first fallback this drops
        // the closest points first: with launchingCount 3, the three farthest of the five remain.
        // With launchingCount 5 or more nothing is removed.
        while(pickedPointsInInt.Count > launchingCount)
        {
            pickedPointsInInt.RemoveAt(0);
        }

        // Each deduction path copies the entry, lowers count and writes it back. That way the list
        // holds the new value even when the element is a value type.
        if (overseasAttack)
        {
            if(thisAttackIsPlayerAttack)
            {
                int selectedSlot = Database.instance.arCountryData[attackerCode].overseasAttackPoint.selectedSlotIndex;
                CustomStructure.stMissileData tempTemp = Database.instance.arCountryData[attackerCode].overseasAttackPoint.listInstalledMissiles[selectedSlot];
                tempTemp.count -= launchingCount;
                Database.instance.arCountryData[attackerCode].overseasAttackPoint.listInstalledMissiles[selectedSlot] = tempTemp;
                // This refresh runs after the write-back, so it sees the lowered count.
                LoadAttackSlot_Overseas();
                // Clearing the flag means it applies to one call only.
                thisAttackIsPlayerAttack = false;
            }
            else
            {
                CustomStructure.stMissileData tempTemp = Database.instance.arCountryData[attackerCode].listMyMissiles[0];
                tempTemp.count -= launchingCount; // 무기고의 미사일 수 차감
                Database.instance.arCountryData[attackerCode].listMyMissiles[0] = tempTemp;
            }
        }
        else if (attackerCode == Database.instance.myCountryCode)
        {
            // activatedMissileSlotCode maps the selected slot number to an index in
            // listMyMissiles. Returning here spawns nothing and leaves stock, UI and
            // thisAttackIsPlayerAttack unchanged.
            if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[activatedMissileSlotCode[Database.instance.selectedMissileSlotNumber]].count < launchingCount) return; // 미사일 수량이 발사개수보다 적을 경우
            CustomStructure.stMissileData tempTemp = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[activatedMissileSlotCode[Database.instance.selectedMissileSlotNumber]];
            tempTemp.count -= launchingCount; // 무기고의 미사일 수 차감
            Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[activatedMissileSlotCode[Database.instance.selectedMissileSlotNumber]] = tempTemp;
            LoadAttackSlot();
        }
        else
        {
            // Other attackers fire from listMyMissiles[0]. If that stock is too low, the call
            // spawns nothing.
            if (Database.instance.arCountryData[attackerCode].listMyMissiles[0].count < launchingCount) return; // 미사일 수량이 발사개수보다 적을 경우
            CustomStructure.stMissileData tempTemp = Database.instance.arCountryData[attackerCode].listMyMissiles[0];
            tempTemp.count -= launchingCount; // 무기고의 미사일 수 차감
            Database.instance.arCountryData[attackerCode].listMyMissiles[0] = tempTemp;
        }

        // Each iteration launches one missile at pickedPointsInInt[i] and then rolls for an
        // interceptor against it.
        for (int i = 0; i < pickedPointsInInt.Count; i++)
        {
            CustomStructure.stMissileData missileData = new CustomStructure.stMissileData();
            // One random ID is drawn per flight, upper bound excluded. It is written to the
            // missile and, if one is launched, to its interceptor, so the pair shares a
            // collisionID.
            int randomize = UnityEngine.Random.Range(0, 2100000000);

            // The data is read after the deduction above, so the copy placed on the missile
            // carries the lowered count.
            if(attackerCode == Database.instance.myCountryCode) missileData = Database.instance.arCountryData[attackerCode].listMyMissiles[activatedMissileSlotCode[Database.instance.selectedMissileSlotNumber]];
            else if( overseasAttack ) 
            {
                if(playerOverseasAttack)
                {
                    int selectedSlot = Database.instance.arCountryData[attackerCode].overseasAttackPoint.selectedSlotIndex;
                    missileData = Database.instance.arCountryData[attackerCode].overseasAttackPoint.listInstalledMissiles[selectedSlot];
                    // Clears the shared flag again; playerOverseasAttack keeps the captured value
                    // for the remaining iterations.
                    thisAttackIsPlayerAttack = false;
                }
                else
                {
                    missileData = Database.instance.arCountryData[attackerCode].listMyMissiles[0];
                }
            }
            else missileData = Database.instance.arCountryData[attackerCode].listMyMissiles[0];

            // The missile object is assembled from the part prefabs looked up by the head, fuel
            // and engine codes of the chosen data.
            trMissile = AssemblePartsTest(RO.GetPartPrefabByCode(missileData.PartHead.code), RO.GetPartPrefabByCode(missileData.PartFuel.code), RO.GetPartPrefabByCode(missileData.PartEngine.code)).transform;

            // Each missile draws its own random launch point in the attacker's country, so several
            // flights may start from the same point.
            trMissile.transform.position = tsCountryOnEarth[attackerCode].transform.GetChild(0).GetChild(UnityEngine.Random.Range(0, tsCountryOnEarth[attackerCode].transform.GetChild(0).childCount)).position;

            // An Animation component is added to the MissileParts child at runtime and plays
            // Animation_MissileScale under the name MissileStartScale. Assembled missiles need a
            // child of that name, or Find returns null.
            Animation tempAnim = trMissile.Find("MissileParts").gameObject.AddComponent<Animation>();
            tempAnim.clip = Animation_MissileScale;
            tempAnim.AddClip(Animation_MissileScale, "MissileStartScale");
            tempAnim.Play("MissileStartScale");

            int pickednumber = pickedPointsInInt[i];
            trTarget = tsCountryOnEarth[targetCountryCode].GetChild(0).GetChild(pickednumber);
            Missile tempMissile = trMissile.GetComponent<Missile>();
            tempMissile.targetPosition = trTarget.position;
            tempMissile.targetCountryCode = targetCountryCode;

            tempMissile.thisMissileData = missileData; // 미사일 타입 * 내 레벨별 미사일 능력치
            tempMissile.attackerCountryCode = attackerCode;
            // The same angle a is stored on every missile of this salvo.
            tempMissile.distanceInAngle = a;
            tempMissile.collisionID = randomize;
            
            tempMissile.overseasAttack = overseasAttack;
            // masterCode is the attacker's merge dominant when its status is Merged, and its
            // colony dominant for every other status.
            if(overseasAttack)
            {
                if(Database.instance.arCountryData[attackerCode].countryStatusItself == Database.CountryStatusItself.Merged)
                tempMissile.masterCode = Database.instance.arCountryData[attackerCode].myMergeDominant;
                else tempMissile.masterCode
                 = Database.instance.arCountryData[attackerCode].myColonyDominant;
            }



            GameObject tempCenter = new GameObject();
            tempCenter.name = "OBJCenter";
            Circulate tempCirculate = tempCenter.AddComponent<Circulate>();

            // Speed scales with the missile's speed stat over chord length: a GetEachSpeed of 10
            // over a 30-unit chord gives 3 × 10 / 30 = 1. The pivot is then oriented and moved
            // exactly as in SetMissile.
            tempCirculate.ChangeSpeed( 3f * missileData.GetEachSpeed() / Vector3.Distance(trMissile.position, trTarget.position) ) ;
            tempCenter.transform.position = trMissile.position;
            tempCenter.transform.LookAt(trTarget.position, Vector3.Cross(trMissile.position, trTarget.position));
            tempCenter.transform.position = new Vector3((trMissile.position.x + trTarget.position.x) * 0.5f, (trMissile.position.y + trTarget.position.y) * 0.5f, (trMissile.position.z + trTarget.position.z) * 0.5f);

            trMissile.parent = tempCenter.transform;
            tempMissile.Set2(true);
            tempMissile.ClearTrail();
            // Trail visibility follows graphicsSetting[1] of the shared settings.
            tempMissile.SetTrailStatus(StaticData.sharedSettingsData.graphicsSetting[1]);
            tempMissile.InitMissile(this);


            StartCoroutine(AutoFalse(tempCenter));
            ShowGoEffect(trMissile.transform.position);
            

            // Interceptor roll. A colony or merged target is defended from its dominant's stock.
            // If that stock is positive, there is a 50% chance to fire, and the dominant's count
            // drops by one.
            bool fireMD = false;
            if(Database.instance.arCountryData[targetCountryCode].countryStatusItself == Database.CountryStatusItself.Colony)
            {
                if(Database.instance.arCountryData[Database.instance.arCountryData[targetCountryCode].myColonyDominant].mdMissileCount > 0)
                    if(Random.Range(0f, 1f) < 0.5f) 
                    {
                        fireMD = true;
                        Database.instance.arCountryData[Database.instance.arCountryData[targetCountryCode].myColonyDominant].mdMissileCount--;
                    }
            }
            else if(Database.instance.arCountryData[targetCountryCode].countryStatusItself == Database.CountryStatusItself.Merged)
            {
                if(Database.instance.arCountryData[Database.instance.arCountryData[targetCountryCode].myMergeDominant].mdMissileCount > 0)
                    if(Random.Range(0f, 1f) < 0.5f) 
                    {
                        fireMD = true;
                        Database.instance.arCountryData[Database.instance.arCountryData[targetCountryCode].myMergeDominant].mdMissileCount--;
                    }
            }
            else
            {
                // For an independent target in the player's merged or colony lists, an interceptor
                // fires whenever the target has stock and the cooldown has run out. The cooldown
                // checked belongs to the player's country, whoever the attacker is. Any other
                // independent target fires on a 50% roll when its own stock is positive.
                bool alwaysFire = false;
                if(Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Contains(targetCountryCode))
                {
                    alwaysFire = true;
                }
                else if(Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Contains(targetCountryCode))
                {
                    alwaysFire = true;
                }
                else
                {
                    // The coin is flipped before the stock is checked, and the count drops only
                    // when both pass.
                    if(Random.Range(0f, 1f) < 0.5f)
                        if(Database.instance.arCountryData[targetCountryCode].mdMissileCount > 0)
                        {
                            fireMD = true;
                            // 1발 차감
                            Database.instance.arCountryData[targetCountryCode].mdMissileCount -= 1;
                        }
                }

                if(alwaysFire)
                {
                    if(Database.instance.arCountryData[targetCountryCode].mdMissileCount > 0) // 항상
                    {
                        if(Database.instance.arCountryData[Database.instance.myCountryCode].mdCooldownRemainingTime <= 0f)
                        {
                            fireMD = true;
                            Database.instance.arCountryData[targetCountryCode].mdMissileCount -= 1;
                        }
                    }
                }
            }

            // Each interception has already taken one unit from the stock that was checked.
            if(fireMD)
            {
                // When the player is the attacker, the player's cooldown restarts from
                // GetMDCooldownTime. This is the same cooldown the alwaysFire path checks above.
                if(attackerCode == Database.instance.myCountryCode) // 만약 나 일때는
                    Database.instance.arCountryData[Database.instance.myCountryCode].mdCooldownRemainingTime = GetMDCooldownTime(Database.instance.myCountryCode); // 쿨타임 추가

                if (attackerCode == Database.instance.myCountryCode){
                    int level = Database.instance.arCountryData[targetCountryCode].tech.dicCountryTechData[401].currentTechLevel; // 사이버 방어기술
                    // The roll passes when it exceeds falsePossible, so the chance equals the tech
                    // effect as a percentage. An effect of 20 gives falsePossible 0.8, which is
                    // about a 20% chance. The current level indexes listTechEffectByLevel
                    // directly.
                    float falsePossible = 1 - StaticData.dicTechTable[401].listTechEffectByLevel[level] * 0.01f; // 기술에의한 실패확률
                    if(Random.Range(0f, 1f) > falsePossible)
                    {
                        // The news entry and explosion effect go to the country that controls the
                        // target: its merge or colony dominant, or the target itself. The
                        // interceptor below is launched whether or not this roll passes.
                        int targetActionCountry = targetCountryCode;
                        if(Database.instance.arCountryData[targetCountryCode].countryStatusItself == Database.CountryStatusItself.Merged)
                            targetActionCountry = Database.instance.arCountryData[targetCountryCode].myMergeDominant;
                        else if(Database.instance.arCountryData[targetCountryCode].countryStatusItself == Database.CountryStatusItself.Colony)
                            targetActionCountry = Database.instance.arCountryData[targetCountryCode].myColonyDominant;

                        AddNews(targetActionCountry, LocalizationUI.GetItem("MDHackingSuccessMessage"));
                        ShowMDExplosionEffect(tsCountryOnEarth[targetActionCountry].transform.position);
                    }
                }

                
                // The interceptor belongs to the target country and has the attacker as its
                // destination.
                Transform mdMissile = Instantiate(PREF_MDMissile, Vector3.zero, Quaternion.Euler(0, 0, 0)).transform;                
                MDMissile scriptMDMissile = mdMissile.GetComponent<MDMissile>();

                scriptMDMissile.countryCode = targetCountryCode;
                
                float level_MD = StaticData.dicTechTable[201].listTechEffectByLevel[Database.instance.arCountryData[targetCountryCode].tech.dicCountryTechData[201].currentTechLevel];

                // Success chance is 0.5 plus one percent per point of the target's tech-201
                // effect, so an effect of 20 gives 0.7. The outcome is decided at launch and
                // stored on the interceptor.
                scriptMDMissile.success = Random.Range(0f, 1f) < 0.5f + 0.01f * level_MD ? true : false;
                
                scriptMDMissile.collisionID = randomize;
                scriptMDMissile.destinationCountryCode = attackerCode;
                mdMissile.LookAt((trMissile.position + trTarget.position) * 0.5f);

                // The interceptor pivot mirrors the missile's. It is oriented at the target toward
                // the launch point with the reversed normal, moved to the same midpoint, and the
                // interceptor is placed at the target point. Speed is 60 over chord length, for
                // example 1 on a 60-unit chord, whatever the missile's stats.
                GameObject tempCenterOfMDMissile = new GameObject();
                tempCenterOfMDMissile.name = "OBJMDCenter";
                Circulate tempCirculateOfMDMissile = tempCenterOfMDMissile.AddComponent<Circulate>();
                tempCirculateOfMDMissile.ChangeSpeed(60f / Vector3.Distance(trMissile.position, trTarget.position));
                tempCenterOfMDMissile.transform.position = trTarget.position;
                tempCenterOfMDMissile.transform.LookAt(trMissile.position, Vector3.Cross(trTarget.position, trMissile.position));
                tempCenterOfMDMissile.transform.position = tempCenter.transform.position;
                mdMissile.parent = tempCenterOfMDMissile.transform;
                mdMissile.position = trTarget.position;

                // This pivot is removed after the same AutoFalse delay as the missile's.
                StartCoroutine(AutoFalse(tempCenterOfMDMissile));
                ShowGoEffect(mdMissile.position);
            }
        }
    }

    /// <summary>
    /// Runs the same pipeline as SetMissileMultiple. The difference is that a non-player attacker's
    /// stock and missile data come from listMyMissiles[1] instead of listMyMissiles[0].
    /// </summary>
    void SetMissileMultipleNuclear(int targetCountryCode, int launchingCount, int attackerCode, bool overseasAttack = false)
    {
        List<int> pickedPointsInInt = new List<int>();
        List<int> frontPickk = new List<int>();

        int levelTargetChildCount = tsCountryOnEarth[targetCountryCode].GetChild(0).childCount;

        // This is the same angular threshold as in the conventional path. For countries 40 degrees
        // apart, only target points less than 40 degrees from the attacker's root pass the front
        // test.
        float a = Vector3.Angle(tsCountryOnEarth[targetCountryCode].transform.GetChild(0).position, tsCountryOnEarth[attackerCode].transform.GetChild(0).position);

        if (attackerCode == Database.instance.myCountryCode) Database.instance.arCountryData[attackerCode].listMyMissiles[Database.instance.selectedMissileSlotNumber].GetConvertedRange();
        else Database.instance.arCountryData[attackerCode].listMyMissiles[0].GetConvertedRange();

        for (int i = 0; i < levelTargetChildCount; i++)
        {
            if (Vector3.Angle(tsCountryOnEarth[targetCountryCode].GetChild(0).GetChild(i).position, tsCountryOnEarth[attackerCode].position) < a) // 사거리 내부의 타겟들만 모음
                frontPickk.Add(i);
        }

        // With fewer than five front points, the five nearest points by straight-line distance are
        // used instead.
        if (frontPickk.Count < 5)
        {
            List<int> allTarget = new List<int>();
            for (int i = 0; i < levelTargetChildCount; i++) allTarget.Add(i);
            // With a single point, all five entries become index 0, so every missile aims at that
            // point.
            if (allTarget.Count < 5) for (int i = allTarget.Count; i < 5; i++) allTarget.Add(i % levelTargetChildCount);

            int closePick = allTarget[0];
            float closePickValue = Vector3.Distance(tsCountryOnEarth[attackerCode].position, tsCountryOnEarth[targetCountryCode].GetChild(0).GetChild(allTarget[0]).position);

            // Five selection passes take the nearest remaining entry each time, giving ascending
            // distance order.
            for (int i = 0; i < 5; i++) // 남는게 없을 경우 사거리 밖의 타겟포인트를 근접하게 5개마저 고름
            {
                closePickValue = Vector3.Distance(tsCountryOnEarth[attackerCode].position, tsCountryOnEarth[targetCountryCode].GetChild(0).GetChild(allTarget[0]).position);
                closePick = 0;
                for (int j = 0; j < allTarget.Count; j++)
                {
                    if (Vector3.Distance(tsCountryOnEarth[attackerCode].position, tsCountryOnEarth[targetCountryCode].GetChild(0).GetChild(allTarget[j]).position) < closePickValue)
                    {
                        closePickValue = Vector3.Distance(tsCountryOnEarth[attackerCode].position, tsCountryOnEarth[targetCountryCode].GetChild(0).GetChild(allTarget[j]).position);
                        closePick = j;
                    }
                }
                pickedPointsInInt.Add(allTarget[closePick]);
                allTarget.RemoveAt(closePick);
            }
        }
        else for (int i = 0; i < 5; i++)
            {
                // Five distinct front points are drawn at random.
                int pick = Random.Range(0, frontPickk.Count);
                pickedPointsInInt.Add(frontPickk[pick]);
                frontPickk.RemoveAt(pick);
            }

        List<int> activatedMissileSlotCode = GetActivatedMissileList();
        // Captured before the reset below so the spawn loop can still read the overseas slot.
        bool playerOverseasAttack = thisAttackIsPlayerAttack;

        // With launchingCount 2, only the last two picks survive. In the fallback case those are
        // the two farthest of the five.
        while(pickedPointsInInt.Count > launchingCount)
        {
            pickedPointsInInt.RemoveAt(0);
        }

        if (overseasAttack)
        {
            // For a flagged player attack, stock is deducted from the overseas point's selected
            // slot and the flag is cleared.
            if(thisAttackIsPlayerAttack)
            {
                int selectedSlot = Database.instance.arCountryData[attackerCode].overseasAttackPoint.selectedSlotIndex;
                CustomStructure.stMissileData tempTemp = Database.instance.arCountryData[attackerCode].overseasAttackPoint.listInstalledMissiles[selectedSlot];
                tempTemp.count -= launchingCount;
                Database.instance.arCountryData[attackerCode].overseasAttackPoint.listInstalledMissiles[selectedSlot] = tempTemp;
                LoadAttackSlot_Overseas();
                thisAttackIsPlayerAttack = false;
            }
            else
            {
                // Overseas launches not flagged as the player's deduct from listMyMissiles[1].
                CustomStructure.stMissileData tempTemp = Database.instance.arCountryData[attackerCode].listMyMissiles[1];
                tempTemp.count -= launchingCount; // 무기고의 미사일 수 차감
                Database.instance.arCountryData[attackerCode].listMyMissiles[1] = tempTemp;
            }
        }
        else if (attackerCode == Database.instance.myCountryCode)
        {
            // The player's launch is skipped entirely when the active slot holds fewer than
            // launchingCount missiles.
            if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[activatedMissileSlotCode[Database.instance.selectedMissileSlotNumber]].count < launchingCount) return; // 미사일 수량이 발사개수보다 적을 경우
            CustomStructure.stMissileData tempTemp = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[activatedMissileSlotCode[Database.instance.selectedMissileSlotNumber]];
            tempTemp.count -= launchingCount; // 무기고의 미사일 수 차감
            Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[activatedMissileSlotCode[Database.instance.selectedMissileSlotNumber]] = tempTemp;
            LoadAttackSlot();
        }
        else
        {
            // Other attackers need at least launchingCount missiles in listMyMissiles[1], or
            // nothing is spawned.
            if (Database.instance.arCountryData[attackerCode].listMyMissiles[1].count < launchingCount) return; // 미사일 수량이 발사개수보다 적을 경우
            CustomStructure.stMissileData tempTemp = Database.instance.arCountryData[attackerCode].listMyMissiles[1];
            tempTemp.count -= launchingCount; // 무기고의 미사일 수 차감
            Database.instance.arCountryData[attackerCode].listMyMissiles[1] = tempTemp;
        }

        

        // One missile per remaining point, each followed by its own interceptor roll.
        for (int i = 0; i < pickedPointsInInt.Count; i++)
        {
            CustomStructure.stMissileData missileData = new CustomStructure.stMissileData();
            int randomize = UnityEngine.Random.Range(0, 2100000000);

            // Overseas slot data is used only when the captured playerOverseasAttack is true.
            // Otherwise a non-player attacker uses listMyMissiles[1].
            if(attackerCode == Database.instance.myCountryCode) missileData = Database.instance.arCountryData[attackerCode].listMyMissiles[activatedMissileSlotCode[Database.instance.selectedMissileSlotNumber]];
            else if(overseasAttack && playerOverseasAttack) missileData = Database.instance.arCountryData[attackerCode].overseasAttackPoint.listInstalledMissiles[Database.instance.arCountryData[attackerCode].overseasAttackPoint.selectedSlotIndex];
            else missileData = Database.instance.arCountryData[attackerCode].listMyMissiles[1];            
            // The nuclear missile is assembled from the chosen data's part codes, like the
            // conventional one.
            trMissile = AssemblePartsTest(RO.GetPartPrefabByCode(missileData.PartHead.code), RO.GetPartPrefabByCode(missileData.PartFuel.code), RO.GetPartPrefabByCode(missileData.PartEngine.code)).transform;

            trMissile.transform.position = tsCountryOnEarth[attackerCode].transform.GetChild(0).GetChild(UnityEngine.Random.Range(0, tsCountryOnEarth[attackerCode].transform.GetChild(0).childCount)).position;

            // The assembled missile needs a MissileParts child for the start-scale animation.
            Animation tempAnim = trMissile.Find("MissileParts").gameObject.AddComponent<Animation>();
            tempAnim.clip = Animation_MissileScale;
            tempAnim.AddClip(Animation_MissileScale, "MissileStartScale");
            tempAnim.Play("MissileStartScale");

            int pickednumber = pickedPointsInInt[i];
            trTarget = tsCountryOnEarth[targetCountryCode].GetChild(0).GetChild(pickednumber);
            Missile tempMissile = trMissile.GetComponent<Missile>();
            tempMissile.targetPosition = trTarget.position;
            tempMissile.targetCountryCode = targetCountryCode;

            tempMissile.thisMissileData = missileData; // 미사일 타입 * 내 레벨별 미사일 능력치
            tempMissile.attackerCountryCode = attackerCode;
            tempMissile.distanceInAngle = a;
            tempMissile.collisionID = randomize;

            // masterCode is the merge dominant for Merged attackers and the colony dominant for
            // all others.
            if(overseasAttack)
            {
                if(Database.instance.arCountryData[attackerCode].countryStatusItself == Database.CountryStatusItself.Merged)
                tempMissile.masterCode = Database.instance.arCountryData[attackerCode].myMergeDominant;
                else tempMissile.masterCode
                 = Database.instance.arCountryData[attackerCode].myColonyDominant;
            }

            GameObject tempCenter = new GameObject();
            tempCenter.name = "OBJCenter";
            Circulate tempCirculate = tempCenter.AddComponent<Circulate>();

            // For example, a speed stat of 20 over a 60-unit chord gives 3 × 20 / 60 = 1.
            tempCirculate.ChangeSpeed( 3f * missileData.GetEachSpeed() / Vector3.Distance(trMissile.position, trTarget.position) ) ;
            tempCenter.transform.position = trMissile.position;
            tempCenter.transform.LookAt(trTarget.position, Vector3.Cross(trMissile.position, trTarget.position));
            tempCenter.transform.position = new Vector3((trMissile.position.x + trTarget.position.x) * 0.5f, (trMissile.position.y + trTarget.position.y) * 0.5f, (trMissile.position.z + trTarget.position.z) * 0.5f);


            trMissile.parent = tempCenter.transform;
            tempMissile.Set2(true);
            tempMissile.ClearTrail();
            // The trail follows graphicsSetting[1].
            tempMissile.SetTrailStatus(StaticData.sharedSettingsData.graphicsSetting[1]);
            tempMissile.InitMissile(this);

            StartCoroutine(AutoFalse(tempCenter));
            ShowGoEffect(trMissile.transform.position);
            

            // Same interceptor rules as the conventional path: dominant stock for colonies and
            // merged targets, otherwise the target's own stock.
            bool fireMD = false;
            if(Database.instance.arCountryData[targetCountryCode].countryStatusItself == Database.CountryStatusItself.Colony)
            {
                if(Database.instance.arCountryData[Database.instance.arCountryData[targetCountryCode].myColonyDominant].mdMissileCount > 0)
                    if(Random.Range(0f, 1f) < 0.5f) 
                    {
                        fireMD = true;
                        Database.instance.arCountryData[Database.instance.arCountryData[targetCountryCode].myColonyDominant].mdMissileCount--;
                    }
            }
            else if(Database.instance.arCountryData[targetCountryCode].countryStatusItself == Database.CountryStatusItself.Merged)
            {
                if(Database.instance.arCountryData[Database.instance.arCountryData[targetCountryCode].myMergeDominant].mdMissileCount > 0)
                    if(Random.Range(0f, 1f) < 0.5f) 
                    {
                        fireMD = true;
                        Database.instance.arCountryData[Database.instance.arCountryData[targetCountryCode].myMergeDominant].mdMissileCount--;
                    }
            }
            else
            {
                // Targets in the player's merged or colony lists skip the coin flip but depend on
                // the player's cooldown.
                bool alwaysFire = false;
                if(Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Contains(targetCountryCode))
                {
                    alwaysFire = true;
                }
                else if(Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Contains(targetCountryCode))
                {
                    alwaysFire = true;
                }
                else
                {
                    if(Random.Range(0f, 1f) < 0.5f)
                        if(Database.instance.arCountryData[targetCountryCode].mdMissileCount > 0)
                        {
                            fireMD = true;
                            Database.instance.arCountryData[targetCountryCode].mdMissileCount -= 1;
                        }
                }

                // Fires only while the target has stock and the player's cooldown is at or below
                // zero.
                if(alwaysFire)
                {
                    if(Database.instance.arCountryData[targetCountryCode].mdMissileCount > 0) // 항상
                    {
                        if(Database.instance.arCountryData[Database.instance.myCountryCode].mdCooldownRemainingTime <= 0f)
                        {
                            fireMD = true;
                            Database.instance.arCountryData[targetCountryCode].mdMissileCount -= 1;
                        }
                    }
                }
            }

            // The interceptor's stock was decremented when fireMD was set.
            if(fireMD)
            {
                if(attackerCode == Database.instance.myCountryCode) // 만약 나 일때는
                    Database.instance.arCountryData[Database.instance.myCountryCode].mdCooldownRemainingTime = GetMDCooldownTime(Database.instance.myCountryCode); // 쿨타임 추가

                if (attackerCode == Database.instance.myCountryCode){
                    int level = Database.instance.arCountryData[targetCountryCode].tech.dicCountryTechData[401].currentTechLevel; // 사이버 방어기술
                    // An effect of 35 gives falsePossible 0.65, so the roll passes about 35% of
                    // the time.
                    float falsePossible = 1 - StaticData.dicTechTable[401].listTechEffectByLevel[level] * 0.01f; // 기술에의한 실패확률
                    if(Random.Range(0f, 1f) > falsePossible)
                    {
                        int targetActionCountry = targetCountryCode;
                        if(Database.instance.arCountryData[targetCountryCode].countryStatusItself == Database.CountryStatusItself.Merged)
                            targetActionCountry = Database.instance.arCountryData[targetCountryCode].myMergeDominant;
                        else if(Database.instance.arCountryData[targetCountryCode].countryStatusItself == Database.CountryStatusItself.Colony)
                            targetActionCountry = Database.instance.arCountryData[targetCountryCode].myColonyDominant;

                        AddNews(targetActionCountry, LocalizationUI.GetItem("MDHackingSuccessMessage"));
                        ShowMDExplosionEffect(tsCountryOnEarth[targetActionCountry].transform.position);
                    }
                }

                
                // Ownership and destination are set as in the conventional path.
                Transform mdMissile = Instantiate(PREF_MDMissile, Vector3.zero, Quaternion.Euler(0, 0, 0)).transform;                
                MDMissile scriptMDMissile = mdMissile.GetComponent<MDMissile>();

                scriptMDMissile.countryCode = targetCountryCode;
                
                float level_MD = StaticData.dicTechTable[201].listTechEffectByLevel[Database.instance.arCountryData[targetCountryCode].tech.dicCountryTechData[201].currentTechLevel];

                // An effect of 0 leaves a plain 50% success chance.
                scriptMDMissile.success = UnityEngine.Random.Range(0f, 1f) < 0.5f + 0.01f * level_MD ? true : false;
                
                scriptMDMissile.collisionID = randomize;
                scriptMDMissile.destinationCountryCode = attackerCode;
                // Faces the chord midpoint, the same point the pivot is moved to below.
                mdMissile.LookAt((trTarget.position + trMissile.position) * 0.5f);

                GameObject tempCenterOfMDMissile = new GameObject();
                tempCenterOfMDMissile.name = "OBJMDCenter";
                Circulate tempCirculateOfMDMissile = tempCenterOfMDMissile.AddComponent<Circulate>();
                // Interceptor speed ignores the missile's stats and depends only on chord length.
                tempCirculateOfMDMissile.ChangeSpeed(60f / Vector3.Distance(trMissile.position, trTarget.position));
                tempCenterOfMDMissile.transform.position = trTarget.position;
                tempCenterOfMDMissile.transform.LookAt(trMissile.position, Vector3.Cross(trTarget.position, trMissile.position));
                tempCenterOfMDMissile.transform.position = tempCenter.transform.position;
                mdMissile.parent = tempCenterOfMDMissile.transform;
                mdMissile.position = trTarget.position;

                // Destroyed after the same running-time delay as the missile's pivot.
                StartCoroutine(AutoFalse(tempCenterOfMDMissile));
                ShowGoEffect(mdMissile.position);
            }
        }
    }
}

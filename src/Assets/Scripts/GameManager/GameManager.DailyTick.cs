/*
 * Advances every country by one simulation pass, covering growth, military budget, foreign aid,
 * science and random events, and then ends. MonitorCoroutine first ensures each of the first 123
 * countries has a damage list for each of 123 enemy indices. It then waits for the database load
 * flag and visits the countries in array order. It pauses while gameIsRunning is false, and for
 * 0.03 seconds after each country. The player's country gets a detailed update that records its
 * budget breakdown in the GameManager.main lastMB fields and refreshes the main label. Countries
 * whose status is Normal, Colony, Puppet or OccupationStandby get a simpler update with random
 * events, and any other status is skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XCharts;
using Michsky.UI.ModernUIPack;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Coroutine that walks the country array once and finishes after the last index. All state it
    /// changes lives in the shared database and in GameManager.main, so a change made to one
    /// country is already visible when later countries in the same sweep are processed.
    /// </summary>
    IEnumerator MonitorCoroutine() {
        // Adds an empty damage list for each enemy index 0 to 122 that is not present yet, and
        // keeps existing lists. This lets both pruning loops at the end index dicDamageByEnemy[j]
        // directly; a missing key there would throw. It requires at least 123 entries in
        // arCountryData.
        for (int i = 0; i < 123; i++) {
            for (int j = 0; j < 123; j++) {
                if (!Database.instance.arCountryData[i].dicDamageByEnemy.ContainsKey(j)) {
                    Database.instance.arCountryData[i].dicDamageByEnemy.Add(j, new List<Database.DamageData>());
                }
            }
        }

        // The setup above runs at once; everything below waits until the database reports that its
        // data is loaded.
        yield return new WaitUntil(() => GameManager.db.isDataLoad);

        for (int i = 0 ; i < db.arCountryData.Length; i++)   {
            // Checked before each country, so pausing stops the sweep at the current index and it
            // resumes there rather than restarting.
            yield return new WaitUntil(() => gameIsRunning == true);
        // Incremented once per country visited, whichever branch follows, including countries
        // whose status is skipped.
        GameManager.main.updateLawsCoCurrently++;

            // Player branch: compared by country code, so this branch runs only for the array
            // entry whose countryCode matches myCountryCode.
            if(db.arCountryData[i].countryCode == db.myCountryCode)    {
                // Each law adds its positive effects when legal and its negative effects when not.
                // Example: a legal law with taxPositive 5 plus an illegal law with taxNegative -3
                // gives legalTax 2.
                float legalTax = 0, legalPopulation = 0, legalStability = 0, legalDictator = 0;
                for (int lWork = 0; lWork < db.arCountryData[i].lawData.Length; lWork++)   {
                    if(db.arCountryData[i].lawData[lWork].isLegal)  {
                        legalTax += db.arCountryData[i].lawData[lWork].taxPositive;
                        legalPopulation += db.arCountryData[i].lawData[lWork].populationPositive;
                        legalStability += db.arCountryData[i].lawData[lWork].stabilityPositive;
                        legalDictator += db.arCountryData[i].lawData[lWork].dictatorPointPositive;
                    }
                    else    {
                        legalTax += db.arCountryData[i].lawData[lWork].taxNegative;
                        legalPopulation += db.arCountryData[i].lawData[lWork].populationNegative;
                        legalStability += db.arCountryData[i].lawData[lWork].stabilityNegative;
                        legalDictator += db.arCountryData[i].lawData[lWork].dictatorPointNegative;
                    }
                }

                // With auto laws on, the law sums are ignored. Growth rates are fixed at 0.01,
                // stability rises by 0.1 up to a cap of 100, and the dictatorship point rises by
                // 0.002.
                if(GameManager.main.autoLawOn)  {
                    db.arCountryData[i].GDPPCGrowthRate = 0.01f;
                    db.arCountryData[i].populationGrowthRate = 0.01f;
                    db.arCountryData[i].countryStability += 0.1f;
                        if(db.arCountryData[i].countryStability > 100)
                            db.arCountryData[i].countryStability = 100f;
                    db.arCountryData[i].dictatorshipPoint += 0.002f;
                }
                else    {
                    // Growth rates are overwritten each pass, not accumulated. Example: legalTax
                    // 50 gives a GDPPC growth rate of 0.01 before the treaty, political and tax
                    // adjustments below.
                    db.arCountryData[i].GDPPCGrowthRate = legalTax * 0.0002f;
                    // Example: legalPopulation 10 gives 0.08. legalPopulation -10 gives -0.04,
                    // which is below -0.02, so the check adds 0.01 and the rate becomes -0.03.
                    db.arCountryData[i].populationGrowthRate = legalPopulation * 0.006f + 0.02f;
                        if(db.arCountryData[i].populationGrowthRate < -0.02)
                            db.arCountryData[i].populationGrowthRate += 0.01f;

                    // Stability moves by 0.04 per point of legalStability, for example +0.2 for 5.
                    // It is capped at 100 here but has no lower bound.
                    db.arCountryData[i].countryStability += legalStability * 0.04f;
                        if(db.arCountryData[i].countryStability > 100)
                            db.arCountryData[i].countryStability = 100f;

                    // The dictatorship change is quadratic in the law sum and keeps its sign. For
                    // legalDictator -5 it is -(-5)(-5)/10 = -2.5, then times 0.01 gives -0.025; +5
                    // gives +0.025. The result is then scaled by 1 plus effect index 4 of the
                    // political system.
                    float changeQuantity = 0;
                    if(legalDictator < 0)   {
                        changeQuantity = -legalDictator * legalDictator / 10;
                        changeQuantity *= 0.01f;

                        // Only system codes 0, 1, 2, 3, 5, 7 and 8 scale the change; any other
                        // code applies it unscaled.
                        if(db.arCountryData[i].politicalSystemCode == 0)
                            changeQuantity *= (1 + StaticData.dicPoliticalSystemEffect[0].arEffectValue[4]);
                        else if(db.arCountryData[i].politicalSystemCode == 1)
                            changeQuantity *= (1 + StaticData.dicPoliticalSystemEffect[1].arEffectValue[4]);
                        else if(db.arCountryData[i].politicalSystemCode == 2)
                            changeQuantity *= (1 + StaticData.dicPoliticalSystemEffect[2].arEffectValue[4]);
                        else if(db.arCountryData[i].politicalSystemCode == 3)
                            changeQuantity *= (1 + StaticData.dicPoliticalSystemEffect[3].arEffectValue[4]);
                        else if(db.arCountryData[i].politicalSystemCode == 5)
                            changeQuantity *= (1 + StaticData.dicPoliticalSystemEffect[5].arEffectValue[4]);
                        else if(db.arCountryData[i].politicalSystemCode == 7)
                            changeQuantity *= (1 + StaticData.dicPoliticalSystemEffect[7].arEffectValue[4]);
                        else if(db.arCountryData[i].politicalSystemCode == 8)
                            changeQuantity *= (1 + StaticData.dicPoliticalSystemEffect[8].arEffectValue[4]);

                        db.arCountryData[i].dictatorshipPoint += changeQuantity;
                    }
                    else    {
                        changeQuantity = legalDictator * legalDictator / 10;
                        changeQuantity *= 0.01f;

                        // Same per-system scaling as the negative branch, applied to the positive
                        // change.
                        if(db.arCountryData[i].politicalSystemCode == 0)
                            changeQuantity *= (1 + StaticData.dicPoliticalSystemEffect[0].arEffectValue[4]);
                        else if(db.arCountryData[i].politicalSystemCode == 1)
                            changeQuantity *= (1 + StaticData.dicPoliticalSystemEffect[1].arEffectValue[4]);
                        else if(db.arCountryData[i].politicalSystemCode == 2)
                            changeQuantity *= (1 + StaticData.dicPoliticalSystemEffect[2].arEffectValue[4]);
                        else if(db.arCountryData[i].politicalSystemCode == 3)
                            changeQuantity *= (1 + StaticData.dicPoliticalSystemEffect[3].arEffectValue[4]);
                        else if(db.arCountryData[i].politicalSystemCode == 5)
                            changeQuantity *= (1 + StaticData.dicPoliticalSystemEffect[5].arEffectValue[4]);
                        else if(db.arCountryData[i].politicalSystemCode == 7)
                            changeQuantity *= (1 + StaticData.dicPoliticalSystemEffect[7].arEffectValue[4]);
                        else if(db.arCountryData[i].politicalSystemCode == 8)
                            changeQuantity *= (1 + StaticData.dicPoliticalSystemEffect[8].arEffectValue[4]);

                        db.arCountryData[i].dictatorshipPoint += changeQuantity;
                    }
                }

                // Only the first treaty list is searched, and the break stops at the first treaty
                // containing this country. The bonus is 0.02 per member, so a 4-member treaty adds
                // 0.08 to the growth rate.
                for (int wGet = 0; wGet < db.listWorldTreaty[0].Count; wGet++)  {
                    if(db.listWorldTreaty[0][wGet].listTreatyMembers.Contains(i))   {
                        db.arCountryData[i].GDPPCGrowthRate += 0.02f * db.listWorldTreaty[0][wGet].listTreatyMembers.Count;
                        break;
                    }
                }
                    
                // Adds effect index 0 of the political system for codes 0, 1, 2, 3, 4 and 7; other
                // codes get no GDP bonus.
                if(db.arCountryData[i].politicalSystemCode == 0)
                    db.arCountryData[i].GDPPCGrowthRate += StaticData.dicPoliticalSystemEffect[0].arEffectValue[0];
                else if(db.arCountryData[i].politicalSystemCode == 1)
                    db.arCountryData[i].GDPPCGrowthRate += StaticData.dicPoliticalSystemEffect[1].arEffectValue[0];
                else if(db.arCountryData[i].politicalSystemCode == 2)
                    db.arCountryData[i].GDPPCGrowthRate += StaticData.dicPoliticalSystemEffect[2].arEffectValue[0];
                else if(db.arCountryData[i].politicalSystemCode == 3)
                    db.arCountryData[i].GDPPCGrowthRate += StaticData.dicPoliticalSystemEffect[3].arEffectValue[0];
                else if(db.arCountryData[i].politicalSystemCode == 4)
                    db.arCountryData[i].GDPPCGrowthRate += StaticData.dicPoliticalSystemEffect[4].arEffectValue[0];
                else if(db.arCountryData[i].politicalSystemCode == 7)
                    db.arCountryData[i].GDPPCGrowthRate += StaticData.dicPoliticalSystemEffect[7].arEffectValue[0];

                // Tax above 0.5 drags growth by taxRate × 0.02. For example, 0.6 subtracts 0.012;
                // at exactly 0.5 or below there is no penalty.
                if(db.arCountryData[i].taxRate > 0.5f)
                    db.arCountryData[i].GDPPCGrowthRate -= db.arCountryData[i].taxRate * 0.02f;

                // Both values grow by their rate scaled by 0.00278 per pass. Example: a rate of
                // 0.05 multiplies GDPPC by 1.000139.
                db.arCountryData[i].GDPPC = db.arCountryData[i].GDPPC * (1 + db.arCountryData[i].GDPPCGrowthRate * 0.00278f);
                db.arCountryData[i].countryPopulation = db.arCountryData[i].countryPopulation * (1 + db.arCountryData[i].populationGrowthRate * 0.00278f);

                // GDP is read after this pass's growth. The GDP of every country merged into the
                // player's is added to the tax base below.
                double gdp = db.arCountryData[i].GetGDP();
                
                for(int ophist = 0; ophist < db.arCountryData[db.myCountryCode].listMyMergedCountry.Count; ophist++)    {
                    gdp += db.arCountryData[db.arCountryData[db.myCountryCode].listMyMergedCountry[ophist]].GetGDP();
                }

                // Daily pool for the military budget: tax base × tax rate × the share of budget
                // slot 0 × 0.00274. Example: GDP 1e12, tax 0.2 and share 0.5 give a pool of about
                // 1.37e8.
                double taxAmount = gdp * db.arCountryData[i].taxRate;
                double pool = taxAmount * db.arCountryData[i].arBudget[0].budgetShare * 0.00274f;

                // Reset so that the reparations total covers only this pass.
                GameManager.main.lastMBOthers = 0;
                // repAmount is taken from the pool as already reduced by earlier entries. Two
                // payer entries at rate 0.1 remove 10% and then 9% of the original pool. With no
                // receivers, nothing is paid out, but the pool is still reduced.
                for (int rep = 0; rep < GameManager.main.listReparationData.Count; rep++)   {
                    double repAmount = pool * GameManager.main.listReparationData[rep].paymentRate;

                    if(GameManager.main.listReparationData[rep].listPayer.Contains(db.myCountryCode))   {
                        GameManager.main.lastMBOthers += repAmount;
                        double percentageAmount = repAmount / GameManager.main.listReparationData[rep].listReceiver.Count;
                        for(int rCount = 0; rCount < GameManager.main.listReparationData[rep].listReceiver.Count; rCount++)  
                            db.arCountryData[GameManager.main.listReparationData[rep].listReceiver[rCount]].availableMilitaryBudget += percentageAmount;
                        pool -= repAmount;
                    }
                }


                // What is left after reparations is recorded as the actual tax income and added to
                // the military budget.
                GameManager.main.lastMBTaxRealAmount = 0;
                GameManager.main.lastMBTaxRealAmount = pool;

                db.arCountryData[i].availableMilitaryBudget += pool;
                
                // Sums every missile type's count; upkeep is 100000 per missile, reduced by the
                // level effect of tech 102 read as a percentage.
                int mis = 0;
                for (int mcount = 0; mcount < db.arCountryData[i].listMyMissiles.Count; mcount++)  {
                    mis += db.arCountryData[i].listMyMissiles[mcount].count;
                }

                // Example: 10 missiles with a tech effect of 20 cost 1,000,000 × 0.8 = 800,000.
                double mis2 = mis * 100000d * (1 - 0.01f * StaticData.dicTechTable[102].listTechEffectByLevel[db.arCountryData[i].tech.dicCountryTechData[102].currentTechLevel]);

                // Systems 2, 5, 7 and 8 reduce missile upkeep by effect index 1; other codes pay
                // it in full.
                if(db.arCountryData[i].politicalSystemCode == 2)
                    mis2 *= (1 - StaticData.dicPoliticalSystemEffect[2].arEffectValue[1]);
                else if(db.arCountryData[i].politicalSystemCode == 5)
                    mis2 *= (1 - StaticData.dicPoliticalSystemEffect[5].arEffectValue[1]);
                else if(db.arCountryData[i].politicalSystemCode == 7)
                    mis2 *= (1 - StaticData.dicPoliticalSystemEffect[7].arEffectValue[1]);
                else if(db.arCountryData[i].politicalSystemCode == 8)
                    mis2 *= (1 - StaticData.dicPoliticalSystemEffect[8].arEffectValue[1]);



                // Recorded for the budget breakdown before being charged.
                GameManager.main.lastMBMissileMaintenanceCost = 0;
                GameManager.main.lastMBMissileMaintenanceCost = mis2;

                




                db.arCountryData[i].availableMilitaryBudget -= mis2;
                
                // Counts missiles installed at the overseas attack points of every colony and
                // every merged country. These are charged to this country at the same rate as home
                // missiles.
                int mis_o = 0;
                for (int ofor = 0; ofor < db.arCountryData[i].listMyColony.Count; ofor++)    {
                       int world = db.arCountryData[i].listMyColony[ofor];
                        for (int wcount = 0; wcount < db.arCountryData[world].overseasAttackPoint.listInstalledMissiles.Count; wcount++)  {
                            mis_o += db.arCountryData[world].overseasAttackPoint.listInstalledMissiles[wcount].count;
                        }
                }

                for (int ofor = 0; ofor < db.arCountryData[i].listMyMergedCountry.Count; ofor++)    {
                       int world = db.arCountryData[i].listMyMergedCountry[ofor];
                        for (int wcount = 0; wcount < db.arCountryData[world].overseasAttackPoint.listInstalledMissiles.Count; wcount++)  {
                            mis_o += db.arCountryData[world].overseasAttackPoint.listInstalledMissiles[wcount].count;
                        }
                }

                // Same tech 102 and political-system discount as home missile upkeep, applied to
                // the overseas count.
                double mis2_o = mis_o * 100000d * (1 - 0.01f * StaticData.dicTechTable[102].listTechEffectByLevel[db.arCountryData[i].tech.dicCountryTechData[102].currentTechLevel]);

                if(db.arCountryData[i].politicalSystemCode == 2)
                    mis2_o *= (1 - StaticData.dicPoliticalSystemEffect[2].arEffectValue[1]);
                else if(db.arCountryData[i].politicalSystemCode == 5)
                    mis2_o *= (1 - StaticData.dicPoliticalSystemEffect[5].arEffectValue[1]);
                else if(db.arCountryData[i].politicalSystemCode == 7)
                    mis2_o *= (1 - StaticData.dicPoliticalSystemEffect[7].arEffectValue[1]);
                else if(db.arCountryData[i].politicalSystemCode == 8)
                    mis2_o *= (1 - StaticData.dicPoliticalSystemEffect[8].arEffectValue[1]);



                GameManager.main.lastMBOverseasMissileMaintenanceCost = 0;
                GameManager.main.lastMBOverseasMissileMaintenanceCost = mis2_o;





                db.arCountryData[i].availableMilitaryBudget -= mis2_o;

                // Missile-defence upkeep uses tech 202 instead of 102 and the same political
                // discounts; it is skipped when the count is zero or negative.
                if(db.arCountryData[i].mdMissileCount > 0)  {
                    double mis3 = db.arCountryData[i].mdMissileCount * 100000d * (1 - 0.01f * StaticData.dicTechTable[202].listTechEffectByLevel[db.arCountryData[i].tech.dicCountryTechData[202].currentTechLevel]);

                    if(db.arCountryData[i].politicalSystemCode == 2)
                        mis3 *= (1 - StaticData.dicPoliticalSystemEffect[2].arEffectValue[1]);
                    else if(db.arCountryData[i].politicalSystemCode == 5)
                        mis3 *= (1 - StaticData.dicPoliticalSystemEffect[5].arEffectValue[1]);
                    else if(db.arCountryData[i].politicalSystemCode == 7)
                        mis3 *= (1 - StaticData.dicPoliticalSystemEffect[7].arEffectValue[1]);
                    else if(db.arCountryData[i].politicalSystemCode == 8)
                        mis3 *= (1 - StaticData.dicPoliticalSystemEffect[8].arEffectValue[1]);



                    GameManager.main.lastMBMDMissileMaintenanceCost = 0;
                    GameManager.main.lastMBMDMissileMaintenanceCost = mis3;

                    db.arCountryData[i].availableMilitaryBudget -= mis3;
                }
                else    {
                    // Zeroed when there are no missile-defence missiles, so the breakdown does not
                    // keep the figure from an earlier pass.
                    GameManager.main.lastMBMDMissileMaintenanceCost = 0;
                } 

                // Only the first satellite's maintenance fee is charged, however many satellites
                // are listed.
                if(db.arCountryData[i].listArtificialSatellite.Count > 0)   {

                    GameManager.main.lastMBSatelliteMaintenanceCost = 0;
                    GameManager.main.lastMBSatelliteMaintenanceCost = db.arCountryData[i].listArtificialSatellite[0].maintenanceFee;

                    db.arCountryData[i].availableMilitaryBudget -= db.arCountryData[i].listArtificialSatellite[0].maintenanceFee;
                }
                else    {
                    GameManager.main.lastMBSatelliteMaintenanceCost = 0;
                }

                // Aid is based on this country's own GDP, without merged countries, times the
                // budget slot 6 share, the tax rate and 0.00274.
                double intAid = db.arCountryData[i].GetGDP() * db.arCountryData[i].arBudget[6].budgetShare * db.arCountryData[i].taxRate * 0.00274f;

                GameManager.main.lastMBInternationalAidCost = 0;
                GameManager.main.lastMBInternationalAidCost = intAid;

                // With no aid recipients, the aid allocation returns to the military budget
                // instead of being spent.
                if(db.arCountryData[i].listAssistingCountry.Count < 1)  {
                    db.arCountryData[i].availableMilitaryBudget += intAid;
                }
                else    {
                    // Recipients are weighted Low 1, Medium 2 and High 3. For example, one Low and
                    // one High recipient give a total of 4.
                    int valueTotal = 0;

                    
                    for (int a = 0; a < db.arCountryData[i].listAssistingCountry.Count; a++)  {
                        if(db.arCountryData[i].listAssistingCountry[a].Importance == Database.AssistanceLevel.Low) 
                            valueTotal += 1;
                        else if(db.arCountryData[i].listAssistingCountry[a].Importance == Database.AssistanceLevel.Medium)  
                            valueTotal += 2;
                        else if(db.arCountryData[i].listAssistingCountry[a].Importance == Database.AssistanceLevel.High) 
                            valueTotal += 3;
                    }
                    
                    // Guards the division below when no recipient matched any of the three levels;
                    // such recipients still get weight 3 in the loop.
                    if (valueTotal == 0)
                        valueTotal = 1;

                    for (int a = 0; a < db.arCountryData[i].listAssistingCountry.Count; a++)  {
                        var h = db.arCountryData[i].listAssistingCountry[a];
                        db.arCountryData[i].listAssistingCountry[a] = h;

                        float finalValue;

                        if(db.arCountryData[i].listAssistingCountry[a].Importance == Database.AssistanceLevel.Low) 
                            finalValue = 1;
                        else if(db.arCountryData[i].listAssistingCountry[a].Importance == Database.AssistanceLevel.Medium) 
                            finalValue = 2;
                        else
                            finalValue = 3;
                    
                        // Example: with a total of 4, a High recipient receives 3/4 of the aid and
                        // a Low recipient 1/4.
                        double amount = intAid * finalValue / valueTotal;

                        // Dividing by the recipient's population turns the money into a per-capita
                        // GDPPC increase.
                        amount /= db.arCountryData[db.arCountryData[i].listAssistingCountry[a].countryCode].countryPopulation;

                        db.arCountryData[db.arCountryData[i].listAssistingCountry[a].countryCode].GDPPC += amount;
                        float meaningful = 0;

                        int country = db.arCountryData[i].listAssistingCountry[a].countryCode;
                        double countryGDP = db.arCountryData[country].GetGDP();

                        // amount × population is the aid in money terms, so this is aid as a
                        // fraction of the recipient's GDP, times 1000. Aid equal to 0.01% of GDP
                        // gives 0.1.
                        meaningful = (float)(amount * db.arCountryData[country].countryPopulation / countryGDP);
                        meaningful *= 1_000;

                        if(meaningful > 80)
                            meaningful = 80;

                        // meaningful, capped at 80, is the percent chance that friendship rises by
                        // one in both directions this pass.
                        if(Random.Range(0f, 100f) < meaningful) {
                            db.arCountryData[i].friendship[db.arCountryData[i].listAssistingCountry[a].countryCode]++;
                            db.arCountryData[db.arCountryData[i].listAssistingCountry[a].countryCode].friendship[i]++;
                        }

                        // Friendship is capped at 50; when the player's side exceeds it, both
                        // sides are set to 50.
                        if(db.arCountryData[i].friendship[db.arCountryData[i].listAssistingCountry[a].countryCode] > 50)
                            {db.arCountryData[i].friendship[db.arCountryData[i].listAssistingCountry[a].countryCode] = 50; 
                            db.arCountryData[db.arCountryData[i].listAssistingCountry[a].countryCode].friendship[i] = 50;}
                    }
                }

                



                // The science counter gains one point per pass. A level-up needs more than 400 +
                // 100 × level points, so level 2 needs over 600, and level 11 is the highest
                // reachable.
                db.arCountryData[i].scienceLevelPointStacked++;

                if(db.arCountryData[i].scienceLevelPointStacked > 400 + db.arCountryData[i].scienceLevel * 100 && db.arCountryData[i].scienceLevel < 11)   {
                    db.arCountryData[i].scienceLevelPointStacked = 0;
                    db.arCountryData[i].scienceLevel++;

                    GameManager.main.AddNews(db.myCountryCode, LocalizationUI.GetItem("ScienceLevelUp").Replace("@1", db.arCountryData[i].scienceLevel.ToString()));
                }

                // t is the research budget share times GDP, in units of 1e9.
                float t = (float)(db.arCountryData[i].arBudget[3].budgetShare * db.arCountryData[i].GetGDP() * 1e-9);    // 10억단위 

                // Adds log2(t), for example 3 for t = 8. For t between 0 and 1 the log is negative
                // or minus infinity, and Max keeps the addition at zero.
                db.arCountryData[i].scienceLevelPointStacked += Mathf.Max(0f, Mathf.Log(t, 2));

                // Drops damage records older than one day relative to GameManager.days, leaving
                // only the last day's history per enemy.
                for (int j = 0; j < 123; j++){
                    db.arCountryData[i].dicDamageByEnemy[j].RemoveAll(s => s.time < GameManager.days - 1.0f);
                }

                // Refreshes the UI after the player's numbers have changed.
                GameManager.main.UpdateMainLabel(GameManager.db.myCountryCode);
            }
            else if (db.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Normal
                || db.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Colony
                || db.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet
                || db.arCountryData[i].countryStatusItself == Database.CountryStatusItself.OccupationStandby)   {

                // A colony whose GDPPC growth rate is below -0.01 has a 3% chance each pass to
                // become independent. The rest of this branch still runs afterwards in the same
                // pass, with the new Normal status.
                if(db.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Colony && db.arCountryData[i].GDPPCGrowthRate < -0.01 && Random.Range(0f, 1f) < 0.03f) {
                    db.arCountryData[i].countryStatusItself = Database.CountryStatusItself.Normal;
                    // Taken off the dominant country's colony list; myColonyDominant itself is
                    // left set and is used again in the news text below.
                    db.arCountryData[db.arCountryData[i].myColonyDominant].listMyColony.Remove(i);

                    // Friendship is zeroed in both directions between the new state and each of
                    // the first 123 countries.
                    for (int fscan = 0; fscan < 123; fscan++){
                        db.arCountryData[fscan].friendship[i] = 0;
                        db.arCountryData[i].friendship[fscan] = 0;
                    }

                    // Missiles aimed at the new state are told to destroy themselves;
                    // DontRequireReceiver avoids an error for objects without the handler.
                    GameObject[] p = GameObject.FindGameObjectsWithTag("Missile");

                    for (int j = 0; j < p.Length; j++)
                        if(p[j].GetComponent<Missile>().targetCountryCode == i)	
                            p[j].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);

                    // Missile-defence missiles owned by the new state are removed the same way.
                    GameObject[] p2 = GameObject.FindGameObjectsWithTag("MDMissile");

                    for (int j = 0; j < p2.Length; j++)
                        if(p2[j].GetComponent<MDMissile>().countryCode == i)	
                            p2[j].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);

                    // Serial attacks targeting the new state are removed. i2 is stepped back after
                    // each removal so that the element that moves into the freed slot is still
                    // checked.
                    for(int i2 = 0; i2 < GameManager.main.listSerialAttackData.Count; i2++)   {
                        if(GameManager.main.listSerialAttackData[i2].targetCode == i)  {
                            GameManager.main.listSerialAttackData.Remove(GameManager.main.listSerialAttackData[i2]);
                            i2--;}
                    }

                    GameManager.main.AddNews(i, LocalizationUI.GetItem("BecomeIndependentMessage").Replace("@1", db.arCountryData[i].countryName).Replace("@2", db.arCountryData[db.arCountryData[i].myColonyDominant].countryName));
                }

                if(db.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet && db.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet && Random.Range(0, 250) < 0)    {
                    // Friendship is zeroed in both directions with each of the first 123
                    // countries.
                    for (int fscan = 0; fscan < 123; fscan++){
                        db.arCountryData[fscan].friendship[i] = 0;
                        db.arCountryData[i].friendship[fscan] = 0;
                    }

                    GameObject[] p = GameObject.FindGameObjectsWithTag("Missile");

                    for (int j = 0; j < p.Length; j++)
                        if(p[j].GetComponent<Missile>().targetCountryCode == i)	
                            p[j].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);

                    GameObject[] p2 = GameObject.FindGameObjectsWithTag("MDMissile");

                    for (int j = 0; j < p2.Length; j++)
                        if(p[j].GetComponent<Missile>().masterCode == i)	
                            p[j].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);

                    for(int i2 = 0; i2 < GameManager.main.listSerialAttackData.Count; i2++)   {
                        if(GameManager.main.listSerialAttackData[i2].targetCode == i)  {
                            GameManager.main.listSerialAttackData.Remove(GameManager.main.listSerialAttackData[i2]);
                            i2--;}
                    }

                    GameManager.main.AddNews(i, LocalizationUI.GetItem("PuppetStateToNormalCountry").Replace("@1", db.arCountryData[i].countryName));
                }    

                // Needs at least one entry in listMyMissiles. When the first type is empty, there
                // is a 50% chance to restock it by an amount based on population.
                if (db.arCountryData[i].listMyMissiles[0].count < 1 && Random.Range(0f, 1f) < 0.5f)  {
                    // The entry is copied out, changed and stored back at index 0.
                    CustomStructure.stMissileData k2 = db.arCountryData[i].listMyMissiles[0];

                    // Random.Range with ints excludes the maximum. Under 1.5M people add 1 to 2,
                    // under 5M add 1 to 3, under 10M add 2 to 9, under 100M add 10 to 29, and
                    // otherwise add 30 to 79.
                    if(db.arCountryData[i].countryPopulation < 1_500_000) {
                        k2.count += Random.Range(1, 3);
                    }
                    else if(db.arCountryData[i].countryPopulation < 5_000_000)  {
                        k2.count += Random.Range(1, 4);
                    }
                    else if(db.arCountryData[i].countryPopulation < 10_000_000) {
                        k2.count += Random.Range(2, 10);
                    }
                    else if(db.arCountryData[i].countryPopulation < 100_000_000)   {
                        k2.count += Random.Range(10, 30);
                    }
                    else    {
                        k2.count += Random.Range(30, 80);
                    }
                    
                    
                    db.arCountryData[i].listMyMissiles[0] = k2;
                }                

                // Same law summation as the player branch, with int accumulators.
                int legalTax = 0, legalPopulation = 0, legalStability = 0, legalDictator = 0;
                for (int lWork = 0; lWork < db.arCountryData[i].lawData.Length; lWork++)   {
                    if(GameManager.db.arCountryData[i].lawData[lWork].isLegal)  {
                        legalTax += GameManager.db.arCountryData[i].lawData[lWork].taxPositive;
                        legalPopulation += GameManager.db.arCountryData[i].lawData[lWork].populationPositive;
                        legalStability += GameManager.db.arCountryData[i].lawData[lWork].stabilityPositive;
                        legalDictator += GameManager.db.arCountryData[i].lawData[lWork].dictatorPointPositive;
                    }
                    else    {
                        legalTax += GameManager.db.arCountryData[i].lawData[lWork].taxNegative;
                        legalPopulation += GameManager.db.arCountryData[i].lawData[lWork].populationNegative;
                        legalStability += GameManager.db.arCountryData[i].lawData[lWork].stabilityNegative;
                        legalDictator += GameManager.db.arCountryData[i].lawData[lWork].dictatorPointNegative;
                    }
                }

                // Unlike the player branch, there is no auto-law option and the dictatorship point
                // is not changed. Population uses a factor of 0.007 instead of 0.006.
                db.arCountryData[i].GDPPCGrowthRate = legalTax * 0.0002f;
                db.arCountryData[i].populationGrowthRate = legalPopulation * 0.007f + 0.02f;
                    if(db.arCountryData[i].populationGrowthRate < -0.02)
                        db.arCountryData[i].populationGrowthRate += 0.01f;

                db.arCountryData[i].countryStability += legalStability * 0.04f;
                    if(db.arCountryData[i].countryStability > 100)
                        db.arCountryData[i].countryStability = 100f;

                // The treaty bonus is ten times smaller than the player's: 0.002 per member, so a
                // 4-member treaty adds 0.008.
                for (int wGet = 0; wGet < db.listWorldTreaty[0].Count; wGet++)  {
                    if(db.listWorldTreaty[0][wGet].listTreatyMembers.Contains(i))   {
                        db.arCountryData[i].GDPPCGrowthRate += 0.002f * db.listWorldTreaty[0][wGet].listTreatyMembers.Count;
                        break;
                    }
                }
                    
                if(db.arCountryData[i].politicalSystemCode == 0)
                    db.arCountryData[i].GDPPCGrowthRate += StaticData.dicPoliticalSystemEffect[0].arEffectValue[0];
                else if(db.arCountryData[i].politicalSystemCode == 1)
                    db.arCountryData[i].GDPPCGrowthRate += StaticData.dicPoliticalSystemEffect[1].arEffectValue[0];
                else if(db.arCountryData[i].politicalSystemCode == 2)
                    db.arCountryData[i].GDPPCGrowthRate += StaticData.dicPoliticalSystemEffect[2].arEffectValue[0];
                else if(db.arCountryData[i].politicalSystemCode == 3)
                    db.arCountryData[i].GDPPCGrowthRate += StaticData.dicPoliticalSystemEffect[3].arEffectValue[0];
                else if(db.arCountryData[i].politicalSystemCode == 4)
                    db.arCountryData[i].GDPPCGrowthRate += StaticData.dicPoliticalSystemEffect[4].arEffectValue[0];
                else if(db.arCountryData[i].politicalSystemCode == 7)
                    db.arCountryData[i].GDPPCGrowthRate += StaticData.dicPoliticalSystemEffect[7].arEffectValue[0];
                    

                // Growth is applied with the same per-pass scaling as for the player.
                db.arCountryData[i].GDPPC = db.arCountryData[i].GDPPC * (1 + db.arCountryData[i].GDPPCGrowthRate * 0.00278f);
                db.arCountryData[i].countryPopulation = db.arCountryData[i].countryPopulation * (1 + db.arCountryData[i].populationGrowthRate * 0.00278f);

                db.arCountryData[i].countryStability += legalStability * 0.01f;   

                // Only this country's own GDP is taxed; merged countries are not added here.
                double gdp = db.arCountryData[i].GetGDP();
                double taxAmount = gdp * db.arCountryData[i].taxRate;
                double pool = taxAmount * db.arCountryData[i].arBudget[0].budgetShare * 0.00274f;
                // Each reparation entry with this country as payer takes a fixed 10% of the
                // original pool, split evenly among receivers. Example: pool 1000 with two such
                // entries pays 100 twice and leaves 800.
                double rep = pool * 0.1;

                for (int repIt = 0; repIt < GameManager.main.listReparationData.Count; repIt++)   {
                    if(GameManager.main.listReparationData[repIt].listPayer.Contains(i))   {
                        double repSplit = rep / GameManager.main.listReparationData[repIt].listReceiver.Count;
                        for(int repc = 0; repc < GameManager.main.listReparationData[repIt].listReceiver.Count; repc++)  
                            db.arCountryData[GameManager.main.listReparationData[repIt].listReceiver[repc]].availableMilitaryBudget += repSplit;
                        pool -= rep;
                    }
                }

                // Unlike the player branch, nothing is written to the lastMB fields.
                db.arCountryData[i].availableMilitaryBudget += pool;
                
                // Upkeep for home missiles and missile defence uses the same tech discounts as the
                // player, but without political-system discounts or overseas missiles.
                int mis = 0;
                for (int mcount = 0; mcount < db.arCountryData[i].listMyMissiles.Count; mcount++)  {
                    mis += db.arCountryData[i].listMyMissiles[mcount].count;
                }

                db.arCountryData[i].availableMilitaryBudget -= mis * 100000d * (1 - 0.01f * StaticData.dicTechTable[102].listTechEffectByLevel[db.arCountryData[i].tech.dicCountryTechData[102].currentTechLevel]);

                if(db.arCountryData[i].mdMissileCount > 0)  {
                    db.arCountryData[i].availableMilitaryBudget -= db.arCountryData[i].mdMissileCount * 100000d * (1 - 0.01f * StaticData.dicTechTable[202].listTechEffectByLevel[db.arCountryData[i].tech.dicCountryTechData[202].currentTechLevel]);
                }

                if(db.arCountryData[i].listArtificialSatellite.Count > 0)   {
                    db.arCountryData[i].availableMilitaryBudget -= db.arCountryData[i].listArtificialSatellite[0].maintenanceFee;
                }

                // Aid uses the post-growth GDP. When there are no recipients, the amount is simply
                // not used, unlike the player branch, which adds it to the military budget.
                double intAid = gdp * db.arCountryData[i].arBudget[6].budgetShare * db.arCountryData[i].taxRate * 0.00274f;




                // Same weights as the player branch, but with no floor at 1; the loop below runs
                // only when there is at least one recipient.
                int valueTotal = 0;

                    
                for (int a = 0; a < db.arCountryData[i].listAssistingCountry.Count; a++)  {
                    if(db.arCountryData[i].listAssistingCountry[a].Importance == Database.AssistanceLevel.Low) 
                        valueTotal += 1;
                    else if(db.arCountryData[i].listAssistingCountry[a].Importance == Database.AssistanceLevel.Medium)  
                        valueTotal += 2;
                    else if(db.arCountryData[i].listAssistingCountry[a].Importance == Database.AssistanceLevel.High) 
                        valueTotal += 3;
                }



                for (int a = 0; a < db.arCountryData[i].listAssistingCountry.Count; a++) {


                    var h = db.arCountryData[i].listAssistingCountry[a];

                    // Each recipient's stacked total grows by the sum of all recipients' weights,
                    // not by its own weight. The entry is stored back after the change.
                    h.stackedAssistanceAmount += valueTotal;

                    db.arCountryData[i].listAssistingCountry[a] = h;

                    float finalValue;

                    if(db.arCountryData[i].listAssistingCountry[a].Importance == Database.AssistanceLevel.Low) 
                        finalValue = 1;
                    else if(db.arCountryData[i].listAssistingCountry[a].Importance == Database.AssistanceLevel.Medium) 
                        finalValue = 2;
                    else
                        finalValue = 3;
                
                    // Example: aid 1e6 to a single Medium recipient gives a total of 2 and a share
                    // of 1e6. With 1e6 people, the recipient's GDPPC rises by 1.
                    double amount = intAid / valueTotal * finalValue;

                    amount /= db.arCountryData[db.arCountryData[i].listAssistingCountry[a].countryCode].countryPopulation;

                    db.arCountryData[db.arCountryData[i].listAssistingCountry[a].countryCode].GDPPC += amount;
                    // The donor pays for its aid: its GDPPC drops by the same share divided by its
                    // own population. Continuing the example, a donor of 2e6 people loses 0.5.
                    db.arCountryData[i].GDPPC -= intAid / valueTotal * finalValue / (db.arCountryData[i].countryPopulation);
                }

                // Same science progression as the player, but a level-up produces no news item.
                db.arCountryData[i].scienceLevelPointStacked++;

                if(db.arCountryData[i].scienceLevelPointStacked > 400 + db.arCountryData[i].scienceLevel * 100 && db.arCountryData[i].scienceLevel < 11)   {
                    db.arCountryData[i].scienceLevelPointStacked = 0;
                    db.arCountryData[i].scienceLevel++;
                }                

                float t = (float)(db.arCountryData[i].arBudget[3].budgetShare * db.arCountryData[i].GetGDP() * 1e-9);    // 10억단위

                db.arCountryData[i].scienceLevelPointStacked += Mathf.Max(0f, Mathf.Log(t, 2));

                // Same one-day pruning as the player branch, skipped for lists that are already
                // empty.
                for (int j = 0; j < 123; j++){
                    if(db.arCountryData[i].dicDamageByEnemy[j].Count > 0) {
                        db.arCountryData[i].dicDamageByEnemy[j].RemoveAll(s => s.time < GameManager.days - 1.0f);
                    }
                }
            }
            else {}

            // Spreads the sweep over time: one country per 0.03 seconds, plus any time spent
            // paused above.
            yield return new WaitForSeconds(0.03f);
        }
    }
}

/*
 * Resolves a negotiation proposal when its suggest button is pressed. One random roll against
 * negotiationSuccessRateTemp decides whether the offer chips under
 * OBJ_NegotiationSuggestionAddedViewLeft and OBJ_NegotiationSuggestionAddedViewRight take effect.
 * On acceptance the chips are applied in a fixed order by offerCode: 0 peace, 1 reparations, 2
 * direct merger, 3 suzerain, 4 satellite transfer, 7 denuclearization. These steps write into
 * Database.instance country records, the shared attack, cool-time and reparation lists, and the
 * globe materials in tsCountryOnEarth. The two sides come from tempNegoData, which must already
 * hold at least one opponent and, for success, at least one receiver. On rejection a ten-entry
 * outcome history can put negotiations on a timed block, and both paths end with the same cleanup.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class GameManager : MonoBehaviour {
	/// <summary>
	/// Button handler with no parameters. It reads all its input from fields: tempNegoData for the
	/// two sides, the two offer views for the chips proposed, and negotiationSuccessRateTemp for
	/// the odds.
	/// </summary>
	public void NegotiationSuggestButtonClicked()
	{
        // Cleared before the roll, so country clicks are unblocked whichever way the proposal
        // goes.
        countryClickBlock = false;

        // Random.Range(0f, 1f) yields a float from 0 to 1, so a rate of 0.3 accepts about three
        // rolls in ten and a rate of 0 or below never accepts. The success branch applies every
        // accepted chip; the else branch records a rejection and may block further proposals.
        if (Random.Range(0f, 1f) < negotiationSuccessRateTemp)//proposal accepted
        {
            // The outcome history is a sliding window: appending and then trimming index 0 keeps
            // at most the ten newest results, oldest first. The rejection branch reads this window
            // to decide on blocks.
            listNegotiationRecords.Add(true);
            if (listNegotiationRecords.Count > 10)
            {
                listNegotiationRecords.RemoveAt(0);
            }

            // Peace chips are looked for only among the right-hand view's children; each chip with
            // offerCode 0 runs the whole peace sequence below once.
            for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewRight.transform.childCount; i++)
            {
                if(OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer.offerCode == 0) //peace agreement offer
                {
                    //missiles between the parties should be destroyed
                    GameObject[] tgtMissile = GameObject.FindGameObjectsWithTag("Missile");
                    // FindGameObjectsWithTag gives a snapshot of the active objects with the tag.
                    // A missile is sent SelfDestroyCommand when it flies from any opponent to any
                    // receiver (first pair of loops) or from any receiver to any opponent (second
                    // pair). Missiles between countries on the same side, or involving outsiders,
                    // are left alone. DontRequireReceiver means an object without that handler
                    // raises no error.
                    for(int k = 0; k < tgtMissile.Length; k++)
                    {
                        for(int a=0; a<tempNegoData.listOpponentCode.Count; a++)
                        {
                            if(tgtMissile[k].GetComponent<Missile>().attackerCountryCode == tempNegoData.listOpponentCode[a])
                            {
                                for(int b=0; b<tempNegoData.listReceiverCode.Count; b++)
                                {
                                    if(tgtMissile[k].GetComponent<Missile>().targetCountryCode == tempNegoData.listReceiverCode[b])
                                    {
                                        tgtMissile[k].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);
                                    }
                                }
                            }
                        }

                        for (int e = 0; e < tempNegoData.listReceiverCode.Count; e++)
                        {
                            if (tgtMissile[k].GetComponent<Missile>().attackerCountryCode == tempNegoData.listReceiverCode[e])
                            {
                                for (int f = 0; f < tempNegoData.listOpponentCode.Count; f++)
                                {
                                    if (tgtMissile[k].GetComponent<Missile>().targetCountryCode == tempNegoData.listOpponentCode[f])
                                    {
                                        tgtMissile[k].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);
                                    }
                                }
                            }
                        }
                    }

                    GameObject[] tgtMDMMissile = GameObject.FindGameObjectsWithTag("MDMissile");
                    // MDMissile objects are matched only on destination: one heading to a country
                    // on either side is destroyed, whoever launched it. Example: opponents {3},
                    // receivers {5}; an MDMissile with destinationCountryCode 5 is destroyed, one
                    // bound for 8 is not.
                    for (int k = 0; k < tgtMDMMissile.Length; k++)
                    {
                        for (int l = 0; l < tempNegoData.listOpponentCode.Count; l++)
                        {
                            if (tgtMDMMissile[k].GetComponent<MDMissile>().destinationCountryCode == tempNegoData.listOpponentCode[l])
                            {
                                tgtMDMMissile[k].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);
                            }
                        }

                        for(int m = 0; m < tempNegoData.listReceiverCode.Count; m++)
                        {
                            if(tgtMDMMissile[k].GetComponent<MDMissile>().destinationCountryCode == tempNegoData.listReceiverCode[m])
                            {
                                tgtMDMMissile[k].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);
                            }
                        }
                    }

                    //friendship is set to -1
                    for (int j=0; j<tempNegoData.listOpponentCode.Count; j++)
                    {
                        for(int k=0; k<tempNegoData.listReceiverCode.Count; k++)
                        {
                            // Each country keeps its own friendship array indexed by the other
                            // country's code, so both directions are written. Every
                            // opponent/receiver pair is set to -1. The success bonus near the end
                            // adds 2 to the same pairs, so a pair that makes peace finishes this
                            // call at 1.
                            Database.instance.arCountryData[tempNegoData.listOpponentCode[j]].friendship[tempNegoData.listReceiverCode[k]] = -1;
                            Database.instance.arCountryData[tempNegoData.listReceiverCode[k]].friendship[tempNegoData.listOpponentCode[j]] = -1;
                        }
                    }

                    //delete each other from adversarial information
                    for (int j = 0; j < tempNegoData.listOpponentCode.Count; j++)
                    {
                        for(int k=0; k<tempNegoData.listReceiverCode.Count; k++)
                        {
                            //delete receiver information from opponent's enemy data
                            bool hasEnemyData = false;
                            // A linear search finds the receiver in the opponent's enemy list;
                            // num_enemy is read only when hasEnemyData is set. The break stops at
                            // the first match, so one entry per pair is removed even if the same
                            // enemyCode appeared twice.
                            int num_enemy = -1;
                            for(int l = 0; l < Database.instance.arCountryData[tempNegoData.listOpponentCode[j]].listEnemyData.Count; l++)
                            {
                                if(Database.instance.arCountryData[tempNegoData.listOpponentCode[j]].listEnemyData[l].enemyCode == tempNegoData.listReceiverCode[k])
                                {
                                    hasEnemyData = true;
                                    num_enemy = l;
                                    break;
                                }
                            }

                            if(hasEnemyData)
                            {
                                Database.instance.arCountryData[tempNegoData.listOpponentCode[j]].listEnemyData.RemoveAt(num_enemy);
                                Debug.Log("opponent enemy Count " + Database.instance.arCountryData[tempNegoData.listOpponentCode[j]].listEnemyData.Count.ToString());
                            }

                            //delete opponent information from receiver's enemy data
                            bool hasEnemyData2 = false;
                            // This mirrors the search above with the roles swapped, so the
                            // hostility record goes from both sides of each pair.
                            int num_enemy2 = -1;
                            for (int l = 0; l < Database.instance.arCountryData[tempNegoData.listReceiverCode[k]].listEnemyData.Count; l++)
                            {
                                if (Database.instance.arCountryData[tempNegoData.listReceiverCode[k]].listEnemyData[l].enemyCode == tempNegoData.listOpponentCode[j])
                                {
                                    hasEnemyData2 = true;
                                    num_enemy2 = l;
                                    break;
                                }
                            }

                            if(hasEnemyData2)
                            {
                                Database.instance.arCountryData[tempNegoData.listReceiverCode[k]].listEnemyData.RemoveAt(num_enemy2);
                                Debug.Log("receiver enemy Count " + Database.instance.arCountryData[tempNegoData.listReceiverCode[k]].listEnemyData.Count.ToString());
                            }
                        }
                    }

                    //Pax  status update
                    for (int j=0; j < tempNegoData.listOpponentCode.Count; j++)
                    {
                        // Each opponent is reset to Normal status and the normal material. So is
                        // every country in its listMyMergedCountry and listMyColony, so land it
                        // absorbed or rules loses its status together with it. Receivers' statuses
                        // are not changed here.
                        int num_code = tempNegoData.listOpponentCode[j];

                        Database.instance.arCountryData[num_code].countryStatus = Database.CountryStatus.Normal;
                        tsCountryOnEarth[num_code].GetComponent<MeshRenderer>().material = Mat_Nation_Normal;

                        if (Database.instance.arCountryData[num_code].listMyMergedCountry.Count > 0)
                        {
                            for(int k=0; k<Database.instance.arCountryData[num_code].listMyMergedCountry.Count; k++)
                            {
                                int target_code = Database.instance.arCountryData[num_code].listMyMergedCountry[k];
                                tsCountryOnEarth[target_code].GetComponent<MeshRenderer>().material = Mat_Nation_Normal;
                                Database.instance.arCountryData[target_code].countryStatus = Database.CountryStatus.Normal;
                            }
                        }

                        if (Database.instance.arCountryData[num_code].listMyColony.Count > 0)
                        {
                            for (int k = 0; k < Database.instance.arCountryData[num_code].listMyColony.Count; k++)
                            {
                                int target_code = Database.instance.arCountryData[num_code].listMyColony[k];
                                tsCountryOnEarth[target_code].GetComponent<MeshRenderer>().material = Mat_Nation_Normal;
                                Database.instance.arCountryData[target_code].countryStatus = Database.CountryStatus.Normal;
                            }
                        }
                    }

                    //Check whether the opponent is the attacked country
                    bool isAttackedCountry = false;
                    // Scans listSerialAttackData for any queued attack whose target is an
                    // opponent; the goto leaves both loops at the first hit, since one match is
                    // enough. Only targetCode is compared, so attacks launched by an opponent do
                    // not trigger the cancel.
                    for(int j=0; j<tempNegoData.listOpponentCode.Count; j++)
                    {
                        for(int k=0; k<listSerialAttackData.Count; k++)
                        {
                            if(listSerialAttackData[k].targetCode == tempNegoData.listOpponentCode[j])
                            {
                                isAttackedCountry = true;
                                goto OutAttacking;//immediately go out of this iteration
                            }
                        }
                    }

                OutAttacking:

                    if (isAttackedCountry)
                    {
                        // Called at most once per peace chip, however many queued attacks matched.
                        SerialAttackCancel();
                    }
                }
            }

            // A left-hand reparation chip makes the opponent list the payers and the receiver list
            // the recipients; the right-hand loop below swaps the roles. Each chip adds one
            // ReparationPaymentData with a 360-day period, daysPassed at 0 and the chip's
            // reparationRate.
            for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewLeft.transform.childCount; i++)
            {
                if (OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer.offerCode == 1) //assigned reparations offer
                {
                    Database.NegotiationOfferData curOffer = OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer;
                    Database.ReparationPaymentData data_reparation = new Database.ReparationPaymentData();
                    data_reparation.paymentPeriodDays = 360; //every year
                    data_reparation.paymentRate = curOffer.reparationRate;
                    data_reparation.daysPassed = 0;

                    data_reparation.listPayer = tempNegoData.listOpponentCode;
                    data_reparation.listReceiver = tempNegoData.listReceiverCode;

                    listReparationData.Add(data_reparation);
                }
            }

            // Same as the left-hand loop, but receivers pay opponents.
            for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewRight.transform.childCount; i++)
            {
                if (OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer.offerCode == 1) //assigned reparations offer
                {
                    Database.NegotiationOfferData curOffer = OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer;
                    Database.ReparationPaymentData data_reparation = new Database.ReparationPaymentData();
                    data_reparation.paymentPeriodDays = 360; //every year
                    data_reparation.paymentRate = curOffer.reparationRate;
                    data_reparation.daysPassed = 0;

                    data_reparation.listPayer = tempNegoData.listReceiverCode;
                    data_reparation.listReceiver = tempNegoData.listOpponentCode;

                    listReparationData.Add(data_reparation);
                }
            }

            // Builds the weights for picking which country on a side gains a merged country,
            // colony or satellite. The weight is the total missile count across listMyMissiles
            // plus three times scienceLevel; missile entries of 5 and 3 with scienceLevel 4 give 8
            // + 12 = 20. Scores are computed once, so every pick in this call uses the same
            // weights. The denuclearization step zeroes missile counts only after all picks are
            // made.
            List<int> listReceiverCountryCode = tempNegoData.listReceiverCode;

            List<float> listReceiverCountryScore = new List<float>();
            for (int i = 0; i < listReceiverCountryCode.Count; i++)
            {
                int sum_missile = 0;
                for (int j = 0; j < Database.instance.arCountryData[listReceiverCountryCode[i]].listMyMissiles.Count; j++)
                {
                    sum_missile += Database.instance.arCountryData[listReceiverCountryCode[i]].listMyMissiles[j].count;
                }
                listReceiverCountryScore.Add(sum_missile + Database.instance.arCountryData[listReceiverCountryCode[i]].scienceLevel * 3.0f);
            }

            // Same weighting for the opponent side, used when a right-hand chip hands a country to
            // an opponent.
            List<int> listOpponentCountryCode = tempNegoData.listOpponentCode;

            List<float> listOpponentCountryScore = new List<float>();
            for (int i = 0; i < listOpponentCountryCode.Count; i++)
            {
                int sum_missile = 0;
                for(int j = 0; j < Database.instance.arCountryData[listOpponentCountryCode[i]].listMyMissiles.Count; j++)
                {
                    sum_missile += Database.instance.arCountryData[listOpponentCountryCode[i]].listMyMissiles[j].count;
                }
                listOpponentCountryScore.Add(sum_missile + Database.instance.arCountryData[listOpponentCountryCode[i]].scienceLevel * 3.0f);
            }

            for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewLeft.transform.childCount; i++)
            {
                if (OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer.offerCode == 2 ) //direct merger
                {
                    // Roulette-wheel pick over receivers weighted by score: a random point in [0,
                    // total] is placed on the running sum, and the index whose slice strictly
                    // contains it wins. Example: scores 20, 10, 30 (total 60) and random 25: at
                    // j=0 the sum is 20, 25 is not below it, so the index moves to 1; at j=1 the
                    // sum is 30 and 20 < 25 < 30, so index 1 wins. A point exactly on a slice
                    // boundary, or a total of 0, falls through to the last receiver via the j ==
                    // Count - 1 clause.
                    int num_choosen_country = 0;

                    float total = (float)listReceiverCountryScore.Sum();
                    float cumulativeTotal = 0;

                    float random = Random.Range(0.0f, total);

                    for (int j = 0; j < listReceiverCountryCode.Count; j++)
                    {
                        cumulativeTotal += listReceiverCountryScore[j];

                        if ((cumulativeTotal - listReceiverCountryScore[j] < random && random < cumulativeTotal) || j == listReceiverCountryCode.Count - 1)
                        {
                            break;
                        }
                        ++num_choosen_country;
                    }

                    // curOffer.countryCode is the country being absorbed; its myMergeDominant now
                    // holds the chosen receiver's code.
                    Database.NegotiationOfferData curOffer = OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer;
                    Database.instance.arCountryData[curOffer.countryCode].myMergeDominant = listReceiverCountryCode[num_choosen_country];//dominating country

                    //Color merger
                    if (listReceiverCountryCode[num_choosen_country] == Database.instance.myCountryCode)//receiver country is the player's country
                    {
                        // When the player's country wins, the absorbed country is also appended to
                        // the player's listMyMergedCountry and painted with the player's material.
                        // For any other winner only the material is recomputed from the country's
                        // status, and no merged list is extended.
                        Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Add(curOffer.countryCode);
                        tsCountryOnEarth[curOffer.countryCode].GetComponent<MeshRenderer>().material = Mat_Nation_MyCountry;
                    }
                    else
                    {
                        tsCountryOnEarth[curOffer.countryCode].GetComponent<MeshRenderer>().material = GetMaterialByCountryStatusWithCode(curOffer.countryCode);
                    }

                    //delete missile on the ground in the corresponding country
                    GameObject[] tgtMissile = GameObject.FindGameObjectsWithTag("Missile");
                    // Missiles launched by or aimed at the absorbed country are destroyed. A
                    // missile whose attacker and target are both that country receives the command
                    // twice.
                    for(int k=0; k<tgtMissile.Length; k++)
                    {
                        if(tgtMissile[k].GetComponent<Missile>().attackerCountryCode == curOffer.countryCode)
                        {
                            tgtMissile[k].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);
                        }

                        if (tgtMissile[k].GetComponent<Missile>().targetCountryCode == curOffer.countryCode)
                        {
                            tgtMissile[k].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);
                        }
                    }

                    // Runs backwards so that RemoveAt never shifts an unvisited entry into the
                    // slot just checked. Every queued serial attack that targets or comes from the
                    // absorbed country is dropped.
                    for (int k = listSerialAttackData.Count - 1; k >= 0; k--)
                    {
                        if (listSerialAttackData[k].targetCode == curOffer.countryCode)
                        {
                            listSerialAttackData.RemoveAt(k);
                        }
                        else if (listSerialAttackData[k].attackerCode == curOffer.countryCode)
                        {
                            listSerialAttackData.RemoveAt(k);
                        }
                    }

                    // A forward scan that removes the absorbed country's entry from
                    // listOverseasCooltime when it meets it.
                    for(int k=0; k<listOverseasCooltime.Count; k++)
                    {
                        if(listOverseasCooltime[k].countryCode == curOffer.countryCode)
                        {
                            listOverseasCooltime.RemoveAt(k);
                        }
                    }

                    // The news is filed under the winning country; @1 becomes the absorbed
                    // country's name and @2 the winner's.
                    AddNews(listReceiverCountryCode[num_choosen_country], LocalizationUI.GetItem("OccupationDirectMergenceMessage").Replace("@1", Database.instance.arCountryData[curOffer.countryCode].countryName).Replace("@2", Database.instance.arCountryData[listReceiverCountryCode[num_choosen_country]].countryName));
                }
            }

            // Right-hand merger chips hand the country to an opponent, chosen by the same weighted
            // pick over listOpponentCountryScore. Here no merged list is extended, and the
            // material always comes from GetMaterialByCountryStatusWithCode.
            for (int i = 0; i< OBJ_NegotiationSuggestionAddedViewRight.transform.childCount; i++)
            {
                if(OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer.offerCode == 2) //direct merger
                {
                    int num_choosen_country = 0;

                    float total = (float)listOpponentCountryScore.Sum();
                    float cumulativeTotal = 0;

                    float random = Random.Range(0.0f, total);

                    for (int j = 0; j < listOpponentCountryCode.Count; j++)
                    {
                        cumulativeTotal += listOpponentCountryScore[j];

                        if ((cumulativeTotal - listOpponentCountryScore[j] < random && random < cumulativeTotal) || j == listOpponentCountryCode.Count - 1)
                        {
                            break;
                        }
                        ++num_choosen_country;
                    }

                    Database.NegotiationOfferData curOffer = OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer;
                    Database.instance.arCountryData[curOffer.countryCode].myMergeDominant = listOpponentCountryCode[num_choosen_country];//dominating country
                    tsCountryOnEarth[curOffer.countryCode].GetComponent<MeshRenderer>().material = GetMaterialByCountryStatusWithCode(curOffer.countryCode);

                    //delete missile on the ground in the corresponding country
                    GameObject[] tgtMissile = GameObject.FindGameObjectsWithTag("Missile");
                    for (int k = 0; k < tgtMissile.Length; k++)
                    {
                        if (tgtMissile[k].GetComponent<Missile>().attackerCountryCode == curOffer.countryCode)
                        {
                            tgtMissile[k].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);
                        }

                        if (tgtMissile[k].GetComponent<Missile>().targetCountryCode == curOffer.countryCode)
                        {
                            tgtMissile[k].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);
                        }
                    }

                    for (int k = listSerialAttackData.Count - 1; k >= 0; k--)
                    {
                        if (listSerialAttackData[k].targetCode == curOffer.countryCode)
                        {
                            listSerialAttackData.RemoveAt(k);
                        }
                        else if (listSerialAttackData[k].attackerCode == curOffer.countryCode)
                        {
                            listSerialAttackData.RemoveAt(k);
                        }
                    }

                    for (int k = 0; k < listOverseasCooltime.Count; k++)
                    {
                        if (listOverseasCooltime[k].countryCode == curOffer.countryCode)
                        {
                            listOverseasCooltime.RemoveAt(k);
                        }
                    }

                    AddNews(listOpponentCountryCode[num_choosen_country], LocalizationUI.GetItem("OccupationDirectMergenceMessage").Replace("@1", Database.instance.arCountryData[curOffer.countryCode].countryName).Replace("@2", Database.instance.arCountryData[listOpponentCountryCode[num_choosen_country]].countryName));
                }
            }

            for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewLeft.transform.childCount; i++)
            {
                // Suzerain chips follow the merger pattern but set myColonyDominant instead of
                // myMergeDominant, and the news uses the colonization message.
                if (OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer.offerCode == 3) //suzerain
                {
                    int num_choosen_country = 0;

                    float total = (float)listReceiverCountryScore.Sum();
                    float cumulativeTotal = 0;

                    float random = Random.Range(0.0f, total);

                    for (int j = 0; j < listReceiverCountryCode.Count; j++)
                    {
                        cumulativeTotal += listReceiverCountryScore[j];

                        if ((cumulativeTotal - listReceiverCountryScore[j] < random && random < cumulativeTotal) || j == listReceiverCountryCode.Count - 1)
                        {
                            break;
                        }
                        ++num_choosen_country;
                    }

                    Database.NegotiationOfferData curOffer = OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer;
                    Database.instance.arCountryData[curOffer.countryCode].myColonyDominant = listReceiverCountryCode[num_choosen_country];//dominating country

                    //Color colony
                    if (listReceiverCountryCode[num_choosen_country] == Database.instance.myCountryCode)//receiver country is the player's country
                    {
                        // If the player's country wins, the colony is added to the player's
                        // listMyColony and shown with Mat_Nation_Colony.
                        Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Add(curOffer.countryCode);
                        tsCountryOnEarth[curOffer.countryCode].GetComponent<MeshRenderer>().material = Mat_Nation_Colony;
                    }
                    else
                    {
                        tsCountryOnEarth[curOffer.countryCode].GetComponent<MeshRenderer>().material = GetMaterialByCountryStatusWithCode(curOffer.countryCode);
                    }

                    //delete missile on the ground in the corresponding country
                    GameObject[] tgtMissile = GameObject.FindGameObjectsWithTag("Missile");
                    for (int k = 0; k < tgtMissile.Length; k++)
                    {
                        if (tgtMissile[k].GetComponent<Missile>().attackerCountryCode == curOffer.countryCode)
                        {
                            tgtMissile[k].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);
                        }

                        if (tgtMissile[k].GetComponent<Missile>().targetCountryCode == curOffer.countryCode)
                        {
                            tgtMissile[k].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);
                        }
                    }

                    for (int k = listSerialAttackData.Count - 1; k >= 0; k--)
                    {
                        if (listSerialAttackData[k].targetCode == curOffer.countryCode)
                        {
                            listSerialAttackData.RemoveAt(k);
                        }
                        else if (listSerialAttackData[k].attackerCode == curOffer.countryCode)
                        {
                            listSerialAttackData.RemoveAt(k);
                        }
                    }

                    for (int k = 0; k < listOverseasCooltime.Count; k++)
                    {
                        if (listOverseasCooltime[k].countryCode == curOffer.countryCode)
                        {
                            listOverseasCooltime.RemoveAt(k);
                        }
                    }

                    AddNews(listReceiverCountryCode[num_choosen_country], LocalizationUI.GetItem("OccupationColonizationMessage").Replace("@1", Database.instance.arCountryData[curOffer.countryCode].countryName).Replace("@2", Database.instance.arCountryData[listReceiverCountryCode[num_choosen_country]].countryName));
                }
            }

            for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewRight.transform.childCount; i++)
            {
                // Right-hand suzerain chips give the colony to a weighted-random opponent; only
                // its material is recomputed.
                if (OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer.offerCode == 3) //suzerain
                {
                    int num_choosen_country = 0;

                    float total = (float)listOpponentCountryScore.Sum();
                    float cumulativeTotal = 0;

                    float random = Random.Range(0.0f, total);

                    for (int j = 0; j < listOpponentCountryCode.Count; j++)
                    {
                        cumulativeTotal += listOpponentCountryScore[j];

                        if ((cumulativeTotal - listOpponentCountryScore[j] < random && random < cumulativeTotal) || j == listOpponentCountryCode.Count - 1)
                        {
                            break;
                        }
                        ++num_choosen_country;
                    }

                    Database.NegotiationOfferData curOffer = OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer;
                    Database.instance.arCountryData[curOffer.countryCode].myColonyDominant = listOpponentCountryCode[num_choosen_country];//dominating country

                    tsCountryOnEarth[curOffer.countryCode].GetComponent<MeshRenderer>().material = GetMaterialByCountryStatusWithCode(curOffer.countryCode);

                    //delete missile on the ground in the corresponding country
                    GameObject[] tgtMissile = GameObject.FindGameObjectsWithTag("Missile");
                    for (int k = 0; k < tgtMissile.Length; k++)
                    {
                        if (tgtMissile[k].GetComponent<Missile>().attackerCountryCode == curOffer.countryCode)
                        {
                            tgtMissile[k].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);
                        }

                        if (tgtMissile[k].GetComponent<Missile>().targetCountryCode == curOffer.countryCode)
                        {
                            tgtMissile[k].SendMessage("SelfDestroyCommand", SendMessageOptions.DontRequireReceiver);
                        }
                    }

                    for (int k = listSerialAttackData.Count - 1; k >= 0; k--)
                    {
                        if (listSerialAttackData[k].targetCode == curOffer.countryCode)
                        {
                            listSerialAttackData.RemoveAt(k);
                        }
                        else if (listSerialAttackData[k].attackerCode == curOffer.countryCode)
                        {
                            listSerialAttackData.RemoveAt(k);
                        }
                    }

                    for (int k = 0; k < listOverseasCooltime.Count; k++)
                    {
                        if (listOverseasCooltime[k].countryCode == curOffer.countryCode)
                        {
                            listOverseasCooltime.RemoveAt(k);
                        }
                    }

                    AddNews(listOpponentCountryCode[num_choosen_country], LocalizationUI.GetItem("OccupationColonizationMessage").Replace("@1", Database.instance.arCountryData[curOffer.countryCode].countryName).Replace("@2", Database.instance.arCountryData[listOpponentCountryCode[num_choosen_country]].countryName));
                }
            }

            for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewLeft.transform.childCount; i++)
            {
                if (OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer.offerCode == 4)//artificial satellite
                {
                    // This pick differs from the merger one: at the winning slot
                    // num_choosen_country is overwritten with the country code itself. From here
                    // on it indexes arCountryData, not the receiver list. The loop breaks at the
                    // last index at the latest, so the ++ values are discarded; only an empty
                    // receiver list leaves it at 0.
                    int num_choosen_country = 0;

                    float total = (float)listReceiverCountryScore.Sum();
                    float cumulativeTotal = 0;

                    float random = Random.Range(0.0f, total);

                    for (int j = 0; j < listReceiverCountryCode.Count; j++)
                    {
                        cumulativeTotal += listReceiverCountryScore[j];
                        if ((cumulativeTotal - listReceiverCountryScore[j] < random && random < cumulativeTotal) || j == listReceiverCountryCode.Count - 1)
                        {
                            num_choosen_country = listReceiverCountryCode[j];
                            break;
                        }
                        num_choosen_country++;
                    }

                    // curOffer.masterCode is the country giving up a satellite. Every branch below
                    // reads its listArtificialSatellite[0], so it must hold at least one
                    // satellite, or indexing the empty list throws.
                    Database.NegotiationOfferData curOffer = OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer;

                    // Only slot 0 of each list is compared by lifetime_days. Example: recipient
                    // 100 days, donor 250; the donor's satellite overwrites the recipient's slot 0
                    // and leaves the donor. With recipient 300 and donor 250, the donor's
                    // satellite is simply removed.
                    if (Database.instance.arCountryData[num_choosen_country].listArtificialSatellite.Count > 0)
                    {
                        if (Database.instance.arCountryData[num_choosen_country].listArtificialSatellite[0].lifetime_days
                            < Database.instance.arCountryData[curOffer.masterCode].listArtificialSatellite[0].lifetime_days)
                        {
                            Database.instance.arCountryData[num_choosen_country].listArtificialSatellite[0] = Database.instance.arCountryData[curOffer.masterCode].listArtificialSatellite[0];
                            Database.instance.arCountryData[curOffer.masterCode].listArtificialSatellite.RemoveAt(0);

                            AddNews(num_choosen_country, LocalizationUI.GetItem("ArtificialSatelliteTransferMessage").Replace("@1", Database.instance.arCountryData[curOffer.masterCode].countryName).Replace("@2", Database.instance.arCountryData[num_choosen_country].countryName));
                        }
                        else
                        {
                            // The donor loses its satellite while the recipient keeps its own.
                            // When the recipient is the player, 20,000,000 is added to
                            // availableMilitaryBudget.
                            Database.instance.arCountryData[curOffer.masterCode].listArtificialSatellite.RemoveAt(0);

                            //Not all money is returned for artificial satellites
                            double funding_retreival_amount = 20000000.0;
                            

                            AddNews(num_choosen_country, LocalizationUI.GetItem("ArtificialSatelliteTransferMessage2").Replace("@1", Database.instance.arCountryData[curOffer.masterCode].countryName).Replace("@2", Database.instance.arCountryData[num_choosen_country].countryName));

                            //increase available budget
                            if (num_choosen_country == Database.instance.myCountryCode)
                            {
                                Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget += funding_retreival_amount;
                                // The news shows the amount scaled by 0.00001, about 200 for this
                                // refund, after the "M$ " prefix.
                                AddNews(Database.instance.myCountryCode, LocalizationUI.GetItem("AddedMilitaryBudget").Replace("@1", "M$ " + (funding_retreival_amount * 0.00001).ToString()));
                            }
                        }
                    }
                    else
                    {
                        // A recipient with no satellite receives the donor's first satellite,
                        // which is then removed from the donor.
                        Database.instance.arCountryData[num_choosen_country].listArtificialSatellite.Add(Database.instance.arCountryData[curOffer.masterCode].listArtificialSatellite[0]);
                        Database.instance.arCountryData[curOffer.masterCode].listArtificialSatellite.RemoveAt(0);

                        AddNews(num_choosen_country, LocalizationUI.GetItem("ArtificialSatelliteTransferMessage").Replace("@1", Database.instance.arCountryData[curOffer.countryCode].countryName).Replace("@2", Database.instance.arCountryData[num_choosen_country].countryName));
                    }
                }
            }

            for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewRight.transform.childCount; i++)
            {
                // Right-hand satellite chips use the same code-returning pick over opponents. In
                // the branch that discards the donor's satellite, no budget is added to anyone.
                if (OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer.offerCode == 4)//artificial satellite
                {
                    int num_choosen_country = 0;

                    float total = (float)listOpponentCountryScore.Sum();
                    float cumulativeTotal = 0;

                    float random = Random.Range(0.0f, total);

                    for (int j = 0; j < listOpponentCountryCode.Count; j++)
                    {
                        cumulativeTotal += listOpponentCountryScore[j];
                        if ((cumulativeTotal - listOpponentCountryScore[j] < random && random < cumulativeTotal) || j == listOpponentCountryCode.Count - 1)
                        {
                            num_choosen_country = listOpponentCountryCode[j];
                            break;
                        }
                        num_choosen_country++;
                    }

                    Database.NegotiationOfferData curOffer = OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer;

                    if (Database.instance.arCountryData[num_choosen_country].listArtificialSatellite.Count > 0)
                    {
                        if (Database.instance.arCountryData[num_choosen_country].listArtificialSatellite[0].lifetime_days
                            < Database.instance.arCountryData[curOffer.masterCode].listArtificialSatellite[0].lifetime_days)
                        {
                            Database.instance.arCountryData[num_choosen_country].listArtificialSatellite[0] = Database.instance.arCountryData[curOffer.masterCode].listArtificialSatellite[0];
                            Database.instance.arCountryData[curOffer.masterCode].listArtificialSatellite.RemoveAt(0);

                            AddNews(num_choosen_country, LocalizationUI.GetItem("ArtificialSatelliteTransferMessage").Replace("@1", Database.instance.arCountryData[curOffer.masterCode].countryName).Replace("@2", Database.instance.arCountryData[num_choosen_country].countryName));
                        }
                        else
                        {
                            Database.instance.arCountryData[curOffer.masterCode].listArtificialSatellite.RemoveAt(0);

                            AddNews(num_choosen_country, LocalizationUI.GetItem("ArtificialSatelliteTransferMessage2").Replace("@1", Database.instance.arCountryData[curOffer.masterCode].countryName).Replace("@2", Database.instance.arCountryData[num_choosen_country].countryName));
                        }
                    }
                    else
                    {
                        Database.instance.arCountryData[num_choosen_country].listArtificialSatellite.Add(Database.instance.arCountryData[curOffer.masterCode].listArtificialSatellite[0]);
                        Database.instance.arCountryData[curOffer.masterCode].listArtificialSatellite.RemoveAt(0);

                        AddNews(num_choosen_country, LocalizationUI.GetItem("ArtificialSatelliteTransferMessage").Replace("@1", Database.instance.arCountryData[curOffer.masterCode].countryName).Replace("@2", Database.instance.arCountryData[num_choosen_country].countryName));
                    }
                }
            }

            for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewLeft.transform.childCount; i++)
            {
                // Denuclearization sets curOffer.denuclearizationTarget's nuclear program to
                // NotDeveloping and zeroes the count of every missile entry with a nuclear head.
                // The entries stay in listMyMissiles with count 0.
                if (OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer.offerCode == 7)//Denuclearization
                {
                    Database.NegotiationOfferData curOffer = OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer;

                    Database.instance.arCountryData[curOffer.denuclearizationTarget].nuclearProgram.developmentStatus = Database.NuclearDevelopmentStatus.NotDeveloping;

                    AddNews(curOffer.denuclearizationTarget, LocalizationUI.GetItem("DenuclearizationDeclarationMessage").Replace("@1", Database.instance.arCountryData[curOffer.denuclearizationTarget].countryName));

                    for(int j=0; j<Database.instance.arCountryData[curOffer.denuclearizationTarget].listMyMissiles.Count; j++)
                    {
                        CustomStructure.stMissileData curMissile = Database.instance.arCountryData[curOffer.denuclearizationTarget].listMyMissiles[j];
                        if (curMissile.PartHead.nuclear)
                        {
                            // The entry is read, its count set to 0 and stored back at index j, so
                            // the change reaches the list even when stMissileData is a value type.
                            CustomStructure.stMissileData addData = Database.instance.arCountryData[curOffer.denuclearizationTarget].listMyMissiles[j];
                            addData.count = 0;

                            Database.instance.arCountryData[curOffer.denuclearizationTarget].listMyMissiles[j] = addData;
                        }
                    }
                }
            }

            // Same denuclearization for chips in the right-hand view.
            for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewRight.transform.childCount; i++)
            {
                if (OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer.offerCode == 7)//Denuclearization
                {
                    Database.NegotiationOfferData curOffer = OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer;

                    Database.instance.arCountryData[curOffer.denuclearizationTarget].nuclearProgram.developmentStatus = Database.NuclearDevelopmentStatus.NotDeveloping;

                    AddNews(curOffer.denuclearizationTarget, LocalizationUI.GetItem("DenuclearizationDeclarationMessage").Replace("@1", Database.instance.arCountryData[curOffer.denuclearizationTarget].countryName));

                    for (int j = 0; j < Database.instance.arCountryData[curOffer.denuclearizationTarget].listMyMissiles.Count; j++)
                    {
                        CustomStructure.stMissileData curMissile = Database.instance.arCountryData[curOffer.denuclearizationTarget].listMyMissiles[j];
                        if (curMissile.PartHead.nuclear)
                        {
                            CustomStructure.stMissileData addData = Database.instance.arCountryData[curOffer.denuclearizationTarget].listMyMissiles[j];
                            addData.count = 0;

                            Database.instance.arCountryData[curOffer.denuclearizationTarget].listMyMissiles[j] = addData;
                        }
                    }
                }
            }

            // Runs after every accepted chip has been applied; it receives tempNegoData and
            // whether the proposal was the player's.
            UpdateNegotitationSuccessRate(tempNegoData.isMySuggestion, tempNegoData);

            // The success message names only the first opponent and the first receiver, and is
            // filed under the first opponent.
            string ai_message = LocalizationUI.GetItem("NegotiationSuggestionSuccess").Replace("@1", Database.instance.arCountryData[tempNegoData.listOpponentCode[0]].countryName).Replace("@2", Database.instance.arCountryData[tempNegoData.listReceiverCode[0]].countryName);
            AddNews(tempNegoData.listOpponentCode[0], ai_message);

            //friendship increases upon success
            for (int j = 0; j < tempNegoData.listOpponentCode.Count; j++)
            {
                // Each opponent/receiver pair gains 2 friendship in both directions. With
                // opponents {1, 2} and receivers {5}, four array cells change.
                for(int k = 0; k < tempNegoData.listReceiverCode.Count; k++)
                {
                    Database.instance.arCountryData[tempNegoData.listOpponentCode[j]].friendship[tempNegoData.listReceiverCode[k]] += 2;
                    Database.instance.arCountryData[tempNegoData.listReceiverCode[k]].friendship[tempNegoData.listOpponentCode[j]] += 2;
                }
            }

            // Filed under the player's country, whichever countries took part.
            AddNews(Database.instance.myCountryCode, LocalizationUI.GetItem("NegotiationSuccessFriendshipBonus"));
        }
        else //proposal denied
        {
            // Same ten-entry window as on success; the block checks below run only once it is
            // full.
            listNegotiationRecords.Add(false);
            if (listNegotiationRecords.Count > 10)
            {
                listNegotiationRecords.RemoveAt(0);
            }

            // With fewer than ten recorded outcomes no block is set, however many of them were
            // rejections.
            if (listNegotiationRecords.Count == 10)
            {
                int count_denied = 0;
                // i runs 0 to 9 from the newest entry back, which here covers the whole window.
                for (int i = 0; i < 10; i++)
                {
                    if (listNegotiationRecords[listNegotiationRecords.Count - i - 1] == false)//negotiation failed
                    {
                        count_denied++;
                    }
                }

                // The 14-day block takes precedence: the five-in-a-row check runs only when fewer
                // than 8 of the last 10 were rejections. Example: 7 rejections that include the
                // newest five give the 7-day block; 8 rejections give 14 days in any order.
                if (count_denied >= 8)//if denied 8 or more times out of 10, negotiations will be disabled for 14 days
                {
                    // A new NegotiationBlockingData replaces negoBlockingData outright, starting
                    // at the current daySinceStart.
                    Database.NegotiationBlockingData data_negoblock = new Database.NegotiationBlockingData();
                    data_negoblock.blockingDay = 14;
                    data_negoblock.isBlocked = true;
                    data_negoblock.startedDay = daySinceStart;
                    negoBlockingData = data_negoblock;
                }
                else
                {
                    int num_denial = 0;
                    // Looks only at the five newest entries; all five must be false for the block.
                    for (int i = 0; i < 5; i++)
                    {
                        if(listNegotiationRecords[listNegotiationRecords.Count - i - 1] == false)
                        {
                            num_denial++;
                        }
                    }

                    if(num_denial == 5) //negotiation is prohibited upon 5 failures in a row
                    {
                        Database.NegotiationBlockingData data_negoblock = new Database.NegotiationBlockingData();
                        data_negoblock.blockingDay = 7;
                        data_negoblock.isBlocked = true;
                        data_negoblock.startedDay = daySinceStart;
                        negoBlockingData = data_negoblock;
                    }
                }
            }

            // @1 is the first opponent, and @2 is always the player's country, not the first
            // receiver as in the success message.
            string ai_message = LocalizationUI.GetItem("NegotiationSuggestionFailed").Replace("@1", Database.instance.arCountryData[tempNegoData.listOpponentCode[0]].countryName);
            ai_message = ai_message.Replace("@2", Database.instance.arCountryData[Database.instance.myCountryCode].countryName);
            AddNews(tempNegoData.listOpponentCode[0], ai_message);
        }

        // Both outcomes reach this cleanup: country colours are reset, the suggestion window
        // closes, OpenRBG1 runs and the completion sound plays.
        BackCountryColor_All();
		CloseNegotiationSuggestionWindow();
		OpenRBG1();
        PlayCompleteSound();

        //Tutorial
        if (StaticData.isTutorial)
        {
            // In tutorial scene 6 the press advances the tutorial through Tut6021; in other scenes
            // nothing more happens.
            if(StaticData.loadingTutorialSceneNumber == 6)
            {
                Tut6021();
            }
        }
    }
}

/*
 * Builds the negotiation proposal screen and its success estimate. A click on an entry in one of
 * two pick lists spawns a row prefab into the left or right "added" panel, greys out and disables
 * the picked entry, re-lays both panels vertically and then recomputes the displayed success rate.
 * Which pick list is visible decides the panel a click fills, and the central tab buttons switch
 * that list. The rate compares summed missile, GDP-ranking and science figures of tempNegoData's
 * receiver countries against its opponent countries, and weighs the offer codes of the right
 * panel's rows against the left panel's rows. Offer code 1 adds no row here: it opens the
 * reparation window, which sets tempNegoReparationRate, and the rate formula reads that field.
 */
using LitJson;
using UnityEngine;
using System;
using static Database;
using System.Security.Policy;

public partial class GameManager : MonoBehaviour
{
    #region Private method

    /// <summary>
    /// Recomputes negotiationSuccessRateTemp and shows it in L_NegSuccessRate as a percentage with
    /// one decimal. The result depends on negoData's receiver and opponent country lists, the rows
    /// under both added-offer panels, tempNegoReparationRate and the political system of my own
    /// country.
    /// </summary>
    void UpdateNegotitationSuccessRate(bool isPlayersSuggestion, NegotiationData negoData)
    {
        // Both panels need at least one row. If either is empty, the rate is set to 0 and shown as
        // "0.0%", and nothing else is computed.
        if (OBJ_NegotiationSuggestionAddedViewLeft.transform.childCount == 0 || OBJ_NegotiationSuggestionAddedViewRight.transform.childCount == 0)
        {
            negotiationSuccessRateTemp = 0f;
            L_NegSuccessRate.text = (negotiationSuccessRateTemp * 100f).ToString("N1") + "%";
            Debug.Log("One has nothing");
            return;
        }

        // For every receiver country this sums three figures: the count of every missile entry in
        // listMyMissiles, 123 minus its GDP ranking (a ranking of 1 scores 122), and its science
        // level.
        float adv_player_amoutNuke = 0f;
        float adv_player_gdpRank = 0f;
        float adv_player_scienceLevel = 0f;
        for (int i = 0; i < negoData.listReceiverCode.Count; i++)
        {
            for (int j = 0; j < Database.instance.arCountryData[negoData.listReceiverCode[i]].listMyMissiles.Count; j++)
            {
                adv_player_amoutNuke += Database.instance.arCountryData[negoData.listReceiverCode[i]].listMyMissiles[j].count;
            }
            adv_player_gdpRank += 123 - GetRanking_GDP(negoData.listReceiverCode[i]);
            adv_player_scienceLevel += Database.instance.arCountryData[negoData.listReceiverCode[i]].scienceLevel;
        }
        // The same constants are added to both sides. They keep the opponent totals above zero, so
        // the ratios below have a nonzero divisor. They also damp small counts: 0 missiles against
        // 100 gives 300/400 = 0.75 rather than 0.
        adv_player_amoutNuke += 300;
        adv_player_gdpRank += 300;
        adv_player_scienceLevel += 40;

        // The opponent totals are built exactly like the receiver totals above, so both sides of
        // each ratio are on the same scale.
        float adv_opponent_amoutNuke = 0f;
        float adv_opponent_gdpRank = 0f;
        float adv_opponent_scienceLevel = 0f;
        for (int i = 0; i < negoData.listOpponentCode.Count; i++)
        {
            for (int j = 0; j < Database.instance.arCountryData[negoData.listOpponentCode[i]].listMyMissiles.Count; j++)
            {
                adv_opponent_amoutNuke += Database.instance.arCountryData[negoData.listOpponentCode[i]].listMyMissiles[j].count;
            }
            adv_opponent_gdpRank += 123 - GetRanking_GDP(negoData.listOpponentCode[i]);
            adv_opponent_scienceLevel += Database.instance.arCountryData[negoData.listOpponentCode[i]].scienceLevel;
        }
        adv_opponent_amoutNuke += 300;
        adv_opponent_gdpRank += 300;
        adv_opponent_scienceLevel += 40;

        // This is a weighted sum of three receiver-to-opponent ratios with weights 0.5, 0.35 and
        // 0.15, which add up to 1, so evenly matched sides give exactly 1.0. For example, with
        // missiles 600/300 = 2 and the other two ratios equal, the result is 2*0.5 + 0.35 + 0.15 =
        // 1.5. Values above 1 mean the receiver side leads.
        float player_overall_advantage = (adv_player_amoutNuke / adv_opponent_amoutNuke) * (0.5f) + (adv_player_gdpRank / adv_opponent_gdpRank) * (3.5f / 10f) + (adv_player_scienceLevel / adv_opponent_scienceLevel) * (1.5f / 10f);

        Debug.Log("adv_player " + player_overall_advantage);

        // sumMine scores the rows of the right panel. Each row adds a weight chosen by its offer
        // code, and codes outside 0..9 add nothing.
        float sumMine = 0f;
        
        for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewRight.transform.childCount; i++)
        {
            NegotiationSuggestionAddedOfferObject tempObject = OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>();
            switch (tempObject.offer.offerCode)
            {
                // The peace row's weight on this side depends on whether the receiver side's
                // overall advantage is above 1.
                case 0:
                    if (player_overall_advantage > 1f)
                    {
                        sumMine += 110f;
                    }
                    else
                    {
                        sumMine = 10f;
                    }
                    break;

                case 1://///배상금
                    // The reparation rate is scaled by 200 and truncated to an int, so the default
                    // 0.1 set when the reparation window opens is worth 20 points.
                    sumMine += (int)(this.tempNegoReparationRate * 200f);
                    break;

                case 2://///땅 받기
                    // The row's country is worth 301 minus its GDP ranking: a ranking of 1 gives
                    // 300 and a ranking of 100 gives 201.
                    sumMine += 301 - GetRanking_GDP(tempObject.offer.countryCode);
                    break;

                case 3://///땅 주기
                    // The inner 123-minus-ranking score is clamped to 0..100, so this term stays
                    // within 50..150. A ranking of 1 gives 122, clamped to 100, so the term is 50.
                    // A ranking of 123 or worse gives 0, so the term is 150.
                    sumMine += 150 - Mathf.Clamp(123 - GetRanking_GDP(tempObject.offer.countryCode), 0, 100);
                    break;

                case 4://///핵을 포기시키기
                    sumMine += 5;
                    break;

                case 5://///핵군축 요구
                    sumMine += 0;
                    break;

                case 6://///핵군축 요구
                    sumMine += 0;
                    break;

                case 7://///비핵화 요구
                    sumMine += 150f;
                    break;

                case 8://///특정 국가에 대한 지원금지
                    sumMine += 30f;
                    break;

                case 9://///특정 국가에 대한 원조금지
                    sumMine += 30f;
                    break;
            }
        }

        // sumOpponent scores the rows of the left panel with the same table as the right panel,
        // but it accumulates as an int.
        int sumOpponent = 0;
        
        for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewLeft.transform.childCount; i++)
        {
            NegotiationSuggestionAddedOfferObject tempObject = OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>();
            switch (tempObject.offer.offerCode)
            {
                case 0:
                    // Here the condition is reversed (advantage at or below 1), so the peace row
                    // is weighted on the side opposite to the receiver-side test above.
                    if (player_overall_advantage <= 1f)
                    {
                        sumOpponent += 110;
                    }
                    else
                    {
                        sumOpponent = 10;
                    }
                    break;

                case 1://///배상금
                    sumOpponent += (int)(this.tempNegoReparationRate * 200);
                    break;

                case 2://///땅 받기
                    sumOpponent += 301 - GetRanking_GDP(tempObject.offer.countryCode);
                    break;

                case 3://///땅 주기
                    sumOpponent += 150 - Mathf.Clamp(123 - GetRanking_GDP(tempObject.offer.countryCode), 0, 100);
                    break;

                case 4://///핵을 포기시키기
                    sumOpponent += 5;
                    break;

                case 5://///핵군축 요구
                    sumOpponent += 0;
                    break;

                case 6://///핵군축 요구
                    sumOpponent += 0;
                    break;

                case 7://///비핵화 요구
                    sumOpponent += 150;
                    break;

                case 8://///특정 국가에 대한 지원금지
                    sumOpponent += 30;
                    break;

                case 9://///특정 국가에 대한 원조금지
                    sumOpponent += 30;
                    break;
            }
        }

        // The base rate is the ratio of the two sums, clamped to 0..1. For example, 150 points on
        // the right against 300 on the left gives 0.5.
        float cal = sumMine / sumOpponent;
        Debug.Log("sumMine " + sumMine + " sumOpponent " + sumOpponent + " cal " + cal);
        negotiationSuccessRateTemp = Mathf.Clamp(cal, 0f, 1f);

        // When the receiver side's advantage is at least 1, 0.15 is added and the result is capped
        // at 0.9. A base of 0.5 becomes 0.65, and a base of 0.8 becomes 0.9.
        if (player_overall_advantage >= 1f)
        {
            negotiationSuccessRateTemp = Mathf.Clamp(negotiationSuccessRateTemp + 0.15f, 0f, 0.9f);
        }

        // Political system codes 3 and 4 of my own country each add 0.08 after the cap above, so
        // the value can briefly exceed 0.9 until the final cap below.
        if (Database.instance.arCountryData[Database.instance.myCountryCode].politicalSystemCode == 3){//무정부주의
            negotiationSuccessRateTemp += 0.08f;
        }
        else if (Database.instance.arCountryData[Database.instance.myCountryCode].politicalSystemCode == 4){//이단교체
            negotiationSuccessRateTemp += 0.08f;
        }

        // This final cap means the label never shows more than 90.0%.
        if (negotiationSuccessRateTemp > 0.9f)
        {
            negotiationSuccessRateTemp = 0.9f;
        }
        L_NegSuccessRate.text = (negotiationSuccessRateTemp * 100f).ToString("N1") + "%";
    }

    #endregion

    #region Public method

    /// <summary>
    /// Handles a click on an entry in either pick list. offerData is the object stored on the
    /// spawned row, while the branch choices and caption texts read the offer held by obj's
    /// NegotiationSuggestionAddingObject. After the branch it disables obj, recomputes the rate
    /// from tempNegoData, plays the click sound and may advance the tutorial.
    /// </summary>
    public void NegotiationSuggestionOfferClicked(NegotiationOfferData offerData, GameObject obj)////제안 추가 창에서 선택 UI
    {
        // Code 1 returns before the activation check and before obj is greyed out, so it only
        // opens the reparation window and adds no row.
        if (obj.GetComponent<NegotiationSuggestionAddingObject>().offer.offerCode == 1)
        {
            this.OpenNegotiationReparationSettingTool();
            return;
        }

        // The visible pick list decides the direction. While the opponent list is shown, new rows
        // go to the left panel; otherwise they go to the right panel.
        if (OBJ_NegAddingViewOpponentOffer.activeSelf)
        {
            // An entry already used (activated false) ignores further clicks.
            if (obj.GetComponent<NegotiationSuggestionAddingObject>().activated == false)
            {
                return;
            }

            // A peace entry adds a row to both panels at once, so the code-0 entry in the other
            // pick list is greyed out and disabled first. This loop stops at the first such entry.
            if (obj.GetComponent<NegotiationSuggestionAddingObject>().offer.offerCode == 0)/////평화 제안
            {
                for (int i = 0; i < OBJ_NegAddingViewMyOffer.transform.childCount; i++)
                {
                    if (OBJ_NegAddingViewMyOffer.transform.GetChild(i).GetComponent<NegotiationSuggestionAddingObject>().offer.offerCode == 0)
                    {
                        OBJ_NegAddingViewMyOffer.transform.GetChild(i).GetComponent<NegotiationSuggestionAddingObject>().activated = false;
                        OBJ_NegAddingViewMyOffer.transform.GetChild(i).GetChild(0).GetComponent<UILabel>().color = ColorGrayFont;
                        break;
                    }
                }

                // SetSiblingIndex(0) puts the peace row at the top of the left column, so the
                // relayout below places it first.
                GameObject tempObj = Instantiate(PREF_NegotiationSuggestAddedOfferObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
                tempObj.transform.parent = OBJ_NegotiationSuggestionAddedViewLeft.transform;
                tempObj.transform.localScale = Vector3.one;
                tempObj.GetComponent<NegotiationSuggestionAddedOfferObject>().hasCapton = false;
                tempObj.GetComponent<NegotiationSuggestionAddedOfferObject>().offer = offerData;
                tempObj.transform.SetSiblingIndex(0);
                tempObj.transform.Find("NegAddedOfferName").GetComponent<UILabel>().text = LocalizationUI.dicNegotiationName[0];/////평화 선언

                // Each opponent pick entry is checked against the left panel's rows by offerUID.
                // An entry that matches any row ends greyed and disabled, because the loop breaks
                // on the match. An entry that matches none ends re-enabled in beige.
                for (int j = 0; j < OBJ_NegAddingViewOpponentOffer.transform.childCount; j++)
                {
                    for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewLeft.transform.childCount; i++)
                    {
                        if (OBJ_NegAddingViewOpponentOffer.transform.GetChild(j).GetComponent<NegotiationSuggestionAddingObject>().offer.offerUID
                            == OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer.offerUID)
                        {
                            OBJ_NegAddingViewOpponentOffer.transform.GetChild(j).GetChild(0).GetComponent<UILabel>().color = ColorGrayFont;
                            OBJ_NegAddingViewOpponentOffer.transform.GetChild(j).GetComponent<NegotiationSuggestionAddingObject>().activated = false;
                            break;
                        }
                        else
                        {
                            OBJ_NegAddingViewOpponentOffer.transform.GetChild(j).GetChild(0).GetComponent<UILabel>().color = ColorBeigeFont;
                            OBJ_NegAddingViewOpponentOffer.transform.GetChild(j).GetComponent<NegotiationSuggestionAddingObject>().activated = true;
                        }
                    }
                }

                // A second peace row goes to the top of the right panel, so the declaration shows
                // on both sides.
                GameObject tempObj2 = Instantiate(PREF_NegotiationSuggestAddedOfferObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
                tempObj2.transform.parent = OBJ_NegotiationSuggestionAddedViewRight.transform;
                tempObj2.transform.localScale = Vector3.one;
                NegotiationOfferData tempOfferData2 = new NegotiationOfferData();
                tempOfferData2.offerCode = 0;
                tempObj2.transform.SetSiblingIndex(0);
                tempObj2.transform.Find("NegAddedOfferName").GetComponent<UILabel>().text = LocalizationUI.dicNegotiationName[0];/////평화 선언
            }

            // Both layout offsets restart at y 244 on each click, so the relayouts below always
            // rebuild positions from the top.
            float tempOffsetYNegSuggest = 244f;
            float tempOffsetYNegSuggest2 = 244f;

            // Rows for codes 2, 3 and 4 are flagged as captioned, which reserves extra height in
            // the relayout. Each also gets a probability label child at y -60.8. That label shows
            // NegotiationMyGainingTerritoryRate for tempNegoData's receivers and my own country,
            // as a whole percent.
            if (obj.GetComponent<NegotiationSuggestionAddingObject>().offer.offerCode == 2)/////도시 받기
            {
                NegotiationOfferData tempOfferData = obj.GetComponent<NegotiationSuggestionAddingObject>().offer;
                GameObject tempObj = Instantiate(PREF_NegotiationSuggestAddedOfferObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
                tempObj.transform.parent = OBJ_NegotiationSuggestionAddedViewLeft.transform;
                tempObj.transform.localScale = Vector3.one;
                tempObj.GetComponent<NegotiationSuggestionAddedOfferObject>().hasCapton = true;
                tempObj.GetComponent<NegotiationSuggestionAddedOfferObject>().offer = offerData;
                // The localized template has @1 replaced by the masterCode country's name and @2
                // by the countryCode country's name.
                tempObj.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.GetItem("NegotiationObjectMessage2").Replace("@1", Database.instance.arCountryData[tempOfferData.masterCode].countryName).Replace("@2", Database.instance.arCountryData[tempOfferData.countryCode].countryName);
                GameObject tempObj2 = Instantiate(PREF_NegotiationSuggestionAddedOfferProbabilityLabelObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
                tempObj2.transform.parent = tempObj.transform;
                tempObj2.transform.localScale = Vector3.one;
                tempObj2.transform.localPosition = new Vector3(0f, -60.8f, 0f);
                tempObj2.GetComponent<UILabel>().text = LocalizationUI.GetItem("NegotiationGainingProbabilityCaption").Replace("@1", ((NegotiationMyGainingTerritoryRate(tempNegoData.listReceiverCode, Database.instance.myCountryCode)) * 100f).ToString("N0"));
            }
            if (obj.GetComponent<NegotiationSuggestionAddingObject>().offer.offerCode == 3)/////도시 주기
            {
                NegotiationOfferData tempOfferData = obj.GetComponent<NegotiationSuggestionAddingObject>().offer;
                GameObject tempObj = Instantiate(PREF_NegotiationSuggestAddedOfferObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
                tempObj.transform.parent = OBJ_NegotiationSuggestionAddedViewLeft.transform;
                tempObj.transform.localScale = Vector3.one;
                tempObj.GetComponent<NegotiationSuggestionAddedOfferObject>().hasCapton = true;
                tempObj.GetComponent<NegotiationSuggestionAddedOfferObject>().offer = offerData;
                tempObj.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.GetItem("NegotiationObjectMessage3").Replace("@1", Database.instance.arCountryData[tempOfferData.masterCode].countryName).Replace("@2", Database.instance.arCountryData[tempOfferData.countryCode].countryName);
                GameObject tempObj2 = Instantiate(PREF_NegotiationSuggestionAddedOfferProbabilityLabelObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
                tempObj2.transform.parent = tempObj.transform;
                tempObj2.transform.localScale = Vector3.one;
                tempObj2.transform.localPosition = new Vector3(0f, -60.8f, 0f);
                tempObj2.GetComponent<UILabel>().text = LocalizationUI.GetItem("NegotiationGainingProbabilityCaption").Replace("@1", ((NegotiationMyGainingTerritoryRate(tempNegoData.listReceiverCode, Database.instance.myCountryCode)) * 100f).ToString("N0"));
            }
            if (obj.GetComponent<NegotiationSuggestionAddingObject>().offer.offerCode == 4)/////핵을 포기시키기
            {
                NegotiationOfferData tempOfferData = obj.GetComponent<NegotiationSuggestionAddingObject>().offer;
                GameObject tempObj = Instantiate(PREF_NegotiationSuggestAddedOfferObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
                tempObj.transform.parent = OBJ_NegotiationSuggestionAddedViewLeft.transform;
                tempObj.transform.localScale = Vector3.one;
                tempObj.GetComponent<NegotiationSuggestionAddedOfferObject>().hasCapton = true;
                tempObj.GetComponent<NegotiationSuggestionAddedOfferObject>().offer = offerData;
                // This caption fills only @1, with the masterCode country's name.
                tempObj.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.GetItem("NegotiationObjectMessage4").Replace("@1", Database.instance.arCountryData[tempOfferData.masterCode].countryName);
                GameObject tempObj2 = Instantiate(PREF_NegotiationSuggestionAddedOfferProbabilityLabelObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
                tempObj2.transform.parent = tempObj.transform;
                tempObj2.transform.localScale = Vector3.one;
                tempObj2.transform.localPosition = new Vector3(0f, -60.8f, 0f);
                tempObj2.GetComponent<UILabel>().text = LocalizationUI.GetItem("NegotiationGainingProbabilityCaption").Replace("@1", ((NegotiationMyGainingTerritoryRate(tempNegoData.listReceiverCode, Database.instance.myCountryCode)) * 100f).ToString("N0"));
            }
            // Rows for codes 7, 8 and 9 get no caption flag set here, so their spacing follows
            // whatever hasCapton value the prefab holds.
            if (obj.GetComponent<NegotiationSuggestionAddingObject>().offer.offerCode == 7)/////비핵화 요구
            {
                NegotiationOfferData tempOfferData = obj.GetComponent<NegotiationSuggestionAddingObject>().offer;
                GameObject tempObj = Instantiate(PREF_NegotiationSuggestAddedOfferObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
                tempObj.transform.parent = OBJ_NegotiationSuggestionAddedViewLeft.transform;
                tempObj.transform.localScale = Vector3.one;
                tempObj.GetComponent<NegotiationSuggestionAddedOfferObject>().offer = offerData;
                tempObj.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.GetItem("NegotiationObjectMessage7").Replace("@1", Database.instance.arCountryData[tempOfferData.denuclearizationTarget].countryName);
            }
            if (obj.GetComponent<NegotiationSuggestionAddingObject>().offer.offerCode == 8)/////지원금지
            {
                NegotiationOfferData tempOfferData = obj.GetComponent<NegotiationSuggestionAddingObject>().offer;
                GameObject tempObj = Instantiate(PREF_NegotiationSuggestAddedOfferObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
                tempObj.transform.parent = OBJ_NegotiationSuggestionAddedViewLeft.transform;
                tempObj.transform.localScale = Vector3.one;
                tempObj.GetComponent<NegotiationSuggestionAddedOfferObject>().offer = offerData;
                tempObj.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.GetItem("NegotiationObjectMessage8").Replace("@1", Database.instance.arCountryData[tempOfferData.prohibitedCountry].countryName);
            }
            if (obj.GetComponent<NegotiationSuggestionAddingObject>().offer.offerCode == 9)/////원조금지
            {
                NegotiationOfferData tempOfferData = obj.GetComponent<NegotiationSuggestionAddingObject>().offer;
                GameObject tempObj = Instantiate(PREF_NegotiationSuggestAddedOfferObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
                tempObj.transform.parent = OBJ_NegotiationSuggestionAddedViewLeft.transform;
                tempObj.transform.localScale = Vector3.one;
                tempObj.GetComponent<NegotiationSuggestionAddedOfferObject>().offer = offerData;
                tempObj.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.GetItem("NegotiationObjectMessage9").Replace("@1", Database.instance.arCountryData[tempOfferData.prohibitedCountry].countryName);
            }

            // Relayout: each row is placed at the current offset, and the offset then drops by 99,
            // or by 144 after a captioned row. For example, a captioned row at 244 puts the next
            // row at 100, and a plain row there puts the one after at 1.
            for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewRight.transform.childCount; i++)
            {
                OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).localPosition = new Vector3(0f, tempOffsetYNegSuggest, 0f);
                tempOffsetYNegSuggest -= 99f;
                if (OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().hasCapton == true)
                {
                    tempOffsetYNegSuggest -= 45f;
                }
            }

            for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewLeft.transform.childCount; i++)
            {
                OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).localPosition = new Vector3(0f, tempOffsetYNegSuggest2, 0f);
                tempOffsetYNegSuggest2 -= 99f;
                if (OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().hasCapton == true)
                {
                    tempOffsetYNegSuggest2 -= 45f;
                }
            }
        }
        else
        {
            // The my-offer branch mirrors the opponent branch with the panels swapped. Rows go to
            // the right panel and carry no probability label. Only codes 0, 2, 3, 4 and 7 spawn
            // rows here.
            if (obj.GetComponent<NegotiationSuggestionAddingObject>().activated == false)
            {
                return;
            }

            if (obj.GetComponent<NegotiationSuggestionAddingObject>().offer.offerCode == 0)/////평화 제안
            {
                // Unlike the loop in the opponent branch, this loop does not stop at the first
                // match, so every code-0 entry in the opponent pick list is greyed out and
                // disabled.
                for (int i = 0; i < OBJ_NegAddingViewOpponentOffer.transform.childCount; i++)
                {
                    if (OBJ_NegAddingViewOpponentOffer.transform.GetChild(i).GetComponent<NegotiationSuggestionAddingObject>().offer.offerCode == 0)
                    {
                        OBJ_NegAddingViewOpponentOffer.transform.GetChild(i).GetComponent<NegotiationSuggestionAddingObject>().activated = false;
                        OBJ_NegAddingViewOpponentOffer.transform.GetChild(i).GetChild(0).GetComponent<UILabel>().color = ColorGrayFont;
                    }
                }


                GameObject tempObj = Instantiate(PREF_NegotiationSuggestAddedOfferObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
                tempObj.transform.parent = OBJ_NegotiationSuggestionAddedViewRight.transform;
                tempObj.transform.localScale = Vector3.one;
                tempObj.GetComponent<NegotiationSuggestionAddedOfferObject>().hasCapton = false;
                tempObj.GetComponent<NegotiationSuggestionAddedOfferObject>().offer = offerData;
                tempObj.transform.SetSiblingIndex(0);
                tempObj.transform.Find("NegAddedOfferName").GetComponent<UILabel>().text = LocalizationUI.dicNegotiationName[0];/////평화 선언

                // This is the same offerUID check as in the opponent branch, run against the
                // my-offer pick list and the right panel.
                for (int j = 0; j < OBJ_NegAddingViewMyOffer.transform.childCount; j++)
                {
                    for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewRight.transform.childCount; i++)
                    {
                        if (OBJ_NegAddingViewMyOffer.transform.GetChild(j).GetComponent<NegotiationSuggestionAddingObject>().offer.offerUID
                            == OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().offer.offerUID)
                        {
                            OBJ_NegAddingViewMyOffer.transform.GetChild(j).GetChild(0).GetComponent<UILabel>().color = ColorGrayFont;
                            OBJ_NegAddingViewMyOffer.transform.GetChild(j).GetComponent<NegotiationSuggestionAddingObject>().activated = false;
                            break;
                        }
                        else
                        {
                            OBJ_NegAddingViewMyOffer.transform.GetChild(j).GetChild(0).GetComponent<UILabel>().color = ColorBeigeFont;
                            OBJ_NegAddingViewMyOffer.transform.GetChild(j).GetComponent<NegotiationSuggestionAddingObject>().activated = true;
                        }
                    }
                }

                // The matching peace row is placed at the top of the left panel.
                GameObject tempObj2 = Instantiate(PREF_NegotiationSuggestAddedOfferObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
                tempObj2.transform.parent = OBJ_NegotiationSuggestionAddedViewLeft.transform;
                tempObj2.transform.localScale = Vector3.one;
                NegotiationOfferData tempOfferData2 = new NegotiationOfferData();
                tempOfferData2.offerCode = 0;
                tempObj2.transform.SetSiblingIndex(0);
                tempObj2.transform.Find("NegAddedOfferName").GetComponent<UILabel>().text = LocalizationUI.dicNegotiationName[0];/////평화 선언
            }

            float tempOffsetYNegSuggest = 244f;
            float tempOffsetYNegSuggest2 = 244f;

            if (obj.GetComponent<NegotiationSuggestionAddingObject>().offer.offerCode == 2)/////도시 받기
            {
                NegotiationOfferData tempOfferData = obj.GetComponent<NegotiationSuggestionAddingObject>().offer;
                GameObject tempObj = Instantiate(PREF_NegotiationSuggestAddedOfferObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
                tempObj.transform.parent = OBJ_NegotiationSuggestionAddedViewRight.transform;
                tempObj.transform.localScale = Vector3.one;
                tempObj.GetComponent<NegotiationSuggestionAddedOfferObject>().hasCapton = true;
                tempObj.GetComponent<NegotiationSuggestionAddedOfferObject>().offer = offerData;
                tempObj.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.GetItem("NegotiationObjectMessage2").Replace("@1", Database.instance.arCountryData[tempOfferData.masterCode].countryName).Replace("@2", Database.instance.arCountryData[tempOfferData.countryCode].countryName);
            }
            if (obj.GetComponent<NegotiationSuggestionAddingObject>().offer.offerCode == 3)/////도시 주기
            {
                NegotiationOfferData tempOfferData = obj.GetComponent<NegotiationSuggestionAddingObject>().offer;
                GameObject tempObj = Instantiate(PREF_NegotiationSuggestAddedOfferObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
                tempObj.transform.parent = OBJ_NegotiationSuggestionAddedViewRight.transform;
                tempObj.transform.localScale = Vector3.one;
                tempObj.GetComponent<NegotiationSuggestionAddedOfferObject>().hasCapton = true;
                tempObj.GetComponent<NegotiationSuggestionAddedOfferObject>().offer = offerData;
                tempObj.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.GetItem("NegotiationObjectMessage3").Replace("@1", Database.instance.arCountryData[tempOfferData.masterCode].countryName).Replace("@2", Database.instance.arCountryData[tempOfferData.countryCode].countryName);
            }
            if (obj.GetComponent<NegotiationSuggestionAddingObject>().offer.offerCode == 4)/////핵을 포기시키기
            {
                NegotiationOfferData tempOfferData = obj.GetComponent<NegotiationSuggestionAddingObject>().offer;
                GameObject tempObj = Instantiate(PREF_NegotiationSuggestAddedOfferObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
                tempObj.transform.parent = OBJ_NegotiationSuggestionAddedViewRight.transform;
                tempObj.transform.localScale = Vector3.one;
                tempObj.GetComponent<NegotiationSuggestionAddedOfferObject>().hasCapton = true;
                tempObj.GetComponent<NegotiationSuggestionAddedOfferObject>().offer = offerData;
                tempObj.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.GetItem("NegotiationObjectMessage4").Replace("@1", Database.instance.arCountryData[tempOfferData.masterCode].countryName);
            }
            if (obj.GetComponent<NegotiationSuggestionAddingObject>().offer.offerCode == 7)/////비핵화요구
            {
                NegotiationOfferData tempOfferData = obj.GetComponent<NegotiationSuggestionAddingObject>().offer;
                GameObject tempObj = Instantiate(PREF_NegotiationSuggestAddedOfferObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
                tempObj.transform.parent = OBJ_NegotiationSuggestionAddedViewRight.transform;
                tempObj.transform.localScale = Vector3.one;
                tempObj.GetComponent<NegotiationSuggestionAddedOfferObject>().offer = offerData;
                tempObj.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.GetItem("NegotiationObjectMessage7").Replace("@1", Database.instance.arCountryData[tempOfferData.denuclearizationTarget].countryName);
            }

            // Here the left panel uses the first offset variable and the right panel uses the
            // second. Both start at 244, so swapping them does not change any position.
            for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewLeft.transform.childCount; i++)
            {
                OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).localPosition = new Vector3(0f, tempOffsetYNegSuggest, 0f);
                tempOffsetYNegSuggest -= 99f;
                if (OBJ_NegotiationSuggestionAddedViewLeft.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().hasCapton == true)
                {
                    tempOffsetYNegSuggest -= 45f;
                }
            }

            for (int i = 0; i < OBJ_NegotiationSuggestionAddedViewRight.transform.childCount; i++)
            {
                OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).localPosition = new Vector3(0f, tempOffsetYNegSuggest2, 0f);
                tempOffsetYNegSuggest2 -= 99f;
                if (OBJ_NegotiationSuggestionAddedViewRight.transform.GetChild(i).GetComponent<NegotiationSuggestionAddedOfferObject>().hasCapton == true)
                {
                    tempOffsetYNegSuggest2 -= 45f;
                }
            }
        }

        // obj is marked as used after either branch, so the same entry cannot add a second row.
        // Code 1 never reaches this line.
        obj.GetComponent<NegotiationSuggestionAddingObject>().activated = false;

        obj.transform.GetChild(0).GetComponent<UILabel>().color = ColorGrayFont;

        // The rate reads the panels after the new rows are parented, so the row just added is
        // already counted.
        UpdateNegotitationSuccessRate(negIsPlayersSuggestion, tempNegoData);

        this.PlayClickSound();

        // During tutorial scene 6, each accepted click advances the tutorial through Tut6018.
        if(StaticData.isTutorial && StaticData.loadingTutorialSceneNumber == 6){
            Tut6018();
        }

    }

    /// <summary>
    /// Shows one pick list, hides the other, resets the shown list's scroll position and moves the
    /// highlight to x -137.5 for the opponent tab or x 137 for my tab.
    /// NegotiationSuggestionOfferClicked branches on whether the opponent list is active, so this
    /// choice decides which panel later clicks fill.
    /// </summary>
    public void NegotiationSuggestionCentralTabButtonClicked(bool isOpponent)///상대 제안 창 / 내 제안 창 클릭 함수
    {
        if (isOpponent)
        {
            this.OBJ_NegAddingViewOpponentOffer.GetComponent<UIScrollView>().ResetPosition();
            OBJ_NegAddingViewOpponentOffer.SetActive(true);
            OBJ_NegAddingViewMyOffer.SetActive(false);
            OBJ_NegotiationSuggestionCentralTabHighlight.transform.localPosition = new Vector3(-137.5f, 311.5f, 0f);
        }
        else
        {
            this.OBJ_NegAddingViewMyOffer.GetComponent<UIScrollView>().ResetPosition();
            OBJ_NegAddingViewOpponentOffer.SetActive(false);
            OBJ_NegAddingViewMyOffer.SetActive(true);
            OBJ_NegotiationSuggestionCentralTabHighlight.transform.localPosition = new Vector3(137f, 311.5f, 0f);
        }
    }

    public void OpenNegotiationReparationSettingTool()///배상금 요구 함수
    {
        OBJ_NegSugReparationWindow.SetActive(true);

        // Each opening resets the rate to 0.1 (shown as "10.0"). Code-1 rows score this field
        // times 200, so the reset value is worth 20 points in the success rate.
        tempNegoReparationRate = 0.1f;
        L_NegSugReparationSettingValue.text = LocalizationUI.GetItem("NegotiationSuggestionReparationSetting").Replace("@1", ((this.tempNegoReparationRate) * 100f).ToString("N1")).Replace("@2", (this.reparationPaymentDaysDefaultValue.ToString()));
    }

    #endregion
}

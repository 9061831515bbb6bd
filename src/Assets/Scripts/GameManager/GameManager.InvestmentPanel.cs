/*
 * Keeps and shows a simulated stock index for one country, and lets the player trade contracts on
 * it. LoadInvestmentPanel first extends the stored index history with one random daily move for
 * each day up to daySinceStart and keeps only the newest five entries. It then draws that history
 * as up to five chart points joined by line sprites, with axis labels, dates, the latest day's
 * change and the player's profit. SelectOpenInvestmentPanel sets selectedStockMarket and then
 * redraws, UpdateInvestmentAmount parses the typed contract count into investingAmount, and
 * InvestmentProccedLong spends that amount on the selected market. It adjusts the player's
 * country's availableMilitaryBudget at 1,000,000 per contract and then redraws the same panel.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


public partial class GameManager : MonoBehaviour
{

    /// <summary>
    /// Redraws every investment widget for a market. The result depends on the stockMarket record
    /// in Database.instance and on daySinceStart. It also mutates that record, because it advances
    /// the price history. Chart slot 4 always holds the newest day and older days fill slots 3, 2,
    /// 1, 0 in turn, so a short history leaves the left slots hidden or blank.
    /// </summary>
    void LoadInvestmentPanel(int countryCode)
    {
       
        // A country with stability below 0.1 gets a blocked view. This branch returns before the
        // history is advanced, so no prices are generated for that market while it stays blocked.
        // It reads selectedStockMarket rather than countryCode. The callers shown set that field
        // to countryCode before calling.
        if(Database.instance.arCountryData[countryCode].countryStability <0.1f)
        {
            OBJ_InvestmentMarketBlocker.SetActive(true);
            L_InvestmentMarketName.text = Database.instance.arCountryData[selectedStockMarket].stockMarket.marketName;
            // The current index is still the last stored entry, even though no new days are added
            // in this branch.
            L_InvestmentCurrentIndex.text = Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays[Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays.Count - 1].indexValue.ToString("N2");
            L_InvestmentChanges.text = "(-) 0 0.00%";
            // With the market blocked, the axis labels are cleared, the dates are still filled in,
            // and the current-price and profit texts show "-".
            for (int i = 0; i < L_InvestmentPrice.Length; i++)
            {
                L_InvestmentPrice[i].text = string.Empty;
            }
            for (int i = 0; i < 5; i++)
            {
                // The date row always covers the five days ending today. For example,
                // daySinceStart 10 gives days 6, 7, 8, 9 and 10 from left to right.
                L_InvestmentDate[i].text = GetDateByLang(daySinceStart - 4 + i);
            }
            L_InvestmentCurrentPrice.text = "-";
            // The average buy price is only meaningful while some position is held. A zero balance
            // shows "-", the same rule used again near the end of the method.
            if (Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts == 0)
            {
                L_InvestmentAverageBuyPrice.text = "-";
            }
            else
            {
                L_InvestmentAverageBuyPrice.text = Database.instance.arCountryData[selectedStockMarket].stockMarket.averageBuyPrice.ToString("N2");
            }
            L_InvestmentRealProfit.text = "-";
            return;
        }
        else
        {
            OBJ_InvestmentMarketBlocker.SetActive(false);
            // The right-hand group is switched on only on this unblocked path. The blocked branch
            // leaves it as it was.
            OBJ_InvestmentRightGroup.SetActive(true);
        }


        // The field is set here so that the helpers below, and later trades, work on this market.
        selectedStockMarket = countryCode;


        // Catch-up step. If the newest stored entry is older than today, one entry per missing day
        // is generated. The list must hold at least one entry, because every read uses Count - 1.
        if (Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays[Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays.Count - 1].daySince < daySinceStart)
        {
            List<Database.PriceWithDay> doneList = Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays;
            // Each pass builds on the previous pass's value. A gap of three days therefore adds
            // three entries, each compounding on the one before.
            while (doneList[doneList.Count - 1].daySince < daySinceStart) {
                Database.PriceWithDay newData = new Database.PriceWithDay();
                newData.daySince = doneList[doneList.Count - 1].daySince + 1;
                // The size of the day's move is drawn uniformly from 0% to 3%. The direction is
                // decided separately below.
                float fluctuationPercentage = UnityEngine.Random.Range(0f, 0.03f);
                // More enemies raise this value by 0.02 each from a base of 0.18, capped at 0.4.
                // For example, 3 enemies give 0.24, and 11 or more enemies give the cap of 0.4.
                float bellPercentage = Mathf.Clamp(0.18f + (Database.instance.arCountryData[selectedStockMarket].listEnemyData.Count) * 0.02f, 0f, 0.4f);
                // This is the chance that the day is a rise. GDP growth counts eight times over
                // and the result is clamped to [0, 1]. For example, 3 enemies and growth 0.01 give
                // 0.5 - 0.24 + 0.08 = 0.34, a 34% chance of rising.
                float nearGoodPercentage = Mathf.Clamp(0.5f - bellPercentage + Database.instance.arCountryData[selectedStockMarket].GDPPCGrowthRate * 8f, 0f, 1f);
                // The previous value is multiplied by (1 + f) on a rise or by (1 - f) on a fall.
                // For example, 100 with f = 0.02 becomes 102 or 98. A value of zero would
                // therefore stay zero.
                newData.indexValue = doneList[doneList.Count - 1].indexValue * ((UnityEngine.Random.Range(0f, 1f) < nearGoodPercentage) ? (1f + fluctuationPercentage) : (1f - fluctuationPercentage));

                doneList.Add(newData);
            }
            // Drops the oldest entries so that at most five days remain, one for each chart slot.
            while (doneList.Count > 5)
            {
                doneList.RemoveAt(0);
            }
            // Writes the same list object back. It was already changed in place above, so this
            // assignment keeps the stored field pointing at it.
            Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays = doneList;
        }


        L_InvestmentMarketName.text = Database.instance.arCountryData[selectedStockMarket].stockMarket.marketName;
        List<Database.PriceWithDay> arPrice = Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays;
        L_InvestmentCurrentIndex.text = arPrice[arPrice.Count - 1].indexValue.ToString("N2");
        // The minimum and maximum of the kept history drive both the axis labels and the vertical
        // placement of the points.
        float maxValue = arPrice[0].indexValue;
        float minValue = arPrice[0].indexValue;

        for (int i =0; i< arPrice.Count; i++)
        {
            if (arPrice[i].indexValue > maxValue)
            {
                maxValue = arPrice[i].indexValue;
            }
        }
        for(int i = 0; i < arPrice.Count; i++)
        {
            if (arPrice[i].indexValue < minValue)
            {
                minValue = arPrice[i].indexValue;
            }
        }


        // The drawing code branches on history length. Case n (1 to 4) activates the newest n
        // points, slots 4 down to 5 - n, and n - 1 connecting lines. The final else handles five
        // entries, which is the most that the trim above allows.
        if(arPrice.Count ==1)
        {
            L_InvestmentPrice[0].text = string.Empty;
            L_InvestmentPrice[1].text = string.Empty;
            L_InvestmentPrice[2].text = maxValue.ToString("N2");
            L_InvestmentPrice[3].text = string.Empty;

            // A single entry has no range to scale against, so it sits at the fixed height of 250.
            // Only the middle price label shows its value.
            OBJ_InvestmentChartPoint[4].transform.localPosition = new Vector3(0f, 250f, 0f);
            OBJ_InvestmentChartPoint[4].SetActive(true);
            OBJ_InvestmentChartPoint[0].SetActive(false);
            OBJ_InvestmentChartPoint[1].SetActive(false);
            OBJ_InvestmentChartPoint[2].SetActive(false);
            OBJ_InvestmentChartPoint[3].SetActive(false);

            OBJ_InvestmentChartForward[0].SetActive(false);
            OBJ_InvestmentChartForward[1].SetActive(false);
            OBJ_InvestmentChartForward[2].SetActive(false);
            OBJ_InvestmentChartForward[3].SetActive(false);

            L_InvestmentDate[4].text = GetDateByLang(arPrice[arPrice.Count - 1].daySince);
            L_InvestmentDate[0].text = string.Empty;
            L_InvestmentDate[1].text = string.Empty;
            L_InvestmentDate[2].text = string.Empty;
            L_InvestmentDate[3].text = string.Empty;
            // With nothing to compare against, the change is shown as zero.
            L_InvestmentChanges.text = "(-) 0 +0.00%";

        }
        else if(arPrice.Count == 2)
        {
            // For two entries the axis is padded by the full range on each side. For example, 100
            // then 110 gives a margin of 10 and labels 90, 100, 110 and 120.
            float wholeMargin = maxValue - minValue;
            L_InvestmentPrice[0].text = (minValue - wholeMargin).ToString("N2");
            L_InvestmentPrice[1].text = arPrice[0].indexValue.ToString("N2");
            L_InvestmentPrice[2].text = arPrice[1].indexValue.ToString("N2");
            L_InvestmentPrice[3].text = (maxValue + wholeMargin).ToString("N2");
            // If both values are equal, normalizing would divide by zero. Both points are placed
            // at 250 instead, and the labels become 98%, 99%, 100% and 101% of the latest value.
            if(wholeMargin == 0f)
            {
                OBJ_InvestmentChartPoint[4].transform.localPosition = new Vector3(0f, 250f, 0f);
                OBJ_InvestmentChartPoint[3].transform.localPosition = new Vector3(0f, 250f, 0f);
                L_InvestmentPrice[0].text = (arPrice[1].indexValue*0.98f).ToString("N2");
                L_InvestmentPrice[1].text = (arPrice[1].indexValue * 0.99f).ToString("N2");
                L_InvestmentPrice[2].text = arPrice[1].indexValue.ToString("N2");
                L_InvestmentPrice[3].text = (arPrice[1].indexValue * 1.01f).ToString("N2");
            }
            else
            {
                // Heights map the range onto 100..325 as 100 + 225 × (value - min) / margin. In
                // the example, 110 lands at 325 and 100 lands at 100.
                OBJ_InvestmentChartPoint[4].transform.localPosition = new Vector3(0f, 100+225f*((arPrice[1].indexValue - minValue) / (wholeMargin)), 0f);
                OBJ_InvestmentChartPoint[3].transform.localPosition = new Vector3(0f, 100 + 225f * ((arPrice[0].indexValue - minValue) / (wholeMargin)), 0f);
            }
            OBJ_InvestmentChartPoint[4].SetActive(true);
            OBJ_InvestmentChartPoint[3].SetActive(true);
            OBJ_InvestmentChartPoint[0].SetActive(false);
            OBJ_InvestmentChartPoint[1].SetActive(false);
            OBJ_InvestmentChartPoint[2].SetActive(false);

            OBJ_InvestmentChartForward[0].SetActive(false);
            OBJ_InvestmentChartForward[1].SetActive(false);
            OBJ_InvestmentChartForward[2].SetActive(false);
            OBJ_InvestmentChartForward[3].SetActive(true);

            // Each visible connector is turned toward the next older connector, and its line
            // sprite's width is set to the world distance between them times 540. This runs after
            // the points are positioned in this same call.
            OBJ_InvestmentChartForward[3].transform.LookAt(OBJ_InvestmentChartForward[2].transform);
            OBJ_InvestmentChartLine[3].GetComponent<UISprite>().width = (int)(Vector3.Distance(OBJ_InvestmentChartForward[3].transform.position, OBJ_InvestmentChartForward[2].transform.position) * 540f);

            L_InvestmentDate[4].text = GetDateByLang(arPrice[arPrice.Count - 1].daySince);
            L_InvestmentDate[3].text = GetDateByLang(arPrice[arPrice.Count-2].daySince);
            L_InvestmentDate[1].text = string.Empty;
            L_InvestmentDate[2].text = string.Empty;
            L_InvestmentDate[0].text = string.Empty;

            // The change always compares the two newest entries. On a rise the percentage is taken
            // against the newer value. For example, 100 to 110 shows ▲ 10.00 and (1 - 100/110) ×
            // 100 = +9.09%.
            float diff = arPrice[1].indexValue - arPrice[0].indexValue;
            if(diff ==0f)
            {
                L_InvestmentChanges.text = "(-) 0 +0.00%";
            }
            else if(diff >0f)
            {
                L_InvestmentChanges.text = "▲ " + diff.ToString("N2") + " +" + ((1f - arPrice[0].indexValue/arPrice[1].indexValue)*100f).ToString("N2") + "%";
                L_InvestmentChanges.color = Color.green;
            }
            else
            {
                // On a fall the percentage is taken against the older value, and the text's own
                // "-" sign is added before it. For example, 110 to 100 shows ▼ -10.00 and -9.09%.
                L_InvestmentChanges.text = "▼ " + diff.ToString("N2") + " -" + ((1f - arPrice[1].indexValue / arPrice[0].indexValue) * 100f).ToString("N2") + "%";
                L_InvestmentChanges.color = Color.red;
            }

        }
        else if (arPrice.Count == 3)
        {
            // From three entries on, the axis spans exactly min to max in thirds. For example, min
            // 90 and max 120 give labels 90, 100, 110 and 120. The two middle labels are formatted
            // with the default ToString().
            L_InvestmentPrice[0].text = minValue.ToString("N2");
            L_InvestmentPrice[1].text = (minValue + (maxValue - minValue)/3f).ToString();
            L_InvestmentPrice[2].text = (minValue + (maxValue - minValue) / 3f*2f).ToString();
            L_InvestmentPrice[3].text = maxValue.ToString("N2");

            float wholeMargin = maxValue - minValue;
            // A flat history again avoids dividing by zero. The three active points are stacked at
            // 250, and the labels are built around the newest value, arPrice[2].
            if (wholeMargin == 0f)
            {
                OBJ_InvestmentChartPoint[4].transform.localPosition = new Vector3(0f, 250f, 0f);
                OBJ_InvestmentChartPoint[3].transform.localPosition = new Vector3(0f, 250f, 0f);
                OBJ_InvestmentChartPoint[2].transform.localPosition = new Vector3(0f, 250f, 0f);
                L_InvestmentPrice[0].text = (arPrice[2].indexValue * 0.98f).ToString("N2");
                L_InvestmentPrice[1].text = (arPrice[2].indexValue * 0.99f).ToString("N2");
                L_InvestmentPrice[2].text = arPrice[2].indexValue.ToString("N2");
                L_InvestmentPrice[3].text = (arPrice[2].indexValue * 1.01f).ToString("N2");
            }
            else
            {
                // The newest entry, arPrice[2], goes to slot 4, and older entries go to slots 3
                // and 2.
                OBJ_InvestmentChartPoint[4].transform.localPosition = new Vector3(0f, 100 + 225f * ((arPrice[2].indexValue - minValue) / (wholeMargin)), 0f);
                OBJ_InvestmentChartPoint[3].transform.localPosition = new Vector3(0f, 100 + 225f * ((arPrice[1].indexValue - minValue) / (wholeMargin)), 0f);
                OBJ_InvestmentChartPoint[2].transform.localPosition = new Vector3(0f, 100 + 225f * ((arPrice[0].indexValue - minValue) / (wholeMargin)), 0f);
            }
            OBJ_InvestmentChartPoint[4].SetActive(true);
            OBJ_InvestmentChartPoint[3].SetActive(true);
            OBJ_InvestmentChartPoint[2].SetActive(true);
            OBJ_InvestmentChartPoint[0].SetActive(false);
            OBJ_InvestmentChartPoint[1].SetActive(false);

            OBJ_InvestmentChartForward[0].SetActive(false);
            OBJ_InvestmentChartForward[1].SetActive(false);
            OBJ_InvestmentChartForward[2].SetActive(true);
            // Two connectors are shown: slot 2 aims at slot 1's connector and slot 3 aims at slot
            // 2's connector.
            OBJ_InvestmentChartForward[2].transform.LookAt(OBJ_InvestmentChartForward[1].transform);

            OBJ_InvestmentChartLine[2].GetComponent<UISprite>().width = (int)(Vector3.Distance(OBJ_InvestmentChartForward[2].transform.position, OBJ_InvestmentChartForward[1].transform.position) * 540f);
            OBJ_InvestmentChartForward[3].SetActive(true);
            OBJ_InvestmentChartForward[3].transform.LookAt(OBJ_InvestmentChartForward[2].transform);
            OBJ_InvestmentChartLine[3].GetComponent<UISprite>().width = (int)(Vector3.Distance(OBJ_InvestmentChartForward[3].transform.position, OBJ_InvestmentChartForward[2].transform.position) * 540f);

            L_InvestmentDate[4].text = GetDateByLang(arPrice[arPrice.Count - 1].daySince);
            L_InvestmentDate[3].text = GetDateByLang(arPrice[arPrice.Count - 2].daySince);
            L_InvestmentDate[1].text = string.Empty;
            // Only the slots that hold data get a date. Slot 1 and slot 0 stay blank.
            L_InvestmentDate[2].text = GetDateByLang(arPrice[arPrice.Count - 3].daySince);
            L_InvestmentDate[0].text = string.Empty;

            // The change compares arPrice[2] with arPrice[1], the two newest entries when the
            // history holds three.
            float diff = arPrice[2].indexValue - arPrice[1].indexValue;
            if (diff == 0f)
            {
                L_InvestmentChanges.text = "(-) 0 +0.00%";
            }
            else if (diff > 0f)
            {
                L_InvestmentChanges.text = "▲ " + diff.ToString("N2") + " +" + ((1f - arPrice[1].indexValue / arPrice[2].indexValue) * 100f).ToString("N2") + "%";
                L_InvestmentChanges.color = Color.green;
            }
            else
            {
                L_InvestmentChanges.text = "▼ " + diff.ToString("N2") + " -" + ((1f - arPrice[2].indexValue / arPrice[1].indexValue) * 100f).ToString("N2") + "%";
                L_InvestmentChanges.color = Color.red;
            }
        }
        else if(arPrice.Count ==4)
        {
            L_InvestmentPrice[0].text = minValue.ToString("N2");
            L_InvestmentPrice[1].text = (minValue + (maxValue - minValue) / 3f).ToString();
            L_InvestmentPrice[2].text = (minValue + (maxValue - minValue) / 3f*2f).ToString();
            L_InvestmentPrice[3].text = maxValue.ToString("N2");

            float wholeMargin = maxValue - minValue;
            // The same flat-history guard, now covering four points, with labels based on
            // arPrice[3].
            if (wholeMargin == 0f)
            {
                OBJ_InvestmentChartPoint[4].transform.localPosition = new Vector3(0f, 250f, 0f);
                OBJ_InvestmentChartPoint[3].transform.localPosition = new Vector3(0f, 250f, 0f);
                OBJ_InvestmentChartPoint[2].transform.localPosition = new Vector3(0f, 250f, 0f);
                OBJ_InvestmentChartPoint[1].transform.localPosition = new Vector3(0f, 250f, 0f);
                L_InvestmentPrice[0].text = (arPrice[3].indexValue * 0.98f).ToString("N2");
                L_InvestmentPrice[1].text = (arPrice[3].indexValue * 0.99f).ToString("N2");
                L_InvestmentPrice[2].text = arPrice[3].indexValue.ToString("N2");
                L_InvestmentPrice[3].text = (arPrice[3].indexValue * 1.01f).ToString("N2");
            }
            else
            {
                // The four entries fill slots 4 down to 1, newest first.
                OBJ_InvestmentChartPoint[4].transform.localPosition = new Vector3(0f, 100 + 225f * ((arPrice[3].indexValue - minValue) / (wholeMargin)), 0f);
                OBJ_InvestmentChartPoint[3].transform.localPosition = new Vector3(0f, 100 + 225f * ((arPrice[2].indexValue - minValue) / (wholeMargin)), 0f);
                OBJ_InvestmentChartPoint[2].transform.localPosition = new Vector3(0f, 100 + 225f * ((arPrice[1].indexValue - minValue) / (wholeMargin)), 0f);
                OBJ_InvestmentChartPoint[1].transform.localPosition = new Vector3(0f, 100 + 225f * ((arPrice[0].indexValue - minValue) / (wholeMargin)), 0f);
            }
            OBJ_InvestmentChartPoint[4].SetActive(true);
            OBJ_InvestmentChartPoint[3].SetActive(true);
            OBJ_InvestmentChartPoint[2].SetActive(true);
            OBJ_InvestmentChartPoint[1].SetActive(true);
            OBJ_InvestmentChartPoint[0].SetActive(false);

            // Connectors 1 to 3 are shown and connector 0 stays hidden. Connector 1 still aims at
            // connector 0's transform.
            OBJ_InvestmentChartForward[0].SetActive(false);
            OBJ_InvestmentChartForward[1].SetActive(true);
            OBJ_InvestmentChartForward[1].transform.LookAt(OBJ_InvestmentChartForward[0].transform);

            OBJ_InvestmentChartLine[1].GetComponent<UISprite>().width = (int)(Vector3.Distance(OBJ_InvestmentChartForward[1].transform.position, OBJ_InvestmentChartForward[0].transform.position) * 540f);
            OBJ_InvestmentChartForward[2].SetActive(true);
            OBJ_InvestmentChartForward[2].transform.LookAt(OBJ_InvestmentChartForward[1].transform);

            OBJ_InvestmentChartLine[2].GetComponent<UISprite>().width = (int)(Vector3.Distance(OBJ_InvestmentChartForward[2].transform.position, OBJ_InvestmentChartForward[1].transform.position) * 540f);
            OBJ_InvestmentChartForward[3].SetActive(true);
            OBJ_InvestmentChartForward[3].transform.LookAt(OBJ_InvestmentChartForward[2].transform);
            OBJ_InvestmentChartLine[3].GetComponent<UISprite>().width = (int)(Vector3.Distance(OBJ_InvestmentChartForward[3].transform.position, OBJ_InvestmentChartForward[2].transform.position) * 540f);

            L_InvestmentDate[4].text = GetDateByLang(arPrice[arPrice.Count - 1].daySince);
            L_InvestmentDate[3].text = GetDateByLang(arPrice[arPrice.Count - 2].daySince);
            L_InvestmentDate[2].text = GetDateByLang(arPrice[arPrice.Count - 3].daySince);
            L_InvestmentDate[1].text = GetDateByLang(arPrice[arPrice.Count - 4].daySince);
            L_InvestmentDate[0].text = string.Empty;


            // The change compares arPrice[3] with arPrice[2].
            float diff = arPrice[3].indexValue - arPrice[2].indexValue;
            if (diff == 0f)
            {
                L_InvestmentChanges.text = "(-) 0 +0.00%";
            }
            else if (diff > 0f)
            {
                L_InvestmentChanges.text = "▲ " + diff.ToString("N2") + " +" + ((1f - arPrice[2].indexValue / arPrice[3].indexValue) * 100f).ToString("N2") + "%";
                L_InvestmentChanges.color = Color.green;
            }
            else
            {
                L_InvestmentChanges.text = "▼ " + diff.ToString("N2") + " -" + ((1f - arPrice[3].indexValue / arPrice[2].indexValue) * 100f).ToString("N2") + "%";
                L_InvestmentChanges.color = Color.red;
            }
        }
        else
        {
            // The full five-day case. Every slot, connector and date is filled.
            L_InvestmentPrice[0].text = minValue.ToString("N2");
            L_InvestmentPrice[1].text = (minValue + (maxValue - minValue) / 3f).ToString();
            L_InvestmentPrice[2].text = (minValue + (maxValue - minValue) / 3f * 2f).ToString();
            L_InvestmentPrice[3].text = maxValue.ToString("N2");

            float wholeMargin = maxValue - minValue;
            // When all five values are equal, all five points are stacked at 250, and the labels
            // are built around arPrice[4].
            if (wholeMargin == 0f)
            {
                OBJ_InvestmentChartPoint[4].transform.localPosition = new Vector3(0f, 250f, 0f);
                OBJ_InvestmentChartPoint[3].transform.localPosition = new Vector3(0f, 250f, 0f);
                OBJ_InvestmentChartPoint[2].transform.localPosition = new Vector3(0f, 250f, 0f);
                OBJ_InvestmentChartPoint[1].transform.localPosition = new Vector3(0f, 250f, 0f);
                OBJ_InvestmentChartPoint[0].transform.localPosition = new Vector3(0f, 250f, 0f);
                L_InvestmentPrice[0].text = (arPrice[4].indexValue * 0.98f).ToString("N2");
                L_InvestmentPrice[1].text = (arPrice[4].indexValue * 0.99f).ToString("N2");
                L_InvestmentPrice[2].text = arPrice[4].indexValue.ToString("N2");
                L_InvestmentPrice[3].text = (arPrice[4].indexValue * 1.01f).ToString("N2");
            }
            else
            {
                // arPrice[0], the oldest entry, lands in slot 0 and arPrice[4], the newest, lands
                // in slot 4.
                OBJ_InvestmentChartPoint[4].transform.localPosition = new Vector3(0f, 100 + 225f * ((arPrice[4].indexValue - minValue) / (wholeMargin)), 0f);
                OBJ_InvestmentChartPoint[3].transform.localPosition = new Vector3(0f, 100 + 225f * ((arPrice[3].indexValue - minValue) / (wholeMargin)), 0f);
                OBJ_InvestmentChartPoint[2].transform.localPosition = new Vector3(0f, 100 + 225f * ((arPrice[2].indexValue - minValue) / (wholeMargin)), 0f);
                OBJ_InvestmentChartPoint[1].transform.localPosition = new Vector3(0f, 100 + 225f * ((arPrice[1].indexValue - minValue) / (wholeMargin)), 0f);
                OBJ_InvestmentChartPoint[0].transform.localPosition = new Vector3(0f, 100 + 225f * ((arPrice[0].indexValue - minValue) / (wholeMargin)), 0f);
            }
            OBJ_InvestmentChartPoint[0].SetActive(true);
            OBJ_InvestmentChartPoint[1].SetActive(true);
            OBJ_InvestmentChartPoint[2].SetActive(true);
            OBJ_InvestmentChartPoint[3].SetActive(true);
            OBJ_InvestmentChartPoint[4].SetActive(true);

            OBJ_InvestmentChartForward[0].SetActive(true);
            // The leftmost connector has no older connector to aim at. It points at chart point 0
            // instead, and its line length uses that point's position.
            OBJ_InvestmentChartForward[0].transform.LookAt(OBJ_InvestmentChartPoint[0].transform);
            OBJ_InvestmentChartLine[0].GetComponent<UISprite>().width = (int)(Vector3.Distance(OBJ_InvestmentChartForward[0].transform.position, OBJ_InvestmentChartPoint[0].transform.position) * 540f);

            OBJ_InvestmentChartForward[1].SetActive(true);
            OBJ_InvestmentChartForward[1].transform.LookAt(OBJ_InvestmentChartForward[0].transform);
            OBJ_InvestmentChartLine[1].GetComponent<UISprite>().width = (int)(Vector3.Distance(OBJ_InvestmentChartForward[1].transform.position, OBJ_InvestmentChartForward[0].transform.position) * 540f);
            OBJ_InvestmentChartForward[2].SetActive(true);
            OBJ_InvestmentChartForward[2].transform.LookAt(OBJ_InvestmentChartForward[1].transform);
            OBJ_InvestmentChartLine[2].GetComponent<UISprite>().width = (int)(Vector3.Distance(OBJ_InvestmentChartForward[2].transform.position, OBJ_InvestmentChartForward[1].transform.position) * 540f);
            OBJ_InvestmentChartForward[3].SetActive(true);
            OBJ_InvestmentChartForward[3].transform.LookAt(OBJ_InvestmentChartForward[2].transform);
            OBJ_InvestmentChartLine[3].GetComponent<UISprite>().width = (int)(Vector3.Distance(OBJ_InvestmentChartForward[3].transform.position, OBJ_InvestmentChartForward[2].transform.position) * 540f);

            L_InvestmentDate[4].text = GetDateByLang(arPrice[arPrice.Count - 1].daySince);
            L_InvestmentDate[3].text = GetDateByLang(arPrice[arPrice.Count - 2].daySince);
            L_InvestmentDate[2].text = GetDateByLang(arPrice[arPrice.Count - 3].daySince);
            L_InvestmentDate[1].text = GetDateByLang(arPrice[arPrice.Count - 4].daySince);
            L_InvestmentDate[0].text = GetDateByLang(arPrice[arPrice.Count - 5].daySince);

            // The change compares arPrice[4] with arPrice[3].
            float diff = arPrice[4].indexValue - arPrice[3].indexValue;
            if (diff == 0f)
            {
                L_InvestmentChanges.text = "(-) 0 +0.00%";
            }
            else if (diff > 0f)
            {
                L_InvestmentChanges.text = "▲ " + diff.ToString("N2") +" +"+( (1f - arPrice[3].indexValue/arPrice[4].indexValue)*100f).ToString("N2") + "%";
                L_InvestmentChanges.color = Color.green;
            }
            else
            {
                L_InvestmentChanges.text = "▼ " + diff.ToString("N2") + " -" + ((1f - arPrice[4].indexValue / arPrice[3].indexValue) * 100f).ToString("N2") + "%";
                L_InvestmentChanges.color = Color.red;
            }
        }



        // A one-day history shows zero profit whatever position is held.
        if(arPrice.Count == 1)
        {
            L_InvestmentRealProfit.text = "0 (0.00%)";
        }
        else if (Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts > 0)
        {
            // A long position earns half the relative price gain per contract, in millions. For
            // example, 200 contracts bought at an average of 100 with the index now at 110 give a
            // ratio of 0.1, which shows 200 × 0.1 × 0.5 = 10.00M (5.00%).
            double head = Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts;
            float price_ratio = arPrice[arPrice.Count - 1].indexValue / Database.instance.arCountryData[selectedStockMarket].stockMarket.averageBuyPrice;
            price_ratio -= 1f;
            double whole = head * price_ratio;
            L_InvestmentRealProfit.text = (whole*0.5f).ToString("N2") + "M (" + (price_ratio * 50f).ToString("N2")+"%)";
        }
        else if (Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts < 0)
        {
            double head = Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts;
            float price_ratio = arPrice[arPrice.Count - 1].indexValue / Database.instance.arCountryData[selectedStockMarket].stockMarket.averageBuyPrice;
            price_ratio -= 1f;
            // A short position uses the negated ratio, so a falling index is a gain. For example,
            // -200 contracts at an average of 100 with the index now at 90 give a ratio of 0.1 and
            // show 10.00M (5.00%).
            price_ratio *= -1f;
            double whole = (-head) * price_ratio;
            L_InvestmentRealProfit.text = (whole * 0.5f).ToString("N2") + "M (" + (price_ratio * 50f).ToString("N2") + "%)";
        }
        else
        {
            L_InvestmentRealProfit.text = "0 (0.00%)";
        }


        // The "##,0" format groups thousands and keeps at least one digit, so a flat position
        // shows 0 and a short position shows its minus sign.
        L_InvestmentBalance.text = Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts.ToString("##,0");
        if (Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts == 0)
        {
            L_InvestmentAverageBuyPrice.text = "-";
        }
        else
        {
            L_InvestmentAverageBuyPrice.text = Database.instance.arCountryData[selectedStockMarket].stockMarket.averageBuyPrice.ToString("N2");
        }
        // The current price is the newest stored index value, the same value that trades below use
        // as the execution price.
        L_InvestmentCurrentPrice.text = arPrice[arPrice.Count-1].indexValue.ToString("N2");

    }

    /// <summary>
    /// Stores the selection before drawing, so that the blocked branch, which reads
    /// selectedStockMarket, shows the clicked market. The highlight is then moved to the clicked
    /// object's world position.
    /// </summary>
    public void SelectOpenInvestmentPanel(int countryCode, GameObject obj)
    {
        selectedStockMarket = countryCode;
        LoadInvestmentPanel(countryCode);
        OBJ_InvestmentCountryHighlight.SetActive(true);
        OBJ_InvestmentCountryHighlight.transform.position = obj.transform.position;
    }

    public void UpdateInvestmentAmount()
    {
        // int.Parse throws on empty, non-numeric or out-of-range text. In that case
        // investingAmount keeps its previous value and the label is not updated.
        investingAmount = int.Parse(Input_InvestmentContractCount.value);
        L_InvestmentTradingAmount.text = "M$ "+ investingAmount.ToString("N0");
    }

    /// <summary>
    /// Only opens the confirmation panel. The trade itself happens in InvestmentProccedLong.
    /// </summary>
    public void InvestmentLongButtonClicked()
    {
        OpenInvestmentBuyAskPanel();
    }

    /// <summary>
    /// Executes a buy of investingAmount contracts on selectedStockMarket. The outcome depends on
    /// whether the market is currently held flat or long, or held short.
    /// </summary>
    public void InvestmentProccedLong()
    {
        long turnedValue = (long)investingAmount;
        // Flat or long: the new average is the contract-weighted mean. For example, holding 100 at
        // 50 and buying 100 at 60 gives (5000 + 6000) / 200 = 55. From a flat position, the
        // average becomes the current price.
        if (Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts >= 0)
        {
            double beforeWhole = Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts * Database.instance.arCountryData[selectedStockMarket].stockMarket.averageBuyPrice;
            double addedWhole = turnedValue * Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays[Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays.Count-1].indexValue;
            double finalWhole = Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts + turnedValue;
            Database.instance.arCountryData[selectedStockMarket].stockMarket.averageBuyPrice = (float) ((beforeWhole + addedWhole) / finalWhole);
            // Each contract costs 1,000,000 from the player's own country's budget, not from the
            // selected market's country.
            Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget -= turnedValue * 1000000.0;
            Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts += turnedValue;
            L_InvestmentAverageBuyPrice.text = Database.instance.arCountryData[selectedStockMarket].stockMarket.averageBuyPrice.ToString("N2");
            L_InvestmentBalance.text = Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts.ToString("##,0");
            // The localized message has its @1 placeholder replaced with the traded amount.
            OpenWrongWindowUI(LocalizationUI.GetItem("InvestmentTradeDoneMessage").Replace("@1", "M$ "+turnedValue.ToString("N2")));
        }
        else
        {
            // Short position: the buy first covers the short. The three branches handle buying
            // more than, exactly, or less than the size of the short.
            long shortIB = Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts;
            float shortAverPrice = Database.instance.arCountryData[selectedStockMarket].stockMarket.averageBuyPrice;
            // Buying more than the short closes it and opens a long with the remainder. For
            // example, with -100 at an average of 100, the index now at 90, and a buy of 120:
            // ratio = -(0.9 - 1) × 0.5 = 0.05, so 105M is returned, 20M is then spent, and a long
            // of 20 opens at 90.
            if(Mathf.Abs((float)turnedValue)> Mathf.Abs((float)shortIB))
            {
                float curPrice = Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays[Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays.Count - 1].indexValue;
                float price_ratio = curPrice/shortAverPrice;
                price_ratio -= 1f;
                price_ratio *= -0.5f;
                double liquidateAmount = Mathf.Abs((float)shortIB) * price_ratio;
                double deliveredAmount =Mathf.Abs((float) shortIB) + liquidateAmount;
                Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget += (deliveredAmount *1000000f);
                long available = turnedValue - (long)Mathf.Abs((float)shortIB);
                Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget -= available * 1000000.0;
                // The leftover long starts fresh at the current price, so the old short average is
                // not blended into it.
                Database.instance.arCountryData[selectedStockMarket].stockMarket.averageBuyPrice = curPrice;
                Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts = available;
                OpenWrongWindowUI(LocalizationUI.GetItem("InvestmentManualLiquidationMessage").Replace("@1", "M$ " + liquidateAmount.ToString("N2")));
            }
            else if(Mathf.Abs((float)turnedValue) == Mathf.Abs((float) shortIB))
            {
                float curPrice = Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays[Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays.Count - 1].indexValue;
                float price_ratio = curPrice / shortAverPrice;
                price_ratio -= 1f;
                price_ratio *= -0.5f;
                double liquidateAmount = Mathf.Abs((float)shortIB) * price_ratio;
                double deliveredAmount = Mathf.Abs((float)shortIB) + liquidateAmount;
                Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget += (deliveredAmount * 1000000f);
                Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts = 0;
                OpenWrongWindowUI(LocalizationUI.GetItem("InvestmentManualLiquidationMessage").Replace("@1", "M$ " + liquidateAmount.ToString("N2")));
            }
            else
            {
                float curPrice = Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays[Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays.Count - 1].indexValue;
                float price_ratio = curPrice / shortAverPrice;
                price_ratio -= 1f;
                price_ratio *= -0.5f;
                double liquidateAmount = turnedValue * price_ratio;
                double deliveredAmount = turnedValue + liquidateAmount;
                Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget += (deliveredAmount * 1000000f);
                Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts += turnedValue;
                OpenWrongWindowUI(LocalizationUI.GetItem("InvestmentManualLiquidationMessage").Replace("@1", "M$ " + liquidateAmount.ToString("N2")));
            }

        }

        // Redraws first, so the panel shows the new balance, average and profit, and then closes
        // the confirmation panel.
        LoadInvestmentPanel(selectedStockMarket);
        CloseInvestmentBuyAskPanel();

    }

    /// <summary>
    /// Only opens the sell confirmation panel. The sell logic runs from that panel.
    /// </summary>
    public void InvestmentShortButtonClicked()
    {
        OpenInvestmentSellAskPanel();
    }
}

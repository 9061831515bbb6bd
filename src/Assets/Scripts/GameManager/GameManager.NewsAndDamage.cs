/*
 * The partial GameManager builds news entries and applies missile damage to countries. AddNews and
 * AddNewsDamage put each item into a world summary log capped at 200 entries and into a standby
 * queue. When the item belongs to the player's country, they also add it to a domestic log capped
 * at 200. The AutoNews coroutine drains the standby queue onto the main news label. ApplyDamage
 * scales raw damage by the receiver's wealth, posts a damage news line, cuts GDP and population of
 * the country absorbing the hit, logs the casualties per attacker and flags a seven-day stock
 * downturn. LoadAIType and InitialTechSetting fill the static AI profiles and a country's starting
 * tech table.
 */
using System.Collections;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;

public partial class GameManager : MonoBehaviour {

    /// <summary>
    /// Builds a news item tagged with a country code and sends it to all three places: the world
    /// summary, the ticker queue, and the domestic log when code is the player's country. Unlike
    /// AddNewsDamage, it sets filter to false explicitly.
    /// </summary>
    private void AddNews(int code, string newsText)
    {
        Database.NewsData tempData = new Database.NewsData();
        tempData.countryCode = code;
        tempData.text = newsText;
        tempData.recordedDaySinceStart = this.daySinceStart;
        tempData.filter = false;

        // The summary log receives every item, whether or not it is later shown on the ticker.
        AddNewsToSummary(tempData);
        queueNewsStandby.Enqueue(tempData);

        if (code == Database.instance.myCountryCode)
        {
            listDomesticNewsLogForSummary.Add(tempData);
            // When the 201st entry arrives, the oldest one at index 0 is dropped, so the list
            // keeps the newest 200 in arrival order.
            if(listDomesticNewsLogForSummary.Count > 200)
            {
                listDomesticNewsLogForSummary.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Works like AddNews, but it does not set filter. The item reaches the ticker queue only while
    /// showDamageNews is true, while the summary and domestic logs always record it.
    /// </summary>
    private void AddNewsDamage(int code, string newsText)
    {
        Database.NewsData tempData = new Database.NewsData();
        tempData.countryCode = code;
        tempData.text = newsText;
        tempData.recordedDaySinceStart = this.daySinceStart;


        AddNewsToSummary(tempData);

        if (showDamageNews)
        {
            queueNewsStandby.Enqueue(tempData);
        }
        if (code == Database.instance.myCountryCode)
        {
            listDomesticNewsLogForSummary.Add(tempData);
            if (listDomesticNewsLogForSummary.Count > 200)
            {
                listDomesticNewsLogForSummary.RemoveAt(0);
            }
        }
    }

    

    /// <summary>
    /// Runs forever and shows at most one queued item per 0.15 second tick, so a backlog of 20
    /// items takes about 3 seconds to scroll through.
    /// </summary>
    IEnumerator AutoNews()
    {
        while (true)
        {

            yield return new WaitForSeconds(0.15f);
            if (this.queueNewsStandby.Count > 0)
            {
                // First() reads the queue head without removing it. The head stays in the standby
                // queue until the Dequeue below moves it into queueNewsLog.
                this.L_MainNews.text = this.queueNewsStandby.First().text;
                // The flag sprite is looked up by the numeric country code as text; for example,
                // code 42 selects the sprite named "42".
                this.S_MainNewsFlag.spriteName = this.queueNewsStandby.First().countryCode.ToString();
                this.queueNewsLog.Enqueue(this.queueNewsStandby.Dequeue());
            }
        }
    }

    /// <summary>
    /// Sets no country code, so the item never reaches the world summary or the ticker. It only
    /// enters the capped domestic log.
    /// </summary>
    private void AddNewsDomesticOnly(string newsText)
    {
        Database.NewsData tempData = new Database.NewsData();
        tempData.text = newsText;
        tempData.recordedDaySinceStart = this.daySinceStart;
        
        listDomesticNewsLogForSummary.Add(tempData);
        if (listDomesticNewsLogForSummary.Count > 200)
        {
            listDomesticNewsLogForSummary.RemoveAt(0);
        }

    }

    /// <summary>
    /// Shared by AddNews and AddNewsDamage. The cap works the same way as the domestic log: it
    /// keeps the newest 200 entries.
    /// </summary>
    private void AddNewsToSummary(Database.NewsData nd)
    {
        listWorldNewsLogForSummary.Add(nd);
        if (listWorldNewsLogForSummary.Count > 200)
        {
            listWorldNewsLogForSummary.RemoveAt(0);
        }
    }

    private void AddNewsDirectMergence(int occupierCode,int targetCode, string additional = "")
    {
        string myNewsText = GameManager.LocalizationUI.GetItem("OccupationDirectMergenceMessage");
        myNewsText = myNewsText.Replace("@1", Database.instance.arCountryData[targetCode].countryName);
        myNewsText = myNewsText.Replace("@2", Database.instance.arCountryData[occupierCode].countryName);
        if (additional != string.Empty)
        {
            myNewsText += additional;
        }

        AddNews(occupierCode, myNewsText);

    }

    /// <summary>
    /// Same template pattern as AddNewsDirectMergence, using the gradual merger message key.
    /// </summary>
    private void AddNewsGradualMergence(int occupierCode, int targetCode, string additional = "")
    {

        string myNewsText = GameManager.LocalizationUI.GetItem("OccupationGradualMergenceMessage");
        myNewsText = myNewsText.Replace("@1", Database.instance.arCountryData[targetCode].countryName);
        myNewsText = myNewsText.Replace("@2", Database.instance.arCountryData[occupierCode].countryName);

        if (additional != string.Empty)
        {
            myNewsText += additional;
        }

        AddNews(occupierCode, myNewsText);
    }

    private void AddNewsColonization(int occupierCode, int targetCode, string additional = "")
    {
        string myNewsText = GameManager.LocalizationUI.GetItem("OccupationColonizationMessage");
        myNewsText = myNewsText.Replace("@1", Database.instance.arCountryData[targetCode].countryName);
        myNewsText = myNewsText.Replace("@2", Database.instance.arCountryData[occupierCode].countryName);

        if (additional != string.Empty)
        {
            myNewsText += additional;
        }

        AddNews(occupierCode, myNewsText);
    }

    /// <summary>
    /// Same template pattern, using the puppet state message key.
    /// </summary>
    private void AddNewsPuppetState(int occupierCode, int targetCode, string additional = "")
    {
        string myNewsText = GameManager.LocalizationUI.GetItem("OccupationPuppetStateMessage");
        myNewsText = myNewsText.Replace("@1", Database.instance.arCountryData[targetCode].countryName);
        myNewsText = myNewsText.Replace("@2", Database.instance.arCountryData[occupierCode].countryName);

        if (additional != string.Empty)
        {
            myNewsText += additional;
        }

        AddNews(occupierCode, myNewsText);
    }

    /// <summary>
    /// Same template pattern, using the ruined country message key.
    /// </summary>
    private void AddNewsRuinedCountry(int occupierCode, int targetCode, string additional = "")
    {
        string myNewsText = GameManager.LocalizationUI.GetItem("OccupationRuinedCountryMessage");
        myNewsText = myNewsText.Replace("@1", Database.instance.arCountryData[targetCode].countryName);
        myNewsText = myNewsText.Replace("@2", Database.instance.arCountryData[occupierCode].countryName);

        if (additional != string.Empty)
        {
            myNewsText += additional;
        }

        AddNews(occupierCode, myNewsText);
    }

    

    /// <summary>
    /// The population casualties and a GDP damage factor are applied to the country that absorbs
    /// the hit. That country is the receiver, or its merge dominant when the receiver is merged.
    /// </summary>
    public void ApplyDamage(int receiverCode, int population, double GDP_Damage,int attackerCode,bool nuclear)
    {

        // The weight is 4,000,000 scaled by the receiver's GDPPC relative to the world average,
        // then clamped to the range 500,000 to 12,000,000. At the average it is 4,000,000, and at
        // twice the average it is 8,000,000. Four times the average gives 16,000,000, which is
        // capped to 12,000,000, and a tenth gives 400,000, which is raised to 500,000.
        double weight = 4000000 * (Database.instance.arCountryData[receiverCode].GDPPC / this.worldAverageGDPPC);
        if(weight > 12000000)
        {
            weight = 12000000;
        }
        else if (weight < 500000)
        {
            weight = 500000;
        }

        // For example, a factor of 2.5 at weight 4,000,000 gives 10,000,000, which the news line
        // shows as "10M" after the 0.000001 scaling.
        GDP_Damage = GDP_Damage * weight;


        // Pollution always rises on the receiver itself and the world death count always grows,
        // even when the economic damage is redirected to a merge dominant below.
        Database.instance.arCountryData[receiverCode].pollution++;
        Database.instance.worldSummary.deadCount += population;

        // Only the Merged branch changes targetCode. Every later step uses targetCode, while the
        // stock downturn uses receiverCode.
        int targetCode = receiverCode;

        if (receiverCode == Database.instance.myCountryCode)
        {
            
            string GDPNews = GameManager.LocalizationUI.GetItem("GDP") + " $ " + (GDP_Damage * 0.000001).ToString("##,#") + "M " + GameManager.LocalizationUI.GetItem("Population") + " " + population.ToString();
            AddNewsDamage(targetCode, GameManager.LocalizationUI.GetItem("MissileDamagedNews").Replace("@1", Database.instance.arCountryData[targetCode].countryName).Replace("@2",GDPNews) + " " + GameManager.LocalizationUI.GetItem("Attacker") +" : " + Database.instance.arCountryData[attackerCode].countryName);
            if (nuclear)
            {
                // Each nuclear hit adds a random 250 to 320 to radiationStatus.
                Database.instance.arCountryData[Database.instance.myCountryCode].radiationStatus += UnityEngine.Random.Range(250f, 320f);
            }
        }
        else
        {
            // For a colony, the localized colony status is appended in parentheses to the name in
            // @1. The damage still falls on the colony itself.
            if (Database.instance.arCountryData[receiverCode].countryStatusItself == Database.CountryStatusItself.Colony)
            {
                
                string GDPNews = GameManager.LocalizationUI.GetItem("GDP") + " $ " + (GDP_Damage * 0.000001).ToString("##,#") + "M " + GameManager.LocalizationUI.GetItem("Population") + " " + population.ToString();
                AddNewsDamage(targetCode, GameManager.LocalizationUI.GetItem("MissileDamagedNews").Replace("@1", Database.instance.arCountryData[targetCode].countryName + "(" + GameManager.LocalizationUI.GetItem("StatusColony") + ")").Replace("@2", GDPNews) + " " + GameManager.LocalizationUI.GetItem("Attacker") + " : " + Database.instance.arCountryData[attackerCode].countryName);
                if (nuclear)
                {
                    Database.instance.arCountryData[receiverCode].radiationStatus += UnityEngine.Random.Range(250f, 320f);
                }
            }
            else if (Database.instance.arCountryData[receiverCode].countryStatusItself == Database.CountryStatusItself.Merged)
            {
                
                // A merged country passes the news, radiation, GDP and population loss and the
                // damage log to its merge dominant.
                targetCode = Database.instance.arCountryData[receiverCode].myMergeDominant;
                string GDPNews = GameManager.LocalizationUI.GetItem("GDP") + " $ " + (GDP_Damage * 0.000001).ToString("##,#") + "M " + GameManager.LocalizationUI.GetItem("Population") + " " + population.ToString();
                AddNewsDamage(targetCode, GameManager.LocalizationUI.GetItem("MissileDamagedNews").Replace("@1", Database.instance.arCountryData[targetCode].countryName).Replace("@2", GDPNews) + " " + GameManager.LocalizationUI.GetItem("Attacker") + " : " + Database.instance.arCountryData[attackerCode].countryName);
                if (nuclear)
                {
                    Database.instance.arCountryData[targetCode].radiationStatus += UnityEngine.Random.Range(250f, 320f);
                }
            }
            else
            {
                string GDPNews = GameManager.LocalizationUI.GetItem("GDP") + " $ " + (GDP_Damage * 0.000001).ToString("##,#") + "M " + GameManager.LocalizationUI.GetItem("Population") + " " + population.ToString();
                AddNewsDamage(targetCode, GameManager.LocalizationUI.GetItem("MissileDamagedNews").Replace("@1", Database.instance.arCountryData[targetCode].countryName).Replace("@2", GDPNews) + " " + GameManager.LocalizationUI.GetItem("Attacker") + " : " + Database.instance.arCountryData[attackerCode].countryName);
                if (nuclear)
                {
                    Database.instance.arCountryData[targetCode].radiationStatus += UnityEngine.Random.Range(250f, 320f);
                }
            }
        }

        // The new GDPPC is the remaining GDP divided by the population before this hit's
        // casualties are subtracted. For example, GDP 1e12 minus 1e10 over 1e7 people gives
        // 99,000.
        double totalGDP = Database.instance.arCountryData[targetCode].GetGDP();
        totalGDP -= GDP_Damage;

        Database.instance.arCountryData[targetCode].GDPPC = (totalGDP / Database.instance.arCountryData[targetCode].countryPopulation);
        // Both GDPPC and population are floored at 1, so neither falls to zero or below, and a
        // later division by population never divides by zero.
        if(Database.instance.arCountryData[targetCode].GDPPC < 1)
        {
            Database.instance.arCountryData[targetCode].GDPPC = 1;
        }
        Database.instance.arCountryData[targetCode].countryPopulation -= population;
        if (Database.instance.arCountryData[targetCode].countryPopulation < 1)
        {
            Database.instance.arCountryData[targetCode].countryPopulation = 1;
        }

        // The main label is refreshed only when the player's own country took the loss.
        if (targetCode == Database.instance.myCountryCode)
        {
            UpdateMainLabel(Database.instance.myCountryCode);
        }

        // This reads the existing list for this attacker and expects an entry to be present. Each
        // record stores the population casualties, not the GDP loss.
        List<Database.DamageData> tempList = Database.instance.arCountryData[targetCode].dicDamageByEnemy[attackerCode];
        Database.DamageData tempData = new Database.DamageData();
        tempData.attackerCode = attackerCode;
        tempData.damage = population;
        tempData.day = this.daySinceStart;
        tempList.Add(tempData);



        // The list is changed in place, so writing it back stores the same reference again.
        Database.instance.arCountryData[targetCode].dicDamageByEnemy[attackerCode] = tempList;

        // The market is checked on targetCode, but the downturn entry is keyed by receiverCode.
        // The two differ only for merged receivers.
        if (Database.instance.arCountryData[targetCode].stockMarket.exist == true)
        {
            bool isExist = false;
            int index = -1;
            // A linear search. Each country has at most one entry, because a new one is added only
            // when none is found.
            for (int i = 0; i < listStockMarketDownwards.Count; i++)
            {
                if (listStockMarketDownwards[i].countryCode == receiverCode)
                {
                    index = i;
                    isExist = true;
                    break;
                }
            }

            if (isExist)
            {
                // A repeated hit resets the countdown to 7 instead of adding to it. The element is
                // copied out, changed and stored back, so the change also holds if the type is a
                // struct.
                Database.StockPriceDirection tempDown = listStockMarketDownwards[index];
                tempDown.remainingDays = 7;
                listStockMarketDownwards[index] = tempDown;

            }
            else
            {
                Database.StockPriceDirection tempDown = new Database.StockPriceDirection();
                tempDown.countryCode = receiverCode;
                tempDown.remainingDays = 7;
                listStockMarketDownwards.Add(tempDown);
            }
        }

    }


    /// <summary>
    /// Fills three AI profiles, each keyed by its type. Aggressive uses a war term of 5 to 30,
    /// Defenseive a fixed 720, and Medium 60 to 180. All three use a law change rate of 0.2.
    /// </summary>
    private void LoadAIType()
    {

        Database.ArtificialIntelligenceData data = new Database.ArtificialIntelligenceData();//공격적
        data.AI_Type = Database.ArtificialIntelligenceType.Aggressive;
        data.minWarTerm = 5;
        data.maxWarTerm = 30;
        data.lawChangeRate = 0.2f;
        StaticData.dicAIType.Add(Database.ArtificialIntelligenceType.Aggressive, data);

        data = new Database.ArtificialIntelligenceData();//방어적
        data.AI_Type = Database.ArtificialIntelligenceType.Defenseive;
        data.minWarTerm = 720;
        data.maxWarTerm = 720;
        data.lawChangeRate = 0.2f;
        StaticData.dicAIType.Add(Database.ArtificialIntelligenceType.Defenseive, data);

        data = new Database.ArtificialIntelligenceData();//보통
        data.AI_Type = Database.ArtificialIntelligenceType.Medium;
        data.minWarTerm = 60;
        data.maxWarTerm = 180;
        data.lawChangeRate = 0.2f;
        StaticData.dicAIType.Add(Database.ArtificialIntelligenceType.Medium, data);



    }

    /// <summary>
    /// i is a country code. It registers 24 tech codes at level 0: 100 to 107, 200 to 205, 300 to
    /// 306 and 400 to 402.
    /// </summary>
    private void InitialTechSetting(int i)
    {
        InitialTechSetting_ChangeTechDictionary(i, 100);
        InitialTechSetting_ChangeTechDictionary(i, 101);
        InitialTechSetting_ChangeTechDictionary(i, 102);
        InitialTechSetting_ChangeTechDictionary(i, 103);
        InitialTechSetting_ChangeTechDictionary(i, 104);
        InitialTechSetting_ChangeTechDictionary(i, 105);
        InitialTechSetting_ChangeTechDictionary(i, 106);
        InitialTechSetting_ChangeTechDictionary(i, 107);

        InitialTechSetting_ChangeTechDictionary(i, 200);
        InitialTechSetting_ChangeTechDictionary(i, 201);
        InitialTechSetting_ChangeTechDictionary(i, 202);
        InitialTechSetting_ChangeTechDictionary(i, 203);
        InitialTechSetting_ChangeTechDictionary(i, 204);
        InitialTechSetting_ChangeTechDictionary(i, 205);

        InitialTechSetting_ChangeTechDictionary(i, 300);
        InitialTechSetting_ChangeTechDictionary(i, 301);
        InitialTechSetting_ChangeTechDictionary(i, 302);
        InitialTechSetting_ChangeTechDictionary(i, 303);
        InitialTechSetting_ChangeTechDictionary(i, 304);
        InitialTechSetting_ChangeTechDictionary(i, 305);
        InitialTechSetting_ChangeTechDictionary(i, 306);

        InitialTechSetting_ChangeTechDictionary(i, 400);
        InitialTechSetting_ChangeTechDictionary(i, 401);
        InitialTechSetting_ChangeTechDictionary(i, 402);
    }

    /// <summary>
    /// Each tech starts at level 0 with no progress and not under development. Add inserts a new
    /// key rather than overwriting one, so a country's table is set up once.
    /// </summary>
    private void InitialTechSetting_ChangeTechDictionary(int countryCode, int techCode)
    {
        Database.TechData data = new Database.TechData();
        data.TechCode = techCode;
        data.currentTechLevel = 0;
        data.developmentProgressRate = 0;
        data.isUnderDevelopment = false;

        Database.instance.arCountryData[countryCode].tech.dicCountryTechData.Add(techCode, data);
    }



}

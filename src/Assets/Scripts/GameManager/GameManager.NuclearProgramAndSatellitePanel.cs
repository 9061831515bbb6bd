/*
 * Handles the nuclear-program, military-satellite and country-info parts of the game manager.
 * Starting, cancelling or giving up a nuclear program moves friendship in both directions between
 * that country and each of the 123 country slots, and keeps the developer list and program status
 * in step. Satellite launches build a record from the owner's tech levels, store it in the owner's
 * list and refresh the satellite view. The country info window runs a coroutine that recolours and
 * refills the friendship slider every quarter second while the window stays active.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using UnityEngine;
using System.IO.Compression;
using System.Security.Cryptography;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class GameManager : MonoBehaviour {





    /// <summary>
    /// Lowers friendship both ways between the country and every index 0 to 122: by 25 on Hard, 28
    /// on VeryHard and 20 on any other difficulty. On the default, 50 becomes 30. The loop also
    /// reaches i == countryCode, so the country's own entry drops twice, by 40 on the default.
    /// </summary>
    void AddNuclearDeveloper(int countryCode)
    {        
        if (gameDiffiulty == Database.DifficultyLevel.Hard)
        {
            for (int i = 0; i < 123; i++)
            {
                Database.instance.arCountryData[i].friendship[countryCode] -= 25;
                Database.instance.arCountryData[countryCode].friendship[i] -= 25;
            }
        }
        else if(gameDiffiulty == Database.DifficultyLevel.VeryHard)
        {
            for (int i = 0; i < 123; i++)
            {
                Database.instance.arCountryData[i].friendship[countryCode] -= 28;
                Database.instance.arCountryData[countryCode].friendship[i] -= 28;
            }
        }
        else
        {
            for (int i = 0; i < 123; i++)
            {
                Database.instance.arCountryData[i].friendship[countryCode] -= 20;
                Database.instance.arCountryData[countryCode].friendship[i] -= 20;
            }
        }

        Database.instance.listNuclearDeveloperCode.Add(countryCode);
        Database.instance.arCountryData[countryCode].nuclearProgram.developmentStatus =
            Database.NuclearDevelopmentStatus.Developing;
        // The start day comes from the running daySinceStart counter, so later checks can measure
        // how long the program has run.
        Database.instance.arCountryData[countryCode].nuclearProgram.startedDateCalendar = daySinceStart;
        // The localized text holds an "@1" placeholder that is replaced with the country's name.
        AddNews(countryCode, LocalizationUI.GetItem("NuclearProgramBeginMessage").Replace("@1", Database.instance.arCountryData[countryCode].countryName));

    }

    /// <summary>
    /// Handles the player's button, so it always acts on the player's own country, then shows the
    /// message and reopens the tech panel with 500.
    /// </summary>
    public void NuclearProgramCancelButtonClicked()
    {
        CancelNuclearProgram(Database.instance.myCountryCode);
        OpenWrongWindowUI(LocalizationUI.GetItem("NuclearProgramCancelledMessageUI"));
        OpenTechPanel(500);
    }

    /// <summary>
    /// Adds 12 both ways for every country whether or not the program was on the developer list. A
    /// start then cancel on the default difficulty leaves a net change of minus 8 (minus 20, plus
    /// 12).
    /// </summary>
    void CancelNuclearProgram(int countryCode)
    {
        for (int i = 0; i < 123; i++)
        {
            Database.instance.arCountryData[i].friendship[countryCode] += 12;
            Database.instance.arCountryData[countryCode].friendship[i] += 12;
        }

        if (Database.instance.listNuclearDeveloperCode.Contains(countryCode))
        {
            Database.instance.listNuclearDeveloperCode.Remove(countryCode);
        }

        Database.instance.arCountryData[countryCode].nuclearProgram.developmentStatus =
            Database.NuclearDevelopmentStatus.NotDeveloping;
      
        AddNews(countryCode,LocalizationUI.GetItem("NuclearProgramCancelledMessage").Replace("@1", Database.instance.arCountryData[countryCode].countryName));
    }


    //핵무장중단

    public void DenuclearizationButtonClicked()
    {
        Denuclearization(Database.instance.myCountryCode);
        OpenTechPanel(500);
    }

    /// <summary>
    /// Sets the status unconditionally, but gives the +10 both ways only to a country on the
    /// developer list. On Hard, a start then denuclearization nets minus 15.
    /// </summary>
    void Denuclearization(int countryCode)
    {
        Database.instance.arCountryData[countryCode].nuclearProgram.developmentStatus =
            Database.NuclearDevelopmentStatus.NotDeveloping;

        if (Database.instance.listNuclearDeveloperCode.Contains(countryCode))
        {
            for (int i = 0; i < 123; i++)
            {
                Database.instance.arCountryData[i].friendship[countryCode] += 10;
                Database.instance.arCountryData[countryCode].friendship[i] += 10;
            }
            Database.instance.listNuclearDeveloperCode.Remove(countryCode);
        }
   
        // Unlike the cancel path, the popup is raised here rather than in the button handler, so
        // any caller of this method shows it.
        OpenWrongWindowUI(LocalizationUI.GetItem("DenuclearizationMessage"));
        AddNews(countryCode,LocalizationUI.GetItem("DenuclearizationDeclarationMessage").Replace("@1", Database.instance.arCountryData[countryCode].countryName));
    }



    /// <summary>
    /// GameObject.Find only finds active objects, so this must run while these panels are still
    /// active in the scene. The last lines hide them after their labels are filled.
    /// </summary>
    void InitArtificialSatellitePanel()
    {
        OBJ_ArtificialSatellitePanel = GameObject.Find("MilitarySatellitePanel");
        OBJ_MilitarySatelliteView = GameObject.Find("MilitarySatelliteView");
        
        // Assigning transform.parent keeps the world scale and position. The local scale and
        // position are then reset so the group sits at x -583 inside the view.
        GameObject NewChild = Instantiate(PREF_SatelliteGroup, Vector3.zero, Quaternion.Euler(0f, 0f, 0f));
        NewChild.transform.parent = OBJ_MilitarySatelliteView.transform;
        NewChild.transform.localScale = Vector3.one;
        NewChild.transform.localPosition = new Vector3(-583f, 0f, 0f);
        
        OBJ_SatelliteDisposeAskPanel = GameObject.Find("MilitarySatelliteDisposeAskPanel");
        GameObject.Find("SatelliteDisposeAskText").GetComponent<UILabel>().text = LocalizationUI.GetItem("SatelliteDisposeAskMessage1");
        GameObject.Find("SatelliteDisposeAskYesButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Yes");
        GameObject.Find("SatelliteDisposeAskNoButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("No");
        
        OBJ_SatelliteLaunchAskPanel = GameObject.Find("MilitarySatelliteLaunchAskPanel");
        GameObject.Find("SatelliteLaunchAskText").GetComponent<UILabel>().text = LocalizationUI.GetItem("SatelliteLaunchAskText");
        GameObject.Find("SatelliteLaunchAskYesButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Yes");
        GameObject.Find("SatelliteLaunchAskNoButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("No");

        OBJ_SatelliteDisposeAskPanel.SetActive(false);
        OBJ_SatelliteLaunchAskPanel.SetActive(false);        
        OBJ_ArtificialSatellitePanel.SetActive(false);
    }

    /// <summary>
    /// Closes the other military tabs first, so only this panel is visible, then refreshes its
    /// contents.
    /// </summary>
    void OpenArtificialSatellitePanel()
    {
        CloseAllMilitaryTabs();
        OBJ_ArtificialSatellitePanel.SetActive(true);
        UpdateArtificialSatellite();
    }

    void UpdateArtificialSatellite()
    {
        for (int i = 0; i < OBJ_MilitarySatelliteView.transform.childCount; i++)
        {
            // Broadcasts to each direct child of the view. DontRequireReceiver lets children
            // without an UpdateInfo method be skipped without an error.
            OBJ_MilitarySatelliteView.transform.GetChild(i).SendMessage("UpdateInfo" ,SendMessageOptions.DontRequireReceiver);
        }
    }


    public void NewSatelliteAsk()
    {
        OBJ_SatelliteLaunchAskPanel.SetActive(true);
    }

    public void SatelliteLaunchAskNo()
    {
        OBJ_SatelliteLaunchAskPanel.SetActive(false);
    }

    /// <summary>
    /// Tech 302 replaces the 240-day base lifetime with 240 × (1 + effect/100), truncated to an
    /// int. An effect of 25 gives 1.25 × 240 = 300 days.
    /// </summary>
    public void NewSatelliteButtonClicked()
    {
        OBJ_SatelliteLaunchAskPanel.SetActive(false);

        Database.ArtificialSatellite newSatellite = AddNewSatelliteWithData(Database.instance.myCountryCode);
        
        int preventionRateLevel = Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[302].currentTechLevel;
        float preventionRateEffect = 1f + StaticData.dicTechTable[302].listTechEffectByLevel[preventionRateLevel] * 0.01f;
        newSatellite.lifetime_days = (int)(preventionRateEffect * 240f);

        newSatellite.theDayLaunched = daySinceStart;

        Database.instance.arCountryData[Database.instance.myCountryCode].listArtificialSatellite[0] = newSatellite;
        AddLaunchSatellite(Database.instance.myCountryCode, newSatellite);
        OpenArtificialSatellitePanel();		
    }

    /// <summary>
    /// Builds a satellite from the owner's tech levels and appends it to the owner's list. Tech 301
    /// gives the disaster-prevention rate as a fraction, so an effect of 15 gives 0.15. Tech 303
    /// cuts the 1e7 maintenance fee, so an effect of 30 gives 7,000,000. The uid is a SHA-256
    /// string of the current Time.time text.
    /// </summary>
    Database.ArtificialSatellite AddNewSatelliteWithData(int countryCode)
    {
        Database.ArtificialSatellite newSatellite;
        newSatellite = new Database.ArtificialSatellite();

        newSatellite.lifetime_days = 240;
        newSatellite.preventionRateNaturalDisaster = StaticData.dicTechTable[301].listTechEffectByLevel[Database.instance.arCountryData[countryCode].tech.dicCountryTechData[301].currentTechLevel] * 0.01f;
        double maintenanceFee = 1e7 * (1f - StaticData.dicTechTable[303].listTechEffectByLevel[Database.instance.arCountryData[countryCode].tech.dicCountryTechData[303].currentTechLevel] * 0.01f);
        newSatellite.maintenanceFee = maintenanceFee;
        newSatellite.uid = StaticData.SHA.GenerateSHA256String(Time.time.ToString());
        newSatellite.ownerCode = countryCode;
        // The name uses the list count before the Add below, so an empty list yields "MS-1".
        newSatellite.satelliteName = "MS-" + (Database.instance.arCountryData[countryCode].listArtificialSatellite.Count + 1).ToString();
        newSatellite.theDayLaunched = daySinceStart;

        Database.instance.arCountryData[countryCode].listArtificialSatellite.Add(newSatellite);

        return newSatellite;
    }
    

    /// <summary>
    /// Only remembers the uid and shows the confirmation panel. DisposeSatelliteImplement is the
    /// confirming step.
    /// </summary>
    public void DisposeSatelliteButtonClicked(string uid)
    {                
        tempDisposingSatelliteUID = uid;
        OBJ_SatelliteDisposeAskPanel.SetActive(true);
    }

    /// <summary>
    /// Removes the first entry of the player's satellite list, shows the localized notice and
    /// refreshes the view. It then hides the player's satellite marker, which is indexed by country
    /// code, and closes the ask panel.
    /// </summary>
    public void DisposeSatelliteImplement()
    {
        Database.instance.arCountryData[Database.instance.myCountryCode].listArtificialSatellite.RemoveAt(0);
        OpenWrongWindowUI(LocalizationUI.GetItem("SatelliteDisposedMessage").Replace("@1", Database.instance.arCountryData[Database.instance.myCountryCode].countryName));
        UpdateArtificialSatellite();
        OBJ_SatellitePivot[Database.instance.myCountryCode].SetActive(false);
        OBJ_SatelliteDisposeAskPanel.SetActive(false);
    }


    public void CloseSatelliteDisposeAskPanel()
    {
        OBJ_SatelliteDisposeAskPanel.SetActive(false);
    }


    /// <summary>
    /// Caches the window's widgets by name and then hides the window. Like the satellite panel, it
    /// depends on Find running while these objects are active.
    /// </summary>
    void InitCountryInformationWindow()
    {
        OBJ_CountryInfoWindow = GameObject.Find("CountryInfoWindow");
        OBJ_CountryInfoSlider = GameObject.Find("CISlider");
        SL_CountryFriendship = GameObject.Find("CIStabilitySlider").GetComponent<UISlider>();
        S_CINameBack = GameObject.Find("CINameBack").GetComponent<UISprite>();
        S_CIFlag = GameObject.Find("CIFlag").GetComponent<UISprite>();
        L_CIText = GameObject.Find("CIText").GetComponent<UILabel>();
        L_CIName = GameObject.Find("CIName").GetComponent<UILabel>();
        L_CIMergenceText = GameObject.Find("CIMergenceText").GetComponent<UILabel>();
        L_CIMergenceText.gameObject.SetActive(false);
        OBJ_CountryInfoSlider.GetComponent<UIScrollView>();
        OBJ_CountryInfoWindow.SetActive(false);
    }



    /// <summary>
    /// Runs until the window is deactivated, so it must be started again each time the window
    /// opens.
    /// </summary>
    IEnumerator AutoCIFriendship()
    {
        while (OBJ_CountryInfoWindow.activeSelf)
        {
            // Adds both directions of friendship, shifts by 100 and divides by 200. With 50 and 30
            // the value is (80 + 100) / 200 = 0.9; with -50 and -50 it is 0.
            SL_CountryFriendship.value = (Database.instance.arCountryData[Database.instance.selectedCountryCode].friendship[Database.instance.myCountryCode] +
            Database.instance.arCountryData[Database.instance.myCountryCode].friendship[Database.instance.selectedCountryCode] + 100f) / 200f;
            Color tc = GetCIFriendshipColor(Database.instance.selectedCountryCode);
            SL_CountryFriendship.foregroundWidget.color = tc;
            // Multiplying a Color by a float scales alpha as well, so the name backing gets
            // half-brightness, half-opaque status colour.
            tc *= 0.5f;
            S_CINameBack.color = tc;
            yield return new WaitForSeconds(0.25f);
        }
    }



    /// <summary>
    /// Maps the country's status to its map material colour. MyCountry uses the Normal material,
    /// while Normal and any unlisted status get the fixed tan (168, 148, 118).
    /// </summary>
    Color32 GetCIFriendshipColor(int cCode)
    {
        switch(Database.instance.arCountryData[cCode].countryStatus)
        {
            case Database.CountryStatus.Ally:
                return Mat_Nation_Ally.color;
            case Database.CountryStatus.Colony:
                return Mat_Nation_Colony.color;
            case Database.CountryStatus.Enemy:
                return Mat_Nation_Enemy.color;
            case Database.CountryStatus.MyCountry:
                return Mat_Nation_Normal.color;
            case Database.CountryStatus.Normal:
                return new Color32(168, 148, 118, 255);
            case Database.CountryStatus.Puppet:
                return Mat_Nation_Puppet.color;
        }
        return new Color32(168, 148, 118, 255);
    }

}

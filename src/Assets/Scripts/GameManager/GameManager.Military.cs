/*
 * Sets up and runs the military management screen, reading and writing the player's country record
 * in Database.instance. InitMilitaryWindow looks up the window's widgets by name, sets their
 * localized titles and builds the pooled slot objects for the missile management and design tabs.
 * It hides the window only at the end, because GameObject.Find cannot see inactive objects.
 * OpenMilitaryWindow pauses the game, swaps the main camera and basic UI for the window, and shows
 * the management tab, which lays out missiles, empty unlocked slots and locked slots.
 * CloseMilitaryWindow reverses this. Smaller helpers seed two tutorial missiles, format dates by
 * language code, return to scene 0 and show timed tooltips for tech and science points.
 */
using CustomStructure;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Replaces the player's missile list with two ready-made missiles. Each has 50 units, is
    /// activated and not producing, and is placed in slot 0 or slot 1. They differ only in the part
    /// codes looked up in LocalizationUI.dicPartData.
    /// </summary>
    void GenTutorialMissiles()
    {
        // Clearing first means that after the call the list holds exactly these two entries,
        // whatever it held before.
        Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Clear();

        // #1 Missile
        CustomStructure.stMissileData tM = new CustomStructure.stMissileData();
        tM.count = 50;
        tM.isActivated = true;
        tM.isProducing = false;
        // The ID is the SHA-256 string of a random float drawn from 0 to 1, so the two missiles
        // get different IDs only when the two draws differ.
        tM.missileID = StaticData.SHA.GenerateSHA256String(UnityEngine.Random.Range(0f, 1f).ToString());
        tM.missileName = "New Missile " + "0";
        tM.missileType = MissileType.Normal;
        // The part codes come in groups of 3xxx, 2xxx and 1xxx, assigned to engine, fuel and head.
        // The first missile takes 3002, 2002 and 1002, and the second takes the next code in each
        // group.
        tM.PartEngine = LocalizationUI.dicPartData[3002];
        tM.PartFuel = LocalizationUI.dicPartData[2002];
        tM.PartHead = LocalizationUI.dicPartData[1002];
        tM.slotNumber = 0;
        Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Add(tM);

        // Built exactly like the first missile, apart from its part codes and slot number.
        CustomStructure.stMissileData tM2 = new CustomStructure.stMissileData();
        tM2.count = 50;
        tM2.isActivated = true;
        tM2.isProducing = false;
        tM2.missileID = StaticData.SHA.GenerateSHA256String(UnityEngine.Random.Range(0f, 1f).ToString());
        tM2.missileName = "New Missile " + "0";
        tM2.missileType = MissileType.Normal;
        tM2.PartEngine = LocalizationUI.dicPartData[3003];
        tM2.PartFuel = LocalizationUI.dicPartData[2003];
        tM2.PartHead = LocalizationUI.dicPartData[1003];
        tM2.slotNumber = 1;
        Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Add(tM2);
    }

    /// <summary>
    /// Builds a "year/month/day" string whose month part depends on StaticData.gameLanguageCode.
    /// Codes 1, 2 and 7 print the month as a number. Codes 4, 5, 6, 8, 9 and 10 each use their own
    /// table of three-letter month abbreviations. Any other code falls through to the final English
    /// table.
    /// </summary>
    string GetDateByLang(int year, int month_param, int day)
    {
        string tRData = string.Empty;
        // Codes 1 and 2 give the same purely numeric form. For example, month 3 and day 7 give
        // year + "/3/7".
        if (StaticData.gameLanguageCode == 1)
        {
            tRData = year.ToString() + "/" + month_param.ToString() + "/" + day.ToString();
        }
        else if(StaticData.gameLanguageCode == 2)
        {
            tRData = year.ToString() + "/" + month_param.ToString() + "/" + day.ToString();
        }
        else if(StaticData.gameLanguageCode == 4)
        {
            // A month outside 1–12 hits the default case and leaves ts empty. Month 13 with day 5
            // therefore gives year + "//5" instead of throwing.
            string ts = string.Empty;
            switch (month_param)
            {
                case 1:
                    ts = "Ene";
                    break;
                case 2:
                    ts = "Feb";
                    break;
                case 3:
                    ts = "Mar";
                    break;
                case 4:
                    ts = "Abr";
                    break;
                case 5:
                    ts = "May";
                    break;
                case 6:
                    ts = "Jun";
                    break;
                case 7:
                    ts = "Jul";
                    break;
                case 8:
                    ts = "Ago";
                    break;
                case 9:
                    ts = "Sep";
                    break;
                case 10:
                    ts = "Oct";
                    break;
                case 11:
                    ts = "Nov";
                    break;
                case 12:
                    ts = "Dic";
                    break;
                default:
                    break;
            }
            // With code 4, month 8 and day 15, this gives year + "/Ago/15".
            tRData = year.ToString() + "/" + ts + "/" + day.ToString();
        }
        else if(StaticData.gameLanguageCode == 5)
        {
            string ts = string.Empty;
            switch (month_param)
            {
                case 1:
                    ts = "Jan";
                    break;
                case 2:
                    ts = "Fév";
                    break;
                case 3:
                    ts = "Mar";
                    break;
                case 4:
                    ts = "Avr";
                    break;
                case 5:
                    ts = "Mai";
                    break;
                case 6:
                    ts = "Jun";
                    break;
                case 7:
                    ts = "Jui";
                    break;
                case 8:
                    ts = "Aoû";
                    break;
                case 9:
                    ts = "Sep";
                    break;
                case 10:
                    ts = "Oct";
                    break;
                case 11:
                    ts = "Nov";
                    break;
                case 12:
                    ts = "Déc";
                    break;
                default:
                    break;
            }
            tRData = year.ToString() + "/" + ts + "/" + day.ToString();
        }
        else if (StaticData.gameLanguageCode == 6)
        {
            string ts = string.Empty;
            switch (month_param)
            {
                case 1:
                    ts = "Jan";
                    break;
                case 2:
                    ts = "Feb";
                    break;
                case 3:
                    ts = "Mar";
                    break;
                case 4:
                    ts = "Apr";
                    break;
                case 5:
                    ts = "Mai";
                    break;
                case 6:
                    ts = "Jun";
                    break;
                case 7:
                    ts = "Jul";
                    break;
                case 8:
                    ts = "Aug";
                    break;
                case 9:
                    ts = "Sep";
                    break;
                case 10:
                    ts = "Okt";
                    break;
                case 11:
                    ts = "Nov";
                    break;
                case 12:
                    ts = "Dez";
                    break;
                default:
                    break;
            }
            tRData = year.ToString() + "/" + ts + "/" + day.ToString();
        }
        else if(StaticData.gameLanguageCode == 7)
        {
            // Code 7 also prints the month as a number, like codes 1 and 2.
            tRData = year.ToString() + "/" + month_param.ToString() + "/" + day.ToString();
        }
        else if (StaticData.gameLanguageCode == 8)
        {
            string ts = string.Empty;
            switch (month_param)
            {
                case 1:
                    ts = "Jan";
                    break;
                case 2:
                    ts = "Fev";
                    break;
                case 3:
                    ts = "Mar";
                    break;
                case 4:
                    ts = "Abr";
                    break;
                case 5:
                    ts = "Mai";
                    break;
                case 6:
                    ts = "Jun";
                    break;
                case 7:
                    ts = "Jul";
                    break;
                case 8:
                    ts = "Ago";
                    break;
                case 9:
                    ts = "Set";
                    break;
                case 10:
                    ts = "Out";
                    break;
                case 11:
                    ts = "Nov";
                    break;
                case 12:
                    ts = "Dez";
                    break;
                default:
                    break;
            }
            tRData = year.ToString() + "/" + ts + "/" + day.ToString();
        }
        else if (StaticData.gameLanguageCode == 9)
        {
            string ts = string.Empty;
            switch (month_param)
            {
                case 1:
                    ts = "Sty";
                    break;
                case 2:
                    ts = "Lut";
                    break;
                case 3:
                    ts = "Mar";
                    break;
                case 4:
                    ts = "Kwi";
                    break;
                case 5:
                    ts = "Maj";
                    break;
                case 6:
                    ts = "Cze";
                    break;
                case 7:
                    ts = "Lip";
                    break;
                case 8:
                    ts = "Sie";
                    break;
                case 9:
                    ts = "Wrz";
                    break;
                case 10:
                    ts = "Paź";
                    break;
                case 11:
                    ts = "Lis";
                    break;
                case 12:
                    ts = "Gru";
                    break;
                default:
                    break;
            }
            tRData = year.ToString() + "/" + ts + "/" + day.ToString();
        }
        else if (StaticData.gameLanguageCode == 10)
        {
            string ts = string.Empty;
            switch (month_param)
            {
                case 1:
                    ts = "Gen";
                    break;
                case 2:
                    ts = "Feb";
                    break;
                case 3:
                    ts = "Mar";
                    break;
                case 4:
                    ts = "Apr";
                    break;
                case 5:
                    ts = "Mag";
                    break;
                case 6:
                    ts = "Giu";
                    break;
                case 7:
                    ts = "Lug";
                    break;
                case 8:
                    ts = "Ago";
                    break;
                case 9:
                    ts = "Set";
                    break;
                case 10:
                    ts = "Ott";
                    break;
                case 11:
                    ts = "Nov";
                    break;
                case 12:
                    ts = "Dic";
                    break;
                default:
                    break;
            }
            tRData = year.ToString() + "/" + ts + "/" + day.ToString();
        }
        else
        {
            // This is the branch for every unlisted code, including 3 and any value above 10. For
            // example, month 12 and day 1 give year + "/Dec/1".
            string ts = string.Empty;
            switch (month_param)
            {
                case 1:
                    ts = "Jan";
                    break;
                case 2:
                    ts = "Feb";
                    break;
                case 3:
                    ts = "Mar";
                    break;
                case 4:
                    ts = "Apr";
                    break;
                case 5:
                    ts = "May";
                    break;
                case 6:
                    ts = "Jun";
                    break;
                case 7:
                    ts = "Jul";
                    break;
                case 8:
                    ts = "Aug";
                    break;
                case 9:
                    ts = "Sep";
                    break;
                case 10:
                    ts = "Oct";
                    break;
                case 11:
                    ts = "Nov";
                    break;
                case 12:
                    ts = "Dec";
                    break;
                default:
                    break;
            }

            tRData = year.ToString() + "/" + ts + "/" + day.ToString();
        }

        // The result is never empty, because every branch sets tRData. At minimum it contains the
        // year and two slashes.
        return tRData;
    }

    /// <summary>
    /// Public entry point for leaving the game screen. The work runs as a coroutine so the scene
    /// change can wait for the phase-out.
    /// </summary>
    public void GoToMain()
    {
        StartCoroutine(GoToMainCo());
    }
    IEnumerator GoToMainCo()
    {
        // PhaseOut is given 1f and the overlay window is shown before the wait, so both are
        // visible while the timer runs.
        PhaseOut(1f);
        OBJ_PhaseOutWindow.SetActive(true);
        // The 1.2 s wait is longer than the 1f passed to PhaseOut. Only after it does LoadScene
        // replace the current scene with build index 0.
        yield return new WaitForSeconds(1.2f);
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Resets the player's countryStability to 100 once per second, forever. Like any Unity
    /// coroutine, it ends only when stopped explicitly or when this component's object is disabled
    /// or destroyed.
    /// </summary>
    IEnumerator TestSability()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            Database.instance.arCountryData[Database.instance.myCountryCode].countryStability = 100f;
        }
    }

    /// <summary>
    /// One-time setup for the whole military window. It must run while the window and its children
    /// are still active, because every lookup here and in the Init calls below uses
    /// GameObject.Find, which skips inactive objects.
    /// </summary>
    void InitMilitaryWindow()
    {
        // The window and tab-marker references are stored in fields so later methods can reach
        // them after they are deactivated.
        OBJ_MilitaryWindow = GameObject.Find("MilitaryWindow");
        OBJ_MilitaryTabSelectedEmp = GameObject.Find("MilitaryTabSelectedEmp");

        // The tab marker starts at x = -931.4. OpenMilitaryWindow later moves it to x = -811
        // whenever the window opens.
        OBJ_MilitaryTabSelectedEmp.transform.localPosition = new Vector3(-931.4f, 354.6f, 0f);

        GameObject.Find("MManageTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("MilitaryManagementWindowTitle");
        L_MMilitaryBudget = GameObject.Find("MMBudgetNum").GetComponent<UILabel>();
        L_MMilitaryScienceLevel = GameObject.Find("MMScLvNum").GetComponent<UILabel>();
        L_MMilitaryTechPoint = GameObject.Find("MMTechPointNum").GetComponent<UILabel>();

        GameObject.Find("MMBudgetTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("MilitaryBudget");
        GameObject.Find("MMScLvTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("ScienceLevel");
        GameObject.Find("MMTechPointTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("TechPoint");

        GameObject.Find("MTabButtonLabel0").GetComponent<UILabel>().text = LocalizationUI.GetItem("MissileManagementTab");
        GameObject.Find("MTabButtonLabel2").GetComponent<UILabel>().text = LocalizationUI.GetItem("MissileDevelopmentTab");
        GameObject.Find("MTabButtonLabel3").GetComponent<UILabel>().text = LocalizationUI.GetItem("MissileTechTab");
        GameObject.Find("MTabButtonLabel4").GetComponent<UILabel>().text = LocalizationUI.GetItem("ArtificialSatelliteTab");
        GameObject.Find("MTabButtonLabel5").GetComponent<UILabel>().text = LocalizationUI.GetItem("MissileMDTab");

        // Both tooltip panels are found and cached first, then hidden. Once hidden, only the
        // cached references can show them again.
        OBJ_TechPointShower = GameObject.Find("TechPointShower");
        L_TechPointShower = GameObject.Find("TechPointShowerLabel").GetComponent<UILabel>();
        OBJ_TechPointShower.SetActive(false);

        OBJ_ScienceLevelShowerMilitary = GameObject.Find("ScienceLevelShowerMilitary");
        L_ScienceLevelShowerMilitary = GameObject.Find("ScienceLevelShowerMilitaryLabel").GetComponent<UILabel>();
        OBJ_ScienceLevelShowerMilitary.SetActive(false);

        // Init Missile Management Tab
        InitMissileManagementTab();
        // Init Missile Design Tab
        InitMissileDesignTab();
        // Init Missile Tech tab
        InitTechTab();
        // Init Satellite tab
        InitArtificialSatellitePanel();
        // Init Military Missile Detail panel
        InitMilitaryMissileDetailPanel();
        // Init Missile Production Message panel
        InitMissileProductionMessagePanel();
        // Init Missile Design Cancel Panel
        InitMilitaryMDProductionCancelPanel();
        // Init Missile Production window
        InitMilitaryProduceMDMissilePanel();
        // Init Military MD Discard Panel
        InitMilitaryMDDiscardPanel();
        // Init Military MD Dispose Panel
        InitMissileDisposePanel();

        // Hiding the window is the last step. Moving it earlier would make the preceding Find
        // calls return null.
        OBJ_MilitaryWindow.SetActive(false);
    }
    /// <summary>
    /// Fills the tech-point tooltip with the current sciencePoint against a fixed 1000, then shows
    /// it for five seconds.
    /// </summary>
    public void ShowTechPointDetail()
    {
        // 과학점수를 표시합니다.
        L_TechPointShower.text = "+1p : " + Database.instance.arCountryData[Database.instance.myCountryCode].sciencePoint.ToString("N0") + "/" + 1000.ToString();

        // Each call starts its own five-second timer, and whichever timer ends first hides the
        // panel.
        StartCoroutine(ShowTechPointShowerCo());
    }
    /// <summary>
    /// Shows the tech-point tooltip, waits five seconds, then hides it again.
    /// </summary>
    IEnumerator ShowTechPointShowerCo()
    {
        OBJ_TechPointShower.SetActive(true);
        yield return new WaitForSeconds(5f);
        OBJ_TechPointShower.SetActive(false);
    }
    /// <summary>
    /// Lets the player close the tooltip early. Any running timer still calls SetActive(false)
    /// later, which has no visible effect on an already hidden panel.
    /// </summary>
    public void CloseTechPointShower()
    {
        OBJ_TechPointShower.SetActive(false);
    }

    /// <summary>
    /// Shows accumulated science-level points against the amount the label gives for the current
    /// level, 400 + scienceLevel × 100. At level 3 the label reads stacked points "/700". The "0"
    /// format rounds the stacked value to a whole number.
    /// </summary>
    public void OpenScienceLevelShowerMilitary()
    {
        L_ScienceLevelShowerMilitary.text = "+1p : " + Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevelPointStacked.ToString("0") + "/" + (400 + Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevel * 100).ToString();

        StartCoroutine(ScienceLevelShowerMilitaryCo());
    }
    /// <summary>
    /// Same five-second show-then-hide pattern as the tech-point tooltip, applied to the
    /// science-level panel.
    /// </summary>
    IEnumerator ScienceLevelShowerMilitaryCo()
    {
        OBJ_ScienceLevelShowerMilitary.SetActive(true);
        yield return new WaitForSeconds(5f);
        OBJ_ScienceLevelShowerMilitary.SetActive(false);
    }
    public void CloseScienceLevelShowerMilitary()
    {
        OBJ_ScienceLevelShowerMilitary.SetActive(false);
    }

    /// <summary>
    /// Hides every military sub-panel so that exactly one can be opened next. It also removes any
    /// temporary staged missile model.
    /// </summary>
    void CloseAllMilitaryTabs()
    {
        OBJ_MilitaryManagementPanel.SetActive(false);
        OBJ_MilitaryDesignPanel.SetActive(false);
        OBJ_TechPanel.SetActive(false);
        OBJ_ArtificialSatellitePanel.SetActive(false);
        OBJ_MilitaryProduceMDMissilePanel.SetActive(false);

        // Unity's == treats a destroyed object as null. Repeated calls therefore skip the Destroy
        // even though the field is not cleared here.
        if(OBJ_StageMissileTemp != null)
        {
            Destroy(OBJ_StageMissileTemp);
        }
    }

    /// <summary>
    /// Opens the military window over the game: it refreshes the three header values, pauses the
    /// game, hides the main camera and basic UI, and finally lands on the missile management tab.
    /// </summary>
    public void OpenMilitaryWindow()
    {
        // OnCloseWindowEvent2 is invoked before anything else is shown, so its listeners run
        // before this window opens.
        OnCloseWindowEvent2.Invoke();
        UpdateMilitaryManagementBudget();
        UpdateMilitaryManagementScienceLevel();
        L_MMilitaryTechPoint.text = Database.instance.arCountryData[Database.instance.myCountryCode].tech.availableTechPoint.ToString("0");

        // Setting gameIsRunning to false pauses the game while the window is open.
        // CloseMilitaryWindow sets it back to true.
        gameIsRunning = false;
        CloseCountryInformationWindow();
        MCamera.gameObject.SetActive(false);
        OBJ_BasicUI.SetActive(false);
        OBJ_MilitaryWindow.SetActive(true);
        // The tab marker is placed at x = -811 on every open, so a reopened window always starts
        // with the marker in that position.
        OBJ_MilitaryTabSelectedEmp.transform.localPosition = new Vector3(-811f, 354.6f, 0f);

        OpenMissileManagementTab();
    }
    /// <summary>
    /// Shows the military budget in millions with up to two decimals. For example, 1,234,567,890
    /// becomes 1234.56789 and is displayed as "M$ 1,234.57".
    /// </summary>
    void UpdateMilitaryManagementBudget()
    {
        double tM = (Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget * 0.000001);
        L_MMilitaryBudget.text = "M$ " + tM.ToString("#,#0.##");
    }
    /// <summary>
    /// Level 0 is special-cased because the "##,#" format prints nothing for zero. Other levels get
    /// group separators, so 1500 shows as "1,500".
    /// </summary>
    void UpdateMilitaryManagementScienceLevel()
    {
        if (Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevel == 0)
        {
            L_MMilitaryScienceLevel.text = "0";
        }
        else
        {
            L_MMilitaryScienceLevel.text = Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevel.ToString("##,#");
        }
    }
    /// <summary>
    /// Public refresh of only the tech-point label, for callers that change availableTechPoint
    /// while the window is open.
    /// </summary>
    public void UpdateMilitaryManagementAvailableTechPoint()
    {
        L_MMilitaryTechPoint.text = Database.instance.arCountryData[Database.instance.myCountryCode].tech.availableTechPoint.ToString("0");
    }
    /// <summary>
    /// Undoes OpenMilitaryWindow: it resumes the game, restores the country information window,
    /// camera and basic UI, and hides the military window.
    /// </summary>
    public void CloseMilitaryWindow()
    {
        gameIsRunning = true;
        OpenCountryInformationWindow();
        OpenRBG2();
        CloseAttackWindow();
        // The slot-order change selection is reset to -1 and the mode is turned off, so reopening
        // the window never resumes a half-finished reorder.
        militaryOrderChage_SelectedOrderNumber = -1;
        militaryOrderChangeMode = false;
        MCamera.gameObject.SetActive(true);
        OBJ_BasicUI.SetActive(true);
        OBJ_MilitaryWindow.SetActive(false);
    }

    /// <summary>
    /// Builds the 20 slot cards of the management list. An open card and a closed card are stacked
    /// at each grid position, and OpenMissileManagementTab later shows one of the two per slot. The
    /// object arrays must hold at least 20 entries.
    /// </summary>
    void InitMissileManagementTab()
    {
        OBJ_MilitaryManagementPanel = GameObject.Find("MilitaryManagePanel");
        OBJ_MilitaryManagementListView = GameObject.Find("MilitaryManageView");
        for (int i = 0; i < 20; i++)
        {
            OBJ_MissileManagementObject[i] = Instantiate(PREF_MissileManageObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
            OBJ_MissileManagementObject[i].transform.parent = OBJ_MilitaryManagementListView.transform;
            // Cards are laid out four per row, 397 apart horizontally and 278 apart vertically.
            // Card 6 is in column 2 of row 1, so it sits at x = -590 + 794 = 204 and y = 320 − 278
            // = 42.
            OBJ_MissileManagementObject[i].transform.localPosition = new Vector3(-590f + 397f * (i % 4), 320f - 278f * (i / 4), 0f);
            OBJ_MissileManagementObject[i].transform.localScale = Vector3.one;

            MilitaryManageObject manageObject = OBJ_MissileManagementObject[i].GetComponent<MilitaryManageObject>();
            manageObject.Init();
            // The card's render child is pushed 13000 units along x. The TEXTURE loaded for slot i
            // from RenderTex/MM/MissileRen{i} is what gets displayed on the card.
            OBJ_MissileManagementObject[i].transform.Find("MilitaryRender").localPosition += new Vector3(13000f, 0f, 0f);
            OBJ_MissileManagementObject[i].transform.Find("MMImage").GetComponent<UITexture>().mainTexture = (Texture)Resources.Load("RenderTex/MM/MissileRen" + i.ToString());
            OBJ_MissileManagementObject[i].transform.Find("MMWaitOrderButton").Find("MMWaitOrderButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("ChangeSlotOrder");
            OBJ_MissileManagementObject[i].transform.Find("MMWaitActiveButton").Find("MMWaitActiveButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("ActivatedInSlot");

            // The frame, left and right highlight objects are cached per slot and start hidden.
            // OpenMissileManagementTab switches them on and off by the same index.
            OBJ_MMHighlight_Frame[i] = OBJ_MissileManagementObject[i].transform.Find("MMFrameHighlight").gameObject;
            OBJ_MMHighlight_Frame[i].SetActive(false);

            OBJ_MMHighlight_Left[i] = OBJ_MissileManagementObject[i].transform.Find("MMWaitOrderButton").Find("MMWaitOrderHighlight").gameObject;
            OBJ_MMHighlight_Left[i].SetActive(false);

            OBJ_MMHighlight_Right[i] = OBJ_MissileManagementObject[i].transform.Find("MMWaitActiveButton").Find("MMWaitActiveHighlight").gameObject;
            OBJ_MMHighlight_Right[i].SetActive(false);
        }
        // Closed cards share the open cards' grid positions and are initialised through InitClosed
        // instead of Init.
        for (int i = 0; i < 20; i++)
        {
            OBJ_MissileManagementObjectClosed[i] = Instantiate(PREF_MissileManageObjectClosed, Vector3.zero, Quaternion.Euler(0, 0, 0));
            OBJ_MissileManagementObjectClosed[i].transform.parent = OBJ_MilitaryManagementListView.transform;
            OBJ_MissileManagementObjectClosed[i].transform.localPosition = new Vector3(-590f + 397f * (i % 4), 320f - 278f * (i / 4), 0f);
            OBJ_MissileManagementObjectClosed[i].transform.localScale = Vector3.one;

            MilitaryManageObject manageObject = OBJ_MissileManagementObjectClosed[i].GetComponent<MilitaryManageObject>();
            manageObject.InitClosed();
        }
    }

    /// <summary>
    /// 경영탭을 엽니다.
    /// </summary>
    void OpenMissileManagementTab()
    {
        // CloseAllMilitaryTabs has just deactivated this panel, so the activeSelf check below
        // passes on every call and the scroll view is reset each time the tab opens.
        CloseAllMilitaryTabs();

        if (OBJ_MilitaryManagementPanel.activeSelf == false)
        {
            // 스크롤 뷰를 리셋합니다.
            OBJ_MilitaryManagementListView.GetComponent<UIScrollView>().ResetPosition();
        }
        OBJ_MilitaryManagementPanel.SetActive(true);
        // Every highlight is cleared first. Only the right-hand highlight is turned back on below,
        // and only for activated missiles.
        for (int i = 0; i < OBJ_MMHighlight_Frame.Length; i++)
        {
            OBJ_MMHighlight_Frame[i].SetActive(false);
            OBJ_MMHighlight_Left[i].SetActive(false);
            OBJ_MMHighlight_Right[i].SetActive(false);
        }

        List<stMissileData> tR = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles;
        int nowIndex = 0;
        // Slots are filled in three passes that share nowIndex. First comes one card per missile,
        // then empty open cards up to GetMaxSlotCount, then closed cards up to 20. If the missile
        // list is already longer than the unlocked count, the second pass does nothing.
        int tSlotUnlockedCount = Database.instance.arCountryData[Database.instance.myCountryCode].tech.GetMaxSlotCount();
        int tActivedCount = 0;

        // 미사일을 표시합니다.
        for (int i = 0; i < tR.Count; i++)
        {
            stMissileData tD = tR[i];

            // tActivedCount counts the activated missiles seen so far. For activated, inactive,
            // activated missiles the slot labels read "1", "-", "2".
            if (tD.isActivated == true)
            {
                tActivedCount++;
            }

            OBJ_MissileManagementObject[i].SetActive(true);
            OBJ_MissileManagementObjectClosed[i].SetActive(false);
            MilitaryManageObject tM = OBJ_MissileManagementObject[i].GetComponent<MilitaryManageObject>();
            tM.orderNum = i;
            tM.SetName(tD.missileName);
            tM.SetAttack(tD.GetEachDamage());
            tM.SetRange(tD.GetRange());
            tM.SetSpeed(tD.GetEachSpeed());
            tM.SetCount(tD.count);
            tM.SetRadiation(tD.GetEachRadiation());
            tM.SetImage(RO.militaryManagementMissileRender[i]);
            // The previously shown model is removed before a new one is assembled from the head,
            // fuel and engine part prefabs. This keeps only one model per card.
            tM.DestoryShowingMissile();
            tM.SetCamera(AssemblePartsTest(RO.GetPartPrefabByCode(tD.PartHead.code), RO.GetPartPrefabByCode(tD.PartFuel.code), RO.GetPartPrefabByCode(tD.PartEngine.code)));

            tM.SetSlotNumber(tD.isActivated == true ? tActivedCount.ToString() : "-");
            // A positive countToProduce shows the producing label with the remaining count in
            // green. Zero or a negative value shows the not-producing label in beige.
            if (tD.countToProduce > 0)
            {
                tM.SetProductionStatus(LocalizationUI.GetItem("MilitaryMissileStatusProducing") + " : " + tD.countToProduce.ToString(), new Color32(0, 255, 107, 255));
            }
            else
            {
                tM.SetProductionStatus(LocalizationUI.GetItem("MilitaryMissileStatusNotProducing"), new Color32(167, 148, 114, 255));
            }

            // The right-hand highlight mirrors isActivated. It reads the same list element as tD,
            // through Database again.
            if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[i].isActivated == true)
            {
                // 발사대 안에 들어있는 상태입니다.
                OBJ_MMHighlight_Right[i].SetActive(true);
            }
            else
            {
                OBJ_MMHighlight_Right[i].SetActive(false);
            }
            nowIndex++;
        }

        // Unlocked slots without a missile get an empty card with blank stats, a "-" slot number
        // and no production status.
        for (int i = nowIndex; i < tSlotUnlockedCount; i++)
        {
            OBJ_MissileManagementObject[i].SetActive(true);
            OBJ_MissileManagementObjectClosed[i].SetActive(false);
            MilitaryManageObject tM = OBJ_MissileManagementObject[i].GetComponent<MilitaryManageObject>();
            tM.orderNum = i;
            tM.SetName(LocalizationUI.GetItem("EmptySlot"));
            tM.SetAttackEmpty();
            tM.SetRangeEmpty();
            tM.SetSpeedEmpty();
            tM.SetCountEmpty();
            tM.SetRadiationEmpty();
            tM.SetSlotNumber("-");
            tM.SetProductionStatus(string.Empty, ColorBeigeFont);
            nowIndex++;
        }

        // Locked slots tell the player which level of tech 105 opens them. "@1" is replaced with
        // that tech's name and "@2" with the level stored for the slot index in
        // dicRequiredTech105BySlotIndex.
        string tM2 = LocalizationUI.dicTechName[105];
        for (int i = nowIndex; i < 20; i++)
        {
            OBJ_MissileManagementObjectClosed[i].SetActive(true);
            OBJ_MissileManagementObject[i].SetActive(false);
            MilitaryManageObject tM = OBJ_MissileManagementObjectClosed[i].GetComponent<MilitaryManageObject>();
            tM.SetClosedLabel(LocalizationUI.GetItem("RequiredTechLevel").Replace("@1", tM2).Replace("@2", StaticData.dicRequiredTech105BySlotIndex[i].ToString()));
            nowIndex++;
        }
    }

    /// <summary>
    /// 미사일개발탭 초기화
    /// </summary>
    void InitMissileDesignTab()
    {
        // Finds and caches the design tab's labels, part images, name input and stage group, and
        // pre-builds four card variants per design slot. It then hides the tab, so, like the other
        // initializers, it must run while the tab's objects are still active.
        OBJ_MilitaryDesignPanel = GameObject.Find("MilitaryDesignPanel");
        OBJ_MilitaryDesignListView = GameObject.Find("MilitaryDesignListView");
        L_DesignSelectedMissileStats = GameObject.Find("MilitaryDesignAssStats").GetComponent<UILabel>();
        L_DesignSelectedMissileWarheadStats = GameObject.Find("MilitaryDesignPartOpenButtonStatsWH").GetComponent<UILabel>();
        L_DesignSelectedMissileFuelStats = GameObject.Find("MilitaryDesignPartOpenButtonStatsFB").GetComponent<UILabel>();
        L_DesignSelectedMissileEngineStats = GameObject.Find("MilitaryDesignPartOpenButtonStatsEN").GetComponent<UILabel>();
        L_DesignSelectedMissileWarheadPartName = GameObject.Find("MilitaryDesignPartOpenTitleWH").GetComponent<UILabel>();
        L_DesignSelectedMissileFuelPartName = GameObject.Find("MilitaryDesignPartOpenTitleFB").GetComponent<UILabel>();
        L_DesignSelectedMissileEnginePartName = GameObject.Find("MilitaryDesignPartOpenTitleEN").GetComponent<UILabel>();
        S_DesignSelectedPartWarheadImage = GameObject.Find("MilitaryDesignPartOpenImageWH").GetComponent<UITexture>();
        S_DesignSelectedPartFuelImage = GameObject.Find("MilitaryDesignPartOpenImageFB").GetComponent<UITexture>();
        S_DesignSelectedPartEngineImage = GameObject.Find("MilitaryDesignPartOpenImageEN").GetComponent<UITexture>();

        GameObject.Find("MilitaryDesignProduceOpenButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("MilitaryMissileProduceOpenButton");
        GameObject.Find("MilitaryDesignPartOpenBottomTitleWH").GetComponent<UILabel>().text = LocalizationUI.GetItem("MilitaryReplacePartWH");
        GameObject.Find("MilitaryDesignPartOpenBottomTitleFB").GetComponent<UILabel>().text = LocalizationUI.GetItem("MilitaryReplacePartFB");
        GameObject.Find("MilitaryDesignPartOpenBottomTitleEN").GetComponent<UILabel>().text = LocalizationUI.GetItem("MilitaryReplacePartEN");

        OBJ_DesignStageGroup = GameObject.Find("MilitaryDesignStageGroup");
        OBJ_DesignStagePosition = GameObject.Find("MilitaryDesignStagePosition");
        // The stage group is hidden right after it is found, so later code reaches it only through
        // OBJ_DesignStageGroup.
        OBJ_DesignStageGroup.SetActive(false);

        Input_MissileNameChanger = GameObject.Find("MilitaryDesignAssMissileNameInput").GetComponent<UIInput>();
        // The name input starts empty each time the tab is initialised.
        Input_MissileNameChanger.value = string.Empty;

        // For each design slot, four cards are created at the same x = -431 + 288 × i: normal,
        // "new", closed and empty. Slot 2, for example, is at x = 145. All four start hidden so
        // later code can show one per slot. The three variant arrays are indexed by the same i and
        // must be at least as long as OBJ_DesignGroupObject.
        for (int i = 0; i < OBJ_DesignGroupObject.Length; i++)
        {
            OBJ_DesignGroupObject[i] = Instantiate(PREF_DesignGroupObject, Vector3.zero, Quaternion.Euler(0, 0, 0));
            OBJ_DesignGroupObject[i].transform.localPosition = new Vector3(-431f + 288f * i, 1f, 0f);
            OBJ_DesignGroupObject[i].transform.parent = OBJ_MilitaryDesignListView.transform;
            OBJ_DesignGroupObject[i].transform.localScale = Vector3.one;
            // Only the normal card gets a DesignGroupObject.Init call and a cached highlight. The
            // other variants receive at most a localized label.
            OBJ_DesignGroupObject[i].GetComponent<DesignGroupObject>().Init();

            OBJ_DesignGroupObjectHighlight[i] = OBJ_DesignGroupObject[i].transform.Find("DesignHighlight").gameObject;
            OBJ_DesignGroupObjectHighlight[i].SetActive(false);

            OBJ_DesignGroupObject[i].SetActive(false);

            OBJ_DesignGroupObjectNew[i] = Instantiate(PREF_DesignGroupObjectNew, Vector3.zero, Quaternion.Euler(0, 0, 0));
            OBJ_DesignGroupObjectNew[i].transform.localPosition = new Vector3(-431f + 288f * i, 1f, 0f);
            OBJ_DesignGroupObjectNew[i].transform.parent = OBJ_MilitaryDesignListView.transform;
            OBJ_DesignGroupObjectNew[i].transform.localScale = Vector3.one;
            OBJ_DesignGroupObjectNew[i].transform.Find("DesignNewLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("DesignNewMissile");
            OBJ_DesignGroupObjectNew[i].SetActive(false);

            OBJ_DesignGroupObjectClosed[i] = Instantiate(PREF_DesignGroupObjectClosed, Vector3.zero, Quaternion.Euler(0, 0, 0));
            OBJ_DesignGroupObjectClosed[i].transform.localPosition = new Vector3(-431f + 288f * i, 1f, 0f);
            OBJ_DesignGroupObjectClosed[i].transform.parent = OBJ_MilitaryDesignListView.transform;
            OBJ_DesignGroupObjectClosed[i].transform.localScale = Vector3.one;
            OBJ_DesignGroupObjectClosed[i].SetActive(false);

            OBJ_DesignGroupObjectEmpty[i] = Instantiate(PREF_DesignGroupObjectEmpty, Vector3.zero, Quaternion.Euler(0, 0, 0));
            OBJ_DesignGroupObjectEmpty[i].transform.localPosition = new Vector3(-431f + 288f * i, 1f, 0f);
            OBJ_DesignGroupObjectEmpty[i].transform.parent = OBJ_MilitaryDesignListView.transform;
            OBJ_DesignGroupObjectEmpty[i].transform.localScale = Vector3.one;
            OBJ_DesignGroupObjectEmpty[i].transform.Find("DesignEmptyLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("EmptySlot");
            OBJ_DesignGroupObjectEmpty[i].SetActive(false);
        }

        // Adds 20 background pieces under the background group, spaced 4.914969 apart along x.
        // Each has the same scale and is tilted −12 degrees.
        GameObject tM = GameObject.Find("MilitaryDesignMissileBackgroundGroup");
        for (int i = 0; i < 20; i++)
        {
            GameObject tMBG = Instantiate(PREF_DesignMissileBackground, Vector3.zero, Quaternion.Euler(0, 0, 0));
            tMBG.transform.parent = tM.transform;
            tMBG.transform.localScale = new Vector3(0.8846947f, 1.67109f, 0f);
            tMBG.transform.localPosition = new Vector3(4.914969f * i, 0f, 0f);
            tMBG.transform.localRotation = Quaternion.Euler(0f, 0f, -12f);
        }

        OBJ_PartChangeAskPanel = GameObject.Find("MilitaryDesignPartChangeOpenAskPanel");
        // The confirmation text joins two localized messages with a newline. The panel is then
        // hidden until a part change is requested.
        GameObject.Find("PartChangeOpenAskText").GetComponent<UILabel>().text = LocalizationUI.GetItem("PartChangeMessage1") + "\n" + LocalizationUI.GetItem("PartChangeMessage2");
        GameObject.Find("PartChangeOpenAskOkayButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Okay");
        GameObject.Find("PartChangeOpenAskNoButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Cancel");
        OBJ_PartChangeAskPanel.SetActive(false);

        // The design panel is hidden last, after every lookup that depends on it being active.
        OBJ_MilitaryDesignPanel.SetActive(false);
    }
}

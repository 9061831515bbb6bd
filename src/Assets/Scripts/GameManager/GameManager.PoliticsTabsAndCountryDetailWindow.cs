/*
 * Builds and refreshes the politics tabs (political system and official language) and sets up the
 * country detail window with its budget panel, all as part of the GameManager class. The two tab
 * openers show one of three panels and hide the other two, reset scroll views, and refill the
 * bottom labels from the player's entry in Database.instance.arCountryData. Picking a language is
 * a two-step flow: LangCodeSelected stores the code in selectedLanguageToChange and lists the
 * countries that speak it, then LanguageChangeConfirm writes the code to the player's country.
 * InitCountryDetailWindow finds its widgets by name, calls InitCDBudgetPanel to create seven
 * budget groups indexed by budget code 0 to 6, and hides the window last, because GameObject.Find
 * cannot see inactive objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public partial class GameManager : MonoBehaviour
{
    #region PoliticalSystemVariables
    /// <summary>
    /// Shows only the political system panel and marks which system row matches the player's
    /// current politicalSystemCode.
    /// </summary>
    private void OpenPoliticalSystemTab()
    {
        OBJ_LangSelectionPanel.SetActive(false);
        OBJ_PoliticalSystemPanel.SetActive(true);
        OBJ_DomesticLawPanel.SetActive(false);
        OBJ_PoliticalSystemView.GetComponent<UIScrollView>().ResetPosition(); //체크박스 ui 초기화
        // Each child of the view must have a "PSystemAdoptButton" child whose psCode identifies a
        // system. Only a matching row is lit and labelled as adopted. For example, with
        // politicalSystemCode 2, the row with psCode 2 lights up and every other row is switched
        // off.
        for (int i = 0; i < OBJ_PoliticalSystemView.transform.childCount; i++)
        {
            if (OBJ_PoliticalSystemView.transform.GetChild(i).Find("PSystemAdoptButton").GetComponent<PoliticalSystemAdoptButton>().psCode == Database.instance.arCountryData[Database.instance.myCountryCode].politicalSystemCode)
            {
                OBJ_PoliticalSystemView.transform.GetChild(i).Find("PSystemAdoptButton").GetComponent<PoliticalSystemAdoptButton>().LightOn();
                OBJ_PoliticalSystemView.transform.GetChild(i).Find("PSystemAdoptButton").GetComponent<PoliticalSystemAdoptButton>().LabelToAdopted();

            }
            else
            {

                OBJ_PoliticalSystemView.transform.GetChild(i).Find("PSystemAdoptButton").GetComponent<PoliticalSystemAdoptButton>().LightOff();
                OBJ_PoliticalSystemView.transform.GetChild(i).Find("PSystemAdoptButton").GetComponent<PoliticalSystemAdoptButton>().LabelToNotAdopted();
            }
        }

        // The bottom summary is refreshed on every open, so it matches the system stored in the
        // database.
        UpdatePolMineBottom();
    }

    #endregion

    #region LangSelectionVariables
    /// <summary>
    /// Shows only the language panel, clears any earlier selection state and refreshes the bottom
    /// summary of the player's official language.
    /// </summary>
    public void OpenLangSelectionTab()
    {
        OBJ_LangSelectionPanel.SetActive(true);
        OBJ_PoliticalSystemPanel.SetActive(false);
        OBJ_DomesticLawPanel.SetActive(false);

        OBJ_LangView.GetComponent<UIScrollView>().ResetPosition(); //체크박스 ui 초기화
        OBJ_LangUserView.GetComponent<UIScrollView>().ResetPosition(); //체크박스 ui 초기화

        // The country count header stays blank until LangCodeSelected fills it for a chosen
        // language.
        L_LangUseCountryTop.text = string.Empty;

        
        int curLangCode = Database.instance.arCountryData[Database.instance.myCountryCode].languageCode;

        L_LangSelectionLeftTitle.text = LocalizationUI.GetItem("OfficalLanguageTitle");

        // SendMessage calls LightOff on whatever components each language entry carries, which
        // removes every highlight.
        for (int i = 0; i < OBJ_LangView.transform.childCount; i++)
        {
            OBJ_LangView.transform.GetChild(i).SendMessage("LightOff");
        }

        // These labels are looked up again on each open, and they must be assigned before
        // UpdateMyLangBottom writes to them.
        L_LangSelectionBottomTitle = GameObject.Find("LangMineTitle").GetComponent<UILabel>();
        L_LangSelectionBottomEffect = GameObject.Find("LangMineEffect").GetComponent<UILabel>();


        UpdateMyLangBottom();


    }

    /// <summary>
    /// Writes "&lt;localized title&gt; : &lt;language name&gt;" for the player's current
    /// languageCode and a fixed localized bonus description.
    /// </summary>
    private void UpdateMyLangBottom()
    {
        L_LangSelectionBottomTitle.text = LocalizationUI.GetItem("MyCountryOfficialLanguage") + " : " + LocalizationUI.GetLangByCode(Database.instance.arCountryData[Database.instance.myCountryCode].languageCode);
        L_LangSelectionBottomEffect.text = LocalizationUI.GetItem("LanguageFriendshipBonus");
    }

    /// <summary>
    /// Fills the political system summary: the name of the current system, then its effect text
    /// from GetPolEffectString_Horizontal.
    /// </summary>
    private void UpdatePolMineBottom()
    {
        L_PolMine.text = LocalizationUI.GetItem("MyPoliticalSystemTitle") + " : " + LocalizationUI.dicPoliticalSystemName[Database.instance.arCountryData[Database.instance.myCountryCode].politicalSystemCode];
        // "[A79472]" and "[-]" are NGUI label color tags. The first colors the "Effect" word, and
        // the second restores the previous color before the effect text.
        L_PolMineEffect.text = "[A79472]" + LocalizationUI.GetItem("Effect") +"[-] : " + GetPolEffectString_Horizontal(Database.instance.arCountryData[Database.instance.myCountryCode].politicalSystemCode);
    }

    /// <summary>
    /// Called when a language entry is chosen. It records the code and rebuilds the list of
    /// countries that use that language.
    /// </summary>
    public void LangCodeSelected(int langCode, GameObject obj) 
    {
        // Kept so that LanguageChangeConfirm can apply this choice later.
        selectedLanguageToChange = langCode;

        OBJ_LangUserView.GetComponent<UIScrollView>().ResetPosition(); //체크박스 ui 초기화

        // Every entry is switched off here, the chosen one included.
        for (int i = 0; i < OBJ_LangView.transform.childCount; i++)
        {
            OBJ_LangView.transform.GetChild(i).SendMessage("LightOff");
        }

        // Collects country indices whose languageCode matches and whose status is Independent or
        // Puppet. Countries with any other status are left out of the list and the count. The
        // index doubles as the country code.
        List<int> langCountryList = new List<int>();
        for (int i = 0; i < Database.instance.arCountryData.Length; i++)
        {
            if (Database.instance.arCountryData[i].languageCode == langCode)
            {
                if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Independent ||
                    Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet)
                {
                    langCountryList.Add(i);
                }
            }
        }



        // The header shows the localized caption followed by the number of matches, e.g. "...(3)"
        // when three countries qualify.
        L_LangUseCountryTop.text = LocalizationUI.GetItem("LanguageSpokenCountry") + "(" + langCountryList.Count.ToString() + ")";

        // Every pooled row is hidden first, so rows left over from an earlier selection with more
        // countries disappear.
        for (int i = 0; i < listLangUseGroup.Count; i++)
        {
            listLangUseGroup[i].SetActive(false);
        }

        // Rows come from the preallocated listLangUseGroup. Its indexer throws if more countries
        // match than the list holds rows.
        for (int i = 0; i < langCountryList.Count; i++)
        {
            // The flag sprite is named after the country index as a string, e.g. country 12 uses
            // sprite "12".
            listLangUseGroup[i].gameObject.transform.Find("LangUseFlag").GetComponent<UISprite>().spriteName = langCountryList[i].ToString();
            listLangUseGroup[i].gameObject.transform.Find("LangUseCountryName").GetComponent<UILabel>().text = Database.instance.arCountryData[langCountryList[i]].countryName;
           

            // Rows stack downward 58 units apart from y = 292. Row 0 sits at 350-58 = 292, row 1
            // at 234, and row 2 at 176.
            listLangUseGroup[i].transform.localPosition = new Vector3(0, 0f + 350f - 58 - 58 * i, 0f);

            listLangUseGroup[i].SetActive(true);

        }

    }

    /// <summary>
    /// Applies the language chosen in LangCodeSelected to the player's country, reports it, and
    /// redraws the tab.
    /// </summary>
    public void LanguageChangeConfirm()
    {
        Database.instance.arCountryData[Database.instance.myCountryCode].languageCode = selectedLanguageToChange;
        // The localized message has an "@1" placeholder, which is replaced by the new language's
        // name before it is shown through OpenWrongWindowUI.
        OpenWrongWindowUI(LocalizationUI.GetItem("OfficialLanguageChangedUI").Replace("@1", LocalizationUI.GetLangByCode(selectedLanguageToChange)));
        // Reopening the tab refreshes the bottom label with the new language and clears the
        // highlights and the country count header.
        OpenLangSelectionTab();
    }


    #endregion

    #region CountryDetailWindowVariables
    /// <summary>
    /// Finds and labels the country detail window's widgets, builds its sub-panels, and then hides
    /// the window.
    /// </summary>
    private void InitCountryDetailWindow()
    {
        // GameObject.Find returns only active objects, so every lookup in this method must run
        // before the window is deactivated at the end.
        OBJ_CountryDetailWindow = GameObject.Find("CountryDetailWindow");
        GameObject.Find("CountryDetailTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("CountryDetailWindowTitle");
        OBJ_CountryDetailPanel = GameObject.Find("CountryDetailPanel");
        OBJ_CountryDetailBudgetView = GameObject.Find("CDBudgetView");
        OBJ_CountryDetailTabEmp = GameObject.Find("CDTabSelectedEmp");
        GameObject.Find("CDBudgetTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("MilitaryBudget");
        GameObject.Find("CDScLvTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("ScienceLevel");
        GameObject.Find("CDTabButtonLabel0").GetComponent<UILabel>().text = LocalizationUI.GetItem("CountryDetailTabButton0");
        GameObject.Find("CDTabButtonLabel1").GetComponent<UILabel>().text = LocalizationUI.GetItem("CountryDetailTabButton1");
        GameObject.Find("CDTabButtonLabel2").GetComponent<UILabel>().text = LocalizationUI.GetItem("CountryDetailTabButton2");
        L_CountryDetail_MilitaryBudget = GameObject.Find("CDBudgetNum").GetComponent<UILabel>();
        L_CountryDetail_ScienceLevel = GameObject.Find("CDScLvNum").GetComponent<UILabel>();

        OBJ_ScienceLevelShowerCountryDetail = GameObject.Find("ScienceLevelShowerCD");
        L_ScienceLevelShowerCountryDetail = GameObject.Find("ScienceLevelShowerCDLabel").GetComponent<UILabel>();
        // The science level popup starts hidden. ShowScienceLevelShowerCountryDetail shows it on
        // demand.
        OBJ_ScienceLevelShowerCountryDetail.SetActive(false);
        // InitCDBudgetPanel is called before the window is hidden, because its own GameObject.Find
        // calls need the hierarchy to be active.
        InitCDBudgetPanel();
        InitCountryDetailPanel();
        InitBudgetDetailPanel();
        // The window is hidden only after all its children have been found and cached in fields.
        OBJ_CountryDetailWindow.SetActive(false);
    }

    /// <summary>
    /// Shows the science progress text, then shows the popup for five seconds.
    /// </summary>
    public void ShowScienceLevelShowerCountryDetail()
    {
        // The threshold grows with the level: 400 + level*100. At level 3 with 250.4 points
        // stacked, the text reads "+1p : 250/700", because "0" formatting rounds to a whole
        // number.
        L_ScienceLevelShowerCountryDetail.text = "+1p : " + Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevelPointStacked.ToString("0") + "/" + (400 + Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevel * 100).ToString();

        // Each call starts a new coroutine. An earlier one that is still running can hide the
        // popup before the later call's five seconds have passed.
        StartCoroutine(ShowScienceLevelShowerCountryDetailCo());

    }

    /// <summary>
    /// Activates the popup, waits five seconds of scaled game time, then deactivates it.
    /// </summary>
    private IEnumerator ShowScienceLevelShowerCountryDetailCo()
    {
        OBJ_ScienceLevelShowerCountryDetail.SetActive(true);
        yield return new WaitForSeconds(5);
        OBJ_ScienceLevelShowerCountryDetail.SetActive(false);
    }

    /// <summary>
    /// Hides the popup at once. A running coroutine will still set it inactive later, which has no
    /// further effect.
    /// </summary>
    public void CloseScienceLevelShowerCountryDetail()
    {
        OBJ_ScienceLevelShowerCountryDetail.SetActive(false);
    }

    /// <summary>
    /// Creates one budget group per budget code from a single prefab and wires its widgets into
    /// arrays that share that index. Index 0 is Military, 1 Education, 2 Environment, 3 Science, 4
    /// AntiCorruption, 5 Welfare, and 6 International aid.
    /// </summary>
    private void InitCDBudgetPanel()
    {
        OBJ_BudgetPanel = GameObject.Find("CDBudgetPanel");
        // Resize creates or grows the hold button array to seven slots. SL_ShareSlider,
        // L_BudgetShare, CDBG and L_BudgetLegendShare are not resized here, so they must already
        // have at least seven elements.
        Array.Resize(ref OBJ_BudgetShareHoldButton, 7);

        GameObject.Find("ReleaseAllBudgetHoldLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("HoldBudgetReleaseAllButton");

       

        #region Military
        // Group 0 (Military). The groups sit 440 units apart along x: -564, -124, 316, 756, 1196,
        // 1636 and 2076.
        GameObject clone0 = GameObject.Instantiate(PREF_CountryDetailBudgetGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
        clone0.transform.Find("CDBudgetName").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("Military_Name");
        clone0.transform.Find("CDBudgetText").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("Military_Content");
        // Setting transform.parent keeps the world transform, so the local scale and position are
        // set afterwards to place the clone inside the view.
        clone0.transform.parent = OBJ_CountryDetailBudgetView.transform;
        clone0.transform.localScale = Vector3.one;
        clone0.transform.localPosition = new Vector3(-564F, 0, 0);
        // Each budget's slider bar gets its own color so the groups can be told apart.
        clone0.transform.Find("CDBudgetSlider").Find("CDBudgetBar").GetComponent<UISprite>().color = (Color)new Color32(0, 255, 0, 255);
       
        
        
        // Slot 0 of every per-budget array points at this clone's widgets, so later code can reach
        // the Military group by index alone.
        OBJ_BudgetShareHoldButton[0] = clone0.transform.Find("CDBudgetHoldButton").gameObject;
        SL_ShareSlider[0] = clone0.transform.Find("CDBudgetSlider").GetComponent<UISlider>();
        L_BudgetShare[0] = clone0.transform.Find("CDBudgetRate").GetComponent<UILabel>();
        // The group and its hold button both carry budget code 0, which ties their events back to
        // these array slots.
        clone0.GetComponent<CountryDetailBudgetGroup>().budgetCode = 0; //이 프리팹이 몇번 Budget 책임지는 프리팹인지 지정
        clone0.transform.Find("CDBudgetHoldButton").GetComponent<CountryDetailBudgetHoldButton>().budgetCode = 0;
        CDBG[0] = clone0.GetComponent<CountryDetailBudgetGroup>();
        clone0.transform.Find("CDbudgetHoldButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Hold");
        #endregion

        #region Education
        // Group 1 (Education) follows the same wiring pattern at x = -124.
        GameObject clone1 = GameObject.Instantiate(PREF_CountryDetailBudgetGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
        clone1.transform.Find("CDBudgetName").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("Education_Name");
        clone1.transform.Find("CDBudgetText").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("Education_Content");
        clone1.transform.parent = OBJ_CountryDetailBudgetView.transform;
        clone1.transform.localScale = Vector3.one;
        clone1.transform.localPosition = new Vector3(-124F, 0, 0);
        clone1.transform.Find("CDBudgetSlider").Find("CDBudgetBar").GetComponent<UISprite>().color = (Color)new Color32(10, 104, 184, 255);
        OBJ_BudgetShareHoldButton[1] = clone1.transform.Find("CDBudgetHoldButton").gameObject;
        SL_ShareSlider[1] = clone1.transform.Find("CDBudgetSlider").GetComponent<UISlider>();
        L_BudgetShare[1] = clone1.transform.Find("CDBudgetRate").GetComponent<UILabel>();
        clone1.GetComponent<CountryDetailBudgetGroup>().budgetCode = 1;
        clone1.transform.Find("CDBudgetHoldButton").GetComponent<CountryDetailBudgetHoldButton>().budgetCode = 1;
        CDBG[1] = clone1.GetComponent<CountryDetailBudgetGroup>();
        clone1.transform.Find("CDbudgetHoldButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Hold");
        #endregion

        #region Environment
        // Group 2 (Environment), at x = 316.
        GameObject clone2 = GameObject.Instantiate(PREF_CountryDetailBudgetGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
        clone2.transform.Find("CDBudgetName").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("Environment_Name");
        clone2.transform.Find("CDBudgetText").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("Environment_Content");
        clone2.transform.parent = OBJ_CountryDetailBudgetView.transform;
        clone2.transform.localScale = Vector3.one;
        clone2.transform.localPosition = new Vector3(316F, 0, 0);
        clone2.transform.Find("CDBudgetSlider").Find("CDBudgetBar").GetComponent<UISprite>().color = (Color)new Color32(221, 211, 151, 255);
        OBJ_BudgetShareHoldButton[2] = clone2.transform.Find("CDBudgetHoldButton").gameObject;
        SL_ShareSlider[2] = clone2.transform.Find("CDBudgetSlider").GetComponent<UISlider>();
        L_BudgetShare[2] = clone2.transform.Find("CDBudgetRate").GetComponent<UILabel>();
        clone2.GetComponent<CountryDetailBudgetGroup>().budgetCode = 2;
        clone2.transform.Find("CDBudgetHoldButton").GetComponent<CountryDetailBudgetHoldButton>().budgetCode = 2;
        CDBG[2] = clone2.GetComponent<CountryDetailBudgetGroup>();
        clone2.transform.Find("CDbudgetHoldButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Hold");
        #endregion

        #region Science
        // Group 3 (Science), at x = 756.
        GameObject clone3 = GameObject.Instantiate(PREF_CountryDetailBudgetGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
        clone3.transform.Find("CDBudgetName").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("Science_Name");
        clone3.transform.Find("CDBudgetText").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("Science_Content");
        clone3.transform.parent = OBJ_CountryDetailBudgetView.transform;
        clone3.transform.localScale = Vector3.one;
        clone3.transform.localPosition = new Vector3(756F, 0, 0);
        clone3.transform.Find("CDBudgetSlider").Find("CDBudgetBar").GetComponent<UISprite>().color = (Color)new Color32(130, 14, 204, 255);
        OBJ_BudgetShareHoldButton[3] = clone3.transform.Find("CDBudgetHoldButton").gameObject;
        SL_ShareSlider[3] = clone3.transform.Find("CDBudgetSlider").GetComponent<UISlider>();
        L_BudgetShare[3] = clone3.transform.Find("CDBudgetRate").GetComponent<UILabel>();
        clone3.GetComponent<CountryDetailBudgetGroup>().budgetCode = 3;
        clone3.transform.Find("CDBudgetHoldButton").GetComponent<CountryDetailBudgetHoldButton>().budgetCode = 3;
        CDBG[3] = clone3.GetComponent<CountryDetailBudgetGroup>();
        clone3.transform.Find("CDbudgetHoldButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Hold");
        #endregion

        #region AntiCorruption
        // Group 4 (AntiCorruption), at x = 1196.
        GameObject clone4 = GameObject.Instantiate(PREF_CountryDetailBudgetGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
        clone4.transform.Find("CDBudgetName").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("AntiCorruption_Name");
        clone4.transform.Find("CDBudgetText").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("AntiCorruption_Content");
        clone4.transform.parent = OBJ_CountryDetailBudgetView.transform;
        clone4.transform.localScale = Vector3.one;
        clone4.transform.localPosition = new Vector3(1196F, 0, 0);
        clone4.transform.Find("CDBudgetSlider").Find("CDBudgetBar").GetComponent<UISprite>().color = (Color)new Color32(248, 13, 173, 255);
        OBJ_BudgetShareHoldButton[4] = clone4.transform.Find("CDBudgetHoldButton").gameObject;
        SL_ShareSlider[4] = clone4.transform.Find("CDBudgetSlider").GetComponent<UISlider>();
        L_BudgetShare[4] = clone4.transform.Find("CDBudgetRate").GetComponent<UILabel>();
        clone4.GetComponent<CountryDetailBudgetGroup>().budgetCode = 4;
        clone4.transform.Find("CDBudgetHoldButton").GetComponent<CountryDetailBudgetHoldButton>().budgetCode = 4;
        CDBG[4] = clone4.GetComponent<CountryDetailBudgetGroup>();
        clone4.transform.Find("CDbudgetHoldButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Hold");
        #endregion

        #region Welfare
        // Group 5 (Welfare), at x = 1636.
        GameObject clone5 = GameObject.Instantiate(PREF_CountryDetailBudgetGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
        clone5.transform.Find("CDBudgetName").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("Welfare_Name");
        clone5.transform.Find("CDBudgetText").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("Welfare_Content");
        clone5.transform.parent = OBJ_CountryDetailBudgetView.transform;
        clone5.transform.localScale = Vector3.one;
        clone5.transform.localPosition = new Vector3(1636F, 0, 0);
        clone5.transform.Find("CDBudgetSlider").Find("CDBudgetBar").GetComponent<UISprite>().color = (Color)new Color32(255, 132, 0, 255);
        OBJ_BudgetShareHoldButton[5] = clone5.transform.Find("CDBudgetHoldButton").gameObject;
        SL_ShareSlider[5] = clone5.transform.Find("CDBudgetSlider").GetComponent<UISlider>();
        L_BudgetShare[5] = clone5.transform.Find("CDBudgetRate").GetComponent<UILabel>();
        clone5.GetComponent<CountryDetailBudgetGroup>().budgetCode = 5;
        clone5.transform.Find("CDBudgetHoldButton").GetComponent<CountryDetailBudgetHoldButton>().budgetCode = 5;
        CDBG[5] = clone5.GetComponent<CountryDetailBudgetGroup>();
        clone5.transform.Find("CDbudgetHoldButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Hold");
        #endregion

        #region International
        // Group 6 (International aid), at x = 2076. Its text keys use the "InternationalAid"
        // prefix.
        GameObject clone6 = GameObject.Instantiate(PREF_CountryDetailBudgetGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
        clone6.transform.Find("CDBudgetName").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("InternationalAid_Name");
        clone6.transform.Find("CDBudgetText").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("InternationalAid_Content");
        clone6.transform.parent = OBJ_CountryDetailBudgetView.transform;
        clone6.transform.localScale = Vector3.one;
        clone6.transform.localPosition = new Vector3(2076F, 0, 0);
        clone6.transform.Find("CDBudgetSlider").Find("CDBudgetBar").GetComponent<UISprite>().color = (Color)new Color32(49, 49, 49, 255);
        OBJ_BudgetShareHoldButton[6] = clone6.transform.Find("CDBudgetHoldButton").gameObject;
        SL_ShareSlider[6] = clone6.transform.Find("CDBudgetSlider").GetComponent<UISlider>();
        L_BudgetShare[6] = clone6.transform.Find("CDBudgetRate").GetComponent<UILabel>();
        clone6.GetComponent<CountryDetailBudgetGroup>().budgetCode = 6;
        clone6.transform.Find("CDBudgetHoldButton").GetComponent<CountryDetailBudgetHoldButton>().budgetCode = 6;
        CDBG[6] = clone6.GetComponent<CountryDetailBudgetGroup>();
        clone6.transform.Find("CDbudgetHoldButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Hold");
        #endregion

       


        // The graph pieces "Graph0" to "Graph6" under "CDBudgetGraph" are cached in budget code
        // order, so OBJ_ShareGraph[i] belongs to the same budget as SL_ShareSlider[i].
        Array.Resize(ref OBJ_ShareGraph, 7);
        for(int i = 0; i < OBJ_ShareGraph.Length; i++)
        {
            GameObject g = GameObject.Find("CDBudgetGraph").transform.Find("Graph" + i.ToString()).gameObject;
            OBJ_ShareGraph[i] = g;
        }
        // The same graph object is reached here through OBJ_BudgetPanel's children rather than a
        // scene-wide search.
        Transform pieLegendForBudgetRoot = OBJ_BudgetPanel.transform.Find("CDBudgetGraph");
       
        // The legend share labels follow the same 0 to 6 budget order as the sliders and graph
        // pieces.
        L_BudgetLegendShare[0] = pieLegendForBudgetRoot.Find("Legend0").Find("LegendShare").GetComponent<UILabel>();
        L_BudgetLegendShare[1] = pieLegendForBudgetRoot.Find("Legend1").Find("LegendShare").GetComponent<UILabel>();
        L_BudgetLegendShare[2] = pieLegendForBudgetRoot.Find("Legend2").Find("LegendShare").GetComponent<UILabel>();
        L_BudgetLegendShare[3] = pieLegendForBudgetRoot.Find("Legend3").Find("LegendShare").GetComponent<UILabel>();
        L_BudgetLegendShare[4] = pieLegendForBudgetRoot.Find("Legend4").Find("LegendShare").GetComponent<UILabel>();
        L_BudgetLegendShare[5] = pieLegendForBudgetRoot.Find("Legend5").Find("LegendShare").GetComponent<UILabel>();
        L_BudgetLegendShare[6] = pieLegendForBudgetRoot.Find("Legend6").Find("LegendShare").GetComponent<UILabel>();



        // The legend names are filled from the same localization keys as the group names, so the
        // legend and the groups stay in step.
        GameObject legendRoot = GameObject.Find("CDBudgetGraph");
        legendRoot.transform.Find("Legend0").Find("LegendName").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("Military_Name");
        legendRoot.transform.Find("Legend1").Find("LegendName").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("Education_Name");
        legendRoot.transform.Find("Legend2").Find("LegendName").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("Environment_Name");
        legendRoot.transform.Find("Legend3").Find("LegendName").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("Science_Name");
        legendRoot.transform.Find("Legend4").Find("LegendName").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("AntiCorruption_Name");
        legendRoot.transform.Find("Legend5").Find("LegendName").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("Welfare_Name");
        legendRoot.transform.Find("Legend6").Find("LegendName").GetComponent<UILabel>().text = LocalizationUI.GetBudgetUIData("InternationalAid_Name");


        // These header labels are cached so that later budget updates can write the GDP, tax rate
        // and totals without searching again.
        L_BudgetTaxRate = GameObject.Find("CDBudgetTaxRateLabel").GetComponent<UILabel>();
        L_BudgetGDP = GameObject.Find("CDBudgetTopGDP").GetComponent<UILabel>();
        L_BudgetTaxAmount = GameObject.Find("CDBudgetAllBudget").GetComponent<UILabel>();
        L_BudgetAmountAndShare1 = GameObject.Find("CDBudgetTopLabel2").GetComponent<UILabel>();
        L_BudgetAmountAndShare2 = GameObject.Find("CDBudgetTopLabel3").GetComponent<UILabel>();

        // The panel is hidden only after all lookups are done, for the same reason the detail
        // window is hidden last.
        OBJ_BudgetPanel.SetActive(false);


    }
    


    #endregion

}

/*
 * Builds and runs the spy (intelligence) tab of the diplomacy UI, reading and writing the player's
 * spies in Database.instance.arCountryData[myCountryCode].listSpy. InitIntelligencePanel must run
 * first, because it creates the five spy slots, five hire slots and 123 target-country rows that
 * every other method indexes into. OpenIntelligencePanel fills those objects and selects the first
 * spy through SpyPictureClicked and UpdateSpyProfile. Mission buttons, row clicks and the support
 * toggle then edit shared fields: selectedSpyIndex, selectedMissionCode,
 * listSpyMissionTargetedCountry, spyMissionTargetCountryCountLimit and spyAdditionalSupportOn.
 * Each of these edits ends by recomputing the success-rate label.
 * SpySuggestionImplementButtonClicked turns those fields into a MissionData on the selected spy,
 * and HireNewSpy adds a spy and charges the military budget.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// One-time setup: looks up the panel's scene objects by name, writes localized static texts,
    /// spawns the reusable slot and row objects, and then hides the panel. The GameObject.Find
    /// calls only see active objects, so the panel's objects must be active when this runs, and it
    /// has to finish before the final SetActive(false) calls hide them.
    /// </summary>
    void InitIntelligencePanel()
    {

        #region Hierarchy Root

        OBJ_IntelligentPanel = GameObject.Find("DiIntelligencePanel");
        OBJ_SpyMissionSet = GameObject.Find("DiSpyMissionSet");
        OBJ_SpyTargetCountrySet = GameObject.Find("DiSpyTargetCountrySet");
        OBJ_SpyPictureView = GameObject.Find("DiSpyPictureView");

        L_SpyProfile = GameObject.Find("DiSpyProfileLabel").GetComponent<UILabel>();
        SL_SpyCompleteRate = GameObject.Find("DiSpyCompleteSlider").GetComponent<UISlider>();

        GameObject.Find("DiSpyProfileTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("SpyProfile");
        GameObject.Find("DiSpyAchievementTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("SpyAchievement");
        L_SpyAchievementDetailLabel = GameObject.Find("DiSpyAchievementDetail").GetComponent<UILabel>();
        OBJ_SpyAchievementView = GameObject.Find("DiSpyAchievementView");
        GameObject.Find("DiSpyTargetTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("MissionSelectMulipleCountry");

        // Five spy slots are stacked 310 units apart from y = 299, giving y = 299, -11, -321, -631
        // and -941 for slots 0 to 4. They start hidden, and OpenIntelligencePanel shows one for
        // each spy.
        for (int i = 0; i < 5; i++)
        {
            OBJ_SpyPicture[i] = Instantiate(PREF_SpyPicture, Vector3.zero, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
            OBJ_SpyPicture[i].transform.parent = OBJ_SpyPictureView.transform;
            OBJ_SpyPicture[i].transform.localScale = Vector3.one;
            OBJ_SpyPicture[i].transform.localPosition = new Vector3(0f, 299f - (i * 310f), 0f);
            DiplomaticSpyPictureGroup dspg = OBJ_SpyPicture[i].GetComponent<DiplomaticSpyPictureGroup>();

            S_SpyPicture[i] = OBJ_SpyPicture[i].transform.Find("DiSpyPicture").GetComponent<UISprite>();
            L_SpyPictureName[i] = OBJ_SpyPicture[i].transform.Find("DiSpyName").GetComponent<UILabel>();
            OBJ_SpyPicture[i].SetActive(false);
        }

        // The hire slots use the same five positions as the spy slots, so the hire slot at index n
        // sits in the place of spy slot n. OpenIntelligencePanel shows at most one of them, at the
        // first free index.
        for (int i = 0; i < 5; i++)
        {
            OBJ_SpyNonePicture[i] = Instantiate(PREF_SpyNonePicture, Vector3.zero, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
            OBJ_SpyNonePicture[i].transform.parent = OBJ_SpyPictureView.transform;
            OBJ_SpyNonePicture[i].transform.localScale = Vector3.one;
            OBJ_SpyNonePicture[i].transform.localPosition = new Vector3(0f, 299f - (i * 310f), 0f);
            // The hire price and upkeep are fixed text. The 10M matches the 10000000 that
            // HireNewSpy subtracts.
            OBJ_SpyNonePicture[i].transform.Find("DiSpyName").GetComponent<UILabel>().text =
                LocalizationUI.GetItem("SpyHire") + "\n\n" + LocalizationUI.GetItem("SpyHireRequiredMoney") + "\n$ 10M" + "\n\n" + LocalizationUI.GetItem("SpyMaintenanceCost") + "\n$ 1M";
            OBJ_SpyNonePicture[i].SetActive(false);
        }

        GameObject.Find("DiSpySuccessRateTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("MissionSuccessRate");
        L_SpyMissionSuccessRate = GameObject.Find("DiSpySuccessRateNum").GetComponent<UILabel>();

        OBJ_SpyHighlight_Assassination = GameObject.Find("DiSpyMissionAssassinationHighlight");
        OBJ_SpyHighlight_Friendship = GameObject.Find("DiSpyMissionFriendshipHighlight");
        OBJ_SpyHighlight_MissileDestruction = GameObject.Find("DiSpyMissionMissileDestructionHighlight");
        OBJ_SpyHighlight_Rebellion = GameObject.Find("DiSpyMissionRebellionHighlight");
        OBJ_SpyHighlight_Radiation = GameObject.Find("DiSpyMissionRadiationHighlight");

        GameObject.Find("DiSpyMissionAssTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("MissionAssassination");
        GameObject.Find("DiSpyMissionFriendshipTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("MissionFriendship");
        GameObject.Find("DiSpyMissionMissileDestructionTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("MissionMissileDestruction");
        GameObject.Find("DiSpyMissionRebellionTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("MissionRebellion");
        GameObject.Find("DiSpyMissionRadTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("MissionRadiationAttack");
        GameObject.Find("DiSpyMissionAssLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("AssassinationMissionDetail");
        GameObject.Find("DiSpyMissionFriendshipLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("FriendshipMissionDetail");
        GameObject.Find("DiSpyMissionMissileDestructionLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("MissileDestructionMissionDetail");
        GameObject.Find("DiSpyMissionRebellionLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("RebellionMissionDetail");
        GameObject.Find("DiSpyMissionRadLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("RadiationMissionDetail");

        GameObject.Find("DiSpyAddSupportLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("PayAdditionalSupport") + "(M$ 5)";
        GameObject.Find("DiSpyAddSupportLabel2").GetComponent<UILabel>().text = LocalizationUI.GetItem("PayAdditionalSupport2");
        GameObject.Find("DiSpySuggestionButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("MissionImplement");

        L_SpyTargetCountryTitle = GameObject.Find("DiSpyTargetTitle").GetComponent<UILabel>();
        // This overwrites the text set on the same label a few lines earlier, so the title starts
        // as MissionTargetCountry. The field is kept because the selection count is appended to it
        // later.
        L_SpyTargetCountryTitle.text = LocalizationUI.GetItem("MissionTargetCountry");

        OBJ_SpyTargetCountryView = GameObject.Find("DiSpyTargetView");
        GameObject.Find("DiSpyTargetTitle2").GetComponent<UILabel>().text = LocalizationUI.GetItem("MissionSelectMulipleCountry");

        // All three row arrays are sized to 123, one entry per country in arCountryData. Later
        // loops rely on every entry being filled.
        System.Array.Resize(ref OBJ_SpyTargetCountryObject, 123);
        System.Array.Resize(ref S_SpyTargetCountryFlag, 123);
        System.Array.Resize(ref L_SpyTargetCountryName, 123);

        // Rows are spaced 66 units apart from y = 296. At first, row i shows country i's flag
        // sprite, named by its index, and its name. OpenIntelligencePanel later reassigns rows, so
        // a row index is not guaranteed to equal its country code.
        for (int i = 0; i < 123; i++)
        {
            OBJ_SpyTargetCountryObject[i] = Instantiate(PREF_SpyTargetGroup, Vector3.zero, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
            OBJ_SpyTargetCountryObject[i].transform.parent = OBJ_SpyTargetCountryView.transform;
            OBJ_SpyTargetCountryObject[i].transform.localPosition = new Vector3(0f, 296f - (i * 66f), 0f);
            OBJ_SpyTargetCountryObject[i].transform.localScale = Vector3.one;

            S_SpyTargetCountryFlag[i] = OBJ_SpyTargetCountryObject[i].transform.Find("DiSpyTargetCountryFlag").GetComponent<UISprite>();
            S_SpyTargetCountryFlag[i].spriteName = i.ToString();

            L_SpyTargetCountryName[i] = OBJ_SpyTargetCountryObject[i].transform.Find("DiSpyTargetCountryName").GetComponent<UILabel>();
            L_SpyTargetCountryName[i].text = Database.instance.arCountryData[i].countryName;
        }


        OBJ_SpyMissionSet.SetActive(false);
        OBJ_SpyTargetCountrySet.SetActive(false);


        OBJ_IntelligentPanel.SetActive(false);

        #endregion

    }

    /// <summary>
    /// Shows this panel and hides the four sibling diplomacy panels, then rebuilds the spy slots,
    /// the default selection and the list of target rows from current Database state. HireNewSpy
    /// also calls it to refresh after a hire.
    /// </summary>
    public void OpenIntelligencePanel()
    {
        OBJ_IntlTreatyPanel.SetActive(false);
        OBJ_FriendshipPanel.SetActive(false);
        OBJ_IntelligentPanel.SetActive(true);
        OBJ_AssistancePanel.SetActive(false);
        OBJ_InvestmentPanel.SetActive(false);



        // Reset before anything reads the index: UpdateSpySuccessRate and the first-spy selection
        // below both use selectedSpyIndex.
        selectedSpyIndex = 0;


        // Hide every slot first, so that a spy count lower than on the last opening leaves no
        // stale slots visible.
        for (int i = 0; i < 5; i++)
        {
            OBJ_SpyPicture[i].SetActive(false);
            OBJ_SpyNonePicture[i].SetActive(false);
        }

        int spyCount = 0;

        #region spy list set..
        spyCount = Database.instance.arCountryData[Database.instance.myCountryCode].listSpy.Count;
        // Only five slots exist, so any spies past the fifth are not shown.
        if (spyCount > 5)
        {
            spyCount = 5;
        }

        for (int i = 0; i < spyCount; i++)
        {
            OBJ_SpyPicture[i].SetActive(true);
            L_SpyPictureName[i].text = Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[i].spyName;
            S_SpyPicture[i].spriteName = "spy" + Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[i].spyPictureCode.ToString();

            OBJ_SpyPicture[i].GetComponent<DiplomaticSpyPictureGroup>().spyID = Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[i].spyID;
        }

        // When fewer than five spies exist, the loop runs exactly once, at index spyCount. It
        // shows a single hire slot right after the last spy. For example, with 2 spies the hire
        // slot is index 2, at y = -321.
        if (spyCount < 5)
        {
            for (int i = spyCount; i < (spyCount + 1); i++)
            {
                OBJ_SpyNonePicture[i].SetActive(true);

                OBJ_SpyNonePicture[i].transform.localScale = Vector3.one;
                OBJ_SpyNonePicture[i].transform.localPosition = new Vector3(0f, 299f - (i * 310f), 0f);
            }
        }
        #endregion


        // With at least one spy, the first one becomes selected and its slot is lit.
        // SpyPictureClicked already resets the mission to Assassination, so the highlight below
        // repeats that for an idle spy.
        if (Database.instance.arCountryData[Database.instance.myCountryCode].listSpy.Count > 0)
        {
            SpyPictureClicked(Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[0].spyID);
            OBJ_SpyPicture[0].SendMessage("LightOn", SendMessageOptions.DontRequireReceiver);


            if (Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[0].hasMission == false)
            {
                OBJ_SpyHighlight_Assassination.SetActive(true);
            }
        }
        else
        {
            // With no spies there is nothing to select, so the profile and achievement labels show
            // dashes and the progress slider is emptied.
            L_SpyProfile.text = LocalizationUI.GetItem("SpyName") + " : -" + "\n\n" + LocalizationUI.GetItem("SpyMission") + " : -" + "\n\n" + LocalizationUI.GetItem("SpyMaintFee") + " : -"
                + "\n\n" + LocalizationUI.GetItem("MissionEffect") + " : -" + "\n\n" + LocalizationUI.GetItem("MissionProgress") + " : -";
            SL_SpyCompleteRate.value = 0f;
            L_SpyAchievementDetailLabel.text = LocalizationUI.GetItem("SpyMissionsCompleted") + " : -" + "\n\n" +
                    LocalizationUI.GetItem("AdditionalSuccessRate") + " : -";
        }


        // show only targeted countries
        for (int i = 0; i < OBJ_SpyTargetCountryObject.Length; i++)
        {
            OBJ_SpyTargetCountryObject[i].SendMessage("Off", SendMessageOptions.DontRequireReceiver);
        }

        // The count in this title is read before listSpyMissionTargetedCountry is cleared a few
        // lines below.
        L_SpyTargetCountryTitle.text = LocalizationUI.GetItem("MissionTargetCountry") + "(" + listSpyMissionTargetedCountry.Count.ToString() + ")";

        for (int i = 0; i < OBJ_SpyTargetCountryObject.Length; i++)
        {
            OBJ_SpyTargetCountryObject[i].SetActive(false);
        }



        // Emptied here together with the Off messages above, so that no old selection survives
        // reopening.
        listSpyMissionTargetedCountry.Clear();

        List<int> targetedCountryCode = new List<int>();
        // Countries whose own status is United or Puppet become possible targets. The player's own
        // country is then dropped; Remove does nothing if it was not in the list.
        for (int i = 0; i < 123; i++)
        {
            if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.United || Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet)
            {
                targetedCountryCode.Add(i);
            }
        }
        targetedCountryCode.Remove(Database.instance.myCountryCode);

        // Targets are packed into the first rows in ascending country order, and the rest stay
        // hidden. For example, if countries 3, 7 and the player's 10 qualify, rows 0 and 1 get
        // codes 3 and 7. DiplomaticSpyTargetGroup.countryCode is what mission creation later
        // reads, not the row index.
        for (int i = 0; i < targetedCountryCode.Count; i++)
        {
            OBJ_SpyTargetCountryObject[i].SetActive(true);
            OBJ_SpyTargetCountryObject[i].GetComponent<DiplomaticSpyTargetGroup>().countryCode = targetedCountryCode[i];
            S_SpyTargetCountryFlag[i].spriteName = targetedCountryCode[i].ToString();
            L_SpyTargetCountryName[i].text = Database.instance.arCountryData[targetedCountryCode[i]].countryName;
        }
        // Scrolls the target list back to the top after its rows have changed.
        OBJ_SpyTargetCountryView.GetComponent<UIScrollView>().ResetPosition();

        UpdateSpySuccessRate();
    }

    /// <summary>
    /// Turns off all five mission highlights, so callers can then turn on exactly one.
    /// </summary>
    void SpyOffAllMissionHighlight()
    {
        OBJ_SpyHighlight_Assassination.SetActive(false);
        OBJ_SpyHighlight_Friendship.SetActive(false);
        OBJ_SpyHighlight_MissileDestruction.SetActive(false);
        OBJ_SpyHighlight_Rebellion.SetActive(false);
        OBJ_SpyHighlight_Radiation.SetActive(false);
    }

    /// <summary>
    /// Selects a mission type (0 Assassination, 1 Friendship, 2 Missile destruction, 3 Rebellion, 4
    /// Radiation). It sets how many targets may be picked and clears any earlier picks, because the
    /// limit may have shrunk.
    /// </summary>
    public void SpyMissionButtonClicked(int missionCode)
    {
        selectedMissionCode = missionCode;

        SpyOffAllMissionHighlight();

        OBJ_SpyTargetCountrySet.SetActive(true);

        // Target limits are 5, 2, 5, 1 and 2 for codes 0 to 4. A code outside 0 to 4 lights no
        // highlight and keeps the previous limit.
        switch (missionCode)
        {
            case 0:
                OBJ_SpyHighlight_Assassination.SetActive(true);
                spyMissionTargetCountryCountLimit = 5;
                break;
            case 1:
                OBJ_SpyHighlight_Friendship.SetActive(true);
                spyMissionTargetCountryCountLimit = 2;
                break;
            case 2:
                OBJ_SpyHighlight_MissileDestruction.SetActive(true);
                spyMissionTargetCountryCountLimit = 5;
                break;
            case 3:
                OBJ_SpyHighlight_Rebellion.SetActive(true);
                spyMissionTargetCountryCountLimit = 1;
                break;
            case 4:
                OBJ_SpyHighlight_Radiation.SetActive(true);
                spyMissionTargetCountryCountLimit = 2;
                break;
        }

        for (int i = 0; i < OBJ_SpyTargetCountryObject.Length; i++)
        {
            OBJ_SpyTargetCountryObject[i].SendMessage("Off", SendMessageOptions.DontRequireReceiver);
        }

        // Selections are dropped after the rows are told to switch off, so the list and the
        // visuals agree at zero.
        listSpyMissionTargetedCountry.Clear();
        UpdateSpyTargetCountryTitle();

        UpdateSpySuccessRate();

        // In tutorial scene 5, picking a mission moves the tutorial to its next step.
        if (StaticData.isTutorial && StaticData.loadingTutorialSceneNumber == 5)
        {
            Tut5020();
        }
    }

    /// <summary>
    /// Selects a spy by its ID. It first clears any target selection and unlights every slot, then
    /// finds the spy's index in listSpy, stores it as selectedSpyIndex and fills the profile.
    /// </summary>
    public void SpyPictureClicked(string spyID)
    {
        listSpyMissionTargetedCountry.Clear();
        for (int i = 0; i < OBJ_SpyTargetCountryObject.Length; i++)
        {
            // Calls Off directly rather than through SendMessage, so every row must carry a
            // DiplomaticSpyTargetGroup component.
            OBJ_SpyTargetCountryObject[i].GetComponent<DiplomaticSpyTargetGroup>().Off();
        }
        L_SpyTargetCountryTitle.text = LocalizationUI.GetItem("MissionTargetCountry") + "(" + listSpyMissionTargetedCountry.Count.ToString() + ")";

        // Sends LightOff to every child of the picture view, which includes both spy slots and
        // hire slots. The caller lights the chosen slot afterwards.
        for (int i = 0; i < OBJ_SpyPictureView.transform.childCount; i++)
        {
            OBJ_SpyPictureView.transform.GetChild(i).SendMessage("LightOff", SendMessageOptions.DontRequireReceiver);
        }

        int foundIndex = -1;

        // Linear search by ID. foundIndex stays -1 when no spy matches.
        for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].listSpy.Count; i++)
        {
            if (Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[i].spyID == spyID)
            {
                foundIndex = i;
                break;
            }
        }
        selectedSpyIndex = foundIndex;




        // Each new spy selection starts on Assassination (code 0).
        SpyOffAllMissionHighlight();
        selectedMissionCode = 0;
        OBJ_SpyHighlight_Assassination.SetActive(true);


        UpdateSpyProfile(foundIndex);
    }

    /// <summary>
    /// Fills the profile and achievement labels for the spy at foundIndex and shows or hides the
    /// mission controls. An idle spy gets the mission and target sets so a mission can be chosen. A
    /// spy on a mission gets read-only mission details and its progress instead.
    /// </summary>
    void UpdateSpyProfile(int foundIndex)
    {

        if (Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[foundIndex].hasMission == false)
        {
            OBJ_SpyMissionSet.SetActive(true);
            OBJ_SpyTargetCountrySet.SetActive(true);
            L_SpyProfile.text = LocalizationUI.GetItem("SpyName") + " : " + Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[foundIndex].spyName + "\n\n" +
                LocalizationUI.GetItem("SpyMission") + " : " + LocalizationUI.GetItem("None") + "\n\n" + LocalizationUI.GetItem("SpyDailyWage") + " : M$ " +
                Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[foundIndex].maintenanceFee.ToString() + "\n\n" + LocalizationUI.GetItem("MissionEffect")
                + " : -" + "\n\n" + LocalizationUI.GetItem("MissionProgress") + " : -";
            // An idle spy has no progress, so the slider is emptied and the mission choice returns
            // to Assassination.
            SL_SpyCompleteRate.value = 0f;

            selectedMissionCode = 0;
            OBJ_SpyHighlight_Assassination.SetActive(true);
        }
        else
        {
            // A spy already on a mission cannot take another, so both selection sets are hidden.
            OBJ_SpyMissionSet.SetActive(false);
            OBJ_SpyTargetCountrySet.SetActive(false);

            string missionName = string.Empty;
            // Maps the mission kind to localization keys for its name and short effect text. A
            // kind outside 0 to 4 leaves the key empty.
            switch (Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[foundIndex].currentlyDoingMissionData.missionKindCode)
            {
                case (0):
                    missionName = "MissionAssassination";
                    break;
                case (1):
                    missionName = "MissionFriendship";
                    break;
                case (2):
                    missionName = "MissionMissileDestruction";
                    break;
                case (3):
                    missionName = "MissionRebellion";
                    break;
                case (4):
                    missionName = "MissionRadiationAttack";
                    break;
            }

            string missionSimpleEffect = string.Empty;
            switch (Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[foundIndex].currentlyDoingMissionData.missionKindCode)
            {
                case (0):
                    missionSimpleEffect = "MissionEffectSimplifiedAssassination";
                    break;
                case (1):
                    missionSimpleEffect = "MissionEffectSimplifiedFriendship";
                    break;
                case (2):
                    missionSimpleEffect = "MissionEffectSimplifiedMissileDestruction";
                    break;
                case (3):
                    missionSimpleEffect = "MissionEffectSimplifiedRebellion";
                    break;
                case (4):
                    missionSimpleEffect = "MissionEffectSimplifiedRadiationAttack";
                    break;
            }

            Database.SpyData spyData = Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[foundIndex];
            // Progress is the number of days elapsed divided by 14, the same period set when a
            // mission starts. For example, started on day 20 and now day 27 gives 7 / 14 = 0.5,
            // shown as 50% with the slider at 0.5.
            spyData.missionCompleteRate = (daySinceStart - spyData.startedDay) / 14f;

            L_SpyProfile.text = LocalizationUI.GetItem("SpyName") + " : " + Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[foundIndex].spyName + "\n\n" +
                LocalizationUI.GetItem("SpyMission") + " : " + LocalizationUI.GetItem(missionName) + "\n\n" + LocalizationUI.GetItem("SpyDailyWage") + " : M$ " +
                Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[foundIndex].maintenanceFee.ToString() + "\n\n" + LocalizationUI.GetItem("MissionEffect")
                + " : " + LocalizationUI.GetItem(missionSimpleEffect) + "\n\n" + LocalizationUI.GetItem("MissionProgress") + " : " + (spyData.missionCompleteRate * 100f).ToString("N0") + "%";
            SL_SpyCompleteRate.value = spyData.missionCompleteRate / 1f;
        }


        // Each completed mission adds 2% to the success rate, shown here. For example, 3 completed
        // missions show "3" and "6%". UpdateSpySuccessRate adds the same 0.02 per mission.
        L_SpyAchievementDetailLabel.text = LocalizationUI.GetItem("SpyMissionsCompleted") + " : " + Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[foundIndex].missionCompleted.Count.ToString() + "\n\n" +
            LocalizationUI.GetItem("AdditionalSuccessRate") + " : " + (Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[foundIndex].missionCompleted.Count * 2f).ToString("N0") + "%";


        UpdateSpySuccessRate();
    }

    /// <summary>
    /// Creates a spy with a random sex, a random name and an unused portrait. It adds the spy to
    /// the player's list, deducts the hire cost and rebuilds the panel.
    /// </summary>
    public void HireNewSpy()
    {
        // Start with portrait codes 0 to 11, remove those held by existing spies, and pick from
        // what is left so that no two spies share a picture.
        List<int> exceptPictureList = new List<int>();
        for (int i = 0; i < 12; i++) // 스파이 사진 개수.. 일단 12개
        {
            exceptPictureList.Add(i);
        }
        for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].listSpy.Count; i++)
        {
            exceptPictureList.Remove(Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[i].spyPictureCode);

        }



        int listSpyCount = Database.instance.arCountryData[Database.instance.myCountryCode].listSpy.Count;
        // This is the index of the current last spy, taken before the new one is added.
        // OpenIntelligencePanel, called below, sets selectedSpyIndex back to 0 anyway.
        selectedSpyIndex = Database.instance.arCountryData[Database.instance.myCountryCode].listSpy.Count - 1;

        Database.SpyData sd = new Database.SpyData();
        // Random.Range with int arguments excludes the upper bound, so this yields 0 or 1: an even
        // chance of male or female. The name is then drawn from the matching name table.
        sd.male = Random.Range(0, 2) == 0 ? true : false;
        sd.spyName = sd.male == false ? LocalizationUI.dicSpyNameFemale[Random.Range(0, LocalizationUI.dicSpyNameFemale.Count)] : LocalizationUI.dicSpyNameMale[Random.Range(0, LocalizationUI.dicSpyNameMale.Count)];
        // The ID is a SHA-256 string made from the current game time, using StaticData.SHA.
        // SpyPictureClicked and the slot components use it to find the spy.
        sd.spyID = StaticData.SHA.GenerateSHA256String(Time.time.ToString());
        sd.hasMission = false;
        // Every new spy starts with an upkeep of 1 (shown as M$), a base success rate of 0.5, a
        // 14-day mission period and no completed missions.
        sd.maintenanceFee = 1f;
        sd.missionSuccessRate = 0.5f;
        sd.spyPictureCode = exceptPictureList[Random.Range(0, exceptPictureList.Count)];
        sd.missionPeriod = 14;
        sd.missionCompleted = new List<Database.MissionData>();

        Database.instance.arCountryData[Database.instance.myCountryCode].listSpy.Add(sd);


        // 10,000,000 matches the "$ 10M" price shown on the hire slots and in the ask panel.
        Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget -= 10000000;


        // The confirmation panel is closed before the rebuild, so the refreshed intelligence panel
        // is what remains on screen.
        CloseHireSpyAskPanel();

        OpenIntelligencePanel();

        UpdateSpySuccessRate();
    }

    /// <summary>
    /// Stores the paid-support toggle and refreshes the rate preview. The budget is only charged
    /// when a mission is actually started.
    /// </summary>
    public void SpyAdditionalSupportClicked(bool setOn)
    {
        if (setOn == true)
        {
            spyAdditionalSupportOn = true;
        }
        else
        {
            spyAdditionalSupportOn = false;
        }

        UpdateSpySuccessRate();
    }

    /// <summary>
    /// Recomputes the success-rate label for the selected spy and mission. Start from the spy's
    /// missionSuccessRate, subtract the mission penalty (0.1 for code 2, 0.4 for code 3, 0.2 for
    /// code 4, none for 0 and 1), then add 0.1 for support and 0.02 per completed mission. Nothing
    /// is written when the player has no spies.
    /// </summary>
    void UpdateSpySuccessRate()
    {
        int additions = 0;
        string string_calculation = string.Empty;
        float todayMissionSuccessRate = 0f;
        if (Database.instance.arCountryData[Database.instance.myCountryCode].listSpy.Count > 0)
        {
            todayMissionSuccessRate += Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[selectedSpyIndex].missionSuccessRate;

            switch (selectedMissionCode)
            {
                case 0:
                    break;

                case 1:
                    break;

                case 2:
                    todayMissionSuccessRate -= 0.1f;
                    break;
                case 3:
                    todayMissionSuccessRate -= 0.4f;
                    break;
                case 4:
                    todayMissionSuccessRate -= 0.2f;
                    break;
            }
            // The base term is formatted before any bonus, so the label can show the sum step by
            // step. For example, a new spy (0.5) on Rebellion with support on and 3 completed
            // missions shows "10% + 10% + 6% = 26%".
            string_calculation += (todayMissionSuccessRate * 100f).ToString("0") + "%";

            if (spyAdditionalSupportOn == true)
            {
                string_calculation += " + 10%";
                todayMissionSuccessRate += 0.1f;
                additions++;
            }
            if (Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[selectedSpyIndex].missionCompleted.Count > 0)
            {
                string_calculation += " + " + (Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[selectedSpyIndex].missionCompleted.Count * 2).ToString("N0") + "%";
                todayMissionSuccessRate += Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[selectedSpyIndex].missionCompleted.Count * 0.02f;
                additions++;
            }





            #region 성공 확률 라벨 변경
            // With no bonus, only the final rounded percentage is shown, without the "=" sum.
            if (additions == 0)
            {
                L_SpyMissionSuccessRate.text = (todayMissionSuccessRate * 100f).ToString("0") + "%";
            }
            else
            {
                L_SpyMissionSuccessRate.text = string_calculation + " = " + (todayMissionSuccessRate * 100f).ToString("0") + "%";
            }
            #endregion
        }
    }

    /// <summary>
    /// Starts the chosen mission for the selected spy once enough targets are picked. Friendship
    /// needs 2 targets and the other four codes need at least 1; if there are too few, the method
    /// returns and changes nothing.
    /// </summary>
    public void SpySuggestionImplementButtonClicked()
    {
        switch (selectedMissionCode)
        {
            case 0:
                if (listSpyMissionTargetedCountry.Count == 0)
                {
                    return;
                }

                break;
            case 1:
                if (listSpyMissionTargetedCountry.Count < 2)
                {
                    return;
                }

                break;
            case 2:
                if (listSpyMissionTargetedCountry.Count == 0)
                {
                    return;
                }

                break;
            case 3:
                if (listSpyMissionTargetedCountry.Count == 0)
                {
                    return;
                }

                break;
            case 4:
                if (listSpyMissionTargetedCountry.Count == 0)
                {
                    return;
                }

                break;
        }

        // Target codes come from each selected row's DiplomaticSpyTargetGroup.countryCode, which
        // OpenIntelligencePanel assigned. The row's position in the list is not used.
        Database.MissionData md = new Database.MissionData();
        md.missionKindCode = selectedMissionCode;
        md.listTargetCountryCode = new List<int>();
        for (int i = 0; i < listSpyMissionTargetedCountry.Count; i++)
        {
            md.listTargetCountryCode.Add(listSpyMissionTargetedCountry[i].GetComponent<DiplomaticSpyTargetGroup>().countryCode);
        }
        // The edited spy data is written back into listSpy at the same index once its fields are
        // set.
        Database.SpyData sd = Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[selectedSpyIndex];
        sd.currentlyDoingMissionData = md;
        sd.startedDay = daySinceStart;
        sd.hasMission = true;
        sd.missionPeriod = 14;
        Database.instance.arCountryData[Database.instance.myCountryCode].listSpy[selectedSpyIndex] = sd;
        // Paid support costs 5,000,000, matching the "(M$ 5)" label.
        if (spyAdditionalSupportOn == true)
        {
            Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget -= 5000000;
        }

        // The spy now has a mission, so this hides the mission and target sets and shows progress
        // at 0%.
        UpdateSpyProfile(selectedSpyIndex);

        if (StaticData.isTutorial && StaticData.loadingTutorialSceneNumber == 5)
        {
            Tut5023();
        }
    }

    /// <summary>
    /// Adds a clicked row to the selection. When the list goes over the current limit, the oldest
    /// pick is switched off and removed. For example, with limit 2 and picks A, B, a third pick C
    /// turns A off and leaves [B, C]. With Rebellion's limit of 1, each new pick replaces the last
    /// one.
    /// </summary>
    public void SpyTargetedCountryObjectClicked(int countryCode, GameObject obj)
    {
        listSpyMissionTargetedCountry.Add(obj);
        if (listSpyMissionTargetedCountry.Count > spyMissionTargetCountryCountLimit)
        {
            // This SendMessage has no DontRequireReceiver, so Unity reports an error if the row
            // has no Off handler.
            listSpyMissionTargetedCountry[0].SendMessage("Off");
            listSpyMissionTargetedCountry.RemoveAt(0);
        }
        UpdateSpyTargetCountryTitle();

        if (StaticData.isTutorial && StaticData.loadingTutorialSceneNumber == 5)
        {
            Tut5022();
        }
    }

    /// <summary>
    /// Deselection path: drops the row from the selection and updates the count shown in the title.
    /// </summary>
    public void SpyTargetedCountryObjectClicked2(int countryCode, GameObject obj)
    {
        listSpyMissionTargetedCountry.Remove(obj);
        UpdateSpyTargetCountryTitle();
    }

    /// <summary>
    /// The title always shows the current number of selected targets in parentheses, for example
    /// "(2)".
    /// </summary>
    void UpdateSpyTargetCountryTitle()
    {
        L_SpyTargetCountryTitle.text = LocalizationUI.GetItem("MissionTargetCountry") + "(" + listSpyMissionTargetedCountry.Count.ToString() + ")";
    }

    /// <summary>
    /// Switches off every row's visuals without touching listSpyMissionTargetedCountry. A caller
    /// that also wants the selection emptied has to clear that list itself.
    /// </summary>
    void SpyResetTargetedCountryList()
    {
        for (int i = 0; i < OBJ_SpyTargetCountryObject.Length; i++)
        {
            OBJ_SpyTargetCountryObject[i].SendMessage("Off");
        }
    }

    #region HIRE SPY ASK PANEL
    void InitHireSpyAskPanel()
    {
        OBJ_HireSpyAskPanel = GameObject.Find("HireSpyAskPanel");

        GameObject.Find("HireSpyAskText").GetComponent<UILabel>().text = LocalizationUI.GetItem("SpyHireAskText").Replace("@1", "$ 10M");
        GameObject.Find("HireSpyAskYesButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Yes");
        GameObject.Find("HireSpyAskNoButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("No");

        OBJ_HireSpyAskPanel.SetActive(false);
    }

    public void OpenHireSpyAskPanel()
    {
        OBJ_HireSpyAskPanel.SetActive(true);
    }

    public void CloseHireSpyAskPanel()
    {
        OBJ_HireSpyAskPanel.SetActive(false);
    }
    #endregion
}

/*
 * Drives the treaty and friendship screens by reading and changing
 * Database.instance.listWorldTreaty and each country's friendship array. listWorldTreaty is
 * indexed by treaty category, and each category holds a list of groups with their members.
 * OpenCategoryButton is the central refresh. It shows an exit view when the player's country is in
 * a group of selectedTreaty, and otherwise shows join or create controls. Join, exit and create
 * each end with UpdateCateButtonStatus and then OpenCategoryButton. The friendship panel builds
 * 123 rows per side once, then reuses them for countries whose own status is Normal or Puppet,
 * showing the sum of both directional friendship values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

public partial class GameManager : MonoBehaviour {
    /////////////////Treaty Panel
    public void OpenCategoryButton() {
        // Hides the candidate list left over from a create-new flow, so it does not overlap the
        // views built below.
        OBJ_TreatySuggestSet.SetActive(false);
        for (int i = 0; i < OBJ_TreatyCategoryButton.Length; i++)
        {
            // Category buttons 4 and 5 are skipped when dimming, so they keep their current light
            // state unless one of them is the selected category lit below.
            if (i != 4 && i != 5)
            {
                OBJ_TreatyCategoryButton[i].SendMessage("LightOff", SendMessageOptions.DontRequireReceiver);
            }
        }
        OBJ_TreatyCategoryButton[selectedTreaty].SendMessage("LightOn");

        L_TreatyStatus.text = LocalizationUI.GetItem("Joined");
        // The effect key is built from the category index; for example, selectedTreaty 2 looks up
        // "Treaty2".
        L_TreatyEffect.text = LocalizationUI.dicTreatyEffectDescription["Treaty" + selectedTreaty.ToString()];
        // Categories 4 and 5 have no friendship threshold, so the requirement text names
        // negotiation instead of a number.
        if (selectedTreaty == 4 || selectedTreaty == 5)
        {
            L_TreatyReq.text = LocalizationUI.GetItem("DoneByNegotiation");
        }
        else
        {
            // Puts the category's threshold into the "@1" placeholder; for example, a
            // listTreatyFriendshipCondition entry of 40 shows 40.
            L_TreatyReq.text = LocalizationUI.GetItem("TreatyFriendshipCondition").Replace("@1", StaticData.listTreatyFriendshipCondition[selectedTreaty].ToString());
        }
        // Joined branch: builds the exit view that lists every group of this category and the
        // members of the player's group.
        if (TreatyMemberCheckIfJoined(selectedTreaty, Database.instance.myCountryCode))
        {
            // The exit controls are hidden for categories 4 and 5, so they cannot be left from
            // this screen.
            if (selectedTreaty == 4 || selectedTreaty == 5)
            {
                OBJ_TreatyExitSet.SetActive(false);
            }
            else
            {
                OBJ_TreatyExitSet.SetActive(true);
            }
            OBJ_TreatyConcludedSet.SetActive(false);
            OBJ_TreatyJoinButton.SetActive(false);
            OBJ_TreatyNewTreatyButton.SetActive(false);
            for (int j = 0; j < OBJ_TreatyExitConcludedGroup.Length; j++)
            {
                OBJ_TreatyExitConcludedGroup[j].SetActive(false);
            }
            for (int j = 0; j < OBJ_TreatyExitCountryGroup.Length; j++)
            {
                OBJ_TreatyExitCountryGroup[j].SetActive(false);
            }
            // Takes the first group that contains the player. The default of 0 is only a fallback,
            // because this branch runs only after TreatyMemberCheckIfJoined found a match.
            int joinedIndex = 0;
            for (int i = 0; i < Database.instance.listWorldTreaty[selectedTreaty].Count; i++) {
                if(Database.instance.listWorldTreaty[selectedTreaty][i].listTreatyMembers.Contains(Database.instance.myCountryCode)) {
                    joinedIndex = i;
                    break;
                }
            }
            L_TreatyExitSubTitle2.text = LocalizationUI.GetItem("CountriesJoined") + "(" + Database.instance.listWorldTreaty[selectedTreaty][joinedIndex].listTreatyMembers.Count.ToString() + ")";
            L_TreatyName.text = LocalizationUI.dicTreatyData["Name_" + selectedTreaty.ToString()];
            L_TreatyText.text = LocalizationUI.dicTreatyData["Content_" + selectedTreaty.ToString()];
            L_TreatyExitConclucedTitle.text = LocalizationUI.GetItem("ExistingTreaties") + "(" + Database.instance.listWorldTreaty[selectedTreaty].Count.ToString() + ")";
            // With no groups, the rows stay hidden and the method stops before the row and scroll
            // setup.
            if (Database.instance.listWorldTreaty[selectedTreaty].Count == 0)
            {
                return;
            }
            // Group j fills UI slot j, so the number of groups must not exceed
            // OBJ_TreatyExitConcludedGroup.Length or the indexing throws.
            for (int j = 0; j < Database.instance.listWorldTreaty[selectedTreaty].Count; j++)
            {
                OBJ_TreatyExitConcludedGroup[j].SetActive(true);
                // The row's TreatyExitConcludedGroup component keeps the group's treatyID and list
                // index alongside the row.
                OBJ_TreatyExitConcludedGroup[j].GetComponent<TreatyExitConcludedGroup>().treatyID = Database.instance.listWorldTreaty[selectedTreaty][j].treatyID;
                OBJ_TreatyExitConcludedGroup[j].GetComponent<TreatyExitConcludedGroup>().groupIndex = j;
                // Groups are numbered from 1 for display; for example, j = 0 shows the category
                // name followed by "Treaty 1".
                L_TreatyExitConName[j].text = LocalizationUI.dicTreatyData["Name_" + selectedTreaty.ToString()] + " " + LocalizationUI.GetItem("Treaty") + " " + (j+1).ToString();
                if(j == joinedIndex) {
                    L_TreatyExitConName[j].text += "(" + LocalizationUI.GetItem("Joined") + ")";
                }
                L_TreatyExitConNum[j].text = "( " + Database.instance.listWorldTreaty[selectedTreaty][j].listTreatyMembers.Count.ToString() + " " + LocalizationUI.GetItem("Members") + " )";
            }
            // Lists the members of the player's own group, one slot per member, so the member
            // count must fit the exit country arrays.
            int listLength = Database.instance.listWorldTreaty[selectedTreaty][joinedIndex].listTreatyMembers.Count;
            for(int j=0; j < listLength; j++)
            {
                OBJ_TreatyExitCountryGroup[j].SetActive(true);
                // Flag sprites are named by country code; for example, code 17 uses sprite "17".
                S_TreatyExitCountryFlag[j].spriteName = Database.instance.listWorldTreaty[selectedTreaty][joinedIndex].listTreatyMembers[j].ToString();
                L_TreatyExitCountyName[j].text = Database.instance.arCountryData[Database.instance.listWorldTreaty[selectedTreaty][joinedIndex].listTreatyMembers[j]].countryName;
            }
            // Dims every row and then lights the player's group, so the highlight matches the
            // member list just drawn.
            for (int j = 0; j < OBJ_TreatyExitConcludedGroup.Length; j++)
            {
                OBJ_TreatyExitConcludedGroup[j].SendMessage("LightOff", SendMessageOptions.DontRequireReceiver);
            }
            OBJ_TreatyExitConcludedGroup[joinedIndex].SendMessage("LightOn", SendMessageOptions.DontRequireReceiver);
            OBJ_TreatyExitCountryView.GetComponent<UIScrollView>().ResetPosition();
        }
        else
        {
            // Not joined, categories 4 and 5: shows the existing groups for browsing only, with
            // the join and new-treaty buttons hidden.
            if (selectedTreaty == 4 || selectedTreaty == 5)
            {
                // Builds the group list and selects group 0, or sets selectedConcludedGroupIndex
                // to -1 when the category is empty.
                TreatyJoinConcludedGroup();
                L_TreatyStatus.text = LocalizationUI.GetItem("NotJoined");
                L_TreatyName.text = LocalizationUI.dicTreatyData["Name_" + selectedTreaty.ToString()];
                L_TreatyText.text = LocalizationUI.dicTreatyData["Content_" + selectedTreaty.ToString()];
                OBJ_TreatyJoinButton.SetActive(false);
                OBJ_TreatyNewTreatyButton.SetActive(false);
            }
            else
            {
                OBJ_TreatyConcludedSet.SetActive(false);
                OBJ_TreatyJoinedCountrySet.SetActive(false);
                OBJ_TreatyExitSet.SetActive(false);
                // Defaults the selection to the first group, giving TreatyJoinSelectedGroup a
                // valid index. When there are no groups, the previous value is kept.
                if (Database.instance.listWorldTreaty[selectedTreaty].Count > 0)
                {
                    selectedConcludedGroupIndex = 0;
                }
                L_TreatyStatus.text = LocalizationUI.GetItem("NotJoined");
                L_TreatyEffect.text = LocalizationUI.dicTreatyEffectDescription["Treaty" + selectedTreaty.ToString()];
                L_TreatyName.text = LocalizationUI.dicTreatyData["Name_" + selectedTreaty.ToString()];
                L_TreatyText.text = LocalizationUI.dicTreatyData["Content_" + selectedTreaty.ToString()];
                OBJ_TreatyJoinButton.SetActive(true);
                OBJ_TreatyNewTreatyButton.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Writes "(Joined)" or "(NotJoined)" on each category label except 4 and 5. It uses the same
    /// membership test as TreatyMemberCheckIfJoined, inlined. It loops to
    /// L_TreatyCateStatus.Length, so listWorldTreaty needs at least that many categories.
    /// </summary>
    private void UpdateCateButtonStatus() {
        for(int i=0;i<L_TreatyCateStatus.Length;i++) {
            if(i != 4 && i != 5 ) {
                bool ifJoined = false;
                for (int j = 0; j < Database.instance.listWorldTreaty[i].Count; j++) {
                    if (Database.instance.listWorldTreaty[i][j].listTreatyMembers.Contains(Database.instance.myCountryCode))
                    {
                        ifJoined = true;
                        break;
                    }
                }
                if(ifJoined) {
                    L_TreatyCateStatus[i].text = "(" + LocalizationUI.GetItem("Joined") + ")";
                }
                else {
                    L_TreatyCateStatus[i].text = "(" + LocalizationUI.GetItem("NotJoined") + ")";
                }
            }
        }
    }
    /// <summary>
    /// Returns true at the first group in the category that lists countryCode. An empty category
    /// returns false.
    /// </summary>
    private bool TreatyMemberCheckIfJoined(int selectedCategory, int countryCode)
    {
        for(int j = 0; j < Database.instance.listWorldTreaty[selectedCategory].Count; j++)
        {
            if (Database.instance.listWorldTreaty[selectedCategory][j].listTreatyMembers.Contains(countryCode))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Resets every group row and member row to hidden, then fills rows for the selected category's
    /// groups and the members of its first group.
    /// </summary>
    public void TreatyJoinConcludedGroup() {
        OBJ_TreatySuggestSet.SetActive(false);
        for (int i = 0; i < OBJ_TreatyConcludedGroup.Length; i++)
        {
            OBJ_TreatyConcludedGroup[i].SetActive(false);// init concluded groups
        }
        for (int i = 0; i < OBJ_TreatyJoinedCountryGroup.Length; i++)
        {
            OBJ_TreatyJoinedCountryGroup[i].SetActive(false);
        }
        OBJ_TreatyConcludedSet.SetActive(true);
        OBJ_TreatyJoinedCountrySet.SetActive(true);
        // -1 marks that there is no group to join, and the member list is hidden because it has
        // nothing to show.
        if (Database.instance.listWorldTreaty[selectedTreaty].Count == 0)
        {
            selectedConcludedGroupIndex = -1;
            OBJ_TreatyJoinedCountrySet.SetActive(false);
            L_TreatyConcludedTitle.text = LocalizationUI.GetItem("ExistingTreaties") + "(" + Database.instance.listWorldTreaty[selectedTreaty].Count.ToString() + ")";
            return;//if there is no concluded groups
        }
        OBJ_TreatyConcludedView.GetComponent<UIScrollView>().ResetPosition();
        // Group i fills slot i and is numbered i + 1, so the group count must fit
        // OBJ_TreatyConcludedGroup and its label arrays.
        for (int i = 0; i < Database.instance.listWorldTreaty[selectedTreaty].Count; i++)
        {
            L_TreatyConcludedName[i].text = LocalizationUI.dicTreatyData["Name_" + selectedTreaty.ToString()] + " " + LocalizationUI.GetItem("Treaty") + " " + (i + 1).ToString(); ;
            L_TreatyJoinedCountryGroup[i].text = "(" + Database.instance.listWorldTreaty[selectedTreaty][i].listTreatyMembers.Count.ToString() + " " + LocalizationUI.GetItem("Members") + ")";
            // The component's groupIndex ties the row to its position in
            // listWorldTreaty[selectedTreaty].
            OBJ_TreatyConcludedGroup[i].GetComponent<TreatyConcludedGroup>().groupIndex = i;
            OBJ_TreatyConcludedGroup[i].SetActive(true);
        }
        OBJ_TreatyJoinedCountryView.GetComponent<UIScrollView>().ResetPosition();
        for (int i = 0; i < OBJ_TreatyConcludedGroup.Length; i++)
        {
            OBJ_TreatyConcludedGroup[i].SendMessage("LightOff", SendMessageOptions.DontRequireReceiver);
        }
        // Group 0 is highlighted and its members are listed, matching the default selection of 0
        // set by OpenCategoryButton.
        OBJ_TreatyConcludedGroup[0].SendMessage("LightOn", SendMessageOptions.DontRequireReceiver);

        //set page
        L_TreatyConcludedTitle.text = LocalizationUI.GetItem("ExistingTreaties") + "(" + Database.instance.listWorldTreaty[selectedTreaty].Count.ToString() + ")";
        L_TreatyJoinedCountryTitle.text = LocalizationUI.GetItem("CountriesJoined") + "(" + Database.instance.listWorldTreaty[selectedTreaty][0].listTreatyMembers.Count.ToString() + ")";

        for (int i = 0; i < Database.instance.listWorldTreaty[selectedTreaty][0].listTreatyMembers.Count; i++) {
            L_TreatyJoinedCountryName[i].text = Database.instance.arCountryData[Database.instance.listWorldTreaty[selectedTreaty][0].listTreatyMembers[i]].countryName;
            S_TreatyJoinedCountryFlag[i].spriteName = Database.instance.listWorldTreaty[selectedTreaty][0].listTreatyMembers[i].ToString();
            OBJ_TreatyJoinedCountryGroup[i].SetActive(true);
        }
        // Tutorial hook that runs only while tutorial scene 6 is loaded.
        if(StaticData.isTutorial && StaticData.loadingTutorialSceneNumber == 6) {
            Tut6007();
        }
    }
    /// <summary>
    /// Lists candidates for a new treaty: every other country whose combined friendship with the
    /// player meets the threshold and that is in no group of this category. For example, 25 one way
    /// and 20 the other gives 45, which qualifies against a threshold of 40.
    /// </summary>
    public void TreatyCreateNewTreaty() {
        OBJ_TreatySuggestSet.SetActive(true);
        OBJ_TreatyConcludedSet.SetActive(false);
        OBJ_TreatyJoinedCountrySet.SetActive(false);
        // Clears earlier picks, so TreatySuggestButtonClicked only receives choices made on this
        // list.
        listTreatySelectedMembers.Clear();
        for (int i = 0; i < OBJ_TreatySuggestGroup.Length; i++) {
            OBJ_TreatySuggestGroup[i].SetActive(false);
        }
        L_TreatySuggestTitle.text = LocalizationUI.GetItem("CountriesMeetCondition");
        int fCondition = StaticData.listTreatyFriendshipCondition[selectedTreaty];
        List<int> suggestCountryList = new List<int>();
        // 123 is the fixed country count used by every full-country loop in this file.
        for(int i=0;i<123;i++) {
            if(Database.instance.arCountryData[i].friendship[Database.instance.myCountryCode] + Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i] >= fCondition) {
                bool ifJoined = false;
                for (int j = 0; j < Database.instance.listWorldTreaty[selectedTreaty].Count; j++) {
                    // There is no break, so every group is scanned, but the result is the same as
                    // stopping at the first match.
                    if (Database.instance.listWorldTreaty[selectedTreaty][j].listTreatyMembers.Contains(i))
                    {
                        ifJoined = true;
                    }
                }
                if (!ifJoined)
                {
                    suggestCountryList.Add(i);
                }
            }
        }
        // Drops the player's own code. Each code is added at most once, so a single Remove is
        // enough.
        suggestCountryList.Remove(Database.instance.myCountryCode);
        for (int i = 0; i < suggestCountryList.Count; i++) {
            L_TreatySuggestName[i].text = Database.instance.arCountryData[suggestCountryList[i]].countryName;
            S_TreatySuggestFlag[i].spriteName = suggestCountryList[i].ToString();
            OBJ_TreatySuggestGroup[i].GetComponent<TreatySuggestGroup>().countryCode = suggestCountryList[i];
            // Rows start unlit to match the empty listTreatySelectedMembers.
            OBJ_TreatySuggestGroup[i].GetComponent<TreatySuggestGroup>().LightOff();
            OBJ_TreatySuggestGroup[i].SetActive(true);
        }
    }
    public void TreatyExitButtonClicked() {
        OpenTreatyExitAskPanel();
    }
    /// <summary>
    /// Confirmed exit: penalises friendship with every member of the player's group, removes the
    /// player, then dissolves the group or re-hosts it.
    /// </summary>
    public void TreatyExitYes() {
        CloseTreatyExitAskPanel();
        OBJ_TreatyExitSet.SetActive(false);
        // Same first-match search as in OpenCategoryButton, so it finds the group shown in the
        // exit view.
        int joinedIndex = 0;
        for (int i = 0; i < Database.instance.listWorldTreaty[selectedTreaty].Count; i++) {
            if (Database.instance.listWorldTreaty[selectedTreaty][i].listTreatyMembers.Contains(Database.instance.myCountryCode))
            {
                joinedIndex = i;
                break;
            }
        }
        // Runs while the player is still listed, and lowers both directional values by 8 for each
        // member; for example, 10 and 12 become 2 and 4.
        for (int i = 0; i < Database.instance.listWorldTreaty[selectedTreaty][joinedIndex].listTreatyMembers.Count; i++)
        {
            int memberCode = Database.instance.listWorldTreaty[selectedTreaty][joinedIndex].listTreatyMembers[i];
            Database.instance.arCountryData[memberCode].friendship[Database.instance.myCountryCode] -= 8;
            Database.instance.arCountryData[Database.instance.myCountryCode].friendship[memberCode] -= 8;
            // Only the member-to-player value is tested. When it falls below -50, both directions
            // are set to -50; for example, -45 becomes -53 and is then clamped, and the player's
            // value also becomes -50.
            if (Database.instance.arCountryData[memberCode].friendship[Database.instance.myCountryCode] < -50) {
                Database.instance.arCountryData[memberCode].friendship[Database.instance.myCountryCode] = -50;
                Database.instance.arCountryData[Database.instance.myCountryCode].friendship[memberCode] = -50;
            }
            // Category 3 exit: the member, its merged countries and its colonies return to Normal
            // status, and their globe meshes are recoloured. The merged and colony materials are
            // chosen using the member's code.
            if (selectedTreaty == 3)
            {//if ArmAli
                Database.instance.arCountryData[memberCode].countryStatus = Database.CountryStatus.Normal;
                tsCountryOnEarth[memberCode].GetComponent<MeshRenderer>().material = GetMaterialByCountryStatusWithCode(memberCode);
                for (int mIndex = 0; mIndex < Database.instance.arCountryData[memberCode].listMyMergedCountry.Count; mIndex++)
                {
                    Database.instance.arCountryData[Database.instance.arCountryData[memberCode].listMyMergedCountry[mIndex]].countryStatus = Database.CountryStatus.Normal;
                    tsCountryOnEarth[Database.instance.arCountryData[memberCode].listMyMergedCountry[mIndex]].GetComponent<MeshRenderer>().material = GetMaterialByCountryStatusWithCode(memberCode);
                }
                for (int cIndex = 0; cIndex < Database.instance.arCountryData[memberCode].listMyColony.Count; cIndex++)
                {
                    Database.instance.arCountryData[Database.instance.arCountryData[memberCode].listMyColony[cIndex]].countryStatus = Database.CountryStatus.Normal;
                    tsCountryOnEarth[Database.instance.arCountryData[memberCode].listMyColony[cIndex]].GetComponent<MeshRenderer>().material = GetMaterialByCountryStatusWithCode(memberCode);
                }
            }
        }
        // The player is removed only after the penalty loop, because that loop reads this member
        // list.
        Database.instance.listWorldTreaty[selectedTreaty][joinedIndex].listTreatyMembers.Remove(Database.instance.myCountryCode);
        // A group left with fewer than two members is deleted. Otherwise the first remaining
        // member becomes host.
        if(Database.instance.listWorldTreaty[selectedTreaty][joinedIndex].listTreatyMembers.Count < 2) {
            Database.instance.listWorldTreaty[selectedTreaty].RemoveAt(joinedIndex);
        }
        else {
            Database.TreatyGroup group = Database.instance.listWorldTreaty[selectedTreaty][joinedIndex];
            group.hostCode = group.listTreatyMembers[0];
            // The changed group is written back into the list, so the change holds whether
            // TreatyGroup is a value type or a reference type.
            Database.instance.listWorldTreaty[selectedTreaty][joinedIndex] = group;
        }
        // News text fills "@1" with the player's country name and "@2" with the treaty category
        // name.
        AddNews(Database.instance.myCountryCode, LocalizationUI.GetItem("TreatyExitMessage").Replace("@1", Database.instance.arCountryData[Database.instance.myCountryCode].countryName).Replace("@2", LocalizationUI.GetItem("TreatyName" + selectedTreaty.ToString())));
        OpenWrongWindowUI(LocalizationUI.GetItem("TreatyExitMessageUI").Replace("@2", LocalizationUI.GetItem("TreatyName" + selectedTreaty.ToString())));
        // Labels are refreshed first. OpenCategoryButton then finds the player no longer joined
        // and shows the join view.
        UpdateCateButtonStatus();
        OpenCategoryButton();
    }
    public void TreatyExitNo() {
        CloseTreatyExitAskPanel();
    }
    /// <summary>
    /// Creates a group with the player first and as host, followed by the chosen countries in click
    /// order. The ID is the SHA-256 string of the current Time.time text.
    /// </summary>
    public void TreatySuggestButtonClicked() {
        Database.TreatyGroup tg;
        tg = new Database.TreatyGroup();
        tg.treatyID = StaticData.SHA.GenerateSHA256String(Time.time.ToString());
        tg.listTreatyMembers = new List<int>();
        tg.listTreatyMembers.Add(Database.instance.myCountryCode);
        // GetRange returns a new list, so clearing listTreatySelectedMembers below leaves the new
        // group's members intact.
        tg.listTreatyMembers.AddRange(listTreatySelectedMembers.GetRange(0, listTreatySelectedMembers.Count));
        tg.hostCode = Database.instance.myCountryCode;
        tg.treatyTypeCode = selectedTreaty;

        // The group is appended, so its index is the category's previous Count, and the refresh
        // then shows the player as joined.
        Database.instance.listWorldTreaty[selectedTreaty].Add(tg);
        listTreatySelectedMembers.Clear();
        UpdateCateButtonStatus();
        OpenCategoryButton();
    }
    /// <summary>
    /// Toggles a country in or out of the pending member list, so clicking a candidate twice
    /// removes it again.
    /// </summary>
    public void TreatyMemberToSuggestClicked(int cCode) {
        if(listTreatySelectedMembers.Contains(cCode)) {
            listTreatySelectedMembers.Remove(cCode);
        }
        else {
            listTreatySelectedMembers.Add(cCode);
        }
    }
    /// <summary>
    /// Stores the clicked group for TreatyJoinSelectedGroup, moves the highlight, and rebuilds the
    /// member rows from that group.
    /// </summary>
    public void TreatyConcludedGroupClicked(int groupIndex) {
        selectedConcludedGroupIndex = groupIndex;
        
        OBJ_TreatyJoinedCountryView.GetComponent<UIScrollView>().ResetPosition();
        for (int i = 0; i < OBJ_TreatyConcludedGroup.Length; i++)
        {
            OBJ_TreatyConcludedGroup[i].SendMessage("LightOff", SendMessageOptions.DontRequireReceiver);
        }
        OBJ_TreatyConcludedGroup[groupIndex].SendMessage("LightOn", SendMessageOptions.DontRequireReceiver);
        
        // All member rows are hidden first, so a smaller group leaves no rows from a previous,
        // larger group.
        for (int i = 0; i < OBJ_TreatyJoinedCountryGroup.Length; i++) {
            OBJ_TreatyJoinedCountryGroup[i].SetActive(false);
        }
        L_TreatyJoinedCountryTitle.text = LocalizationUI.GetItem("CountriesJoined") + "(" + Database.instance.listWorldTreaty[selectedTreaty][groupIndex].listTreatyMembers.Count.ToString() + ")";
        for (int i = 0; i < Database.instance.listWorldTreaty[selectedTreaty][groupIndex].listTreatyMembers.Count; i++)
        {
            L_TreatyJoinedCountryName[i].text = Database.instance.arCountryData[Database.instance.listWorldTreaty[selectedTreaty][groupIndex].listTreatyMembers[i]].countryName;
            S_TreatyJoinedCountryFlag[i].spriteName = Database.instance.listWorldTreaty[selectedTreaty][groupIndex].listTreatyMembers[i].ToString();
            OBJ_TreatyJoinedCountryGroup[i].SetActive(true);
        }
    }
    /// <summary>
    /// Exit-view counterpart of TreatyConcludedGroupClicked. It records the choice in
    /// selectedExitConcludedGroupIndex and redraws that group's count, highlight and member rows.
    /// </summary>
    public void TreatyExitConclucedGroupClicked(int groupIndex) {
        selectedExitConcludedGroupIndex = groupIndex;
        L_TreatyExitSubTitle2.text = LocalizationUI.GetItem("CountriesJoined") + "(" + Database.instance.listWorldTreaty[selectedTreaty][groupIndex].listTreatyMembers.Count.ToString() + ")";
        for (int i = 0; i < OBJ_TreatyExitConcludedGroup.Length; i++)
        {
            OBJ_TreatyExitConcludedGroup[i].SendMessage("LightOff", SendMessageOptions.DontRequireReceiver);
        }
        OBJ_TreatyExitConcludedGroup[groupIndex].SendMessage("LightOn", SendMessageOptions.DontRequireReceiver);
        for (int i = 0; i < OBJ_TreatyExitCountryGroup.Length; i++)
        {
            OBJ_TreatyExitCountryGroup[i].SetActive(false);
        }
        for (int i = 0; i < Database.instance.listWorldTreaty[selectedTreaty][groupIndex].listTreatyMembers.Count; i++)
        {
            OBJ_TreatyExitCountryGroup[i].SetActive(true);
            S_TreatyExitCountryFlag[i].spriteName = Database.instance.listWorldTreaty[selectedTreaty][groupIndex].listTreatyMembers[i].ToString();
            L_TreatyExitCountyName[i].text = Database.instance.arCountryData[Database.instance.listWorldTreaty[selectedTreaty][groupIndex].listTreatyMembers[i]].countryName;
        }
    }
    /// <summary>
    /// Adds the player to the group at selectedConcludedGroupIndex. The index must be valid,
    /// because -1 from an empty category makes the list access throw.
    /// </summary>
    public void TreatyJoinSelectedGroup() {
        OBJ_TreatyConcludedSet.SetActive(false);
        OBJ_TreatyJoinedCountrySet.SetActive(false);
        Debug.Log("selectedConcludedGroupIndex " + selectedConcludedGroupIndex.ToString());
        Database.instance.listWorldTreaty[selectedTreaty][selectedConcludedGroupIndex].listTreatyMembers.Add(Database.instance.myCountryCode);
        string wrongMessage = LocalizationUI.GetItem("TreatyJoinedMessage").Replace("@1", LocalizationUI.GetItem("TreatyName" + selectedTreaty.ToString()));
        OpenWrongWindowUI(wrongMessage);
        AddNews(Database.instance.myCountryCode, LocalizationUI.GetItem("TreatyJoinedNews").Replace("@1", Database.instance.arCountryData[Database.instance.myCountryCode].countryName).Replace("@2", LocalizationUI.GetItem("TreatyName" + selectedTreaty.ToString())));
        // After the refresh, OpenCategoryButton finds the player joined and switches to the exit
        // view.
        UpdateCateButtonStatus();
        OpenCategoryButton();
        // Tutorial hook that runs only while tutorial scene 6 is loaded.
        if(StaticData.isTutorial && StaticData.loadingTutorialSceneNumber == 6) {
            Tut6010();
        }
    }
    /// <summary>
    /// Caches the exit confirmation panel and its label, and localises the Yes and No buttons.
    /// GameObject.Find only finds active objects, so the panel is hidden only after the lookups.
    /// </summary>
    private void InitTreatyExitAskPanel() {
        OBJ_TreatyExitAskPanel = GameObject.Find("TreatyExitAskPanel");
        L_TreatyExitAskText = GameObject.Find("TreatyExitAskText").GetComponent<UILabel>();
        GameObject.Find("TreatyExitAskYesButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Yes");
        GameObject.Find("TreatyExitAskNoButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("No");

        OBJ_TreatyExitAskPanel.SetActive(false);
    }
    /// <summary>
    /// The prompt text is set each time the panel opens.
    /// </summary>
    private void OpenTreatyExitAskPanel() {
        OBJ_TreatyExitAskPanel.SetActive(true);
        L_TreatyExitAskText.text = LocalizationUI.GetItem("TreatyExitAskText");
    }
    private void CloseTreatyExitAskPanel() {
        OBJ_TreatyExitAskPanel.SetActive(false);
    }

    ////////////////Friendship Panel
    private void InitFreindshipPanel() {
        OBJ_FriendshipPanel = GameObject.Find("DiFriendshipPanel");
        OBJ_FriendshipMyView = GameObject.Find("DiFriendshipView1");
        OBJ_FriendshipOtherView = GameObject.Find("DiFriendshipView2");
        OBJ_FriendshipHighlight1 = GameObject.Find("DiFriendshipHighlight1");
        OBJ_FriendshipHighlight2 = GameObject.Find("DiFriendshipHighlight2");

        GameObject.Find("DiFriendshipTitle1").GetComponent<UILabel>().text = LocalizationUI.GetItem("FriendshipOtherCountry");
        L_FriendshipTitle2 = GameObject.Find("DiFriendshipTitle2").GetComponent<UILabel>();
        L_FriendshipTitle2.text = LocalizationUI.GetItem("FriendshipOneToOther");

        OBJ_FriendshipRightSet = GameObject.Find("DiFBack2");

        GameObject.Find("DiFriendshipBottom1").GetComponent<UILabel>().text = LocalizationUI.GetItem("FriendshipShowingDescription");

        OBJ_FriendshipHighlight1.SetActive(false);
        OBJ_FriendshipHighlight2.SetActive(false);

        // Only the value-label arrays are resized to 123. The group, flag and name arrays are
        // indexed without resizing, so they must already hold 123 entries.
        Array.Resize<UILabel>(ref L_FriendshipValueLeft, 123);
        Array.Resize<UILabel>(ref L_FriendshipValueRight, 123);

        // Left rows start in country-code order with the player's combined friendship.
        // OpenFriendshipPanel later rewrites them.
        for(int i=0;i < 123;i++) {
            OBJ_FriendshipGroupLeft[i] = Instantiate(PREF_FriendshipGroup, Vector3.zero, Quaternion.Euler(0f, 0f, 0f));
            OBJ_FriendshipGroupLeft[i].GetComponent<DiplomaticFriendshipGroup>().countryCode = i;
            S_FriendshipFlagLeft[i] = OBJ_FriendshipGroupLeft[i].transform.Find("DiFriendshipFlag").GetComponent<UISprite>();
            S_FriendshipFlagLeft[i].spriteName = i.ToString();
            L_FriendshipNameLeft[i] = OBJ_FriendshipGroupLeft[i].transform.Find("DiFriendshipName").GetComponent<UILabel>();
            L_FriendshipNameLeft[i].text = Database.instance.arCountryData[i].countryName;
            L_FriendshipValueLeft[i] = OBJ_FriendshipGroupLeft[i].transform.Find("DiFriendshipNum").GetComponent<UILabel>();
            L_FriendshipValueLeft[i].text = (Database.instance.arCountryData[i].friendship[Database.instance.myCountryCode] + Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i]).ToString(); 

            // Setting Transform.parent keeps world position and scale, so the local position and
            // scale are reset afterwards.
            OBJ_FriendshipGroupLeft[i].transform.parent = OBJ_FriendshipMyView.transform;
            // Rows are stacked 70 units apart from y = 336; for example, row 1 is at 266 and row
            // 122 is at -8204.
            OBJ_FriendshipGroupLeft[i].transform.localPosition = new Vector3(0f, 336f - i * 70f, 0f);
            OBJ_FriendshipGroupLeft[i].transform.localScale = Vector3.one;
        }
        for (int i = 0; i < 123; i++)
        {
            OBJ_FriendshipGroupRight[i] = Instantiate(PREF_FriendshipGroup, Vector3.zero, Quaternion.Euler(0f, 0f, 0f));
            OBJ_FriendshipGroupRight[i].GetComponent<DiplomaticFriendshipGroup>().countryCode = i;
            // The right flag is set on each right-side row's component; the left rows are created
            // without setting it.
            OBJ_FriendshipGroupRight[i].GetComponent<DiplomaticFriendshipGroup>().right = true;
            S_FriendshipFlagRight[i] = OBJ_FriendshipGroupRight[i].transform.Find("DiFriendshipFlag").GetComponent<UISprite>();
            S_FriendshipFlagRight[i].spriteName = i.ToString();
            L_FriendshipNameRight[i] = OBJ_FriendshipGroupRight[i].transform.Find("DiFriendshipName").GetComponent<UILabel>();
            L_FriendshipNameRight[i].text = Database.instance.arCountryData[i].countryName;
            L_FriendshipValueRight[i] = OBJ_FriendshipGroupRight[i].transform.Find("DiFriendshipNum").GetComponent<UILabel>();
            L_FriendshipValueRight[i].text = (Database.instance.arCountryData[i].friendship[Database.instance.myCountryCode] + Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i]).ToString();

            OBJ_FriendshipGroupRight[i].transform.parent = OBJ_FriendshipOtherView.transform;
            OBJ_FriendshipGroupRight[i].transform.localPosition = new Vector3(0f, 336f - i * 70f, 0f);
            OBJ_FriendshipGroupRight[i].transform.localScale = Vector3.one;
        }
        // The right column stays hidden until a country is picked on the left.
        OBJ_FriendshipRightSet.SetActive(false);
        OBJ_FriendshipPanel.SetActive(false);
    }
    /// <summary>
    /// Moves the highlight to the clicked row's world position.
    /// </summary>
    public void SetFriendshipHighlight1(GameObject obj) {
        OBJ_FriendshipHighlight1.transform.position = obj.transform.position;
        OBJ_FriendshipHighlight1.SetActive(true);
    }
    /// <summary>
    /// Shows the right column and scrolls it back to the top.
    /// </summary>
    public void OpenFriendshipRightPanel() {
        OBJ_FriendshipRightSet.SetActive(true);
        OBJ_FriendshipOtherView.GetComponent<UIScrollView>().ResetPosition();
    }
    /// <summary>
    /// Slot i shows the i-th country whose own status is Normal or Puppet. Slot index and country
    /// code stop matching once any country is filtered out, so countryCode is rewritten per slot;
    /// for example, if country 5 is excluded, slot 5 shows country 6.
    /// </summary>
    private void OpenFriendshipPanel() {
        OBJ_FriendshipPanel.SetActive(true);
        OBJ_FriendshipRightSet.SetActive(false);
        OBJ_FriendshipMyView.GetComponent<UIScrollView>().ResetPosition();
        List<int> ncList = new List<int>();
        for(int i=0;i<123;i++) {
            if(Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Normal || Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet) {
                ncList.Add(i);
            }
        }
        // Hides every row first, so rows past the eligible count stay hidden.
        for (int i = 0; i < OBJ_FriendshipGroupLeft.Length; i++)
        {
            OBJ_FriendshipGroupLeft[i].SetActive(false);
        }
        for (int i = 0; i < ncList.Count; i++)
        {
            OBJ_FriendshipGroupLeft[i].SetActive(true);
            OBJ_FriendshipGroupLeft[i].GetComponent<DiplomaticFriendshipGroup>().countryCode = ncList[i];
            L_FriendshipNameLeft[i].text = Database.instance.arCountryData[ncList[i]].countryName;
            S_FriendshipFlagLeft[i].spriteName = ncList[i].ToString();
            // The player's own row shows "-" instead of a score.
            if (ncList[i] == Database.instance.myCountryCode) {
                L_FriendshipValueLeft[i].text = "-";
            }
            else {
                L_FriendshipValueLeft[i].text = (Database.instance.arCountryData[ncList[i]].friendship[Database.instance.myCountryCode] + Database.instance.arCountryData[Database.instance.myCountryCode].friendship[ncList[i]]).ToString();
            }
        }
        // Hides the other diplomacy panels so only the friendship panel is visible.
        OBJ_IntlTreatyPanel.SetActive(false);
        OBJ_IntelligentPanel.SetActive(false);
        OBJ_AssistancePanel.SetActive(false);
        OBJ_InvestmentPanel.SetActive(false);
    }
    /// <summary>
    /// Same row filling as OpenFriendshipPanel, but each score is the combined friendship between
    /// the listed country and cCode, and cCode's own row shows "-".
    /// </summary>
    public void UpdateFriendshipRight(int cCode) {
        List<int> ncList = new List<int>();
        for (int i = 0; i < 123; i++)
        {
            if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Normal || Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet)
            {
                ncList.Add(i);
            }
        }
        for (int i = 0; i < OBJ_FriendshipGroupRight.Length; i++)
        {
            OBJ_FriendshipGroupRight[i].SetActive(false);
        }
        for (int i = 0; i < ncList.Count; i++)
        {
            OBJ_FriendshipGroupRight[i].SetActive(true);
            OBJ_FriendshipGroupRight[i].GetComponent<DiplomaticFriendshipGroup>().countryCode = ncList[i];
            L_FriendshipNameRight[i].text = Database.instance.arCountryData[ncList[i]].countryName;
            S_FriendshipFlagRight[i].spriteName = ncList[i].ToString();
            if (cCode == ncList[i])
            {
                L_FriendshipValueRight[i].text = "-";
            }
            else
            {
                L_FriendshipValueRight[i].text = (Database.instance.arCountryData[ncList[i]].friendship[cCode] + Database.instance.arCountryData[cCode].friendship[ncList[i]]).ToString();
            }
        }
    }
    /// <summary>
    /// Shows the right column and names cCode in its title. The rows themselves are filled by
    /// UpdateFriendshipRight.
    /// </summary>
    public void FriendshipGroupClicked(int cCode) {
        OBJ_FriendshipRightSet.SetActive(true);
        L_FriendshipTitle2.text = LocalizationUI.GetItem("FriendshipOneToOther") + " : " + Database.instance.arCountryData[cCode].countryName;
    }
}

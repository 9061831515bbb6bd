/*
 * Highlights the globe countries that the chosen missile can reach, seeds starting game data
 * (missiles, test spies, laws, treaty groups) and drives the missile list's reorder and activation
 * controls. All methods work on the shared Database.instance singleton: myCountryCode,
 * selectedCountryCode, selectedMissileSlotNumber and the per-country arCountryData. The range
 * methods repaint tsCountryOnEarth meshes with the Mat_Nation_* materials, and
 * DismissAttackableRange or ReleaseSelectedCountry restore them through BackCountryColor_All. The
 * reorder flow depends on call order: MilitaryManagement_SetForChangeOrder stores the first slot
 * in militaryOrderChage_SelectedOrderNumber, and MilitaryManagement_ChangeOrder swaps it with the
 * second clicked slot before clearing it back to -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
    //============================
    //SECTION: ATTACK DISTANCE
    //============================

    void SetAttackableRange()
    {
        //FUNCTION: 선택된 사거리에 따른 대상 선택가능하게 출력

        int missileCount = 0;
        // Adds up the count field of every missile entry, active or not, so a player with only
        // inactive stock still passes this check and is stopped at the activated-list check below.
        for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Count; i++)
        {
            missileCount += Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[i].count;
        }
        // With no missiles left, a message is shown and the method returns before any country is
        // repainted, so the globe keeps its current colours.
        if (missileCount < 1)
        {
            OpenWrongWindow(LocalizationUI.GetItem("WrongNoAvailableMissiles"));
            return;
        }
        // The activated list holds indexes into listMyMissiles, not missile data; an empty list
        // gives the same message and early return as zero stock.
        List<int> ActivatedMissileList = GetActivatedMissileList();
        if (ActivatedMissileList.Count == 0 || ActivatedMissileList == null)
        {
            OpenWrongWindow(LocalizationUI.GetItem("WrongNoAvailableMissiles"));
            return;
        }

        // Clamps the slot pointer into the activated list; any out-of-range value falls back to
        // the first slot, e.g. with 3 activated missiles a stored slot of 5 becomes 0.
        if(Database.instance.selectedMissileSlotNumber < 0)
        {
            Database.instance.selectedMissileSlotNumber = 0;
        }
        if(Database.instance.selectedMissileSlotNumber >= ActivatedMissileList.Count)
        {
            Database.instance.selectedMissileSlotNumber = 0;
        }

        // Two-step lookup: the slot picks an entry of the activated list, and that entry picks the
        // missile, e.g. activated list [0, 2] with slot 1 reads listMyMissiles[2].
        float missileRange = (float)Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[ActivatedMissileList[Database.instance.selectedMissileSlotNumber]].GetRange();
        // The converted range is compared below with Vector3.Angle results, which are in degrees,
        // so it acts as an angular reach on the globe.
        float convertedRange = (float)Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[ActivatedMissileList[Database.instance.selectedMissileSlotNumber]].GetConvertedRange();
        List<int> auxiliaryVertex = new List<int>(); //계산에 필요한 선택된 국가도형의 임시 좌표배열

        // Walks the fixed count of 123 countries; arCountryData and tsCountryOnEarth must have at
        // least that many entries.
        for (int countryCounter = 0; countryCounter < 123; countryCounter++)
        {
            // Only countries in one of these four statuses get the distance test; every other
            // status, and any country that is my colony or merged into me, drops to the fallback
            // colouring after this block.
            if (Database.instance.arCountryData[countryCounter].countryStatusItself == Database.CountryStatusItself.Normal
                || Database.instance.arCountryData[countryCounter].countryStatusItself == Database.CountryStatusItself.Puppet
                || Database.instance.arCountryData[countryCounter].countryStatusItself == Database.CountryStatusItself.Merged
                || Database.instance.arCountryData[countryCounter].countryStatusItself == Database.CountryStatusItself.Colony)	//선V)살아있는 국가라면 적→적,우호,식민 ★조건체크//제3세력 합병
            {
                //V)내 식민지,내 합병국 체크
                if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Contains(countryCounter) == false &&
                    Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Contains(countryCounter) == false)
                {
                    // Child 2 of each country transform holds its outline vertex markers; the
                    // distance to a country is the smallest angle to any of them.
                    int CountryVertex = tsCountryOnEarth[countryCounter].GetChild(2).childCount;
                    //최초값 배정
                    float minimumAngle = Vector3.Angle(tsCountryOnEarth[Database.instance.myCountryCode].position, tsCountryOnEarth[countryCounter].GetChild(2).GetChild(0).position);
                    //비교값
                    for (int vertexCounter = 0; vertexCounter < CountryVertex; vertexCounter++)
                    {
                        if (countryCounter != vertexCounter)
                        {
                            // The angle is taken between the two world positions as vectors from
                            // the world origin; the minimum starts at vertex 0 and this loop can
                            // only lower it.
                            float auxiliaryMinimumAngle = Vector3.Angle(tsCountryOnEarth[Database.instance.myCountryCode].position, tsCountryOnEarth[countryCounter].GetChild(2).GetChild(vertexCounter).position);
                            if (auxiliaryMinimumAngle < minimumAngle)
                            {
                                minimumAngle = auxiliaryMinimumAngle;
                            }
                        }
                    }
                    //Min 최소값
                    if (minimumAngle < convertedRange)
                    {
                        //1)사거리 내라면
                        //2)공격대상 강조
                        if (countryCounter != Database.instance.myCountryCode)
                        {
                            // Countries in reach are painted as attackable, except the player's
                            // own country, which keeps its current material.
                            tsCountryOnEarth[countryCounter].GetComponent<MeshRenderer>().material = Mat_Nation_Selection_Attackable;
                        }
                        //3)//선택된 국가라면
                        if (countryCounter == Database.instance.selectedCountryCode)
                        {
                            // Runs after the attackable paint so a selected country in reach ends
                            // with the selected material instead.
                            tsCountryOnEarth[countryCounter].GetComponent<MeshRenderer>().material = Mat_Nation_Selected;
                        }
                    }
                    else
                    {
                        //4)사거리 밖이라면 뺏는다.
                        if (countryCounter == Database.instance.selectedCountryCode)
                        {
                            // A selected country out of reach loses the selection, so a later
                            // attack cannot target something the current missile cannot hit.
                            Database.instance.selectedCountryCode = -1;
                        }
                        if (countryCounter != Database.instance.myCountryCode)
                        {
                            // Out-of-reach countries are reset to the plain material, again
                            // leaving the player's own country untouched.
                            tsCountryOnEarth[countryCounter].GetComponent<MeshRenderer>().material = Mat_Nation_None;
                        }
                    }
                    // Skips the fallback colouring, which would otherwise overwrite the range
                    // result just painted.
                    continue;
                }
            }
            // Fallback colouring for countries that skipped the range test: own colonies first,
            // then own merged countries, then dead countries, else the plain material.
            if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Contains(countryCounter))
            {
                //식민지라면
                tsCountryOnEarth[countryCounter].GetComponent<MeshRenderer>().material = Mat_Nation_Colony;
            }
            else if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Contains(countryCounter))
            {
                //합병국이라면
                tsCountryOnEarth[countryCounter].GetComponent<MeshRenderer>().material = Mat_Nation_MyCountry;
            }
            else if (Database.instance.arCountryData[countryCounter].countryStatusItself == Database.CountryStatusItself.Dead)
            {
                //멸망국이라면
                tsCountryOnEarth[countryCounter].GetComponent<MeshRenderer>().material = Mat_Nation_Dead;
            }
            else
            {
                tsCountryOnEarth[countryCounter].GetComponent<MeshRenderer>().material = Mat_Nation_None;
            }
        }
        // If the loop left the player's own country selected, the selection is cleared and the
        // country repainted as its own, so it cannot stay targeted.
        if (Database.instance.selectedCountryCode == Database.instance.myCountryCode)
        {
            tsCountryOnEarth[Database.instance.myCountryCode].GetComponent<MeshRenderer>().material = Mat_Nation_MyCountry;
            Database.instance.selectedCountryCode = -1;
        }
    }

    /// <summary>
    /// Undoes the range highlighting by repainting every country through BackCountryColor_All.
    /// </summary>
    void DismissAttackableRange()
    {
        //FUNCTION: 원상복귀
        BackCountryColor_All();
    }

    /// <summary>
    /// Same range colouring as SetAttackableRange, but measured from the country at
    /// selectedAttackLocationCode using the missile in that country's overseas attack point; there
    /// is no stock or activation check here.
    /// </summary>
    void SetAttackableRange_Overseas()
    {
        List<int> ActivatedMissileList = new List<int>();
        for (int i = 0; i < Database.instance.arCountryData[selectedAttackLocationCode].overseasAttackPoint.listInstalledMissiles.Count; i++)
        {
            ActivatedMissileList.Add(i);
        }
        // The slot index is used as stored, without the clamping SetAttackableRange does, so
        // listInstalledMissiles must hold an entry at selectedSlotIndex or the List indexer throws
        // ArgumentOutOfRangeException.
        int selectedSlotIndex = Database.instance.arCountryData[selectedAttackLocationCode].overseasAttackPoint.selectedSlotIndex;
        float missileRange = (float)Database.instance.arCountryData[selectedAttackLocationCode].overseasAttackPoint.listInstalledMissiles[selectedSlotIndex].GetRange();
        // As at home, this converted range is compared with an angle in degrees.
        float convertedRange = (float)Database.instance.arCountryData[selectedAttackLocationCode].overseasAttackPoint.listInstalledMissiles[selectedSlotIndex].GetConvertedRange();
        List<int> auxiliaryVertex = new List<int>(); //계산에 필요한 선택된 국가도형의 임시 좌표배열

        // Same fixed 123-country walk and status filter as the home version; colonies and merged
        // countries are still judged from the player's own lists, not the base country's.
        for (int countryCounter = 0; countryCounter < 123; countryCounter++)
        {
            if (Database.instance.arCountryData[countryCounter].countryStatusItself == Database.CountryStatusItself.Normal
                || Database.instance.arCountryData[countryCounter].countryStatusItself == Database.CountryStatusItself.Puppet
                || Database.instance.arCountryData[countryCounter].countryStatusItself == Database.CountryStatusItself.Merged
                || Database.instance.arCountryData[countryCounter].countryStatusItself == Database.CountryStatusItself.Colony)	//선V)살아있는 국가라면 적→적,우호,식민 ★조건체크//제3세력 합병
            {
                //V)내 식민지,내 합병국 체크
                if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Contains(countryCounter) == false &&
                    Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Contains(countryCounter) == false)
                {
                    int CountryVertex = tsCountryOnEarth[countryCounter].GetChild(2).childCount;
                    //최초값 배정
                    float minimumAngle = Vector3.Angle(tsCountryOnEarth[selectedAttackLocationCode].position, tsCountryOnEarth[countryCounter].GetChild(2).GetChild(0).position);
                    //비교값
                    for (int vertexCounter = 0; vertexCounter < CountryVertex; vertexCounter++)
                    {
                        if (countryCounter != vertexCounter)
                        {
                            // Angles are measured from the overseas base's position, not from the
                            // player's own country.
                            float auxiliaryMinimumAngle = Vector3.Angle(tsCountryOnEarth[selectedAttackLocationCode].position, tsCountryOnEarth[countryCounter].GetChild(2).GetChild(vertexCounter).position);
                            if (auxiliaryMinimumAngle < minimumAngle)
                            {
                                minimumAngle = auxiliaryMinimumAngle;
                            }
                        }
                    }
                    //Min 최소값
                    if (minimumAngle < convertedRange)
                    {
                        //1)사거리 내라면
                        //2)공격대상 강조
                        if (countryCounter != Database.instance.myCountryCode)
                        {
                            // The player's own country is never repainted as attackable, even when
                            // it lies within reach of the overseas base.
                            tsCountryOnEarth[countryCounter].GetComponent<MeshRenderer>().material = Mat_Nation_Selection_Attackable;
                        }
                        //3)//선택된 국가라면
                        if (countryCounter == Database.instance.selectedCountryCode)
                        {
                            //기지+선택된국가 겹친거 이거 2개 예외가 겹치네 으아악
                            tsCountryOnEarth[countryCounter].GetComponent<MeshRenderer>().material = Mat_Nation_Selected;
                        }
                    }
                    else
                    {
                        //4)사거리 밖이라면 뺏는다.
                        if (countryCounter == Database.instance.selectedCountryCode)
                        {
                            // An out-of-reach selection is dropped, the same rule as the home
                            // version.
                            Database.instance.selectedCountryCode = -1;
                        }
                        if(countryCounter != Database.instance.myCountryCode)
                        {
                            tsCountryOnEarth[countryCounter].GetComponent<MeshRenderer>().material = Mat_Nation_None;
                        }
                        
                    }
                    // Skips the fallback colouring below for countries already handled by the
                    // range test.
                    continue;
                }
            }
            // Fallback order matches the home version: colony, merged, dead, then plain.
            if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Contains(countryCounter))
            {
                //식민지라면
                tsCountryOnEarth[countryCounter].GetComponent<MeshRenderer>().material = Mat_Nation_Colony;
            }
            else if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Contains(countryCounter))
            {
                //합병국이라면
                tsCountryOnEarth[countryCounter].GetComponent<MeshRenderer>().material = Mat_Nation_MyCountry;
            }
            else if (Database.instance.arCountryData[countryCounter].countryStatusItself == Database.CountryStatusItself.Dead)
            {
                //멸망국이라면
                tsCountryOnEarth[countryCounter].GetComponent<MeshRenderer>().material = Mat_Nation_Dead;
            }
            else
            {
                tsCountryOnEarth[countryCounter].GetComponent<MeshRenderer>().material = Mat_Nation_None;
            }
        }
        // Clears a selection that ended on the player's own country and restores its own material.
        if (Database.instance.selectedCountryCode == Database.instance.myCountryCode)
        {
            tsCountryOnEarth[Database.instance.myCountryCode].GetComponent<MeshRenderer>().material = Mat_Nation_MyCountry;
            Database.instance.selectedCountryCode = -1;
        }
    }

    /// <summary>
    /// Gives the player one activated starting missile built from parts 1001, 2001 and 3001 of
    /// LocalizationUI.dicPartData, with a stock count scaled from the country's GDP.
    /// </summary>
    void InitialMissiles()
    {
        CustomStructure.stMissileData iMissile;
        iMissile = new CustomStructure.stMissileData();
        iMissile.isActivated = true;
        // Count comes from GetProperInitialMissileCount, so the player starts with at least 2 of
        // this missile.
        iMissile.count = GetProperInitialMissileCount(Database.instance.arCountryData[Database.instance.myCountryCode].GetGDP());
        iMissile.missileName = LocalizationUI.GetItem("NewMissileNamed") + " 1";
        CustomStructure.stMissilePartData iHead = LocalizationUI.dicPartData[int.Parse("1001")];
        CustomStructure.stMissilePartData iFuel = LocalizationUI.dicPartData[int.Parse("2001")];
        CustomStructure.stMissilePartData iEngine = LocalizationUI.dicPartData[int.Parse("3001")];
        iMissile.PartHead = iHead;
        iMissile.PartFuel = iFuel;
        iMissile.PartEngine = iEngine;
        // The ID is a SHA-256 string of the current Time.time text, so two missiles made with the
        // same Time.time value get the same ID.
        iMissile.missileID = StaticData.SHA.GenerateSHA256String((UnityEngine.Time.time).ToString());
        // The missile is appended, so it takes the last slot in listMyMissiles.
        Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Add(iMissile);
    }

    /// <summary>
    /// Derives a stock count from GDP: one missile per 1e10 of GDP, truncated, plus a random
    /// offset.
    /// </summary>
    int GetProperInitialMissileCount(double GDP)
    {
        int count;
        // Random.Range with int arguments excludes the upper bound, so the offset is -3 to 2; e.g.
        // GDP 5e11 gives 50 plus the offset, so 47 to 52.
        count = (int)(GDP * 0.0000000001) + UnityEngine.Random.Range(-3, 3);
        // Floors the result at 2, so small economies, e.g. GDP 1e10 giving 1 plus the offset,
        // still start with 2.
        if (count < 2)
        {
            count = 2;
        }
        return count;
    }

    /// <summary>
    /// Same formula and floor of 2 as GetProperInitialMissileCount; the two can be tuned apart
    /// without affecting each other.
    /// </summary>
    int GetProperInitialMDMissileCount(double GDP)	//ref. Aut_InitSetting
    {
        int count;
        count = (int)(GDP * 0.0000000001) + UnityEngine.Random.Range(-3, 3);
        if (count < 2)
        {
            count = 2;
        }

        return count;
    }

    //================
    //SECTION: OTHER
    //================

    void TestSetting()
    {
        // Resets the missile slot pointer and adds two sample spies to the player's country.
        Database.instance.selectedMissileSlotNumber = 0;

        //SPY Data test
        Database.SpyData tSpy;
        tSpy = new Database.SpyData();
        // Picks a random key from 0 to Count-1, so dicSpyNameMale must be keyed by consecutive
        // integers from 0 or the lookup throws KeyNotFoundException.
        tSpy.spyName = LocalizationUI.dicSpyNameMale[UnityEngine.Random.Range(0,LocalizationUI.dicSpyNameMale.Count)];
        tSpy.hasMission = false;
        tSpy.maintenanceFee = 1;
        tSpy.missionSuccessRate = 0.5f;
        // Adding 1 here and 2 for the second spy keeps the two hash inputs different when both are
        // made in the same frame.
        tSpy.spyID = StaticData.SHA.GenerateSHA256String((UnityEngine.Time.time + 1).ToString());
        // Picture code falls in 0 to 11, since the int upper bound is exclusive.
        tSpy.spyPictureCode = UnityEngine.Random.Range(0,12);
        Database.instance.arCountryData[Database.instance.myCountryCode].listSpy.Add(tSpy);

        Database.SpyData tSpy2;
        tSpy2 = new Database.SpyData();
        tSpy2.spyName = LocalizationUI.dicSpyNameMale[UnityEngine.Random.Range(0, LocalizationUI.dicSpyNameMale.Count)];
        tSpy2.hasMission = false;
        tSpy2.maintenanceFee = 1;
        tSpy2.missionSuccessRate = 0.5f;
        tSpy2.spyID = StaticData.SHA.GenerateSHA256String((UnityEngine.Time.time + 2).ToString());
        tSpy2.spyPictureCode = UnityEngine.Random.Range(0, 12);
        Database.instance.arCountryData[Database.instance.myCountryCode].listSpy.Add(tSpy2);
    }

    void AddNewsToEvent()
    {
    }

    /// <summary>
    /// Enters reorder mode for the clicked slot; a second click on the same slot cancels instead.
    /// Needs at least two missiles, since swapping requires two entries.
    /// </summary>
    public void MilitaryManagement_SetForChangeOrder(int selectedOrderNum)
    {
        if(Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Count < 2)
        {
            Debug.Log("less than 2");
            return;
        }
        // Clicking the stored slot again leaves reorder mode through
        // MilitaryManagement_CancelChangeOrder.
        if(militaryOrderChage_SelectedOrderNumber == selectedOrderNum)
        {
            Debug.Log("slot clicked already");
            MilitaryManagement_CancelChangeOrder();
        }
        else
        {
            Debug.Log("diff slot, selectedSlotNum : " + selectedOrderNum);
            //기존 탭 창 끄기
            for (int i = 0; i < OBJ_MilitaryManagementListView.transform.childCount; i++)
            {
                // DontRequireReceiver lets children that have no DetailOpenButtonOff handler
                // ignore the message instead of logging an error.
                OBJ_MilitaryManagementListView.transform.GetChild(i).SendMessage("DetailOpenButtonOff", SendMessageOptions.DontRequireReceiver);

            }
            //모드 진입
            militaryOrderChangeMode = true;
            // Loops over OBJ_MissileManagementObject's length but indexes OBJ_MMHighlight_Left, so
            // the highlight array must be at least as long.
            for (int i = 0; i < OBJ_MissileManagementObject.Length; i++)
            {
                OBJ_MMHighlight_Left[i].SetActive(false);
            }
            // Exactly one left highlight, the chosen slot, stays on, which marks the swap source.
            OBJ_MMHighlight_Left[selectedOrderNum].SetActive(true);

            for (int i = 0; i < OBJ_MMHighlight_Frame.Length; i++)
            {
                // A frame is shown only for slots whose missile object is active, marking the
                // valid swap targets.
                if (OBJ_MissileManagementObject[i].activeSelf) OBJ_MMHighlight_Frame[i].SetActive(true);
            }
            

            
            // Stored last; MilitaryManagement_ChangeOrder reads this value as the second swap
            // index.
            militaryOrderChage_SelectedOrderNumber = selectedOrderNum;
        }
    }

    /// <summary>
    /// Leaves reorder mode: -1 marks no stored slot, all highlights go off and the detail buttons
    /// come back.
    /// </summary>
    public void MilitaryManagement_CancelChangeOrder()
    {
        militaryOrderChage_SelectedOrderNumber = -1;
        militaryOrderChangeMode = false;
        for (int i = 0; i < OBJ_MMHighlight_Frame.Length; i++)
        {
            // OBJ_MMHighlight_Left is indexed by OBJ_MMHighlight_Frame's length, so it must be at
            // least as long.
            OBJ_MMHighlight_Frame[i].SetActive(false);
            OBJ_MMHighlight_Left[i].SetActive(false);
        }
        for (int i = 0; i < OBJ_MilitaryManagementListView.transform.childCount; i++)
        {
            OBJ_MilitaryManagementListView.transform.GetChild(i).SendMessage("DetailOpenButtonOn", SendMessageOptions.DontRequireReceiver);

        }
    }

    /// <summary>
    /// Second step of the reorder flow; MilitaryManagement_SetForChangeOrder must have stored a
    /// slot in militaryOrderChage_SelectedOrderNumber before this is called.
    /// </summary>
    public void MilitaryManagement_ChangeOrder(int clickedIndex)
    {
        //========
        //이건 결국 리스트의 버튼들만 전부 바꿔치기 해주면 된다 !
        //========

        CustomStructure.Tools.Swap<CustomStructure.stMissileData>(Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles, clickedIndex, militaryOrderChage_SelectedOrderNumber);
        // Rebuilds the missile tab from the swapped list so the buttons show the new order.
        OpenMissileManagementTab();
        // Clears the stored slot and the mode flag so the next click starts a fresh reorder.
        militaryOrderChage_SelectedOrderNumber = -1;
        militaryOrderChangeMode = false;
        for (int i = 0; i < OBJ_MilitaryManagementListView.transform.childCount; i++)
        {
            OBJ_MilitaryManagementListView.transform.GetChild(i).SendMessage("DetailOpenButtonOn", SendMessageOptions.DontRequireReceiver);

        }
    }

    /// <summary>
    /// Toggles a missile's activated flag; the slot pointer is reset to 0 first because activating
    /// or deactivating changes the activated list, so an old slot index could point at a different
    /// missile or past the end.
    /// </summary>
    public void MilitaryManagement_Activation(int order)
    {
        Database.instance.selectedMissileSlotNumber = 0;
        if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[order].isActivated)
        {
            MilitaryManagement_DeactivateMissile(order);
        }
        else
        {
            MilitaryManagement_ActivateMissile(order);
        }
    }

    void MilitaryManagement_ActivateMissile(int order)
    {
        // The entry is read out, changed and stored back at the same index; if stMissileData is a
        // value type, changing only the copy would leave the list unchanged.
        CustomStructure.stMissileData tInfo = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[order];
        tInfo.isActivated = true;
        Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[order] = tInfo;
        // The right-hand highlight mirrors the activated flag, then the tab is rebuilt from the
        // updated list.
        OBJ_MMHighlight_Right[order].SetActive(true);
        OpenMissileManagementTab();
    }

    void MilitaryManagement_DeactivateMissile(int order)
    {
        // Same read, change and write-back as activation, with the flag set to false.
        CustomStructure.stMissileData tInfo = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[order];
        tInfo.isActivated = false;
        Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[order] = tInfo;
        // Highlight off to match the deactivated flag before the tab is rebuilt.
        OBJ_MMHighlight_Right[order].SetActive(false);
        OpenMissileManagementTab();
    }

    /// <summary>
    /// Builds a sample missile from the prefabs at index 8 of each part array, so each array needs
    /// at least nine entries.
    /// </summary>
    public void AssemblePartsTest()
    {
        if (RO == null)
        {
            // Caches the ResourceObject on this GameObject on first use; later calls reuse it.
            RO = this.gameObject.GetComponent<ResourceObject>();
        }
        GameObject tEmptyMissile;
        tEmptyMissile = GameObject.Instantiate(RO.PREF_EmptyMissile, Vector3.zero, Quaternion.Euler(0, 0, 0));
        tEmptyMissile.name = "AssembledMissile";

        GameObject tMissilePart;
        tMissilePart = GameObject.Instantiate(RO.PREF_MissilePartsGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
        tMissilePart.name = "MissileParts";
        // Hierarchy: AssembledMissile root, MissileParts group under it, and the fuel, warhead and
        // engine under the group.
        tMissilePart.transform.parent = tEmptyMissile.transform;

        GameObject tFuel;
        GameObject tWarHead;
        GameObject tEngine;
        GameObject tTrail;

        tFuel = GameObject.Instantiate(RO.PREF_MS_FuelBody[8], Vector3.zero, Quaternion.Euler(0, 0, 0));
        tWarHead = GameObject.Instantiate(RO.PREF_MS_WarHead[8], Vector3.zero, Quaternion.Euler(0, 0, 0));
        tEngine = GameObject.Instantiate(RO.PREF_MS_Engine[8], Vector3.zero, Quaternion.Euler(0, 0, 0));
        tTrail = GameObject.Instantiate(PREF_MissileTrail, Vector3.zero, Quaternion.Euler(0, 0, 0));

        tFuel.transform.parent = tMissilePart.transform;
        tWarHead.transform.parent = tMissilePart.transform;
        tEngine.transform.parent = tMissilePart.transform;

        // The fuel body's first child carries Position_Top and Position_Low markers; the warhead
        // and engine are moved onto them so the parts stack end to end.
        tWarHead.transform.position = tFuel.transform.GetChild(0).Find("Position_Top").position;
        tEngine.transform.position = tFuel.transform.GetChild(0).Find("Position_Low").position;
        // The trail is parented under the engine's Effect_Booster marker and its local position
        // zeroed so it sits exactly on that point.
        tTrail.transform.parent = tEngine.transform.GetChild(0).Find("Effect_Booster");
        tTrail.transform.localPosition = Vector3.zero;

        // Only the parts group is scaled to 0.05; the root keeps unit scale and is placed at a
        // fixed height.
        tEmptyMissile.transform.position = new Vector3(0, 19.38f, 0);
        tMissilePart.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
    }

    /// <summary>
    /// Same assembly as the test overload but with caller-supplied prefabs; the root is placed at
    /// the negative fixed height and returned, and the caller is responsible for the instance.
    /// </summary>
    public GameObject AssemblePartsTest(GameObject pref_head,GameObject pref_fuel,GameObject pref_engine)
    {
        if (RO == null)
        {
            RO = this.gameObject.GetComponent<ResourceObject>();
        }
        GameObject tEmptyMissile;
        tEmptyMissile = GameObject.Instantiate(RO.PREF_EmptyMissile, Vector3.zero, Quaternion.Euler(0, 0, 0));
        tEmptyMissile.name = "AssembledMissile";

        GameObject tMissilePart;
        tMissilePart = GameObject.Instantiate(RO.PREF_MissilePartsGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
        tMissilePart.name = "MissileParts";
        tMissilePart.transform.parent = tEmptyMissile.transform;

        GameObject tFuel;
        GameObject tWarHead;
        GameObject tEngine;
        GameObject tTrail;

        // Fuel, warhead and engine prefabs must have the same child markers as in the test
        // overload: Position_Top and Position_Low under the fuel's first child, and Effect_Booster
        // under the engine's first child.
        tFuel = GameObject.Instantiate(pref_fuel, Vector3.zero, Quaternion.Euler(0, 0, 0));
        tWarHead = GameObject.Instantiate(pref_head, Vector3.zero, Quaternion.Euler(0, 0, 0));
        tEngine = GameObject.Instantiate(pref_engine, Vector3.zero, Quaternion.Euler(0, 0, 0));
        tTrail = GameObject.Instantiate(PREF_MissileTrail, Vector3.zero, Quaternion.Euler(0, 0, 0));

        tFuel.transform.parent = tMissilePart.transform;
        tWarHead.transform.parent = tMissilePart.transform;
        tEngine.transform.parent = tMissilePart.transform;

        tWarHead.transform.position = tFuel.transform.GetChild(0).Find("Position_Top").position;
        tEngine.transform.position = tFuel.transform.GetChild(0).Find("Position_Low").position;
        tTrail.transform.parent = tEngine.transform.GetChild(0).Find("Effect_Booster");
        tTrail.transform.localPosition = Vector3.zero;

        // Only the root's height and the group's scale differ between the two overloads.
        tEmptyMissile.transform.position = new Vector3(0, -19.38f, 0);
        tMissilePart.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);

        return tEmptyMissile;
    }

    //=======================
    //SECTION: GET INTERNAL
    //=======================

    public string GetCountryStatusString(Database.CountryStatus status)
    {
        // Maps each status to its localized label key; the Dead status uses the StatusRuined key.
        switch(status)
        {
            case Database.CountryStatus.Ally:
                return LocalizationUI.GetItem("StatusAlly");
            case Database.CountryStatus.Colony:
                return LocalizationUI.GetItem("StatusColony");
            case Database.CountryStatus.Dead:
                return LocalizationUI.GetItem("StatusRuined");
            case Database.CountryStatus.Enemy:
                return LocalizationUI.GetItem("StatusEnemy");
            case Database.CountryStatus.MyCountry:
                return LocalizationUI.GetItem("StatusMine");
            case Database.CountryStatus.Normal:
                return LocalizationUI.GetItem("StatusNormal");
            case Database.CountryStatus.Puppet:
                return LocalizationUI.GetItem("StatusPuppet");
            // Any status without a case logs an error and shows the Normal label instead of
            // failing.
            default:
                Debug.LogError("Not in a normal status - error");
                return LocalizationUI.GetItem("StatusNormal");
        }
    }

    /// <summary>
    /// Clears the current country selection and its windows; selectedCountryCode must be a valid
    /// index here, since it indexes tsCountryOnEarth before being reset.
    /// </summary>
    public void ReleaseSelectedCountry()
    {
        // Repaints the selected country from its status, then sets the selection to -1 and
        // repaints all countries through BackCountryColor_All.
        tsCountryOnEarth[Database.instance.selectedCountryCode].GetComponent<MeshRenderer>().material = GetMaterialByCountryStatusWithCode(Database.instance.selectedCountryCode);
        Database.instance.selectedCountryCode = -1;
        BackCountryColor_All();
        CloseCountryInformationWindow();
        CloseRBG2();
    }

    //==========
    //OPERATION
    //==========

    private void LoadLawData()
    {
         // Gives every country its own 32-entry law array; StaticData.dicLawData must have keys 0
         // to 31.
         for (int i = 0; i < Database.instance.arCountryData.Length; i++)
        {
            Database.instance.arCountryData[i].lawData = new Database.stLawData[32];
            for (int j = 0; j < 32; j++)
            {
                // Each law template is copied into a local and given its own legality, so
                // countries draw legality independently.
                Database.stLawData law = StaticData.dicLawData[j];
                // Random.Range(0, 2) returns 0 or 1, so each law is legal with even odds.
                law.isLegal = (UnityEngine.Random.Range(0, 2) == 0) ? true : false;
                Database.instance.arCountryData[i].lawData[j] = law;
            }
        }

    }

    /// <summary>
    /// Builds random treaty groups for types 0, 1, 2, 3, 4 and 6 with the same four steps: make 7
    /// empty groups, let each country join one at random with a type-specific chance, drop groups
    /// with fewer than 2 members, then pick a host from each group's members. listWorldTreaty must
    /// already hold a list at each of these indexes.
    /// </summary>
    public void AddRandomTreaty_Init()
    {
        {
            //1단계
            //7개 그룹 생성
            for (int i = 0; i < 7; i++)
            {
                Database.TreatyGroup aTreatyGroup; //ref. ResourceObject.stTreatyGroup
                aTreatyGroup = new Database.TreatyGroup();
                // The index suffix keeps the seven IDs within this type different when they share
                // the same Time.time value.
                aTreatyGroup.treatyID = StaticData.SHA.GenerateSHA256String((UnityEngine.Time.time).ToString() + i.ToString());
                aTreatyGroup.listTreatyMembers = new List<int>();
                aTreatyGroup.treatyTypeCode = 0;
                Database.instance.listWorldTreaty[0].Add(aTreatyGroup);
            }
            //국가 당 일정 확률로 어느 그룹 하나에 소속시킨다.
            for (int j = 0; j < Database.instance.arCountryData.Length; j++)
            {
                // One chance in three to join; the group is picked uniformly from the 7, so a
                // country joins at most one group of this type.
                if (UnityEngine.Random.Range(0, 3) == 0)
                {
                    //2단계
                    int ran = UnityEngine.Random.Range(0, 7);
                    // A country is only ever added once per type, so member lists hold no
                    // duplicates.
                    Database.instance.listWorldTreaty[0][ran].listTreatyMembers.Add(j);
                }
            }
            //3단계
            //멤버가 1명 이하인 그룹이면 제거한다.
            Database.instance.listWorldTreaty[0].RemoveAll(tg => {
                // A group with 0 or 1 members is removed, which leaves every surviving group with
                // at least 2 members.
                if (tg.listTreatyMembers.Count < 2) { return true; }
                return false;
            });
            //4단계
            //각 그룹의 주최국은 해당 그룹원에서 랜덤으로 하나를 뽑다.
            for (int k = 0; k < Database.instance.listWorldTreaty[0].Count; k++)
            {
                // The group is read, given a host and written back at the same index, the same
                // pattern as missile activation.
                Database.TreatyGroup absTreaty = Database.instance.listWorldTreaty[0][k];
                // Every surviving group has at least 2 members, so the member list is never empty
                // here and the host is always one of them.
                absTreaty.hostCode = Database.instance.listWorldTreaty[0][k].listTreatyMembers[UnityEngine.Random.Range(0, Database.instance.listWorldTreaty[0][k].listTreatyMembers.Count)];
                Database.instance.listWorldTreaty[0][k] = absTreaty;
            }
        }

        {
            //1단계
            //7개 그룹 생성
            for (int i = 0; i < 7; i++)
            {
                // Type 1 block; the steps match type 0 and only the join chance differs.
                Database.TreatyGroup aTreatyGroup; //ref. ResourceObject.stTreatyGroup
                aTreatyGroup = new Database.TreatyGroup();
                aTreatyGroup.treatyID = StaticData.SHA.GenerateSHA256String((UnityEngine.Time.time).ToString() + i.ToString());
                aTreatyGroup.listTreatyMembers = new List<int>();
                aTreatyGroup.treatyTypeCode = 1;
                Database.instance.listWorldTreaty[1].Add(aTreatyGroup);
            }
            //국가 당 일정 확률로 어느 그룹 하나에 소속시킨다.
            for (int j = 0; j < Database.instance.arCountryData.Length; j++)
            {
                // One chance in eighty to join; with 123 countries about 1.5 join in total, so
                // often no type 1 group reaches 2 members and the list ends up empty.
                if (UnityEngine.Random.Range(0, 80) == 0)
                {
                    //2단계
                    int ran = UnityEngine.Random.Range(0, 7);
                    Database.instance.listWorldTreaty[1][ran].listTreatyMembers.Add(j);
                }
            }
            //3단계
            //멤버가 1명 이하인 그룹이면 제거한다.
            Database.instance.listWorldTreaty[1].RemoveAll(tg => {
                // Same rule: groups with fewer than 2 members are removed.
                if (tg.listTreatyMembers.Count < 2) { return true; }
                return false;
            });
            //4단계
            //각 그룹의 주최국은 해당 그룹원에서 랜덤으로 하나를 뽑다.
            for (int k = 0; k < Database.instance.listWorldTreaty[1].Count; k++)
            {
                Database.TreatyGroup absTreaty = Database.instance.listWorldTreaty[1][k];
                // A host is drawn only for groups that survived the removal step.
                absTreaty.hostCode = Database.instance.listWorldTreaty[1][k].listTreatyMembers[UnityEngine.Random.Range(0, Database.instance.listWorldTreaty[1][k].listTreatyMembers.Count)];
                Database.instance.listWorldTreaty[1][k] = absTreaty;
            }

        }

        {
            //1단계
            //7개 그룹 생성
            for (int i = 0; i < 7; i++)
            {
                // Type 2 block, same steps as type 0.
                Database.TreatyGroup aTreatyGroup; //ref. ResourceObject.stTreatyGroup
                aTreatyGroup = new Database.TreatyGroup();
                aTreatyGroup.treatyID = StaticData.SHA.GenerateSHA256String((UnityEngine.Time.time).ToString() + i.ToString());
                aTreatyGroup.listTreatyMembers = new List<int>();
                aTreatyGroup.treatyTypeCode = 2;
                Database.instance.listWorldTreaty[2].Add(aTreatyGroup);
            }
            //국가 당 일정 확률로 어느 그룹 하나에 소속시킨다.
            for (int j = 0; j < Database.instance.arCountryData.Length; j++)
            {
                // One chance in five to join.
                if (UnityEngine.Random.Range(0, 5) == 0)
                {
                    //2단계
                    int ran = UnityEngine.Random.Range(0, 7);
                    Database.instance.listWorldTreaty[2][ran].listTreatyMembers.Add(j);
                }
            }
            //3단계
            //멤버가 1명 이하인 그룹이면 제거한다.
            Database.instance.listWorldTreaty[2].RemoveAll(tg => {
                // Same rule: groups with fewer than 2 members are removed.
                if (tg.listTreatyMembers.Count < 2) { return true; }
                return false;
            });
            //4단계
            //각 그룹의 주최국은 해당 그룹원에서 랜덤으로 하나를 뽑다.
            for (int k = 0; k < Database.instance.listWorldTreaty[2].Count; k++)
            {
                Database.TreatyGroup absTreaty = Database.instance.listWorldTreaty[2][k];
                absTreaty.hostCode = Database.instance.listWorldTreaty[2][k].listTreatyMembers[UnityEngine.Random.Range(0, Database.instance.listWorldTreaty[2][k].listTreatyMembers.Count)];
                Database.instance.listWorldTreaty[2][k] = absTreaty;
            }

        }

        {
            //1단계
            //7개 그룹 생성
            for (int i = 0; i < 7; i++)
            {
                // Type 3 block, same steps as type 0.
                Database.TreatyGroup aTreatyGroup; //ref. ResourceObject.stTreatyGroup
                aTreatyGroup = new Database.TreatyGroup();
                // This block adds the index to Time.time before formatting, unlike the other
                // blocks, which append the index text after it.
                aTreatyGroup.treatyID = StaticData.SHA.GenerateSHA256String((UnityEngine.Time.time + i).ToString());
                aTreatyGroup.listTreatyMembers = new List<int>();
                aTreatyGroup.treatyTypeCode = 3;
                Database.instance.listWorldTreaty[3].Add(aTreatyGroup);
            }
            //국가 당 일정 확률로 어느 그룹 하나에 소속시킨다.
            for (int j = 0; j < Database.instance.arCountryData.Length; j++)
            {
                // One chance in ten to join.
                if (UnityEngine.Random.Range(0, 10) == 0)
                {
                    //2단계
                    int ran = UnityEngine.Random.Range(0, 7);
                    Database.instance.listWorldTreaty[3][ran].listTreatyMembers.Add(j);
                }
            }
            //3단계
            //멤버가 1명 이하인 그룹이면 제거한다.
            Database.instance.listWorldTreaty[3].RemoveAll(tg => {
                if (tg.listTreatyMembers.Count < 2) { return true; }
                return false;
            });
            //4단계
            //각 그룹의 주최국은 해당 그룹원에서 랜덤으로 하나를 뽑다.
            for (int k = 0; k < Database.instance.listWorldTreaty[3].Count; k++)
            {
                Database.TreatyGroup absTreaty = Database.instance.listWorldTreaty[3][k];
                // Host drawn from the surviving members.
                absTreaty.hostCode = Database.instance.listWorldTreaty[3][k].listTreatyMembers[UnityEngine.Random.Range(0, Database.instance.listWorldTreaty[3][k].listTreatyMembers.Count)];
                Database.instance.listWorldTreaty[3][k] = absTreaty;
            }
        }


        {
            //1단계
            //7개 그룹 생성
            for (int i = 0; i < 7; i++)
            {
                // Type 4 block, same steps as type 0.
                Database.TreatyGroup aTreatyGroup; //ref. ResourceObject.stTreatyGroup
                aTreatyGroup = new Database.TreatyGroup();
                aTreatyGroup.treatyID = StaticData.SHA.GenerateSHA256String((UnityEngine.Time.time).ToString() + i.ToString());
                aTreatyGroup.listTreatyMembers = new List<int>();
                aTreatyGroup.treatyTypeCode = 4;
                Database.instance.listWorldTreaty[4].Add(aTreatyGroup);
            }
            //국가 당 일정 확률로 어느 그룹 하나에 소속시킨다.
            for (int j = 0; j < Database.instance.arCountryData.Length; j++)
            {
                // One chance in ten to join, the same as type 3.
                if (UnityEngine.Random.Range(0, 10) == 0)
                {
                    //2단계
                    int ran = UnityEngine.Random.Range(0, 7);
                    Database.instance.listWorldTreaty[4][ran].listTreatyMembers.Add(j);
                }
            }
            //3단계
            //멤버가 1명 이하인 그룹이면 제거한다.
            Database.instance.listWorldTreaty[4].RemoveAll(tg => {
                // Same rule: groups with fewer than 2 members are removed.
                if (tg.listTreatyMembers.Count < 2) { return true; }
                return false;
            });
            //4단계
            //각 그룹의 주최국은 해당 그룹원에서 랜덤으로 하나를 뽑다.
            for (int k = 0; k < Database.instance.listWorldTreaty[4].Count; k++)
            {
                Database.TreatyGroup absTreaty = Database.instance.listWorldTreaty[4][k];
                absTreaty.hostCode = Database.instance.listWorldTreaty[4][k].listTreatyMembers[UnityEngine.Random.Range(0, Database.instance.listWorldTreaty[4][k].listTreatyMembers.Count)];
                Database.instance.listWorldTreaty[4][k] = absTreaty;
            }

        }

        {
            // 6번 무역기구
            //7개 그룹 생성
            for (int i = 0; i < 7; i++)
            {
                // Index 5 is never filled here; this block fills index 6.
                Database.TreatyGroup aTreatyGroup; //ref. ResourceObject.stTreatyGroup
                aTreatyGroup = new Database.TreatyGroup();
                aTreatyGroup.treatyID = StaticData.SHA.GenerateSHA256String((UnityEngine.Time.time).ToString() + i.ToString());
                aTreatyGroup.listTreatyMembers = new List<int>();
                aTreatyGroup.treatyTypeCode = 6;
                Database.instance.listWorldTreaty[6].Add(aTreatyGroup);
            }
            //국가 당 일정 확률로 어느 그룹 하나에 소속시킨다.
            for (int j = 0; j < Database.instance.arCountryData.Length; j++)
            {
                // One chance in three to join, the same as type 0.
                if (UnityEngine.Random.Range(0, 3) == 0)
                {
                    //2단계
                    int ran = UnityEngine.Random.Range(0, 7);
                    Database.instance.listWorldTreaty[6][ran].listTreatyMembers.Add(j);
                }
            }
            //3단계
            //멤버가 1명 이하인 그룹이면 제거한다.
            Database.instance.listWorldTreaty[6].RemoveAll(tg => {
                if (tg.listTreatyMembers.Count < 2) { return true; }
                return false;
            });
            //4단계
            //각 그룹의 주최국은 해당 그룹원에서 랜덤으로 하나를 뽑다.
            for (int k = 0; k < Database.instance.listWorldTreaty[6].Count; k++)
            {
                Database.TreatyGroup absTreaty = Database.instance.listWorldTreaty[6][k];
                // Host drawn from the surviving members, as in every block above.
                absTreaty.hostCode = Database.instance.listWorldTreaty[6][k].listTreatyMembers[UnityEngine.Random.Range(0, Database.instance.listWorldTreaty[6][k].listTreatyMembers.Count)];
                Database.instance.listWorldTreaty[6][k] = absTreaty;
            }
        }
    }

}

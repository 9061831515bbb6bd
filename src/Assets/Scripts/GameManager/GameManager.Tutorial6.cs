/*
 * Handles single-touch country picking on the globe, a chain of numbered instruction steps, and
 * polling coroutines that refresh the stability bar, walk assistance data and decide when a match
 * ends. LateUpdate casts a ray for one touch against the Country layer. If OBJ_AttackWindow is
 * open, it picks a target within range of the home country or of an overseas attack point.
 * Otherwise it selects the country with its merged regions and colonies and opens its panels. Each
 * numbered step lays out the instruction group and blocker, writes its text from
 * dicTutorialInstruction, sets countryClickBlock, runs TutorialCommonMethod and stores the next
 * step in PlayNextTutorial. The end-condition coroutine shares gameIsRunning and gameIsEnded, so
 * only the first condition met opens a result window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Unity runs LateUpdate after every Update each frame. The debug keys and
    /// UnlockCountrySelection run first, then the touch path. hovering is cleared last, so a hover
    /// flag raised before this method suppresses touch handling for that frame only.
    /// </summary>
    void LateUpdate()
    {
        // S saves a screenshot named with the current Time.time, for example "Screen_12.5" after
        // 12.5 seconds of scaled time.
        if (Input.GetKeyDown(KeyCode.S))
        {
            ScreenCapture.CaptureScreenshot("Screen_" + Time.time.ToString());
            Debug.Log("Saved in the project folder");
        }

        UnlockCountrySelection();

        {
            // P toggles pause: a timeScale of 0 becomes 1 and any other value becomes 0. A slowed
            // or sped-up speed is therefore not restored when unpausing; it comes back as 1.
            if (Input.GetKeyDown(KeyCode.P))
            {
                if (Time.timeScale == 0)
                {
                    Time.timeScale = 1;
                }
                else
                {
                    Time.timeScale = 0;
                }
            }
        }

        // Only exactly one finger is handled. A hover on this frame or countryClickBlock, which
        // every numbered step below sets, skips the whole touch path.
        if (Input.touchCount == 1
            && hovering == false
            && countryClickBlock == false)
        {
            // With the map camera hidden, no country can be picked. Returning here skips both
            // end-of-frame resets, so hovering is cleared on this line instead.
            if (MCamera.gameObject.activeSelf == false)
            {
                hovering = false;
                return;
            }

            // scrollDistance adds up the finger's movement in pixels over the Moved frames of one
            // touch, and later separates a tap from a drag. For example, moves of 4 and 7 pixels
            // sum to 11, which is not below 10, so releasing selects nothing.
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                scrollDistance += Input.GetTouch(0).deltaPosition.magnitude;
            }

            // The ray starts at the touch point projected onto the camera's near plane and runs
            // along the camera's forward axis. It only hits colliders on the Country layer, and
            // the hit is kept in the touchHit field.
            Vector3 clickPos = Input.GetTouch(0).position;
            Ray clickRay = new Ray(Camera.main.ScreenToWorldPoint(new Vector3(clickPos.x, clickPos.y, Camera.main.nearClipPlane)), Camera.main.transform.forward);
            bool bHit = Physics.Raycast(clickRay, out touchHit, Mathf.Infinity, LayerMask.GetMask("Country"));

            if (bHit)
            {
                // A collider tagged CountryCollider sits two levels below the object that holds
                // the CountryCollider component. If that grandparent has no such component, the
                // touch is ignored.
                if (touchHit.collider.gameObject.tag == "CountryCollider")
                {
                    if (touchHit.collider.gameObject.transform.parent.parent.gameObject.GetComponent<CountryCollider>() != null)
                    {
                        // code is the arCountryData index used by every check below.
                        int countryCode = touchHit.collider.gameObject.transform.parent.parent.gameObject.GetComponent<CountryCollider>().code;

                        // Dead countries cannot be selected in either mode. This return also skips
                        // the scrollDistance and hovering resets at the end of the method.
                        if(Database.instance.arCountryData[countryCode].countryStatusItself == Database.CountryStatusItself.Dead)
                        {
                            return;
                        }

                        // Attack-target mode. While blockAttackConfirmWindow is true, neither this
                        // branch nor the else-if below runs, so the touch is ignored.
                        if (OBJ_AttackWindow.activeSelf == true && blockAttackConfirmWindow == false)
                        {
                            // When firing from an overseas attack point rather than the home
                            // country, that point must hold at least one installed missile before
                            // anything can be targeted.
                            if (selectedAttackLocationCode != Database.instance.myCountryCode)
                            {
                                if (Database.instance.arCountryData[selectedAttackLocationCode].overseasAttackPoint.listInstalledMissiles.Count == 0)
                                {
                                    return;
                                }
                            }

                            // The player's own merged regions, colonies and home country are never
                            // valid targets.
                            if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Contains(countryCode))
                            {
                                return;
                            }

                            if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Contains(countryCode))
                            {
                                return;
                            }

                            if (countryCode == Database.instance.myCountryCode)
                            {
                                hovering = false;
                                return;
                            }

                            // Selection happens only when a short tap is released and the touch is
                            // not over a UI element.
                            if (Input.GetTouch(0).phase == TouchPhase.Ended && scrollDistance < 10 && !UICamera.isOverUI)
                            {
                                #region Activate the sonar sound
                                PlaySonarSound();
                                #endregion

                                // Home launch: the range comes from listMyMissiles, read through
                                // GetActivatedMissileList, so selectedMissileSlotNumber counts
                                // activated slots only. For example, activated slots [0, 2, 3]
                                // with selectedMissileSlotNumber 1 read listMyMissiles[2].
                                if (selectedAttackLocationCode == Database.instance.myCountryCode)
                                {
                                    List<int> listActivatedMissileSlots = GetActivatedMissileList();
                                    float myRange = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[listActivatedMissileSlots[Database.instance.selectedMissileSlotNumber]].GetConvertedRange();

                                    // Find nearest position
                                    float targetNearestDegree = Vector3.Angle(tsCountryOnEarth[Database.instance.myCountryCode].transform.position, tsCountryOnEarth[countryCode].GetChild(2).GetChild(0).position);
                                    // The target's child at index 2 holds sample points. The loop
                                    // keeps the smallest angle, in degrees at the world origin,
                                    // between the launch country's position and any sample point,
                                    // so the country is in range if any point is. At least one
                                    // sample point must exist, because child 0 is read first.
                                    int count = tsCountryOnEarth[countryCode].GetChild(2).childCount;
                                    for (int i = 0; i < count; i++)
                                    {
                                        float currentTargetDegree = Vector3.Angle(tsCountryOnEarth[Database.instance.myCountryCode].transform.position, tsCountryOnEarth[countryCode].GetChild(2).GetChild(i).position);
                                        if (currentTargetDegree < targetNearestDegree)
                                        {
                                            targetNearestDegree = currentTargetDegree;
                                        }
                                    }

                                    // Vector3.Angle returns degrees, so GetConvertedRange must be
                                    // in degrees as well. For example, a nearest point at 24.5
                                    // with a range of 30 selects the country; at 31 only the sonar
                                    // sound has played.
                                    if (targetNearestDegree < myRange)
                                    {
                                        // The missile path runs from the launch country's
                                        // transform to the first child of the target's
                                        // CenterGroup.
                                        SetPathBezier(tsCountryOnEarth[Database.instance.myCountryCode].position, tsCountryOnEarth[countryCode].transform.Find("CenterGroup").GetChild(0).position);

                                        StartCoroutine(BlockAttackConfirmWindow());

                                        UpdateBottomTargetCountryName(countryCode);

                                        touchedCountryCode = countryCode;

                                        // A previous selection, if there is one (-1 means none),
                                        // gets the attackable material back before the new code
                                        // becomes selectedCountryCode, so the old highlight is
                                        // replaced rather than added to.
                                        if(Database.instance.selectedCountryCode != -1)
                                            tsCountryOnEarth[Database.instance.selectedCountryCode].GetComponent<MeshRenderer>().material = Mat_Nation_Selection_Attackable;

                                        Database.instance.selectedCountryCode = countryCode;

                                        MakeCountrySelected(Database.instance.selectedCountryCode);
                                    }
                                }
                                else
                                {
                                    // Overseas launch: the range comes from the missile at the
                                    // attack point's selectedSlotIndex, and angles are measured
                                    // from the attack point's country instead of the home country.
                                    int currentMissileSlotIdx = Database.instance.arCountryData[selectedAttackLocationCode].overseasAttackPoint.selectedSlotIndex;
                                    float myRange = Database.instance.arCountryData[selectedAttackLocationCode].overseasAttackPoint.listInstalledMissiles[currentMissileSlotIdx].GetConvertedRange();

                                    // Find nearest position
                                    float targetNearestDegree = Vector3.Angle(tsCountryOnEarth[selectedAttackLocationCode].transform.position, tsCountryOnEarth[countryCode].GetChild(2).GetChild(0).position);
                                    int count = tsCountryOnEarth[countryCode].GetChild(2).childCount;
                                    for (int i = 0; i < count; i++)
                                    {
                                        float currentTargetDegree = Vector3.Angle(tsCountryOnEarth[selectedAttackLocationCode].transform.position, tsCountryOnEarth[countryCode].GetChild(2).GetChild(i).position);
                                        if (currentTargetDegree < targetNearestDegree)
                                        {
                                            targetNearestDegree = currentTargetDegree;
                                        }
                                    }

                                    if (targetNearestDegree < myRange)
                                    {
                                        // Same path as the home branch, but it starts at the
                                        // attack point's country.
                                        SetPathBezier(tsCountryOnEarth[selectedAttackLocationCode].position, tsCountryOnEarth[countryCode].transform.Find("CenterGroup").GetChild(0).position);

                                        StartCoroutine(BlockAttackConfirmWindow());

                                        // Unlike the home branch, the label shows the tapped
                                        // country's own name and flag, not its controller's,
                                        // because UpdateBottomTargetCountryName is not used here.
                                        L_AttackTargetName.text = Database.instance.arCountryData[countryCode].countryName;
                                        S_AttackTargetFlag.spriteName = countryCode.ToString();

                                        touchedCountryCode = countryCode;

                                        if (Database.instance.selectedCountryCode != -1)
                                            tsCountryOnEarth[Database.instance.selectedCountryCode].GetComponent<MeshRenderer>().material = Mat_Nation_Selection_Attackable;

                                        Database.instance.selectedCountryCode = countryCode;

                                        MakeCountrySelected(Database.instance.selectedCountryCode);
                                    }
                                }
                            }
                        }
                        else if (OBJ_AttackWindow.activeSelf == false)
                        {
                            if (Input.GetTouch(0).phase == TouchPhase.Ended && scrollDistance < 10)
                            {
                                PlaySonarSound();

                                touchedCountryCode = countryCode;

                                // selectedCountryCode must be set before the highlighting below,
                                // which reads it to collect the related codes.
                                Database.instance.selectedCountryCode = countryCode;

                                #region Show the colored country
                                // The tapped country, all its merged regions and all its colonies
                                // are highlighted together, after BackCountryColor_All clears
                                // earlier highlights. For example, a country with 2 merged regions
                                // and 1 colony colors 4 countries.
                                List<int> countryCodesShouldBeColored = new List<int>();
                                countryCodesShouldBeColored.Add(Database.instance.selectedCountryCode);

                                if(Database.instance.arCountryData[Database.instance.selectedCountryCode].listMyMergedCountry.Count > 0)
                                {
                                    countryCodesShouldBeColored.AddRange(Database.instance.arCountryData[Database.instance.selectedCountryCode].listMyMergedCountry);
                                }

                                if (Database.instance.arCountryData[Database.instance.selectedCountryCode].listMyColony.Count > 0)
                                {
                                    countryCodesShouldBeColored.AddRange(Database.instance.arCountryData[Database.instance.selectedCountryCode].listMyColony);
                                }

                                BackCountryColor_All();
                                for (int i = 0; i < countryCodesShouldBeColored.Count; i++)
                                {
                                    MakeCountrySelected(countryCodesShouldBeColored[i]);
                                }

                                // listCountryCodeColorBack is replaced with exactly the codes
                                // colored here.
                                listCountryCodeColorBack.Clear();
                                listCountryCodeColorBack.AddRange(countryCodesShouldBeColored);
                                #endregion

                                OpenRBG2();
                                OpenCountryInformationWindow();
                                ShowSatelliteSpace(Database.instance.selectedCountryCode);
                            }
                        }
                    }
                }
            }

            // Any touch that ends resets the tap/drag distance, unless an early return above
            // skipped this line.
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
                scrollDistance = 0f;
        }

        hovering = false;
    }

    #region Object_Tutorial_6001ТЧ6021
    #region Tutorial 6001
    public void Tut6001()
    {
        // First step: a horizontal group with no arrow and no blocker area. Texts 6001 and 6002
        // are shown together on two lines, so 6002 has no step of its own. Like every step here,
        // it keeps LateUpdate from handling country taps and passes its number to
        // TutorialCommonMethod before storing the next step.
        SetTutorialGroupHorizontal(6001, true, Vector3.zero, false, Vector3.zero);
        CloseTutorialBlocker();

        L_TutorialInstruction.text = dicTutorialInstruction[6001];
        L_TutorialInstruction.text += "\n" + dicTutorialInstruction[6002];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6001);

        PlayNextTutorial = new delNext(Tut6003);
    }
    #endregion

    #region Tutorial 6003
    public void Tut6003()
    {
        // A vertical group with an arrow at -90 degrees. The blocker is sized and then moved to
        // (805, -180), and it stays shown because CloseTutorialBlocker is not called.
        SetTutorialGroupVertical(6003, true, Vector3.zero, true, new Vector3(669, -183, 0), -90f);
        SetTutorialBlocker(575f, 575f, 375f, 375f);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(805, -180, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[6003];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6003);

        PlayNextTutorial = new delNext(Tut6004);
    }
    #endregion

    #region Tutorial 6004
    public void Tut6004()
    {
        // Opens the diplomatic window that steps 6004 to 6012 point at; Tut6013 closes it.
        OpenDiplomaticWindow();

        SetTutorialGroupVertical(6004, true, new Vector3(495f, 0, 0), true, new Vector3(-695f, 80f, 0), -90f);
        CloseTutorialBlocker();

        L_TutorialInstruction.text = dicTutorialInstruction[6004];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6004);

        PlayNextTutorial = new delNext(Tut6005);
    }
    #endregion

    #region Tutorial 6005
    public void Tut6005()
    {
        SetTutorialGroupVertical(6005, true, new Vector3(495f, 0, 0), true, new Vector3(-400f, -378f, 0), -90f);
        CloseTutorialBlocker();

        L_TutorialInstruction.text = dicTutorialInstruction[6005];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6005);

        PlayNextTutorial = new delNext(Tut6006);
    }
    #endregion

    #region Tutorial 6006
    public void Tut6006()
    {
        // Hides OBJ_TutorialClicker and OBJ_TutorialWholeBlocker, which Tut6007 turns back on, and
        // frames an area with the blocker. PlayNextTutorial becomes Nothing, so Tut6007 is not
        // reached through the delegate chain.
        OBJ_TutorialClicker.SetActive(false);
        OBJ_TutorialWholeBlocker.SetActive(false);
        SetTutorialGroupVertical(6006, true, new Vector3(495f, 0, 0), true, new Vector3(-400f, -450f, 0), -90f);

        SetTutorialBlocker(700f, 700f, 350f, 350f);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(-162, -449, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[6006];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6006);

        PlayNextTutorial = new delNext(Nothing);
    }
    #endregion

    #region Tutorial 6007
    public void Tut6007()
    {
        // Restores the clicker and the whole-screen blocker that Tut6006 hid, and removes the
        // blocker area.
        OBJ_TutorialClicker.SetActive(true);
        OBJ_TutorialWholeBlocker.SetActive(true);
        SetTutorialGroupVertical(6007, true, new Vector3(-423, 0, 0), true, new Vector3(498f, -34f, 0), 90f);
        CloseTutorialBlocker();

        L_TutorialInstruction.text = dicTutorialInstruction[6007];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6007);

        PlayNextTutorial = new delNext(Tut6008);
    }
    #endregion

    #region Tutorial 6008
    public void Tut6008()
    {
        // The arrow stays at -90 degrees, pointing to the upper right of the same left-shifted
        // group.
        SetTutorialGroupVertical(6008, true, new Vector3(-423, 0, 0), true, new Vector3(443, 265f, 0), -90f);
        CloseTutorialBlocker();

        L_TutorialInstruction.text = dicTutorialInstruction[6008];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6008);

        PlayNextTutorial = new delNext(Tut6009);
    }
    #endregion

    #region Tutorial 6009
    public void Tut6009()
    {
        // Same pattern as Tut6006: both overlays are hidden, a blocker area is framed lower right
        // with the arrow at 180 degrees, and the chain ends with Nothing.
        OBJ_TutorialWholeBlocker.SetActive(false);
        OBJ_TutorialClicker.SetActive(false);
        SetTutorialGroupVertical(6009, true, new Vector3(-423, 0, 0), true, new Vector3(703f, -351, 0), 180f);
        SetTutorialBlocker(720f, 720f, 355f, 355f);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(703, -450, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[6009];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6009);

        PlayNextTutorial = new delNext(Nothing);
    }
    #endregion

    #region Tutorial 6010
    public void Tut6010()
    {
        // Turns both overlays back on after Tut6009 and returns to a centered group with no arrow.
        OBJ_TutorialWholeBlocker.SetActive(true);
        OBJ_TutorialClicker.SetActive(true);
        SetTutorialGroupHorizontal(6010, true, Vector3.zero, false, Vector3.zero);
        CloseTutorialBlocker();

        L_TutorialInstruction.text = dicTutorialInstruction[6010];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6010);

        PlayNextTutorial = new delNext(Tut6011);
    }
    #endregion

    #region Tutorial 6011
    public void Tut6011()
    {
        SetTutorialGroupHorizontal(6011, true, Vector3.zero, false, Vector3.zero);
        CloseTutorialBlocker();

        L_TutorialInstruction.text = dicTutorialInstruction[6011];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6011);

        PlayNextTutorial = new delNext(Tut6012);
    }
    #endregion

    #region Tutorial 6012
    public void Tut6012()
    {
        // The arrow is at -45 degrees, and the blocker is framed near the upper right at (900,
        // 478).
        SetTutorialGroupHorizontal(6012, true, Vector3.zero, true, new Vector3(825, 400f, 0), -45f);
        SetTutorialBlocker(580f, 580f, 370f, 370f);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(900, 478f, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[6012];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6012);

        PlayNextTutorial = new delNext(Tut6013);
    }
    #endregion

    #region Tutorial 6013
    public void Tut6013()
    {
        // Closes the diplomatic window opened in Tut6004 before changing the scripted relations
        // below.
        CloseDiplomaticWindow();

        // Here, Tutorial uses data of codes - 46:КвАЁИЎОЦ 90:ЙЬБЙ
        {
            // Country 46 gets Enemy status and the enemy material, and countries 46 and 90 each
            // get an EnemyData entry naming the other. Running this step again would append a
            // second entry to each list.
            Database.instance.arCountryData[46].countryStatus = Database.CountryStatus.Enemy;
            tsCountryOnEarth[46].GetComponent<MeshRenderer>().material = Mat_Nation_Enemy;

            Database.EnemyData enemyData;
            enemyData = new Database.EnemyData();
            enemyData.daysLeft = 9999; // NOT to be recovered
            enemyData.enemyCode = 46; // КвАЁИЎОЦ

            Database.instance.arCountryData[90].listEnemyData.Add(enemyData);

            enemyData = new Database.EnemyData();
            enemyData.daysLeft = 9999; // NOT to be recovered
            enemyData.enemyCode = 90; // ЙЬБЙ

            Database.instance.arCountryData[46].listEnemyData.Add(enemyData);
        }
        SetTutorialGroupHorizontal(6013, true, new Vector3(0, -375, 0), false, Vector3.zero, -45f);
        CloseTutorialBlocker();

        // The @1 placeholder is filled with country 46's current name.
        L_TutorialInstruction.text = dicTutorialInstruction[6013].Replace("@1", Database.instance.arCountryData[46].countryName);

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6013);

        PlayNextTutorial = new delNext(Tut6014);
    }
    #endregion

    #region Tutorial 6014
    public void Tut6014()
    {
        // Adds a TutorialRaycaster6014 to the object tagged MainCamera (each call adds another
        // one) and starts moving the camera pivot toward country 46.
        var myCamObj = GameObject.FindWithTag("MainCamera");
        myCamObj.AddComponent<TutorialRaycaster6014>();
        camPivotScript.StartAutoMove_Tutorial(tsCountryOnEarth[46].transform.position);

        // КвАЁИЎОЦ РќТЅСп ДшСюАэ ЧиСІ
        for (int i = 0; i < Database.instance.listWorldTreaty[3].Count; i++)
        {
            // Removes country 46 from the first treaty in listWorldTreaty[3] that lists it. The
            // break stops after one removal, so any later treaty in that list still lists it.
            if (Database.instance.listWorldTreaty[3][i].listTreatyMembers.Contains(46))
            {
                Database.instance.listWorldTreaty[3][i].listTreatyMembers.Remove(46);
                break;
            }
        }

        SetTutorialGroupHorizontal(6014, true, new Vector3(0, -375, 0), true, new Vector3(0, -110, 0), 0f);
        CloseTutorialBlocker();

        L_TutorialInstruction.text = dicTutorialInstruction[6014];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6014);

        PlayNextTutorial = new delNext(Nothing);
    }
    #endregion

    #region Tutorial 6015
    public void Tut6015()
    {
        // Opens the country information panels before framing them. As in Tut6006, both overlays
        // are hidden and the chain ends with Nothing.
        OpenCountryInformationWindow();
        OpenRBG2();
        OBJ_TutorialWholeBlocker.SetActive(false);
        OBJ_TutorialClicker.SetActive(false);
        SetTutorialGroupHorizontal(6015, true, new Vector3(0f, -375f, 0), true, new Vector3(694f, 170f, 0), 90f);
        SetTutorialBlocker(575f, 575f, 375f, 375f);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(575f, 169, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[6015];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6015);

        PlayNextTutorial = new delNext(Nothing);
    }
    #endregion

    #region Tutorial 6016
    public void Tut6016()
    {
        // Turns both overlays back on after Tut6015 and clears the blocker area.
        OBJ_TutorialWholeBlocker.SetActive(true);
        OBJ_TutorialClicker.SetActive(true);
        SetTutorialGroupHorizontal(6016, true, Vector3.zero, false, Vector3.zero);
        CloseTutorialBlocker();

        L_TutorialInstruction.text = dicTutorialInstruction[6016];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6016);

        PlayNextTutorial = new delNext(Tut6017);
    }
    #endregion
    #region Tutorial 6017
    public void Tut6017()
    {
        // Hides both overlays again, frames the blocker at (-159, 189) with the arrow at 90
        // degrees, and ends the chain with Nothing.
        OBJ_TutorialWholeBlocker.SetActive(false);
        OBJ_TutorialClicker.SetActive(false);
        SetTutorialGroupHorizontal(6017, true, new Vector3(0f, -375f, 0), true, new Vector3(152f, 189f, 0), 90f);
        SetTutorialBlocker(740f, 740f, 340f, 340f);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(-159f, 189f, 0);
        OBJ_TutorialClicker.SetActive(false);

        L_TutorialInstruction.text = dicTutorialInstruction[6017];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6017);

        PlayNextTutorial = new delNext(Nothing);
    }
    #endregion
    #region Tutorial 6018
    public void Tut6018()
    {
        // Restores both overlays after Tut6017; the group sits lower and the arrow points lower
        // left.
        OBJ_TutorialWholeBlocker.SetActive(true);
        OBJ_TutorialClicker.SetActive(true);
        SetTutorialGroupHorizontal(6018, true, new Vector3(0f, -108, 0), true, new Vector3(-494f, -412f, 0), 90f);
        CloseTutorialBlocker();
        OBJ_TutorialClicker.SetActive(true);

        L_TutorialInstruction.text = dicTutorialInstruction[6018];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6018);

        PlayNextTutorial = new delNext(Tut6019);
    }
    #endregion
    #region Tutorial 6019
    public void Tut6019()
    {
        SetTutorialGroupHorizontal(6019, true, new Vector3(0, -375f, 0), true, new Vector3(167f, 92f, 0), 90f);
        CloseTutorialBlocker();
        OBJ_TutorialClicker.SetActive(true);

        L_TutorialInstruction.text = dicTutorialInstruction[6019];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6019);

        PlayNextTutorial = new delNext(Tut6020);
    }
    #endregion
    #region Tutorial 6020
    public void Tut6020()
    {
        // Hides both overlays, frames a blocker area at the bottom right with the arrow at 180
        // degrees, and ends the chain with Nothing.
        OBJ_TutorialWholeBlocker.SetActive(false);
        OBJ_TutorialClicker.SetActive(false);
        SetTutorialGroupHorizontal(6020, true, Vector3.zero, true, new Vector3(448f, -336f, 0), 180f);
        SetTutorialBlocker(640f, 640f, 350f, 350f);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(450f, -460, 0);
        OBJ_TutorialClicker.SetActive(false);

        L_TutorialInstruction.text = dicTutorialInstruction[6020];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6020);

        PlayNextTutorial = new delNext(Nothing);
    }
    #endregion
    #region Tutorial 6021
    public void Tut6021()
    {
        // Restores both overlays after Tut6020 and points the arrow to the lower left.
        OBJ_TutorialWholeBlocker.SetActive(true);
        OBJ_TutorialClicker.SetActive(true);
        SetTutorialGroupHorizontal(6021, true, Vector3.zero, true, new Vector3(-280f, -430f, 0), 180f);
        CloseTutorialBlocker();
        OBJ_TutorialClicker.SetActive(true);

        L_TutorialInstruction.text = dicTutorialInstruction[6021];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6021);

        PlayNextTutorial = new delNext(Tut6022);
    }
    #endregion

    #region Tutorial 6022
    /// <summary>
    /// Victory Condition
    /// </summary>
    public void Tut6022()
    {
        // From here through Tut6026, each step shows a centered group with no arrow or blocker
        // area and keeps the clicker on.
        SetTutorialGroupHorizontal(6022, true, Vector3.zero, false, Vector3.zero);
        CloseTutorialBlocker();
        OBJ_TutorialClicker.SetActive(true);

        L_TutorialInstruction.text = dicTutorialInstruction[6022];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6022);

        PlayNextTutorial = new delNext(Tut6023);
    }
    #endregion
    #region Tutorial 6023
    public void Tut6023()
    {
        SetTutorialGroupHorizontal(6023, true, Vector3.zero, false, Vector3.zero);
        CloseTutorialBlocker();
        OBJ_TutorialClicker.SetActive(true);

        L_TutorialInstruction.text = dicTutorialInstruction[6023];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6023);

        PlayNextTutorial = new delNext(Tut6024);
    }
    #endregion
    #region Tutorial 6024
    public void Tut6024()
    {
        SetTutorialGroupHorizontal(6024, true, Vector3.zero, false, Vector3.zero);
        CloseTutorialBlocker();
        OBJ_TutorialClicker.SetActive(true);

        L_TutorialInstruction.text = dicTutorialInstruction[6024];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6024);

        PlayNextTutorial = new delNext(Tut6025);
    }
    #endregion
    #region Tutorial 6025
    public void Tut6025()
    {
        SetTutorialGroupHorizontal(6025, true, Vector3.zero, false, Vector3.zero);
        CloseTutorialBlocker();
        OBJ_TutorialClicker.SetActive(true);

        L_TutorialInstruction.text = dicTutorialInstruction[6025];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6025);

        PlayNextTutorial = new delNext(Tut6026);
    }
    #endregion
    #region Tutorial 6026
    public void Tut6026()
    {
        // Last step: texts 6026 and 6027 are joined on two lines, and TutorialEnd becomes the next
        // delegate.
        SetTutorialGroupHorizontal(6026, true, Vector3.zero, false, Vector3.zero);
        CloseTutorialBlocker();
        OBJ_TutorialClicker.SetActive(true);

        L_TutorialInstruction.text = dicTutorialInstruction[6026];
        L_TutorialInstruction.text += "\n" + dicTutorialInstruction[6027];

        #region Block Control
        countryClickBlock = true;
        #endregion

        TutorialCommonMethod(6026);

        PlayNextTutorial = new delNext(TutorialEnd);
    }
    #endregion

    void TutorialEnd()
    {
        StartCoroutine(TutorialEndCo());
    }

    IEnumerator TutorialEndCo()
    {
        // The 2-second wait matches the 2 passed to PhaseOut. WaitForSeconds counts scaled time,
        // so with Time.timeScale at 0 the Lobby scene does not load until time runs again.
        PhaseOut(2);

        yield return new WaitForSeconds(2);

        SceneManager.LoadScene("Lobby");
    }
    #endregion

    /// <summary>
    /// Gives read and write access to touchedCountryCode, the country last picked by a tap in
    /// LateUpdate.
    /// </summary>
    public int touchedCountryCodeTutorialOnly
    {
        set
        {
            touchedCountryCode = value;
        }
        get
        {
            return touchedCountryCode;
        }
    }

    IEnumerator AutoAssistance()
    {
        // Walks country indices up to 122, one every 0.2 seconds of scaled time while
        // gameIsRunning. It sums assistance weights per country: High 3, Medium 2, Low 1, other
        // levels 0. For example, two High entries and one Low entry give 7.
        while (true)
        {
            // Each pass starts at the assistanceCurrentCountry field, so the position is kept
            // between passes and across restarts of this coroutine.
            int i = assistanceCurrentCountry;
            while (i < 123)
            {
                yield return new WaitForSeconds(0.2f);

                yield return new WaitUntil(() => gameIsRunning == true);

                int assistanceCount = Database.instance.arCountryData[i].listAssistingCountry.Count;
                float sumImportance = 0f;

                for (int j = 0; j < assistanceCount; j++)
                {
                    switch(Database.instance.arCountryData[i].listAssistingCountry[j].Importance)
                    {
                        case Database.AssistanceLevel.High:
                            sumImportance += 3;
                            break;

                        case Database.AssistanceLevel.Medium:
                            sumImportance += 2;
                            break;

                        case Database.AssistanceLevel.Low:
                            sumImportance += 1;
                            break;
                    }
                }

                // The field advances with i and wraps to 0 after index 122, so the next outer pass
                // starts again from index 0.
                assistanceCurrentCountry++;

                if(assistanceCurrentCountry == 123)
                {
                    assistanceCurrentCountry = 0;
                }

                i++;
            }
        }
    }

    IEnumerator AutoTopStability()
    {
        // Both objects are looked up once by name, so they must exist when the coroutine starts.
        // Every 0.22 seconds while gameIsRunning, it copies the player's stability into them.
        var SL_TopStability = GameObject.Find("TopStability").GetComponent<UISlider>();
        var L_TopStability = GameObject.Find("TopStabilityName").GetComponent<UILabel>();

        var txt = GameManager.LocalizationUI.GetItem("CountryStability");

        while (true)
        {
            yield return new WaitForSeconds(0.22f);

            yield return new WaitUntil(() => gameIsRunning == true);

            // Stability is scaled by 0.01 for the slider's 0 to 1 range and printed with one
            // decimal. For example, 45.34 gives a value of 0.4534 and a label ending " : 45.3".
            SL_TopStability.value = (float)Database.instance.arCountryData[Database.instance.myCountryCode].countryStability * 0.01f;
            L_TopStability.text = txt + " : " + Database.instance.arCountryData[Database.instance.myCountryCode].countryStability.ToString("N1");
        }
    }

    IEnumerator AutoGameEndCo()
    {
        // Checks end conditions on each pass: 1.2 seconds plus three 0.1-second waits, all in
        // scaled time. Once gameIsRunning turns false, the next pass stops at the WaitUntil. Each
        // outcome sets gameIsEnded, which every later check tests, so a second window is never
        // opened.
        while(true)
        {
            yield return new WaitForSeconds(1.2f);

            yield return new WaitUntil(() => gameIsRunning == true);

            #region Fail
            // Losing on stability applies at 0 or below, whichever victory options are on.
            if (Database.instance.arCountryData[Database.instance.myCountryCode].countryStability <= 0
                && gameIsEnded == false)
            {
                // Time.timeScale is forced to 1 so the scaled 3.2-second wait below still finishes
                // if the player had paused with P.
                Time.timeScale = 1;
                gameIsRunning = false;
                gameIsEnded = true;

                PhaseOut(3f);
                yield return new WaitForSeconds(3.2f);

                OpenLoseWindow(GameManager.LocalizationUI.GetItem("GameEndLoseReasonStability"));
                PhaseIn(1f);
            }

            {
                // Occupation victory needs more than 60 merged regions and colonies combined, for
                // example 45 merged plus 16 colonies for 61, and only while victoryConditionOn[0]
                // is set.
                if(Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Count + Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Count > 60
                && gameIsEnded == false
                && StaticData.victoryConditionOn[0] == true)
                {
                    Time.timeScale = 1;
                    gameIsRunning = false;
                    gameIsEnded = true;

                    PhaseOut(3f);
                    yield return new WaitForSeconds(3.2f);

                    OpenVictoryWindow(GameManager.LocalizationUI.GetItem("GameEndWinReasonOccupation"));
                    PhaseIn(1f);
                }

                // Bankruptcy compares the military budget with minus 20% of the GDP of the player
                // plus merged regions; colonies are not added. For example, a combined GDP of 500
                // gives a limit of -100, so a budget of -101 loses. This check is skipped when
                // isDebug is true.
                double sumGDP = Database.instance.arCountryData[Database.instance.myCountryCode].GetGDP();
                for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Count; i++)
                {
                    sumGDP += Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry[i]].GetGDP();
                }
                if (-(sumGDP * 0.2) > Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget
                    && gameIsEnded == false
                    && isDebug == false)
                {
                    Time.timeScale = 1;
                    gameIsRunning = false;
                    gameIsEnded = true;

                    PhaseOut(3f);
                    yield return new WaitForSeconds(3.2f);

                    OpenLoseWindow(GameManager.LocalizationUI.GetItem("GameEndLoseReasonBankrupt"));
                    PhaseIn(1f);
                }
            }
            #endregion
            #region Victory

            {
                yield return new WaitForSeconds(.1f);

                // Peace victory, gated by victoryConditionOn[3], needs playerAttackClickCount at 0
                // or below and daySinceStart above 8030.
                if (StaticData.victoryConditionOn[3] == true && playerAttackClickCount <= 0 && daySinceStart > 8030 && gameIsEnded == false)
                {
                    Time.timeScale = 1;
                    gameIsRunning = false;
                    gameIsEnded = true;

                    PhaseOut(3f);
                    yield return new WaitForSeconds(3.2f);

                    OpenVictoryWindow(GameManager.LocalizationUI.GetItem("GameEndWinReasonPeace"));
                    PhaseIn(1f);
                }
            }

            {
                yield return new WaitForSeconds(.1f);

                // Economic victory counts indices 0 to 122 with strictly lower GDP. The player's
                // own entry never counts, so 122 means every other entry is lower, and any tie
                // prevents the win.
                if (daySinceStart > 8030 && StaticData.victoryConditionOn[1] == true)
                {
                    int logwerGDP = 0;

                    double myGDP = Database.instance.arCountryData[Database.instance.myCountryCode].GetGDP();
                    for (int i = 0; i < 123; i++)
                    {
                        if (Database.instance.arCountryData[i].GetGDP() < myGDP)
                            logwerGDP += 1;
                    }

                    if (logwerGDP == 122
                        && gameIsEnded == false)
                    {
                        Time.timeScale = 1;
                        gameIsRunning = false;
                        gameIsEnded = true;

                        PhaseOut(3f);
                        yield return new WaitForSeconds(3.2f);

                        OpenVictoryWindow(GameManager.LocalizationUI.GetItem("GameEndWinReasonEconomic"));
                        PhaseIn(1f);
                    }
                }
            }

            {
                yield return new WaitForSeconds(.1f);

                // Destruction victory, gated by victoryConditionOn[2], needs 122 of the 123
                // entries marked Dead. It does not check which entry is the one left.
                if (StaticData.victoryConditionOn[2] == true)
                {
                    int countryDead = 0;
                    for (int i = 0; i < 123; i++)
                    {
                        if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Dead)
                            countryDead++;
                    }

                    if (countryDead == 122 && gameIsEnded == false)
                    {
                        Time.timeScale = 1;
                        gameIsRunning = false;
                        gameIsEnded = true;

                        PhaseOut(3f);
                        yield return new WaitForSeconds(3.2f);

                        OpenVictoryWindow(GameManager.LocalizationUI.GetItem("GameEndWinReasonDestruction"));
                        PhaseIn(1f);
                    }
                }
            }
            #endregion
        }
    }

    public static partial class LocalizationUI
    {
        #region BudgetUI
        /// <summary>
        /// Returns the budget text for strCode, or an empty string when dicBudgetData has no such
        /// key, so a missing code does not throw.
        /// </summary>
        public static string GetBudgetUIData(string strCode)
        {
            if (dicBudgetData.ContainsKey(strCode))
                return dicBudgetData[strCode];
            else
                return string.Empty;
        }
        #endregion
    }

    [HideInInspector] public static Database db = new Database();

    void UpdateBottomTargetCountryName(int countryCode)
    {
        if (Database.instance.arCountryData[countryCode].countryStatusItself == Database.CountryStatusItself.Colony)
        {
            int colonyDominant = Database.instance.arCountryData[countryCode].myColonyDominant;
            L_AttackTargetName.text = Database.instance.arCountryData[colonyDominant].countryName + "\n" + GameManager.LocalizationUI.GetItem("AttackWindowBottomTargetColony").Replace("@1", Database.instance.arCountryData[countryCode].countryName); 
            S_AttackTargetFlag.spriteName = colonyDominant.ToString();
        }
        else if (Database.instance.arCountryData[countryCode].countryStatusItself == Database.CountryStatusItself.Merged)
        {
            int mergedCountry = Database.instance.arCountryData[countryCode].myColonyDominant;
            L_AttackTargetName.text = Database.instance.arCountryData[mergedCountry].countryName + "\n" + GameManager.LocalizationUI.GetItem("AttackWindowBottomTargetRegion").Replace("@1", Database.instance.arCountryData[countryCode].countryName);
            S_AttackTargetFlag.spriteName = mergedCountry.ToString();
        }
        else
        {
            L_AttackTargetName.text = Database.instance.arCountryData[countryCode].countryName;
            S_AttackTargetFlag.spriteName = countryCode.ToString();
        }
    }
}

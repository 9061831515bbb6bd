/*
 * Runs three step-by-step guided tutorials: the 3xxx chain, which makes countries into colonies of
 * the player, the 4xxx chain through the military window and missile design tab, and the 5xxx
 * diplomatic chain. Each TutNNNN method places the tutorial panel through
 * SetTutorialGroupHorizontal or SetTutorialGroupVertical, then either sets up and moves the
 * blocker or closes it. It then writes instruction text from dicTutorialInstruction, usually under
 * its own id, sets countryClickBlock and calls TutorialCommonMethod. Last, it stores the following
 * step in the shared PlayNextTutorial delegate, and no step calls another directly. A chain
 * finishes with TutorialEnd or pauses with Nothing, and some steps also open or close game windows
 * or change Database country records.
 */
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
    // Tutorial_Base 
    public void Tut3100()
    {
        // First step of the 3xxx chain, and it hands off to Tut3012, so the ids are not
        // consecutive: the run order comes only from the PlayNextTutorial assignments, not from
        // the numbers.
        SetTutorialGroupHorizontal(3100, true,
                                    new Vector3(0, -375, 0), false, Vector3.zero, 0);

        CloseTutorialBlocker();
        // Indexing the dictionary throws KeyNotFoundException if no text was loaded under 3100, so
        // every id read in this file must already be a key when its step runs.
        L_TutorialInstruction.text = dicTutorialInstruction[3100];
        // countryClickBlock is set to true again in every step of this file.
        countryClickBlock = true;
        // TutorialCommonMethod gets the step id only after the instruction text has been written.
        TutorialCommonMethod(3100);

        // The step does not advance itself; it stores Tut3012 so the next invocation of
        // PlayNextTutorial runs that step.
        PlayNextTutorial = Tut3012;
    }

    public void Tut3012()
    {
        // Same pattern as the horizontal steps but through SetTutorialGroupVertical, with the
        // panel moved to x = -262.
        SetTutorialGroupVertical(3012, true,
                                    new Vector3(-262, 0, 0), false, Vector3.zero, 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[3012];
        countryClickBlock = true;
        TutorialCommonMethod(3012);

        PlayNextTutorial = Tut3013;
    }

    public void Tut3013()
    {
        // Keeps the -262 panel offset from Tut3012 but switches back to the horizontal group.
        SetTutorialGroupHorizontal(3013, true,
                                    new Vector3(-262, 0, 0), false, Vector3.zero, 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[3013];
        countryClickBlock = true;
        TutorialCommonMethod(3013);

        PlayNextTutorial = Tut3014;
    }

    public void Tut3014()
    {
        // Before the step is shown, the selected country becomes a colony of the player: its
        // stability is set to 50, its globe mesh gets the colony material and myColonyDominant is
        // set to the player's country code.
        Database.instance.arCountryData[Database.instance.selectedCountryCode].countryStability = 50;
        tsCountryOnEarth[Database.instance.selectedCountryCode].GetComponent<MeshRenderer>().material = Mat_Nation_Colony;
        Database.instance.arCountryData[Database.instance.selectedCountryCode].myColonyDominant = Database.instance.myCountryCode;
        // The Contains check keeps listMyColony from getting a second entry for the selected
        // country if it is already listed or this step runs again.
        if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Contains(Database.instance.selectedCountryCode) == false)
        {
            Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Add(Database.instance.selectedCountryCode);
        }

        // Unlike the earlier 3xxx steps, the fourth argument is true and comes with a pointer
        // position of (676, -15) and a rotation of 90 in place of Vector3.zero and 0.
        SetTutorialGroupHorizontal(3014, true,
                                    new Vector3(0, -375, 0), true, new Vector3(676, -15, 0), 90);

        // SetTutorialBlocker takes two pairs of values; in every call in this file the first two
        // are equal and the last two are equal, here 740 and 360.
        SetTutorialBlocker(740, 740, 360, 360);
        // Assigned after SetTutorialBlocker, so this localPosition replaces any position that call
        // set.
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(387, -15, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[3014];
        countryClickBlock = true;
        TutorialCommonMethod(3014);

        PlayNextTutorial = Tut3015;
    }

    public void Tut3015()
    {
        // Closes the occupation selection window first, then makes tutorialOccupiedCountryCode a
        // colony of the player, as Tut3014 did for the selected country.
        CloseOccupationSelectWindow();

        // RemoveAt(0) drops the first occupied country. If listOccupiedCountryByPlayer is empty it
        // throws ArgumentOutOfRangeException, so an occupation must be recorded before this step.
        listOccupiedCountryByPlayer.RemoveAt(0);

        // countryStatus and countryStatusItself are two separate enum fields on the record, and
        // both are set to Colony.
        Database.instance.arCountryData[tutorialOccupiedCountryCode].countryStatus = Database.CountryStatus.Colony;
        Database.instance.arCountryData[tutorialOccupiedCountryCode].countryStatusItself = Database.CountryStatusItself.Colony;
        // Appended straight to listMyColony with no membership check in this method, so each call
        // adds one entry.
        Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Add(tutorialOccupiedCountryCode);

        tsCountryOnEarth[tutorialOccupiedCountryCode].GetComponent<MeshRenderer>().material = Mat_Nation_Colony;

        // The localized template gets @1 replaced by the colonized country's name and @2 by the
        // player's country name, e.g. names A and B turn "@1 ... @2" into "A ... B".
        AddNews(Database.instance.myCountryCode, LocalizationUI.GetItem("OccupationColonizationMessage").Replace("@1", Database.instance.arCountryData[tutorialOccupiedCountryCode].countryName).Replace("@2", Database.instance.arCountryData[Database.instance.myCountryCode].countryName));


        SetTutorialGroupHorizontal(3015, true,
                                    Vector3.zero, true, new Vector3(676, -300, 0), -135);

        // A blocker framed by 615 and 415 is placed at (797, -402), near the pointer aimed at
        // (676, -300) with a rotation of -135.
        SetTutorialBlocker(615, 615, 415, 415);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(797, -402, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[3015];
        countryClickBlock = true;
        TutorialCommonMethod(3015);

        PlayNextTutorial = Tut3016;
    }

    public void Tut3016()
    {
        // Closes the attack window, restores the right-hand buttons and resets every country's
        // colour before the step's panel is placed.
        CloseAttackWindow();

        OpenRightButtonsForClosingAttackWindow();
        BackCountryColor_All();



        // Passes -135 as the last argument even though the fourth is false; Tut3017 and Tut3018
        // repeat the same -135.
        SetTutorialGroupHorizontal(3016, true,
                                   new Vector3(0, -375, 0), false, Vector3.zero, -135);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[3016];
        countryClickBlock = true;
        TutorialCommonMethod(3016);

        PlayNextTutorial = Tut3017;
    }

    public void Tut3017()
    {
        // The colour chart is shown only for this step; Tut3018 hides it again, so leaving out
        // Tut3018 would keep it visible.
        OBJ_TutorialColorChart.SetActive(true);

        SetTutorialGroupHorizontal(3017, true,
                                   new Vector3(0, -375, 0), false, Vector3.zero, -135);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[3017];
        countryClickBlock = true;
        TutorialCommonMethod(3017);

        PlayNextTutorial = Tut3018;
    }

    public void Tut3018()
    {
        OBJ_TutorialColorChart.SetActive(false);

        SetTutorialGroupHorizontal(3018, true,
                                  new Vector3(0, -375, 0), false, Vector3.zero, -135);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[3018];
        // Appends entry 3019 on a new line; 3019 has no step of its own, so both texts appear in
        // this last 3xxx step.
        L_TutorialInstruction.text += ("\n" + dicTutorialInstruction[3019]);
        countryClickBlock = true;
        TutorialCommonMethod(3018);

        // TutorialEnd closes the 3xxx chain instead of pointing at another step.
        PlayNextTutorial = TutorialEnd;
    }

    public void Tut4001()
    {
        // Opens the 4xxx chain with the panel at the origin and entries 4001 and 4002 joined by a
        // newline.
        SetTutorialGroupHorizontal(4001, true,
                                   Vector3.zero, false, Vector3.zero, 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[4001];
        L_TutorialInstruction.text += ("\n" + dicTutorialInstruction[4002]);
        countryClickBlock = true;
        TutorialCommonMethod(4001);

        PlayNextTutorial = Tut4003;
    }

    public void Tut4003()
    {
        // Vertical group with the pointer at (680, 170) turned -90 and a blocker placed at (806,
        // 171).
        SetTutorialGroupVertical(4003, true,
                                   Vector3.zero, true, new Vector3(680, 170, 0), -90);

        SetTutorialBlocker(570, 570, 375, 375);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(806, 171, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[4003];
        countryClickBlock = true;
        TutorialCommonMethod(4003);

        PlayNextTutorial = Tut4004;
    }

    public void Tut4004()
    {
        // Both this step and Tut4005 call OpenMilitaryWindow before placing their panel.
        OpenMilitaryWindow();
        SetTutorialGroupHorizontal(4004, true,
                                   Vector3.zero, false, Vector3.zero, 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[4004];
        countryClickBlock = true;
        TutorialCommonMethod(4004);

        PlayNextTutorial = Tut4005;
    }

    public void Tut4005()
    {
        OpenMilitaryWindow();
        SetTutorialGroupHorizontal(4005, true,
                                   Vector3.zero, false, Vector3.zero, 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[4005];
        countryClickBlock = true;
        TutorialCommonMethod(4005);

        PlayNextTutorial = Tut4006;
    }

    public void Tut4006()
    {
        // The panel sits at y = -200 from Tut4006 through Tut4010, while the pointer moves every
        // step.
        SetTutorialGroupHorizontal(4006, true,
                                   new Vector3(0, -200, 0), true, new Vector3(-305, 300, 0), 90);

        CloseTutorialBlocker();
        // Fills @1 with the name and @2 with the count of the first entry in the player's
        // listMyMissiles, so the list must hold at least one missile or index 0 throws. With the
        // format "##,#" a count of 12345 prints as 12,345 using the current culture's group
        // separator, and a count of 0 prints as an empty string because the format has no zero
        // placeholder.
        L_TutorialInstruction.text = dicTutorialInstruction[4006].Replace("@1", Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[0].missileName).Replace("@2", Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[0].count.ToString("##,#"));
        countryClickBlock = true;
        TutorialCommonMethod(4006);

        PlayNextTutorial = Tut4007;
    }

    public void Tut4007()
    {
        SetTutorialGroupHorizontal(4007, true,
                                   new Vector3(0, -200, 0), false, Vector3.zero, 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[4007];
        countryClickBlock = true;
        TutorialCommonMethod(4007);

        PlayNextTutorial = Tut4008;
    }

    public void Tut4008()
    {
        // Pointer at (-366, 89); Tut4009 then moves it to (-554, 89) on the same row.
        SetTutorialGroupHorizontal(4008, true,
                                   new Vector3(0, -200, 0), true, new Vector3(-366, 89, 0), 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[4008];
        countryClickBlock = true;
        TutorialCommonMethod(4008);

        PlayNextTutorial = Tut4009;
    }

    public void Tut4009()
    {
        SetTutorialGroupHorizontal(4009, true,
                                   new Vector3(0, -200, 0), true, new Vector3(-554, 89, 0), 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[4009];
        countryClickBlock = true;
        TutorialCommonMethod(4009);

        PlayNextTutorial = Tut4010;
    }

    public void Tut4010()
    {
        SetTutorialGroupHorizontal(4010, true,
                          new Vector3(0, -200, 0), true, new Vector3(-650, 222, 0), 90);

        // A blocker framed by 625 and 355 is placed at (-810, 224), beside the pointer at (-650,
        // 222).
        SetTutorialBlocker(625, 625, 355, 355);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(-810, 224, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[4010];
        countryClickBlock = true;
        TutorialCommonMethod(4010);

        PlayNextTutorial = Tut4011;
    }

    public void Tut4011()
    {
        // Switches to the missile design tab before the 4011 panel is placed; Tut4012 to Tut4016
        // open no window of their own.
        OpenMissileDesignTab();

        SetTutorialGroupHorizontal(4011, true,
                                 Vector3.zero, false, Vector3.zero, 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[4011];
        countryClickBlock = true;
        TutorialCommonMethod(4011);

        PlayNextTutorial = Tut4012;
    }
    public void Tut4012()
    {
        // Pointer rotated 180 at (-72, -377); Tut4013 keeps 180 with the pointer off, and Tut4014
        // points at (-450, -363).
        SetTutorialGroupHorizontal(4012, true,
                                 Vector3.zero, true, new Vector3(-72, -377, 0), 180);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[4012];
        countryClickBlock = true;
        TutorialCommonMethod(4012);

        PlayNextTutorial = Tut4013;
    }

    public void Tut4013()
    {
        SetTutorialGroupHorizontal(4013, true,
                                 Vector3.zero, false, Vector3.zero, 180);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[4013];
        countryClickBlock = true;
        TutorialCommonMethod(4013);

        PlayNextTutorial = Tut4014;
    }

    public void Tut4014()
    {
        // Turns off OBJ_TutorialWholeBlocker and OBJ_TutorialClicker for this step; Tut4015 turns
        // them back on together with OBJ_TutorialBlocker.
        OBJ_TutorialWholeBlocker.SetActive(false);
        OBJ_TutorialClicker.SetActive(false);


        SetTutorialGroupHorizontal(4014, true,
                                 Vector3.zero, true, new Vector3(-450, -363, 0), 180);

        SetTutorialBlocker(705, 705, 355, 355);

        OBJ_TutorialBlocker.transform.localPosition = new Vector3(-450, -458, 0);



        L_TutorialInstruction.text = dicTutorialInstruction[4014];
        countryClickBlock = true;
        TutorialCommonMethod(4014);

        PlayNextTutorial = Tut4015;
    }

    public void Tut4015()
    {
        // All three objects are active again before CloseTutorialBlocker runs below.
        OBJ_TutorialWholeBlocker.SetActive(true);
        OBJ_TutorialBlocker.SetActive(true);
        OBJ_TutorialClicker.SetActive(true);

        SetTutorialGroupHorizontal(4015, true,
                                 Vector3.zero, false, Vector3.zero, 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[4015];
        countryClickBlock = true;
        TutorialCommonMethod(4015);

        PlayNextTutorial = Tut4016;
    }

    public void Tut4016()
    {
        // Turns the whole-screen blocker and the clicker off again, this time in a step that has
        // no successor.
        OBJ_TutorialWholeBlocker.SetActive(false);
        OBJ_TutorialClicker.SetActive(false);

        SetTutorialGroupHorizontal(4016, true,
                                 new Vector3(0, 125, 0), true, new Vector3(128, -227, 0), 0);

        SetTutorialBlocker(585, 585, 335, 335);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(132, -156, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[4016];
        countryClickBlock = true;
        TutorialCommonMethod(4016);

        // Nothing leaves no next step in the delegate, so Tut4017 is not reached from here through
        // PlayNextTutorial and needs a direct call.
        PlayNextTutorial = Nothing;
    }
    public void Tut4017()
    {
        // Turns off the clicker and OBJ_TutorialBlocker before SetTutorialBlocker runs, then
        // places the blocker at (495, -274).
        OBJ_TutorialClicker.SetActive(false);
        OBJ_TutorialBlocker.SetActive(false);

        SetTutorialGroupHorizontal(4017, true,
                                 new Vector3(0, 125, 0), true, new Vector3(492, -362, 0), 0);

        SetTutorialBlocker(585, 585, 370, 370);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(495, -274, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[4017];
        countryClickBlock = true;
        TutorialCommonMethod(4017);

        // Nothing again, so Tut4018 is not chained from this step either.
        PlayNextTutorial = Nothing;
    }
    public void Tut4018()
    {
        // Turns back on the clicker that Tut4016 and Tut4017 turned off.
        OBJ_TutorialClicker.SetActive(true);

        SetTutorialGroupHorizontal(4018, true,
                                 Vector3.zero, false, Vector3.zero, 0);

        CloseTutorialBlocker();

        // Moves the blocker to the point Tut4017 used, after CloseTutorialBlocker has already run.
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(495, -274, 0);
        L_TutorialInstruction.text = dicTutorialInstruction[4018];
        // Entry 4019 has no step of its own and is appended to 4018 before TutorialEnd closes the
        // 4xxx chain.
        L_TutorialInstruction.text += ("\n" + dicTutorialInstruction[4019]);
        countryClickBlock = true;
        TutorialCommonMethod(4018);

        PlayNextTutorial = TutorialEnd;
    }
    #region Tutorial_Diplomatic(외교)
    public void Tut5001()
    {
        // Start of the diplomatic chain; entries 5001 and 5002 are shown together.
        SetTutorialGroupHorizontal(5001, true,
                                 Vector3.zero, false, Vector3.zero, 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5001];
        L_TutorialInstruction.text += ("\n" + dicTutorialInstruction[5002]);
        countryClickBlock = true;
        TutorialCommonMethod(5001);

        PlayNextTutorial = Tut5003;
    }

    public void Tut5003()
    {
        // Vertical group with the pointer at (665, 347) turned -90 and a blocker placed at (805,
        // 345).
        SetTutorialGroupVertical(5003, true,
                                 Vector3.zero, true, new Vector3(665, 347, 0), -90);

        SetTutorialBlocker(575, 575, 370, 370);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(805, 345, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[5003];
        countryClickBlock = true;
        TutorialCommonMethod(5003);

        PlayNextTutorial = Tut5004;
    }

    public void Tut5004()
    {
        // Opens the country detail window, then reuses id 5003 for the group, the instruction text
        // and TutorialCommonMethod, so this step shows the same text as Tut5003 and reads no 5004
        // entry.
        OpenCountryDetailWindow();

        // The second argument is false here, unlike Tut5003, and the pointer and blocker move to
        // the left side.
        SetTutorialGroupHorizontal(5003, false,
                                 Vector3.zero, true, new Vector3(-638, 224, 0), 90);

        SetTutorialBlocker(625, 625, 350, 350);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(-808, 222, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[5003];
        countryClickBlock = true;
        TutorialCommonMethod(5003);

        PlayNextTutorial = Tut5005;
    }

    public void Tut5005()
    {
        // OpenCDBudgetPanel runs before the panel is placed; Tut5006 to Tut5013 open no further
        // windows and only change panel and pointer placement.
        OpenCDBudgetPanel();

        SetTutorialGroupHorizontal(5005, true,
                                 Vector3.zero, false, Vector3.zero, 90);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5005];
        countryClickBlock = true;
        TutorialCommonMethod(5005);

        PlayNextTutorial = Tut5006;
    }

    public void Tut5006()
    {
        SetTutorialGroupHorizontal(5006, true,
                                 Vector3.zero, true, new Vector3(-331, 280, 0), 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5006];
        countryClickBlock = true;
        TutorialCommonMethod(5006);

        PlayNextTutorial = Tut5007;
    }

    public void Tut5007()
    {
        SetTutorialGroupHorizontal(5007, true,
                                 Vector3.zero, true, new Vector3(738, 291, 0), 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5007];
        countryClickBlock = true;
        TutorialCommonMethod(5007);

        PlayNextTutorial = Tut5008;
    }

    public void Tut5008()
    {
        SetTutorialGroupHorizontal(5008, true,
                                 Vector3.zero, true, new Vector3(-427, 366, 0), 180);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5008];
        countryClickBlock = true;
        TutorialCommonMethod(5008);

        PlayNextTutorial = Tut5009;
    }

    public void Tut5009()
    {
        // The panel drops to y = -375 for this step and for Tut5011, and sits at y = 10 for
        // Tut5010 in between.
        SetTutorialGroupHorizontal(5009, true,
                                 new Vector3(0, -375, 0), true, new Vector3(-420, 78, 0), 180);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5009];
        countryClickBlock = true;
        TutorialCommonMethod(5009);

        PlayNextTutorial = Tut5010;
    }

    public void Tut5010()
    {
        SetTutorialGroupHorizontal(5010, true,
                                 new Vector3(0, 10, 0), true, new Vector3(-8, -348, 0), -90);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5010];
        countryClickBlock = true;
        TutorialCommonMethod(5010);

        PlayNextTutorial = Tut5011;
    }

    public void Tut5011()
    {
        SetTutorialGroupHorizontal(5011, true,
                                 new Vector3(0, -375, 0), true, new Vector3(-286, 128, 0), 180);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5011];
        countryClickBlock = true;
        TutorialCommonMethod(5011);

        PlayNextTutorial = Tut5012;
    }

    public void Tut5012()
    {
        SetTutorialGroupHorizontal(5012, true,
                                 Vector3.zero, true, new Vector3(-183, -359, 0), 90);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5012];
        countryClickBlock = true;
        TutorialCommonMethod(5012);

        PlayNextTutorial = Tut5013;
    }

    public void Tut5013()
    {
        // Pointer turned -45 toward (817, 412) with a blocker at (895, 478); Tut5025 uses nearly
        // the same corner.
        SetTutorialGroupHorizontal(5013, true,
                                 Vector3.zero, true, new Vector3(817, 412, 0), -45);

        SetTutorialBlocker(600, 600, 370, 370);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(895, 478, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[5013];
        countryClickBlock = true;
        TutorialCommonMethod(5013);

        PlayNextTutorial = Tut5014;
    }

    public void Tut5014()
    {
        // Closes the country detail window that Tut5004 opened.
        CloseCountryDetailWindow();

        SetTutorialGroupHorizontal(5014, true,
                                 Vector3.zero, false, Vector3.zero, -45);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5014];
        countryClickBlock = true;
        TutorialCommonMethod(5014);

        PlayNextTutorial = Tut5015;
    }

    public void Tut5015()
    {
        // Vertical group with the pointer at (678, -175) and a blocker at (805, -178).
        SetTutorialGroupVertical(5015, true,
                                 Vector3.zero, true, new Vector3(678, -175, 0), -90);

        SetTutorialBlocker(575, 575, 370, 370);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(805, -178, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[5015];
        countryClickBlock = true;
        TutorialCommonMethod(5015);

        PlayNextTutorial = Tut5016;
    }

    public void Tut5016()
    {
        // Opens the diplomatic window before the panel and blocker are placed; no step between
        // here and Tut5026 closes it.
        OpenDiplomaticWindow();

        SetTutorialGroupVertical(5016, true,
                                 Vector3.zero, true, new Vector3(-645, 92, 0), 90);

        SetTutorialBlocker(625, 625, 350, 350);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(-815, 92, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[5016];
        countryClickBlock = true;
        TutorialCommonMethod(5016);

        PlayNextTutorial = Tut5017;
    }

    public void Tut5017()
    {
        // Opens the intelligence panel; Tut5018 keeps the same panel offset of x = 445.
        OpenIntelligencePanel();

        SetTutorialGroupVertical(5017, true,
                                 new Vector3(445, 0, 0), true, new Vector3(-392, 2, 0), 90);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5017];
        countryClickBlock = true;
        TutorialCommonMethod(5017);

        PlayNextTutorial = Tut5018;
    }

    public void Tut5018()
    {
        // Turns off the clicker and the whole-screen blocker; Tut5020 is the next step that turns
        // both back on.
        OBJ_TutorialClicker.SetActive(false);
        OBJ_TutorialWholeBlocker.SetActive(false);


        SetTutorialGroupVertical(5018, true,
                                 new Vector3(445, 0, 0), true, new Vector3(-380, 251, 0), 90);


        SetTutorialBlocker(625, 625, 445, 445);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(-530, 245, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[5018];
        countryClickBlock = true;
        TutorialCommonMethod(5018);

        // Nothing: Tut5019 is not reached from here through the delegate.
        PlayNextTutorial = Nothing;
    }

    public void Tut5019()
    {
        // Only the clicker is turned off here; the whole-screen blocker keeps whatever state the
        // previous step left.
        OBJ_TutorialClicker.SetActive(false);


        SetTutorialGroupVertical(5019, true,
                          new Vector3(-495, 0, 0), true, new Vector3(500, -115, 0), 90);

        // The largest blocker in this file, framed by 745 and 680, is placed at (224, -112).
        SetTutorialBlocker(745, 745, 680, 680);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(224, -112, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[5019];
        countryClickBlock = true;
        TutorialCommonMethod(5019);

        PlayNextTutorial = Nothing;
    }

    public void Tut5020()
    {
        // Turns the whole-screen blocker and clicker back on and, unlike the steps around it,
        // chains straight to Tut5021.
        OBJ_TutorialWholeBlocker.SetActive(true);
        OBJ_TutorialClicker.SetActive(true);

        SetTutorialGroupHorizontal(5020, true,
                                 Vector3.zero, true, new Vector3(218, 247, 0), 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5020];
        countryClickBlock = true;
        TutorialCommonMethod(5020);

        PlayNextTutorial = Tut5021;
    }

    public void Tut5021()
    {

        // Turns both off again right after Tut5020, and this step pauses the chain with Nothing.
        OBJ_TutorialWholeBlocker.SetActive(false);
        OBJ_TutorialClicker.SetActive(false);

        SetTutorialGroupVertical(5021, true,
                          new Vector3(-495, 0, 0), true, new Vector3(443, 0, 0), -90);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5021];
        countryClickBlock = true;
        TutorialCommonMethod(5021);

        PlayNextTutorial = Nothing;
    }

    public void Tut5022()
    {
        // Leaves the blocker and clicker states untouched and pauses the chain with Nothing.
        SetTutorialGroupHorizontal(5022, true,
                                 Vector3.zero, true, new Vector3(703, -320, 0), 180);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5022];
        countryClickBlock = true;
        TutorialCommonMethod(5022);

        PlayNextTutorial = Nothing;
    }

    public void Tut5023()
    {
        // Turns the whole-screen blocker and clicker back on; from this step the chain runs
        // through the delegate to TutorialEnd.
        OBJ_TutorialWholeBlocker.SetActive(true);
        OBJ_TutorialClicker.SetActive(true);

        SetTutorialGroupHorizontal(5023, true,
                                 new Vector3(0, -375, 0), false, Vector3.zero, 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5023];
        countryClickBlock = true;
        TutorialCommonMethod(5023);

        PlayNextTutorial = Tut5024;
    }

    public void Tut5024()
    {
        SetTutorialGroupHorizontal(5024, true,
                                 Vector3.zero, false, Vector3.zero, 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5024];
        countryClickBlock = true;
        TutorialCommonMethod(5024);

        PlayNextTutorial = Tut5025;
    }

    public void Tut5025()
    {
        // Second argument false, with the pointer in the top-right corner at -45 and a blocker
        // placed at (899, 477).
        SetTutorialGroupHorizontal(5025, false,
                                 Vector3.zero, true, new Vector3(825, 405, 0), -45);

        SetTutorialBlocker(575, 575, 370, 370);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(899, 477, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[5025];
        countryClickBlock = true;
        TutorialCommonMethod(5025);

        PlayNextTutorial = Tut5026;
    }

    public void Tut5026()
    {
        // Closes the diplomatic window that Tut5016 opened before the panel for 5026 is placed.
        CloseDiplomaticWindow();

        SetTutorialGroupVertical(5026, true,
                                 Vector3.zero, true, new Vector3(670, 175, 0), -90);

        SetTutorialBlocker(575, 575, 375, 375);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(805, 170, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[5026];
        countryClickBlock = true;
        TutorialCommonMethod(5026);

        PlayNextTutorial = Tut5027;
    }
    public void Tut5027()
    {
        // Opens the military window for this step; Tut5028 then calls OpenTechPanel.
        OpenMilitaryWindow();

        SetTutorialGroupVertical(5027, false,
                                 Vector3.zero, true, new Vector3(-640, 92, 0), 90);

        SetTutorialBlocker(625, 625, 355, 355);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(-815, 90, 0);

        L_TutorialInstruction.text = dicTutorialInstruction[5027];
        countryClickBlock = true;
        TutorialCommonMethod(5027);

        PlayNextTutorial = Tut5028;
    }

    public void Tut5028()
    {
        // The enum value MILITARY_1 is cast to int because OpenTechPanel takes an int argument.
        OpenTechPanel((int)Database.ETechBranch.MILITARY_1);

        SetTutorialGroupHorizontal(5028, true,
                                 Vector3.zero, false, Vector3.zero, 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5028];
        countryClickBlock = true;
        TutorialCommonMethod(5028);

        PlayNextTutorial = Tut5029;
    }

    public void Tut5029()
    {
        SetTutorialGroupHorizontal(5029,true,
                                 Vector3.zero, false, Vector3.zero, 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5029];
        countryClickBlock = true;
        TutorialCommonMethod(5029);

        PlayNextTutorial = Tut5030;
    }

    public void Tut5030()
    {
        SetTutorialGroupHorizontal(5030, true,
                                 Vector3.zero, true, new Vector3(245, 375, 0), 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5030];
        countryClickBlock = true;
        TutorialCommonMethod(5030);

        PlayNextTutorial = Tut5031;
    }

    public void Tut5031()
    {
        SetTutorialGroupHorizontal(5031, true,
                                 Vector3.zero, false, Vector3.zero, 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5031];
        countryClickBlock = true;
        TutorialCommonMethod(5031);

        PlayNextTutorial = Tut5032;
    }

    public void Tut5032()
    {
        // The panel is raised to y = -100 only for this step, with the pointer at (645, 145).
        SetTutorialGroupHorizontal(5032, true,
                                 new Vector3(0, -100, 0), true, new Vector3(645, 145, 0), 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5032];
        countryClickBlock = true;
        TutorialCommonMethod(5032);

        PlayNextTutorial = Tut5033;
    }

    public void Tut5033()
    {
        SetTutorialGroupHorizontal(5033, true,
                                 Vector3.zero, false, Vector3.zero, 0);

        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[5033];
        // Entry 5034 has no step of its own and is appended to 5033 before TutorialEnd closes the
        // diplomatic chain.
        L_TutorialInstruction.text += ("\n" + dicTutorialInstruction[5034]);
        countryClickBlock = true;
        TutorialCommonMethod(5033);

        PlayNextTutorial = TutorialEnd;
    }

    #endregion
}

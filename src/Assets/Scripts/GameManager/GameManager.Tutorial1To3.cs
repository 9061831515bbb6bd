/*
 * Runs three scripted tutorials as chains of steps inside GameManager. Each step sets up the
 * shared instruction panel: a horizontal or vertical backing, text looked up in
 * dicTutorialInstruction by the step's number, and an optional arrow. It then shows, places or
 * hides a four-piece blocker, sets countryClickBlock, and stores its successor in
 * PlayNextTutorial, so whatever invokes that delegate moves the chain forward. Steps that store
 * Nothing leave the chain waiting on a public step that no step here assigns, such as Tut1013,
 * Tut1015 or Tut3007, or on the polling coroutine that calls Tut3009. The three chains end at
 * TutorialEnd, TutorialEnd and Tut3100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Shows the vertical backing and hides the horizontal one. It then optionally fills and places
    /// the instruction label and the arrow. When textOn is false the label is only hidden and its
    /// old text stays. The arrow is turned about Z by arrowRot degrees, so 90 and -90 face opposite
    /// ways. Nearly every caller overwrites the label text again straight after this returns, so
    /// the text set here is rarely the last one written.
    /// </summary>
    private void SetTutorialGroupVertical(int stringNum, bool textOn, Vector3 textPos, bool arrowOn, Vector3 localArrowPos, float arrowRot)
    {
        OBJ_TutorialHorizontalBack.SetActive(false);
        OBJ_TutorialVerticalBack.SetActive(true);

        if (textOn)
        {
            L_TutorialInstruction.gameObject.SetActive(true);
            L_TutorialInstruction.text = dicTutorialInstruction[stringNum];
            L_TutorialInstruction.transform.localPosition = textPos;
        }
        else
        {
            L_TutorialInstruction.gameObject.SetActive(false);
        }

        if (arrowOn)
        {
            tsTutorialArrow.gameObject.SetActive(true);
            tsTutorialArrow.localPosition = localArrowPos;
            tsTutorialArrow.localRotation = Quaternion.Euler(0f, 0f, arrowRot);
        }
        else
        {
            tsTutorialArrow.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Mirror of SetTutorialGroupVertical with the horizontal backing shown instead. The only other
    /// difference is that arrowRot defaults to 0. When arrowOn is false the rotation is never
    /// applied, so values such as -135 or 180 passed with a hidden arrow have no effect.
    /// </summary>
    private void SetTutorialGroupHorizontal(int stringNum, bool textOn, Vector3 textPos, bool arrowOn, Vector3 localArrowPos, float arrowRot = 0f)
    {
        OBJ_TutorialHorizontalBack.SetActive(true);
        OBJ_TutorialVerticalBack.SetActive(false);

        if (textOn)
        {
            L_TutorialInstruction.gameObject.SetActive(true);
            L_TutorialInstruction.text = dicTutorialInstruction[stringNum];
            L_TutorialInstruction.transform.localPosition = textPos;
        }
        else
        {
            L_TutorialInstruction.gameObject.SetActive(false);
        }

        if (arrowOn)
        {
            tsTutorialArrow.gameObject.SetActive(true);
            tsTutorialArrow.localPosition = localArrowPos;
            tsTutorialArrow.localRotation = Quaternion.Euler(0f, 0f, arrowRot);
        }
        else
        {
            tsTutorialArrow.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Raises tutorialClickBlocked for time seconds and then lowers it. WaitForSeconds runs on
    /// scaled time, so with Time.timeScale at 0 the flag would stay raised.
    /// </summary>
    IEnumerator BlockingTutorialNext(float time)
    {
        tutorialClickBlocked = true;
        yield return new WaitForSeconds(time);
        tutorialClickBlocked = false;
    }

    /// <summary>
    /// Activates the blocker and offsets its four children from the blocker's own origin. Children
    /// 0 to 3 must be left, right, up and down in that order. Left and down are negated so that all
    /// four arguments are positive distances outward. For example, (625, 625, 430, 430) puts the
    /// pieces at x = -625, x = 625, y = 430 and y = -430. This call never moves the blocker itself,
    /// so callers set its localPosition afterwards.
    /// </summary>
    private void SetTutorialBlocker(float left, float right, float up, float down)
    {
        OBJ_TutorialBlocker.SetActive(true);

        // Left
        OBJ_TutorialBlocker.transform.GetChild(0).localPosition = new Vector3(-left, 0f, 0f);
        // Right
        OBJ_TutorialBlocker.transform.GetChild(1).localPosition = new Vector3(right, 0f, 0f);
        // Up
        OBJ_TutorialBlocker.transform.GetChild(2).localPosition = new Vector3(0f, up, 0f);
        // Down
        OBJ_TutorialBlocker.transform.GetChild(3).localPosition = new Vector3(0f, -down, 0f);
    }

    /// <summary>
    /// Only deactivates the blocker. Its localPosition and child offsets are kept, which is why
    /// each step that shows it again also sets its position.
    /// </summary>
    private void CloseTutorialBlocker()
    {
        OBJ_TutorialBlocker.SetActive(false);
    }

    /// <summary>
    /// Each step calls this with its own number. The body is empty, so anything added here runs on
    /// every step.
    /// </summary>
    private void TutorialCommonMethod(int num)
    {
    }

    #region First Tutorial
    /// <summary>
    /// First step of the first tutorial. It hides the attack cooldown timer before any instruction
    /// appears.
    /// </summary>
    private void Tut1001()
    {
        L_AttackCooldownTimer.gameObject.SetActive(false);

        SetTutorialGroupHorizontal(1001, true, new Vector3(0f, 0f, 0f), false, Vector3.zero, 0f);
        // The appends must follow the helper call, because the helper replaces the label text with
        // string 1001. Appending first would lose strings 1002 and 1003. Keys 1002 and 1003
        // therefore get no steps of their own, and the chain jumps to 1004.
        L_TutorialInstruction.text += "\n" + dicTutorialInstruction[1002];
        L_TutorialInstruction.text += "\n" + dicTutorialInstruction[1003];
        CloseTutorialBlocker();
        // True in every step except Tut1012 and Tut3006, the two steps that add
        // TutorialRaycaster1012 to the camera.
        countryClickBlock = true;

        TutorialCommonMethod(1001);

        PlayNextTutorial = Tut1004;
    }

    private void Tut1004()
    {
        SetTutorialGroupHorizontal(1004, true, Vector3.zero, false, Vector3.zero, 0f);
        CloseTutorialBlocker();
        // Writes the same string the helper has just set, so the label is already final before
        // this line.
        L_TutorialInstruction.text = dicTutorialInstruction[1004];
        countryClickBlock = true;

        TutorialCommonMethod(1004);

        PlayNextTutorial = Tut1005;
    }

    private void Tut1005()
    {
        SetTutorialGroupHorizontal(1005, true, Vector3.zero, false, Vector3.zero, 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1005];
        countryClickBlock = true;

        TutorialCommonMethod(1005);

        // Keys 1006 and 1007 are skipped: this step hands straight to Tut1008.
        PlayNextTutorial = Tut1008;
    }

    private void Tut1008()
    {
        SetTutorialGroupHorizontal(1008, true, Vector3.zero, false, Vector3.zero, 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1008];
        countryClickBlock = true;

        TutorialCommonMethod(1008);

        PlayNextTutorial = Tut1009;
    }

    private void Tut1009()
    {
        // The arrow sits at (702, -321) turned -135 degrees. Tut1015 repeats this exact layout,
        // including the blocker values below.
        SetTutorialGroupHorizontal(1009, true, Vector3.zero, true, new Vector3(702f, -321f, 0f), -135f);
        SetTutorialBlocker(625f, 625f, 430f, 430f);
        // Moves the whole framed blocker to (800, -400) after its pieces are spread, so the pieces
        // sit 625 and 430 units out from that point.
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(800f, -400f, 0f);
        L_TutorialInstruction.text = dicTutorialInstruction[1009];
        countryClickBlock = true;

        TutorialCommonMethod(1009);

        PlayNextTutorial = Tut1010;
    }

    private void Tut1010()
    {
        // Switches to the attack window. Tut1016 undoes both calls, and Tut3004 makes the same two
        // calls in the opposite order.
        CloseRightButtonsForAttackWindow();
        OpenAttackWindow();

        // Done after OpenAttackWindow so that these two hides are the last settings applied to the
        // cancel button and the timer.
        OBJ_SerialAttackOverseasCancelButton.SetActive(false);
        L_AttackCooldownTimer.gameObject.SetActive(false);

        // Vertical layout with the text 200 units right of centre and the arrow 386 units left,
        // turned 90 degrees.
        SetTutorialGroupVertical(1010, true, new Vector3(200f, 0f, 0f), true, new Vector3(-386f, 0f, 0f), 90f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1010];
        countryClickBlock = true;

        TutorialCommonMethod(1010);

        PlayNextTutorial = Tut1011;
    }

    private void Tut1011()
    {
        // The arrow moves to the right side at (619, 80) and turns -90 degrees, the reverse of the
        // previous step.
        SetTutorialGroupVertical(1011, true, new Vector3(-50f, 0f, 0f), true, new Vector3(619f, 80f, 0f), -90f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1011];
        countryClickBlock = true;

        TutorialCommonMethod(1011);

        PlayNextTutorial = Tut1012;
    }

    private void Tut1012()
    {
        SetTutorialGroupHorizontal(1012, true, new Vector3(0f, -375f, 0f), true, new Vector3(0f, -58f, 0f), 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1012];
        // Country clicks are released only here and in Tut3006, so the player can act on the map
        // during this step.
        countryClickBlock = false;

        TutorialCommonMethod(1012);

        // No successor is set. The chain stops until Tut1013, which is public and assigned nowhere
        // here, is called.
        PlayNextTutorial = Nothing;

        // Adds a fresh TutorialRaycaster1012 to the object tagged MainCamera on every run of this
        // step. FindWithTag returns null when no object has the tag, and the AddComponent call
        // would then throw.
        GameObject.FindWithTag("MainCamera").AddComponent<TutorialRaycaster1012>();
    }

    public void Tut1013()
    {
        // The arrow points at (619, -175), and the blocker is centred near it at (771, -181).
        SetTutorialGroupVertical(1013, true, Vector3.zero, true, new Vector3(619f, -175f, 0f), -90f);
        SetTutorialBlocker(645f, 645f, 375f, 375f);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(771f, -181f, 0f);
        L_TutorialInstruction.text = dicTutorialInstruction[1013];
        countryClickBlock = true;

        TutorialCommonMethod(1013);

        // The next advance fires the tutorial missiles instead of only changing the text.
        PlayNextTutorial = LaunchTutorialMissile;
    }

    /// <summary>
    /// Launches the tutorial missiles with the selected country code, launchingCount and the
    /// player's own country code. It then hides the cooldown group and goes straight into Tut1014
    /// without waiting for another advance.
    /// </summary>
    private void LaunchTutorialMissile()
    {
        SetMissileMultipleTutorial(Database.instance.selectedCountryCode, launchingCount, Database.instance.myCountryCode, false);
        OBJ_AttackCooltimeGroup.SetActive(false);

        Tut1014();
    }

    private void Tut1014()
    {
        SetTutorialGroupHorizontal(1014, true, new Vector3(0f, -375f, 0f), false, Vector3.zero, -90f);
        // Uneven extents (840, 970, 720, 615) around the origin. The position is reset to zero
        // because earlier steps left the blocker at (800, -400).
        SetTutorialBlocker(840f, 970f, 720f, 615f);
        OBJ_TutorialBlocker.transform.localPosition = Vector3.zero;
        L_TutorialInstruction.text = dicTutorialInstruction[1014];
        countryClickBlock = true;

        TutorialCommonMethod(1014);

        // Stops again. The chain resumes only when the public Tut1015 is called.
        PlayNextTutorial = Nothing;
    }

    public void Tut1015()
    {
        SetTutorialGroupHorizontal(1015, true, Vector3.zero, true, new Vector3(702f, -321f, 0f), -135f);
        SetTutorialBlocker(625f, 625f, 430f, 430f);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(800f, -400f, 0f);
        L_TutorialInstruction.text = dicTutorialInstruction[1015];
        countryClickBlock = true;

        TutorialCommonMethod(1015);

        PlayNextTutorial = Tut1016;
    }

    public void Tut1016()
    {
        // Reverses Tut1010: the attack window closes and the right-side buttons come back.
        // BackCountryColor_All runs before the new instruction is shown.
        CloseAttackWindow();
        OpenRightButtonsForClosingAttackWindow();

        BackCountryColor_All();

        SetTutorialGroupHorizontal(1016, true, new Vector3(0f, -375f, 0f), false, Vector3.zero, -135f);
        CloseTutorialBlocker();
        // The blocker is already inactive here, so this only sets the position it will keep until
        // it is shown again.
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(800f, -400f, 0f);
        L_TutorialInstruction.text = dicTutorialInstruction[1016];
        countryClickBlock = true;

        TutorialCommonMethod(1016);

        PlayNextTutorial = Tut1017;
    }

    public void Tut1017()
    {
        SetTutorialGroupHorizontal(1017, true, new Vector3(0f, -375f, 0f), false, Vector3.zero, -135f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1017];
        countryClickBlock = true;

        TutorialCommonMethod(1017);

        // The colour chart is switched on after the instruction and off again in Tut1018. When the
        // steps advance in order, it is visible only during this step.
        OBJ_TutorialColorChart.SetActive(true);

        PlayNextTutorial = Tut1018;
    }

    public void Tut1018()
    {
        SetTutorialGroupHorizontal(1018, true, Vector3.zero, false, Vector3.zero, -135f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1018];
        countryClickBlock = true;

        TutorialCommonMethod(1018);

        OBJ_TutorialColorChart.SetActive(false);

        PlayNextTutorial = Tut1019;
    }

    public void Tut1019()
    {
        // Starts an arrow sweep across the top of the screen: x = -704 (45 degrees), then -270,
        // 45, 350 and 687 at y = 415 in the next steps.
        SetTutorialGroupHorizontal(1019, true, Vector3.zero, true, new Vector3(-704f, 445f, 0f), 45f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1019];
        countryClickBlock = true;

        TutorialCommonMethod(1019);

        PlayNextTutorial = Tut1020;
    }

    public void Tut1020()
    {
        SetTutorialGroupHorizontal(1020, true, Vector3.zero, true, new Vector3(-270f, 415f, 0f), 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1020];
        countryClickBlock = true;

        TutorialCommonMethod(1020);

        PlayNextTutorial = Tut1021;
    }

    public void Tut1021()
    {
        SetTutorialGroupHorizontal(1021, true, Vector3.zero, true, new Vector3(45f, 415f, 0f), 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1021];
        countryClickBlock = true;

        TutorialCommonMethod(1021);

        PlayNextTutorial = Tut1022;
    }

    public void Tut1022()
    {
        SetTutorialGroupHorizontal(1022, true, Vector3.zero, true, new Vector3(350f, 415f, 0f), 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1022];
        countryClickBlock = true;

        TutorialCommonMethod(1022);

        PlayNextTutorial = Tut1023;
    }

    public void Tut1023()
    {
        SetTutorialGroupHorizontal(1023, true, Vector3.zero, true, new Vector3(687f, 415f, 0f), 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1023];
        countryClickBlock = true;

        TutorialCommonMethod(1023);

        PlayNextTutorial = Tut1024;
    }

    public void Tut1024()
    {
        // The arrow switches to the vertical panel and walks down the right side in 175-unit
        // steps: y = 345, 170, -5, -180, all at x = 687 turned -90 degrees.
        SetTutorialGroupVertical(1024, true, Vector3.zero, true, new Vector3(687f, 345f, 0f), -90f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1024];
        countryClickBlock = true;

        TutorialCommonMethod(1024);

        PlayNextTutorial = Tut1025;
    }

    public void Tut1025()
    {
        SetTutorialGroupVertical(1025, true, Vector3.zero, true, new Vector3(687f, 170f, 0f), -90f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1025];
        countryClickBlock = true;

        TutorialCommonMethod(1025);

        PlayNextTutorial = Tut1026;
    }

    public void Tut1026()
    {
        SetTutorialGroupVertical(1026, true, Vector3.zero, true, new Vector3(687f, -5f, 0f), -90f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1026];
        countryClickBlock = true;

        TutorialCommonMethod(1026);

        PlayNextTutorial = Tut1027;
    }

    public void Tut1027()
    {
        SetTutorialGroupVertical(1027, true, Vector3.zero, true, new Vector3(687f, -180f, 0f), -90f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1027];
        countryClickBlock = true;

        TutorialCommonMethod(1027);

        PlayNextTutorial = Tut1028;
    }

    public void Tut1028()
    {
        // The arrow moves to the bottom row at y = -430, turned 180 degrees. Its x goes -277, 400,
        // 560 over this step and the next two.
        SetTutorialGroupHorizontal(1028, true, Vector3.zero, true, new Vector3(-277f, -430f, 0f), 180f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1028];
        countryClickBlock = true;

        TutorialCommonMethod(1028);

        PlayNextTutorial = Tut1029;
    }

    public void Tut1029()
    {
        SetTutorialGroupHorizontal(1029, true, Vector3.zero, true, new Vector3(400f, -430f, 0f), 180f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1029];
        countryClickBlock = true;

        TutorialCommonMethod(1029);

        PlayNextTutorial = Tut1030;
    }

    public void Tut1030()
    {
        SetTutorialGroupHorizontal(1030, true, Vector3.zero, true, new Vector3(560f, -430f, 0f), 180f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1030];
        countryClickBlock = true;

        TutorialCommonMethod(1030);

        PlayNextTutorial = Tut1031;
    }

    public void Tut1031()
    {
        // Steps 1031 to 1039 show text only, with no arrow and no blocker.
        SetTutorialGroupHorizontal(1031, true, Vector3.zero, false, Vector3.zero, 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1031];
        countryClickBlock = true;

        TutorialCommonMethod(1031);

        PlayNextTutorial = Tut1032;
    }

    public void Tut1032()
    {
        SetTutorialGroupHorizontal(1032, true, Vector3.zero, false, Vector3.zero, 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1032];
        countryClickBlock = true;

        TutorialCommonMethod(1032);

        PlayNextTutorial = Tut1033;
    }

    public void Tut1033()
    {
        SetTutorialGroupHorizontal(1033, true, Vector3.zero, false, Vector3.zero, 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1033];
        countryClickBlock = true;

        TutorialCommonMethod(1033);

        PlayNextTutorial = Tut1034;
    }

    public void Tut1034()
    {
        SetTutorialGroupHorizontal(1034, true, Vector3.zero, false, Vector3.zero, 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1034];
        countryClickBlock = true;

        TutorialCommonMethod(1034);

        PlayNextTutorial = Tut1035;
    }

    public void Tut1035()
    {
        SetTutorialGroupHorizontal(1035, true, Vector3.zero, false, Vector3.zero, 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1035];
        countryClickBlock = true;

        TutorialCommonMethod(1035);

        PlayNextTutorial = Tut1036;
    }

    public void Tut1036()
    {
        SetTutorialGroupHorizontal(1036, true, Vector3.zero, false, Vector3.zero, 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1036];
        countryClickBlock = true;

        TutorialCommonMethod(1036);

        PlayNextTutorial = Tut1037;
    }

    public void Tut1037()
    {
        SetTutorialGroupHorizontal(1037, true, Vector3.zero, false, Vector3.zero, 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1037];
        countryClickBlock = true;

        TutorialCommonMethod(1037);

        PlayNextTutorial = Tut1038;
    }

    public void Tut1038()
    {
        SetTutorialGroupHorizontal(1038, true, Vector3.zero, false, Vector3.zero, 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1038];
        countryClickBlock = true;

        TutorialCommonMethod(1038);

        PlayNextTutorial = Tut1039;
    }

    public void Tut1039()
    {
        SetTutorialGroupHorizontal(1039, true, Vector3.zero, false, Vector3.zero, 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[1039];
        // String 1040 is joined directly to 1039, with no separator, unlike the "\n" joins in
        // Tut1001, Tut2014 and Tut3001.
        L_TutorialInstruction.text += dicTutorialInstruction[1040];
        countryClickBlock = true;

        TutorialCommonMethod(1039);

        // Finishes the first tutorial.
        PlayNextTutorial = TutorialEnd;
    }
    #endregion
    #region Second Tutorial
    /// <summary>
    /// Opens the second tutorial by joining strings 2001 and 2002 with no separator. Key 2002 has
    /// no step of its own.
    /// </summary>
    public void Tut2001()
    {
        SetTutorialGroupHorizontal(2001, true, Vector3.zero, false, Vector3.zero, 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[2001];
        L_TutorialInstruction.text += dicTutorialInstruction[2002];
        countryClickBlock = true;

        TutorialCommonMethod(2001);

        PlayNextTutorial = Tut2003;
    }

    public void Tut2003()
    {
        SetTutorialGroupVertical(2003, true, Vector3.zero, true, new Vector3(690f, -5f, 0f), -90f);
        // Frames a region centred at (805, -5) with the arrow just left of it at (690, -5),
        // pointing right.
        SetTutorialBlocker(580f, 580f, 375f, 375f);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(805f, -5f, 0f);
        L_TutorialInstruction.text = dicTutorialInstruction[2003];
        countryClickBlock = true;

        TutorialCommonMethod(2003);

        PlayNextTutorial = Tut2004;
    }

    public void Tut2004()
    {
        // Opens the politics window before positioning, so the arrow at (-655, 95) and the blocker
        // at (-811, 89) are placed over it.
        OpenPoliticsWindow();

        SetTutorialGroupVertical(2004, true, Vector3.zero, true, new Vector3(-655f, 95f, 0f), 90f);
        SetTutorialBlocker(625f, 625f, 355f, 355f);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(-811f, 89f, 0f);
        L_TutorialInstruction.text = dicTutorialInstruction[2004];
        countryClickBlock = true;

        TutorialCommonMethod(2004);

        PlayNextTutorial = Tut2005;
    }

    public void Tut2005()
    {
        // Opens the domestic law panel. The arrow stays hidden, so the 90 degrees passed has no
        // effect.
        OpenDomesticLawPanel();

        SetTutorialGroupHorizontal(2005, true, Vector3.zero, false, Vector3.zero, 90f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[2005];
        countryClickBlock = true;

        TutorialCommonMethod(2005);

        PlayNextTutorial = Tut2006;
    }

    public void Tut2006()
    {
        SetTutorialGroupHorizontal(2006, true, Vector3.zero, true, new Vector3(54f, 247f, 0f), -90f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[2006];
        countryClickBlock = true;

        TutorialCommonMethod(2006);

        PlayNextTutorial = Tut2007;
    }

    public void Tut2007()
    {
        // Steps 2007 and 2008 point down at the row y = -378, with the arrow at x = -50 and then x
        // = -378.
        SetTutorialGroupHorizontal(2007, true, Vector3.zero, true, new Vector3(-50f, -378f, 0f), 180f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[2007];
        countryClickBlock = true;

        TutorialCommonMethod(2007);

        PlayNextTutorial = Tut2008;
    }

    public void Tut2008()
    {
        SetTutorialGroupHorizontal(2008, true, Vector3.zero, true, new Vector3(-378f, -378f, 0f), 180f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[2008];
        countryClickBlock = true;

        TutorialCommonMethod(2008);

        PlayNextTutorial = Tut2009;
    }

    public void Tut2009()
    {
        // Steps 2009, 2010, 2012 and 2013 move the arrow along y = 283 at x = 147, 320, 490 and
        // 640. Step 2011 in between shows text only.
        SetTutorialGroupHorizontal(2009, true, Vector3.zero, true, new Vector3(147f, 283f, 0f), 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[2009];
        countryClickBlock = true;

        TutorialCommonMethod(2009);

        PlayNextTutorial = Tut2010;
    }

    public void Tut2010()
    {
        SetTutorialGroupHorizontal(2010, true, Vector3.zero, true, new Vector3(320f, 283f, 0f), 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[2010];
        countryClickBlock = true;

        TutorialCommonMethod(2010);

        PlayNextTutorial = Tut2011;
    }

    public void Tut2011()
    {
        SetTutorialGroupHorizontal(2011, true, Vector3.zero, false, Vector3.zero, 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[2011];
        countryClickBlock = true;

        TutorialCommonMethod(2011);

        PlayNextTutorial = Tut2012;
    }

    public void Tut2012()
    {
        SetTutorialGroupHorizontal(2012, true, Vector3.zero, true, new Vector3(490f, 283f, 0f), 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[2012];
        countryClickBlock = true;

        TutorialCommonMethod(2012);

        PlayNextTutorial = Tut2013;
    }

    public void Tut2013()
    {
        SetTutorialGroupHorizontal(2013, true, Vector3.zero, true, new Vector3(640f, 283f, 0f), 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[2013];
        countryClickBlock = true;

        TutorialCommonMethod(2013);

        PlayNextTutorial = Tut2014;
    }

    public void Tut2014()
    {
        SetTutorialGroupHorizontal(2014, true, Vector3.zero, false, Vector3.zero, 180f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[2014];
        // Unlike 2001 and 2002, these two strings are joined with a line break.
        L_TutorialInstruction.text += "\n" + dicTutorialInstruction[2015];
        countryClickBlock = true;

        TutorialCommonMethod(2014);

        // Finishes the second tutorial.
        PlayNextTutorial = TutorialEnd;
    }
    #endregion
    #region Third Tutorial
    public void Tut3001()
    {
        // Third tutorial start. Like Tut1001, it hides the cooldown timer and joins two strings
        // (3001 and 3002) with a line break.
        L_AttackCooldownTimer.gameObject.SetActive(false);

        SetTutorialGroupHorizontal(3001, true, Vector3.zero, false, Vector3.zero, 180f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[3001];
        L_TutorialInstruction.text += "\n" + dicTutorialInstruction[3002];
        countryClickBlock = true;

        TutorialCommonMethod(3001);

        PlayNextTutorial = Tut3003;
    }

    public void Tut3003()
    {
        SetTutorialGroupHorizontal(3003, true, Vector3.zero, true, new Vector3(676f, -300f, 0f), -135f);
        // Close to Tut1009's layout with slightly different numbers: extents 615/415, a blocker at
        // (797, -402) and an arrow at (676, -300).
        SetTutorialBlocker(615f, 615f, 415f, 415f);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(797f, -402f, 0f);
        L_TutorialInstruction.text = dicTutorialInstruction[3003];
        countryClickBlock = true;

        TutorialCommonMethod(3003);

        PlayNextTutorial = Tut3004;
    }

    public void Tut3004()
    {
        // Same switch to the attack window as Tut1010, but the window opens before the right
        // buttons close.
        OpenAttackWindow();
        CloseRightButtonsForAttackWindow();

        OBJ_SerialAttackOverseasCancelButton.SetActive(false);
        L_AttackCooldownTimer.gameObject.SetActive(false);

        SetTutorialGroupVertical(3004, true, new Vector3(100f, 0f, 0f), true, new Vector3(-357f, 325f, 0f), 90f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[3004];
        countryClickBlock = true;

        TutorialCommonMethod(3004);

        PlayNextTutorial = Tut3005;
    }

    public void Tut3005()
    {
        // The arrow jumps from the window's left side at (-357, 325) to its right at (580, 322),
        // turned the opposite way.
        SetTutorialGroupVertical(3005, true, Vector3.zero, true, new Vector3(580f, 322f, 0f), -90f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[3005];
        countryClickBlock = true;

        TutorialCommonMethod(3005);

        PlayNextTutorial = Tut3006;
    }

    public void Tut3006()
    {
        // Adds the raycaster before the panel is set, the reverse of Tut1012's order. Country
        // clicks are then released, and the chain halts until Tut3007 is called.
        GameObject.FindWithTag("MainCamera").AddComponent<TutorialRaycaster1012>();

        SetTutorialGroupHorizontal(3006, true, new Vector3(0f, -375f, 0f), true, new Vector3(0f, -105f, 0f), 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[3006];
        countryClickBlock = false;

        TutorialCommonMethod(3006);

        PlayNextTutorial = Nothing;
    }

    public void Tut3007()
    {
        SetTutorialGroupVertical(3007, true, Vector3.zero, true, new Vector3(573f, -173f, 0f), -90f);
        SetTutorialBlocker(640f, 640f, 370f, 370f);
        OBJ_TutorialBlocker.transform.localPosition = new Vector3(771f, -175f, 0f);
        L_TutorialInstruction.text = dicTutorialInstruction[3007];
        countryClickBlock = true;

        TutorialCommonMethod(3007);

        PlayNextTutorial = Tut3008;
    }

    public void Tut3008()
    {
        // Same missile call as LaunchTutorialMissile, but the attack cooldown group is not hidden
        // here, and the chain stops with Nothing instead of moving on.
        SetMissileMultipleTutorial(Database.instance.selectedCountryCode, launchingCount, Database.instance.myCountryCode, false);

        SetTutorialGroupHorizontal(3008, true, new Vector3(0f, -375f, 0f), false, Vector3.zero, 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[3008];
        countryClickBlock = true;

        TutorialCommonMethod(3008);

        PlayNextTutorial = Nothing;
    }

    /// <summary>
    /// Marks targetCountry as occupied by the player by setting its stability to -5, adding it to
    /// listOccupiedCountryByPlayer and recording it in tutorialOccupiedCountryCode. It then starts
    /// polling for the occupation window.
    /// </summary>
    public void TutorialOccupy(int targetCountry)
    {
        Database.instance.arCountryData[targetCountry].countryStability = -5f;
        listOccupiedCountryByPlayer.Add(targetCountry);
        tutorialOccupiedCountryCode = targetCountry;

        StartCoroutine(TutorialWaitFor3009());
    }

    /// <summary>
    /// Checks every 0.5 seconds of scaled time whether OBJ_OccupationSelectWindow is active, then
    /// runs Tut3009 once and ends. The first check comes only after the first wait, so even an
    /// already-open window delays Tut3009 by up to 0.5 seconds. If the window never opens, the loop
    /// runs until the coroutine is stopped with this component.
    /// </summary>
    IEnumerator TutorialWaitFor3009()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);

            if (OBJ_OccupationSelectWindow.activeSelf == true)
            {
                Tut3009();
                yield break;
            }
        }
    }

    public void Tut3009()
    {
        // Steps 3009 to 3011 keep the text low at y = -375, with no arrow and no blocker.
        SetTutorialGroupHorizontal(3009, true, new Vector3(0f, -375f, 0f), false, Vector3.zero, 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[3009];
        countryClickBlock = true;

        TutorialCommonMethod(3009);

        PlayNextTutorial = Tut3010;
    }

    public void Tut3010()
    {
        SetTutorialGroupHorizontal(3010, true, new Vector3(0f, -375f, 0f), false, Vector3.zero, 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[3010];
        countryClickBlock = true;

        TutorialCommonMethod(3010);

        PlayNextTutorial = Tut3011;
    }

    public void Tut3011()
    {
        SetTutorialGroupHorizontal(3011, true, new Vector3(0f, -375f, 0f), false, Vector3.zero, 0f);
        CloseTutorialBlocker();
        L_TutorialInstruction.text = dicTutorialInstruction[3011];
        countryClickBlock = true;

        TutorialCommonMethod(3011);

        // Hands the third tutorial on to Tut3100.
        PlayNextTutorial = Tut3100;
    }

    #endregion
}

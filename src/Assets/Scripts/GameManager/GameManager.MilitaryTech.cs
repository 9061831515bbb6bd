/*
 * Builds the military-tech screen's text from localized templates, the static tech tables and the
 * player's own country record, and also starts the player's nuclear program. UpdateTechDetail
 * writes one tech's description into a fixed label slot, using a value the caller supplies.
 * UpdateMilitaryTechGroups handles one of five tabs: it shows that tab's view and moves the tab
 * highlight onto its button. For the tech tabs it rebuilds the effect, level and required-point
 * labels. For the nuclear tab it lays out the buttons and progress from the program status and
 * daySinceStart. The nuclear flow runs OpenNuclearProgramAskPanel, which checks for 4 tech points,
 * then ProceedNuclearProgram, which registers the country, reopens tab 500, takes the budget and
 * points, and refreshes the point display.
 */
using UnityEngine;

using System;
using System.Xml.Serialization;
using System.Security.Cryptography;
public partial class GameManager : MonoBehaviour
{
    public void UpdateTechDetail(int techCode, float performance_value)
    {
        // Codes are grouped by hundreds, and each hundred has its own label array: 1xx goes to
        // L_TechDetail100, 2xx to L_TechDetail200, 3xx to L_TechDetail300 and 4xx to
        // L_TechDetail400. Within a group the array slot is fixed by each case, not computed from
        // the code. A new tech therefore needs its own case and slot.
        switch (techCode)
        {
            //군사분야
            case 100:
                // Reading dicTechDetail with the dictionary indexer throws KeyNotFoundException
                // when the code has no localized entry. The matching label then keeps its old
                // text.
                string techname_100 = LocalizationUI.dicTechDetail[100];
                // The "0.#" format keeps at most one decimal and drops a trailing zero, so 12.34
                // becomes "12.3" and 5.0 becomes "5". The value is wrapped in the label's colour
                // markup, and "[-]" closes that markup so the rest of the template keeps its
                // normal colour.
                techname_100 = techname_100.Replace("@1", "[FF7800FF]" + performance_value.ToString("0.#") + "[-]");
                // Tech 100 is written to slot 0. The slots of this array must line up with the
                // tech rows that UpdateMilitaryTechGroups fills for tab 100.
                L_TechDetail100[0].text = techname_100;
                break;
            case 101:
                string techname_101 = LocalizationUI.dicTechDetail[101];
                techname_101 = techname_101.Replace("@1", "[FF7800FF]" + performance_value.ToString("0.#") + "[-]");
                L_TechDetail100[1].text = techname_101;
                break;
            case 102:
                string techname_102 = LocalizationUI.dicTechDetail[102];
                techname_102 = techname_102.Replace("@1", "[FF7800FF]" + performance_value.ToString("0.#") + "[-]");
                L_TechDetail100[2].text = techname_102;
                break;
            case 103:
                string techname_103 = LocalizationUI.dicTechDetail[103];
                techname_103 = techname_103.Replace("@1", "[FF7800FF]" + performance_value.ToString("0.#") + "[-]");
                L_TechDetail100[3].text = techname_103;
                break;
            case 104:
                string techname_104 = LocalizationUI.dicTechDetail[104];
                techname_104 = techname_104.Replace("@1", "[FF7800FF]" + performance_value.ToString("0.#") + "[-]");
                L_TechDetail100[4].text = techname_104;
                break;
            case 105:
                string techname_105 = LocalizationUI.dicTechDetail[105];
                techname_105 = techname_105.Replace("@1", "[FF7800FF]" + performance_value.ToString("0.#") + "[-]");
                L_TechDetail100[5].text = techname_105;
                break;
            // Tech 107 is written to slot 6, not slot 7, because the slot numbers are assigned by
            // hand in each case. UpdateMilitaryTechGroups uses the same mapping,
            // L_TechDetail100[6], for 107.
            case 107:
                string techname_107 = LocalizationUI.dicTechDetail[107];
                techname_107 = techname_107.Replace("@1", "[FF7800FF]" + performance_value.ToString("0.#") + "[-]");
                L_TechDetail100[6].text = techname_107;
                break;

            // Group 2xx uses slots 0 to 5, one for each code from 200 to 205, in the same order as
            // the codes.
            case 200:
                string techname_200 = LocalizationUI.dicTechDetail[200];
                techname_200 = techname_200.Replace("@1", "[FF7800FF]" + performance_value.ToString("0.#") + "[-]");
                L_TechDetail200[0].text = techname_200;
                break;
            case 201:
                string techname_201 = LocalizationUI.dicTechDetail[201];
                techname_201 = techname_201.Replace("@1", "[FF7800FF]" + performance_value.ToString("0.#") + "[-]");
                L_TechDetail200[1].text = techname_201;
                break;
            case 202:
                string techname_202 = LocalizationUI.dicTechDetail[202];
                techname_202 = techname_202.Replace("@1", "[FF7800FF]" + performance_value.ToString("0.#") + "[-]");
                L_TechDetail200[2].text = techname_202;
                break;
            case 203:
                string techname_203 = LocalizationUI.dicTechDetail[203];
                techname_203 = techname_203.Replace("@1", "[FF7800FF]" + performance_value.ToString("0.#") + "[-]");
                L_TechDetail200[3].text = techname_203;
                break;
            case 204:
                string techname_204 = LocalizationUI.dicTechDetail[204];
                techname_204 = techname_204.Replace("@1", "[FF7800FF]" + performance_value.ToString("0.#") + "[-]");
                L_TechDetail200[4].text = techname_204;
                break;
            case 205:
                string techname_205 = LocalizationUI.dicTechDetail[205];
                techname_205 = techname_205.Replace("@1", "[FF7800FF]" + performance_value.ToString("0.#") + "[-]");
                L_TechDetail200[5].text = techname_205;
                break;

            // Group 3xx uses slots 0 to 3 for codes 300 to 303.
            case 300:
                string techname_300 = LocalizationUI.dicTechDetail[300];
                techname_300 = techname_300.Replace("@1", "[FF7800FF]" + performance_value.ToString("0.#") + "[-]");
                L_TechDetail300[0].text = techname_300;
                break;
            case 301:
                string techname_301 = LocalizationUI.dicTechDetail[301];
                techname_301 = techname_301.Replace("@1", "[FF7800FF]" + performance_value.ToString("0.#") + "[-]");
                L_TechDetail300[1].text = techname_301;
                break;
            case 302:
                string techname_302 = LocalizationUI.dicTechDetail[302];
                techname_302 = techname_302.Replace("@1", "[FF7800FF]" + performance_value.ToString("0.#") + "[-]");
                L_TechDetail300[2].text = techname_302;
                break;
            case 303:
                string techname_303 = LocalizationUI.dicTechDetail[303];
                techname_303 = techname_303.Replace("@1", "[FF7800FF]" + performance_value.ToString("0.#") + "[-]");
                L_TechDetail300[3].text = techname_303;
                break;
            // Tech 401 goes to L_TechDetail400[1] and tech 402 to slot 2. These slots match the
            // ones the tab-400 branch of UpdateMilitaryTechGroups writes. That branch also fills
            // "@2", which this method leaves untouched in the template.
            case 401:
                string techname_401 = LocalizationUI.dicTechDetail[401];
                techname_401 = techname_401.Replace("@1", "[FF7800FF]" + performance_value.ToString("0.#") + "[-]");
                L_TechDetail400[1].text = techname_401;
                break;
            case 402:
                string techname_402 = LocalizationUI.dicTechDetail[402];
                techname_402 = techname_402.Replace("@1", "[FF7800FF]" + performance_value.ToString("0.#") + "[-]");
                L_TechDetail400[2].text = techname_402;
                break;
        }
    }

    //내정 - 군사운영체계 다른 탭 누르면 표시할 트리 선택 기능.
    public void UpdateMilitaryTechGroups(int buttonCode)
    {
        //화면에 실시간으로 뛰는 기술 레벨 표시
        switch (buttonCode)
        {
            // Tab 100: exactly one of the five view objects is made active, so switching tabs
            // hides the view that was shown before. Each tab case that follows repeats this same
            // five-way toggle with its own view turned on.
            case 100:
                OBJ_TechView0.SetActive(true);
                OBJ_TechView1.SetActive(false);
                OBJ_TechView2.SetActive(false);
                OBJ_TechView3.SetActive(false);
                OBJ_TechView4.SetActive(false);
                // The highlight object is moved to the world position of the tab button. If the
                // tab buttons are moved in the layout, the highlight follows them on the next
                // call.
                OBJ_TechInnerTabHighlight.transform.position = OBJ_TechInnerTab0.transform.position;
                //매 플레이 시점에 값이 변하는 CurrenTechLevel을 사용하기때문에 ToString 메서드처럼 문자열로 바꾸는게 실시간으로 레퍼런스 동기화되지 않아 실시간 업뎃이 안됨.
                //따라서 해당 부분은 아래와 같이 실시간으로 수정해줌.
                string techname_100 = LocalizationUI.dicTechDetail[100];
                // The effect value is looked up in the tech's listTechEffectByLevel at the
                // country's current level. That list therefore needs an entry for every level from
                // 0 to 10, or the index is out of range. Only tech 100 is formatted with "N1", one
                // decimal place, so 12.5 shows as "12.5". The other techs use "N0", which rounds
                // to a whole number, so 12.5 shows as "13". Both formats add group separators that
                // follow the current culture.
                techname_100 = techname_100.Replace("@1", StaticData.dicTechTable[100].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[100].currentTechLevel].ToString("N1"));
                L_TechDetail100[0].text = techname_100;
                // The level label shows the raw currentTechLevel. For example, a level of 3 shows
                // as "LEVEL 3".
                L_TechLevel100[0].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[100].currentTechLevel.ToString();
                // Level 10 is treated as the top level. At that level the required-points line
                // shows a dash instead of a cost, and listRequiredPointsByLevel is not read at
                // index 10, so the list only needs entries for levels 0 to 9.
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[100].currentTechLevel == 10)
                {
                    // The localized "RequiredTechPoint" caption is upper-cased with ToUpper, which
                    // follows the current culture. Every required-points label in this method is
                    // built the same way.
                    L_TechReq100[0].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    // Below level 10, the cost shown is the listRequiredPointsByLevel entry at the
                    // current level. For example, at level 2 the label reads element [2], printed
                    // with the default ToString and no group separators.
                    L_TechReq100[0].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[100].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[100].currentTechLevel].ToString();
                }

                // Techs 102 to 105 and 107 then follow the same three steps as tech 100 (effect
                // text, level, required points), each in its own slot. The path from
                // Database.instance down to the country's tech data is looked up again on every
                // access and is not cached.
                string techname_102 = LocalizationUI.dicTechDetail[102];
                techname_102 = techname_102.Replace("@1", StaticData.dicTechTable[102].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[102].currentTechLevel].ToString("N0"));
                L_TechDetail100[2].text = techname_102;
                L_TechLevel100[2].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[102].currentTechLevel.ToString();
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[102].currentTechLevel == 10)
                {
                    L_TechReq100[2].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq100[2].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[102].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[102].currentTechLevel].ToString();
                }

                string techname_103 = LocalizationUI.dicTechDetail[103];
                techname_103 = techname_103.Replace("@1", StaticData.dicTechTable[103].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[103].currentTechLevel].ToString("N0"));
                L_TechDetail100[3].text = techname_103;
                L_TechLevel100[3].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[103].currentTechLevel.ToString();
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[103].currentTechLevel == 10)
                {
                    L_TechReq100[3].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq100[3].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[103].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[103].currentTechLevel].ToString();
                }

                string techname_104 = LocalizationUI.dicTechDetail[104];
                techname_104 = techname_104.Replace("@1", StaticData.dicTechTable[104].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[104].currentTechLevel].ToString("N0"));
                L_TechDetail100[4].text = techname_104;
                L_TechLevel100[4].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[104].currentTechLevel.ToString();
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[104].currentTechLevel == 10)
                {
                    L_TechReq100[4].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq100[4].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[104].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[104].currentTechLevel].ToString();
                }

                string techname_105 = LocalizationUI.dicTechDetail[105];
                techname_105 = techname_105.Replace("@1", StaticData.dicTechTable[105].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[105].currentTechLevel].ToString("N0"));
                L_TechDetail100[5].text = techname_105;
                L_TechLevel100[5].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[105].currentTechLevel.ToString();
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[105].currentTechLevel == 10)
                {
                    L_TechReq100[5].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq100[5].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[105].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[105].currentTechLevel].ToString();
                }

                string techname_107 = LocalizationUI.dicTechDetail[107];
                techname_107 = techname_107.Replace("@1", StaticData.dicTechTable[107].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[107].currentTechLevel].ToString("N0"));
                L_TechDetail100[6].text = techname_107;
                L_TechLevel100[6].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[107].currentTechLevel.ToString();
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[107].currentTechLevel == 10)
                {
                    L_TechReq100[6].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq100[6].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[107].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[107].currentTechLevel].ToString();
                }
                // Tab 100 ends here. It refreshes techs 100, 102, 103, 104, 105 and 107, using
                // slots 0 and 2 to 6 of the three label arrays.
                break;

            // Tab 200 shows view 1 and refreshes techs 201 to 205 in slots 1 to 5 of the 200 label
            // arrays.
            case 200:
                OBJ_TechView0.SetActive(false);
                OBJ_TechView1.SetActive(true);
                OBJ_TechView2.SetActive(false);
                OBJ_TechView3.SetActive(false);
                OBJ_TechView4.SetActive(false);
                // The same highlight object is shared by all five tabs. Only its position changes
                // from tab to tab.
                OBJ_TechInnerTabHighlight.transform.position = OBJ_TechInnerTab1.transform.position;
                // From here on, tab 200 uses the same effect, level and required-point steps as
                // tab 100, all formatted with "N0".
                string techname_201 = LocalizationUI.dicTechDetail[201];
                techname_201 = techname_201.Replace("@1", StaticData.dicTechTable[201].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[201].currentTechLevel].ToString("N0"));
                L_TechDetail200[1].text = techname_201;
                L_TechLevel200[1].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[201].currentTechLevel.ToString();
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[201].currentTechLevel == 10)
                {
                    L_TechReq200[1].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq200[1].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[201].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[201].currentTechLevel].ToString();
                }

                string techname_202 = LocalizationUI.dicTechDetail[202];
                techname_202 = techname_202.Replace("@1", StaticData.dicTechTable[202].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[202].currentTechLevel].ToString("N0"));
                L_TechDetail200[2].text = techname_202;
                L_TechLevel200[2].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[202].currentTechLevel.ToString();
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[202].currentTechLevel == 10)
                {
                    L_TechReq200[2].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq200[2].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[202].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[202].currentTechLevel].ToString();
                }

                string techname_203 = LocalizationUI.dicTechDetail[203];
                techname_203 = techname_203.Replace("@1", StaticData.dicTechTable[203].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[203].currentTechLevel].ToString("N0"));
                L_TechDetail200[3].text = techname_203;
                L_TechLevel200[3].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[203].currentTechLevel.ToString();
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[203].currentTechLevel == 10)
                {
                    L_TechReq200[3].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq200[3].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[203].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[203].currentTechLevel].ToString();
                }

                string techname_204 = LocalizationUI.dicTechDetail[204];
                techname_204 = techname_204.Replace("@1", StaticData.dicTechTable[204].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[204].currentTechLevel].ToString("N0"));
                L_TechDetail200[4].text = techname_204;
                L_TechLevel200[4].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[204].currentTechLevel.ToString();
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[204].currentTechLevel == 10)
                {
                    L_TechReq200[4].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq200[4].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[204].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[204].currentTechLevel].ToString();
                }

                string techname_205 = LocalizationUI.dicTechDetail[205];
                techname_205 = techname_205.Replace("@1", StaticData.dicTechTable[205].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[205].currentTechLevel].ToString("N0"));
                L_TechDetail200[5].text = techname_205;
                L_TechLevel200[5].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[205].currentTechLevel.ToString();
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[205].currentTechLevel == 10)
                {
                    L_TechReq200[5].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : -";
                }
                else
                {
                    L_TechReq200[5].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[205].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[205].currentTechLevel].ToString();
                }
                break;

            // Tab 300 shows view 2 and refreshes techs 300 to 303 in slots 0 to 3.
            case 300:
                OBJ_TechView0.SetActive(false);
                OBJ_TechView1.SetActive(false);
                OBJ_TechView2.SetActive(true);
                OBJ_TechView3.SetActive(false);
                OBJ_TechView4.SetActive(false);
                OBJ_TechInnerTabHighlight.transform.position = OBJ_TechInnerTab2.transform.position;
                string techname_300 = LocalizationUI.dicTechDetail[300];
                techname_300 = techname_300.Replace("@1", StaticData.dicTechTable[300].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[300].currentTechLevel].ToString("N0"));
                L_TechDetail300[0].text = techname_300;
                L_TechLevel300[0].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[300].currentTechLevel.ToString();
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[300].currentTechLevel == 10)
                {
                    L_TechReq300[0].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq300[0].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[300].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[300].currentTechLevel].ToString();
                }

                string techname_301 = LocalizationUI.dicTechDetail[301];
                techname_301 = techname_301.Replace("@1", StaticData.dicTechTable[301].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[301].currentTechLevel].ToString("N0"));
                L_TechDetail300[1].text = techname_301;
                L_TechLevel300[1].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[301].currentTechLevel.ToString();
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[301].currentTechLevel == 10)
                {
                    L_TechReq300[1].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq300[1].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[301].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[301].currentTechLevel].ToString();
                }

                string techname_302 = LocalizationUI.dicTechDetail[302];
                techname_302 = techname_302.Replace("@1", StaticData.dicTechTable[302].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[302].currentTechLevel].ToString("N0"));
                L_TechDetail300[2].text = techname_302;
                L_TechLevel300[2].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[302].currentTechLevel.ToString();
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[302].currentTechLevel == 10)
                {
                    L_TechReq300[2].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq300[2].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[302].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[302].currentTechLevel].ToString();
                }

                string techname_303 = LocalizationUI.dicTechDetail[303];
                techname_303 = techname_303.Replace("@1", StaticData.dicTechTable[303].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[303].currentTechLevel].ToString("N0"));
                L_TechDetail300[3].text = techname_303;
                L_TechLevel300[3].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[303].currentTechLevel.ToString();
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[303].currentTechLevel == 10)
                {
                    L_TechReq300[3].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq300[3].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[303].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[303].currentTechLevel].ToString();
                }
                break;

            // Tab 400 shows view 3 and refreshes techs 401 and 402 in slots 1 and 2. Their
            // templates carry a second placeholder, "@2".
            case 400:
                OBJ_TechView0.SetActive(false);
                OBJ_TechView1.SetActive(false);
                OBJ_TechView2.SetActive(false);
                OBJ_TechView3.SetActive(true);
                OBJ_TechView4.SetActive(false);
                OBJ_TechInnerTabHighlight.transform.position = OBJ_TechInnerTab3.transform.position;
                string techname_401 = LocalizationUI.dicTechDetail[401];
                techname_401 = techname_401.Replace("@1", StaticData.dicTechTable[401].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[401].currentTechLevel].ToString("N0"));
                // The "@2" value is 50 plus three times the current level, formatted with "N0". At
                // level 0 this gives 50, at level 4 it gives 62, and at level 10 it gives 80. It
                // is computed here rather than read from StaticData.
                techname_401 = techname_401.Replace("@2", (50f + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[401].currentTechLevel * 3f).ToString("N0"));
                L_TechDetail400[1].text = techname_401;
                L_TechLevel400[1].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[401].currentTechLevel.ToString();
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[401].currentTechLevel == 10)
                {
                    L_TechReq400[1].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq400[1].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[401].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[401].currentTechLevel].ToString();
                }

                string techname_402 = LocalizationUI.dicTechDetail[402];
                techname_402 = techname_402.Replace("@1", StaticData.dicTechTable[402].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[402].currentTechLevel].ToString("N0"));
                techname_402 = techname_402.Replace("@2", (50f + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[402].currentTechLevel * 3f).ToString("N0"));
                L_TechDetail400[2].text = techname_402;
                L_TechLevel400[2].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[402].currentTechLevel.ToString();
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[402].currentTechLevel == 10)
                {
                    L_TechReq400[2].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq400[2].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[402].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[402].currentTechLevel].ToString();
                }
                break;

            // Tab 500 is the nuclear view. It has no tech rows; instead the button set, slider and
            // text labels depend on nuclearProgram.developmentStatus. Each branch below sets the
            // same group of objects, so whatever a previous call left active is overwritten.
            case 500:
                OBJ_TechView0.SetActive(false);
                OBJ_TechView1.SetActive(false);
                OBJ_TechView2.SetActive(false);
                OBJ_TechView3.SetActive(false);
                OBJ_TechView4.SetActive(true);
                OBJ_TechInnerTabHighlight.transform.position = OBJ_TechInnerTab4.transform.position;
                // When the status is None, the view is drawn as finished. The slider is full, the
                // label says 100%, and only the denuclearization button shows. The completion
                // message replaces the remaining-time text, and the cost labels are hidden.
                if (Database.instance.arCountryData[Database.instance.myCountryCode].nuclearProgram.developmentStatus == Database.NuclearDevelopmentStatus.None)//완료.
                {
                    OBJ_TechNuclearCancelButton.SetActive(false);
                    OBJ_TechNuclearDenuclearizationButton.SetActive(true);
                    OBJ_TechNuclearResearchButton.SetActive(false);
                    SL_TechNuclearProgress.value = 1;
                    L_TechNuclearProgressPercent.text = "100%";
                    L_TechNuclearRequiredTechPoint.gameObject.SetActive(false);
                    L_TechNuclearRemainingTime.gameObject.SetActive(true);
                    L_TechNuclearRemainingTime.text = LocalizationUI.GetItem("NuclearTechCompleted");
                    L_TechNuclearDevelopmentCost.gameObject.SetActive(false);
                }
                else if (Database.instance.arCountryData[Database.instance.myCountryCode].nuclearProgram.developmentStatus == Database.NuclearDevelopmentStatus.Developing)//개발중.
                {
                    // While the status is Developing, only the cancel button is shown, and the
                    // cost and required-point labels are hidden. Progress is measured in days
                    // against a fixed span of 80 days.
                    OBJ_TechNuclearCancelButton.SetActive(true);
                    OBJ_TechNuclearDenuclearizationButton.SetActive(false);
                    OBJ_TechNuclearResearchButton.SetActive(false);
                    // The slider value is the number of days since the program's
                    // startedDateCalendar, divided by 80. For example, with a start on day 100 and
                    // daySinceStart at 120, the value is 20 / 80 = 0.25. The result is not clamped
                    // here.
                    SL_TechNuclearProgress.value = ((float)(daySinceStart - Database.instance.arCountryData[Database.instance.myCountryCode].nuclearProgram.startedDateCalendar) / 80f);
                    // The percentage uses the same ratio, times 100, and the (int) cast cuts off
                    // the fraction. For example, 79 elapsed days gives 98.75, which shows as
                    // "98%".
                    L_TechNuclearProgressPercent.text = ((int)((float)(daySinceStart - Database.instance.arCountryData[Database.instance.myCountryCode].nuclearProgram.startedDateCalendar) / 80f * 100f)).ToString("N0") + "%";
                    L_TechNuclearRequiredTechPoint.gameObject.SetActive(false);
                    L_TechNuclearDevelopmentCost.gameObject.SetActive(false);
                    // The remaining days are 80 minus the elapsed days. With 20 days elapsed, td
                    // is 60, and that number is put into the "@1" slot of the localized
                    // remaining-time template.
                    int td = 80 - ((daySinceStart - Database.instance.arCountryData[Database.instance.myCountryCode].nuclearProgram.startedDateCalendar));
                    L_TechNuclearRemainingTime.text = LocalizationUI.GetItem("NuclearTechRemainingTime").Replace("@1", td.ToString("N0"));
                    L_TechNuclearRemainingTime.gameObject.SetActive(true);
                }
                else
                {
                    // Any other status counts as not started. Only the research button shows,
                    // progress is zero, and the required-point and cost labels are shown while the
                    // remaining-time label is hidden.
                    OBJ_TechNuclearCancelButton.SetActive(false);
                    OBJ_TechNuclearDenuclearizationButton.SetActive(false);
                    OBJ_TechNuclearResearchButton.SetActive(true);
                    SL_TechNuclearProgress.value = 0;
                    L_TechNuclearProgressPercent.text = "0%";
                    L_TechNuclearRequiredTechPoint.gameObject.SetActive(true);
                    L_TechNuclearDevelopmentCost.gameObject.SetActive(true);
                    L_TechNuclearRemainingTime.gameObject.SetActive(false);
                }
                // Any buttonCode other than 100, 200, 300, 400 or 500 matches no case. In that
                // case no view, highlight or label changes.
                break;



        }
    }
    /// <summary>
    /// This is the first step of starting the nuclear program. It opens the confirmation panel only
    /// when the player's country has at least 4 available tech points.
    /// </summary>
    public void OpenNuclearProgramAskPanel()
    {
        // The threshold of 4 matches the 4 points that ProceedNuclearProgram later takes away, so
        // the confirmation panel only opens when that deduction can be covered.
        if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.availableTechPoint >= 4)
        {
            OBJ_TechNuclearProgramAskPanel.SetActive(true);
        }
        else
        {
            // With fewer than 4 points, the confirmation panel stays closed and the shared warning
            // window shows the localized not-enough-points message instead.
            OpenWrongWindowUI(LocalizationUI.GetItem("NotEnoughTechPoint"));
        }
    }
    /// <summary>
    /// This hides the confirmation panel. It is called directly, and also from
    /// ProceedNuclearProgram once the program has been registered.
    /// </summary>
    public void CloseNuclearProgramAskPanel()
    {
        OBJ_TechNuclearProgramAskPanel.SetActive(false);
    }

    /// <summary>
    /// This confirms the nuclear program for the player's own country. It has no guard of its own,
    /// so the 4-point check in OpenNuclearProgramAskPanel is the only gate in front of it.
    /// </summary>
    public void ProceedNuclearProgram()
    {
        // The player's country is registered as a nuclear developer before the tab is redrawn, so
        // the tab-500 refresh that follows can read the new program state.
        AddNuclearDeveloper(Database.instance.myCountryCode);
        CloseNuclearProgramAskPanel();
        // Reopening the tech panel on tab 500 redraws the nuclear view right away, so it shows
        // whatever state AddNuclearDeveloper set up.
        OpenTechPanel(500);
        // The budget is reduced by a fixed 100,000,000 whatever its current amount, so
        // availableMilitaryBudget can drop below zero here.
        Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget -= 100000000;//1억달러
        // The point display is refreshed once before the 4 points are subtracted and once after.
        // The second call is the one that shows the reduced total.
        UpdateMilitaryManagementAvailableTechPoint();//핵미사일 계획비용 4 기술점수
        // Four tech points are taken. Because OpenNuclearProgramAskPanel required at least 4
        // before the panel could open, this does not push the total below zero on that path.
        Database.instance.arCountryData[Database.instance.myCountryCode].tech.availableTechPoint -= 4;
        // This refresh runs after the deduction, so the available-point label matches the new
        // total.
        UpdateMilitaryManagementAvailableTechPoint();
        // The shared message window is reused here to tell the player the program has begun.
        OpenWrongWindowUI(LocalizationUI.GetItem("NuclearProgramBeginMessageUI"));
    }


}

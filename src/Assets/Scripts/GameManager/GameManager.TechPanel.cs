/*
 * Opens the military tech panel and fills it for one of five tabs, chosen by a numeric tab code.
 * First it asks every tech group in all four tiers to discard pending changes. It then shows the
 * chosen view, moves the tab highlight to it and refreshes each group's status. Each tech row's
 * description, level and cost labels are built from three sources: localized text in
 * LocalizationUI, per-level tables in StaticData.dicTechTable, and the player's country tech data
 * in Database.instance. Tab 500 is different: it shows the nuclear program, with buttons and a
 * progress readout that depend on the program's development status and on how many days have
 * passed since it started.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public partial class GameManager : MonoBehaviour
{
    #region[ CELL MILITARY INTERFACE - 12  ]

    /// <summary>
    /// The tab codes handled are 100, 200, 300, 400 and 500, and each maps to one view. The switch
    /// has no default case, so any other code still activates the panel and clears pending changes,
    /// but leaves every view, the highlight and all labels as they were. Every case reads
    /// dictionaries with fixed tech ids as keys. If an id is missing from dicTechDetail,
    /// dicTechTable or the country's dicCountryTechData, the lookup throws and the rest of the tab
    /// is not filled.
    /// </summary>
    public void OpenTechPanel(int selectedTabCode = 100)
    {
        CloseAllMilitaryTabs();

        OBJ_TechPanel.SetActive(true);

        // All four tiers are cleared, not only the tab being opened, so switching tabs through
        // this method always drops pending changes everywhere. Each loop is bounded by the level
        // label array but indexes the detail label array with the same index. The detail array
        // must therefore be at least as long as the level array.
        for (int i = 0; i < L_TechLevel100.Length; i++)
        {
            // A null detail slot marks an index with no tech group. Null slots are skipped so that
            // each slot's index can stay tied to its tech id.
            if (L_TechDetail100[i] != null)
            {
                // SendMessage calls RemoveChanges on every component of the row's parent object
                // that defines it. DontRequireReceiver keeps Unity from logging an error when no
                // component does.
                L_TechLevel100[i].transform.parent.gameObject.SendMessage("RemoveChanges", SendMessageOptions.DontRequireReceiver);
            }
        }

        for (int i = 0; i < L_TechLevel200.Length; i++)
        {
            if (L_TechDetail200[i] != null)
            {
                L_TechLevel200[i].transform.parent.gameObject.SendMessage("RemoveChanges", SendMessageOptions.DontRequireReceiver);
            }
        }

        for (int i = 0; i < L_TechLevel300.Length; i++)
        {
            if (L_TechDetail300[i] != null)
            {
                L_TechLevel300[i].transform.parent.gameObject.SendMessage("RemoveChanges", SendMessageOptions.DontRequireReceiver);
            }
        }

        for (int i = 0; i < L_TechLevel400.Length; i++)
        {
            if (L_TechDetail400[i] != null)
            {
                L_TechLevel400[i].transform.parent.gameObject.SendMessage("RemoveChanges", SendMessageOptions.DontRequireReceiver);
            }
        }

        // Each case below follows the same steps: activate exactly one view, reset its scroll,
        // place the highlight, refresh group statuses, then write the row labels.
        switch (selectedTabCode)
        {
            case 100:

                // Only view 0 stays active. The other four are switched off explicitly, whichever
                // view was showing before.
                OBJ_TechView0.SetActive(true);
                OBJ_TechView1.SetActive(false);
                OBJ_TechView2.SetActive(false);
                OBJ_TechView3.SetActive(false);
                OBJ_TechView4.SetActive(false);

                // ResetPosition on the NGUI scroll view moves the list back to its starting
                // position each time the tab opens.
                OBJ_TechView0.GetComponent<UIScrollView>().ResetPosition();

                // The shared highlight is moved to the same world position as the inner tab for
                // this view. Only position changes, so the highlight keeps its own size.
                OBJ_TechInnerTabHighlight.transform.position = OBJ_TechInnerTab0.transform.position;

                // Each non-null slot's parent must carry a MilitaryTechGroup. GetComponent returns
                // null otherwise, and the SetStatus call would then throw.
                for (int i = 0; i < L_TechDetail100.Length; i++)
                {
                    if (L_TechDetail100[i] != null)
                    {
                        // Status is refreshed before the label text is written below. The label
                        // text therefore comes from the same Database values that SetStatus sees
                        // at this moment.
                        L_TechDetail100[i].transform.parent.gameObject.GetComponent<MilitaryTechGroup>().SetStatus();
                    }
                }

                // The row pattern starts here: the localized template for tech id 100 has "@1"
                // replaced by that tech's effect at the current level. Format N0 rounds to a whole
                // number and adds group separators; for example, an effect of 1500 shows as
                // "1,500" under an English culture. In this tab the slot index equals the id minus
                // 100 for ids 100 and 102 to 105.
                string dt100_0 = LocalizationUI.dicTechDetail[100];
                // The effect list is indexed directly by the current level, so level 0 reads entry
                // 0. A tech that can reach maxLevel needs maxLevel + 1 entries in
                // listTechEffectByLevel.
                dt100_0 = dt100_0.Replace("@1", StaticData.dicTechTable[100].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[100].currentTechLevel].ToString("N0"));
                L_TechDetail100[0].text = dt100_0;
                // The level label is a fixed "LEVEL " prefix followed by the raw integer level,
                // with no localization or formatting.
                L_TechLevel100[0].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[100].currentTechLevel.ToString();

                // At max level no next cost exists, so a dash is shown. The cost list is only
                // indexed below max level, which means listRequiredPointsByLevel needs entries
                // only for levels 0 to maxLevel - 1. Example: with maxLevel 5, level 5 shows " :
                // -", while level 3 shows entry [3].
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[100].currentTechLevel == StaticData.dicTechTable[100].maxLevel)
                {
                    // The localized "RequiredTechPoint" label is uppercased here. The nuclear tab
                    // uses the same key without uppercasing.
                    L_TechReq100[0].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - "; 
                }
                else
                {
                    // The cost shown is the entry at the current level, meaning the points needed
                    // to advance from this level to the next one.
                    L_TechReq100[0].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[100].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[100].currentTechLevel].ToString();
                }

                string dt100_2 = LocalizationUI.dicTechDetail[102];
                dt100_2 = dt100_2.Replace("@1", StaticData.dicTechTable[102].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[102].currentTechLevel].ToString("N0"));
                L_TechDetail100[2].text = dt100_2;
                L_TechLevel100[2].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[102].currentTechLevel.ToString();
                
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[102].currentTechLevel == StaticData.dicTechTable[102].maxLevel)
                {
                    L_TechReq100[2].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq100[2].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[102].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[102].currentTechLevel].ToString();
                }

                string dt100_3 = LocalizationUI.dicTechDetail[103];
                dt100_3 = dt100_3.Replace("@1", StaticData.dicTechTable[103].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[103].currentTechLevel].ToString("N0"));
                L_TechDetail100[3].text = dt100_3;
                L_TechLevel100[3].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[103].currentTechLevel.ToString();

                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[103].currentTechLevel == StaticData.dicTechTable[103].maxLevel)
                {
                    L_TechReq100[3].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq100[3].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[103].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[103].currentTechLevel].ToString();
                }

                string dt100_4 = LocalizationUI.dicTechDetail[104];
                dt100_4 = dt100_4.Replace("@1", StaticData.dicTechTable[104].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[104].currentTechLevel].ToString("N0"));
                L_TechDetail100[4].text = dt100_4;
                L_TechLevel100[4].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[104].currentTechLevel.ToString();

                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[104].currentTechLevel == StaticData.dicTechTable[104].maxLevel)
                {
                    L_TechReq100[4].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq100[4].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[104].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[104].currentTechLevel].ToString();
                }

                string dt100_5 = LocalizationUI.dicTechDetail[105];
                dt100_5 = dt100_5.Replace("@1", StaticData.dicTechTable[105].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[105].currentTechLevel].ToString("N0"));
                L_TechDetail100[5].text = dt100_5;
                L_TechLevel100[5].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[105].currentTechLevel.ToString();

                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[105].currentTechLevel == StaticData.dicTechTable[105].maxLevel)
                {
                    L_TechReq100[5].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq100[5].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[105].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[105].currentTechLevel].ToString();
                }

                // Tech 107 is written to slot 6, not slot 7, so here the slot index no longer
                // equals the id minus 100. Slot 1 is not written in this tab, so its labels keep
                // whatever text they already hold.
                string dt100_7 = LocalizationUI.dicTechDetail[107];
                dt100_7 = dt100_7.Replace("@1", StaticData.dicTechTable[107].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[107].currentTechLevel].ToString("N0"));
                L_TechDetail100[6].text = dt100_7;
                L_TechLevel100[6].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[107].currentTechLevel.ToString();

                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[107].currentTechLevel == StaticData.dicTechTable[107].maxLevel)
                {
                    L_TechReq100[6].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq100[6].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[107].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[107].currentTechLevel].ToString();
                }

                break;
            // Tab 200 uses slots 1 to 5 for tech ids 201 to 205. Slot 0 is not written here.
            case 200:

                OBJ_TechView0.SetActive(false);
                OBJ_TechView1.SetActive(true);
                OBJ_TechView2.SetActive(false);
                OBJ_TechView3.SetActive(false);
                OBJ_TechView4.SetActive(false);

                // The scroll reset and highlight placement mirror tab 100, using view 1 and inner
                // tab 1.
                OBJ_TechView1.GetComponent<UIScrollView>().ResetPosition();

                OBJ_TechInnerTabHighlight.transform.position = OBJ_TechInnerTab1.transform.position;

                // Same status refresh as tab 100, over the tier-200 detail labels.
                for (int i = 0; i < L_TechDetail200.Length; i++)
                {
                    if (L_TechDetail200[i] != null)
                    {
                        L_TechDetail200[i].transform.parent.gameObject.GetComponent<MilitaryTechGroup>().SetStatus();
                    }
                }

                // Same pattern as tab 100: the template for id 201 gets its "@1" replaced by the
                // effect at the current level, formatted with N0.
                string dt200_1 = LocalizationUI.dicTechDetail[201];
                dt200_1 = dt200_1.Replace("@1", StaticData.dicTechTable[201].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[201].currentTechLevel].ToString("N0"));
                L_TechDetail200[1].text = dt200_1;
                L_TechLevel200[1].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[201].currentTechLevel.ToString();

                // As in tab 100, max level shows a dash and only lower levels index the
                // required-points list.
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[201].currentTechLevel == StaticData.dicTechTable[201].maxLevel)
                {
                    L_TechReq200[1].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq200[1].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[201].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[201].currentTechLevel].ToString();
                }

                string dt200_2 = LocalizationUI.dicTechDetail[202];
                dt200_2 = dt200_2.Replace("@1", StaticData.dicTechTable[202].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[202].currentTechLevel].ToString("N0"));
                L_TechDetail200[2].text = dt200_2;
                L_TechLevel200[2].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[202].currentTechLevel.ToString();

                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[202].currentTechLevel == StaticData.dicTechTable[202].maxLevel)
                {
                    L_TechReq200[2].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq200[2].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[202].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[202].currentTechLevel].ToString();
                }

                string dt200_3 = LocalizationUI.dicTechDetail[203];
                dt200_3 = dt200_3.Replace("@1", StaticData.dicTechTable[203].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[203].currentTechLevel].ToString("N0"));
                L_TechDetail200[3].text = dt200_3;
                L_TechLevel200[3].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[203].currentTechLevel.ToString();

                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[203].currentTechLevel == StaticData.dicTechTable[203].maxLevel)
                {
                    L_TechReq200[3].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq200[3].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[203].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[203].currentTechLevel].ToString();
                }

                string dt200_4 = LocalizationUI.dicTechDetail[204];
                dt200_4 = dt200_4.Replace("@1", StaticData.dicTechTable[204].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[204].currentTechLevel].ToString("N0"));
                L_TechDetail200[4].text = dt200_4;
                L_TechLevel200[4].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[204].currentTechLevel.ToString();

                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[204].currentTechLevel == StaticData.dicTechTable[204].maxLevel)
                {
                    L_TechReq200[4].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq200[4].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[204].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[204].currentTechLevel].ToString();
                }

                string dt200_5 = LocalizationUI.dicTechDetail[205];
                dt200_5 = dt200_5.Replace("@1", StaticData.dicTechTable[205].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[205].currentTechLevel].ToString("N0"));
                L_TechDetail200[5].text = dt200_5;
                L_TechLevel200[5].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[205].currentTechLevel.ToString();

                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[205].currentTechLevel == StaticData.dicTechTable[205].maxLevel)
                {
                    L_TechReq200[5].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq200[5].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[205].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[205].currentTechLevel].ToString();
                }

                break;
            // Tab 300 fills slots 0 to 3 with tech ids 300 to 303, so the slot index equals the id
            // minus 300.
            case 300:

                OBJ_TechView0.SetActive(false);
                OBJ_TechView1.SetActive(false);
                OBJ_TechView2.SetActive(true);
                OBJ_TechView3.SetActive(false);
                OBJ_TechView4.SetActive(false);

                // View 2 is reset and highlighted with inner tab 2, following the same order as
                // the earlier tabs.
                OBJ_TechView2.GetComponent<UIScrollView>().ResetPosition();

                OBJ_TechInnerTabHighlight.transform.position = OBJ_TechInnerTab2.transform.position;

                // Same status refresh over the tier-300 detail labels.
                for (int i = 0; i < L_TechDetail300.Length; i++)
                {
                    if (L_TechDetail300[i] != null)
                    {
                        L_TechDetail300[i].transform.parent.gameObject.GetComponent<MilitaryTechGroup>().SetStatus();
                    }
                }

                // Same description, level and cost pattern, starting with tech id 300 in slot 0.
                string dt300_0 = LocalizationUI.dicTechDetail[300];
                dt300_0 = dt300_0.Replace("@1", StaticData.dicTechTable[300].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[300].currentTechLevel].ToString("N0"));
                L_TechDetail300[0].text = dt300_0;
                L_TechLevel300[0].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[300].currentTechLevel.ToString();

                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[300].currentTechLevel == StaticData.dicTechTable[300].maxLevel)
                {
                    L_TechReq300[0].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq300[0].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[300].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[300].currentTechLevel].ToString();
                }

                string dt300_1 = LocalizationUI.dicTechDetail[301];
                dt300_1 = dt300_1.Replace("@1", StaticData.dicTechTable[301].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[301].currentTechLevel].ToString("N0"));
                L_TechDetail300[1].text = dt300_1;
                L_TechLevel300[1].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[301].currentTechLevel.ToString();

                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[301].currentTechLevel == StaticData.dicTechTable[301].maxLevel)
                {
                    L_TechReq300[1].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq300[1].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[301].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[301].currentTechLevel].ToString();
                }

                string dt300_2 = LocalizationUI.dicTechDetail[302];
                dt300_2 = dt300_2.Replace("@1", StaticData.dicTechTable[302].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[302].currentTechLevel].ToString("N0"));
                L_TechDetail300[2].text = dt300_2;
                L_TechLevel300[2].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[302].currentTechLevel.ToString();

                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[302].currentTechLevel == StaticData.dicTechTable[302].maxLevel)
                {
                    L_TechReq300[2].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq300[2].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[302].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[302].currentTechLevel].ToString();
                }

                string dt300_3 = LocalizationUI.dicTechDetail[303];
                dt300_3 = dt300_3.Replace("@1", StaticData.dicTechTable[303].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[303].currentTechLevel].ToString("N0"));
                L_TechDetail300[3].text = dt300_3;
                L_TechLevel300[3].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[303].currentTechLevel.ToString();

                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[303].currentTechLevel == StaticData.dicTechTable[303].maxLevel)
                {
                    L_TechReq300[3].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq300[3].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[303].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[303].currentTechLevel].ToString();
                }

                break;
            // Tab 400 fills only slots 1 and 2, with tech ids 401 and 402. Slot 0 is not written
            // here.
            case 400:

                OBJ_TechView0.SetActive(false);
                OBJ_TechView1.SetActive(false);
                OBJ_TechView2.SetActive(false);
                OBJ_TechView3.SetActive(true);
                OBJ_TechView4.SetActive(false);

                // View 3 is reset and highlighted with inner tab 3.
                OBJ_TechView3.GetComponent<UIScrollView>().ResetPosition();

                OBJ_TechInnerTabHighlight.transform.position = OBJ_TechInnerTab3.transform.position;

                for (int i = 0; i < L_TechDetail400.Length; i++)
                {
                    if (L_TechDetail400[i] != null)
                    {
                        L_TechDetail400[i].transform.parent.gameObject.GetComponent<MilitaryTechGroup>().SetStatus();
                    }
                }

                // Templates in this tier may hold a second placeholder, "@2", filled in on the
                // next line after "@1".
                string dt400_1 = LocalizationUI.dicTechDetail[401];
                dt400_1 = dt400_1.Replace("@1", StaticData.dicTechTable[401].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[401].currentTechLevel].ToString("N0"));
                // The second value is computed here, not read from the tech table: it is 50 plus 3
                // per level, using float arithmetic. Example: level 4 gives 50 + 12 = 62, which
                // shows as "62". If the template has no "@2", Replace leaves the text unchanged.
                dt400_1 = dt400_1.Replace("@2", (50f + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[401].currentTechLevel * 3f).ToString("N0"));
                L_TechDetail400[1].text = dt400_1;
                L_TechLevel400[1].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[401].currentTechLevel.ToString();

                // The max-level check, the dash and the cost lookup are the same as in the other
                // tiers.
                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[401].currentTechLevel == StaticData.dicTechTable[401].maxLevel)
                {
                    L_TechReq400[1].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq400[1].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[401].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[401].currentTechLevel].ToString();
                }

                string dt400_2 = LocalizationUI.dicTechDetail[402];
                dt400_2 = dt400_2.Replace("@1", StaticData.dicTechTable[402].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[402].currentTechLevel].ToString("N0"));
                // Same formula as tech 401, this time applied to tech 402's own level.
                dt400_2 = dt400_2.Replace("@2", (50f + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[402].currentTechLevel * 3f).ToString("N0"));
                L_TechDetail400[2].text = dt400_2;
                L_TechLevel400[2].text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[402].currentTechLevel.ToString();

                if (Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[402].currentTechLevel == StaticData.dicTechTable[402].maxLevel)
                {
                    L_TechReq400[2].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : - ";
                }
                else
                {
                    L_TechReq400[2].text = LocalizationUI.GetItem("RequiredTechPoint").ToUpper() + " : " + StaticData.dicTechTable[402].listRequiredPointsByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[402].currentTechLevel].ToString();
                }
                break;
            // The nuclear tab does not reset any scroll view. It fills fixed labels and then picks
            // a layout based on the program's development status.
            case 500:

                OBJ_TechView0.SetActive(false);
                OBJ_TechView1.SetActive(false);
                OBJ_TechView2.SetActive(false);
                OBJ_TechView3.SetActive(false);
                OBJ_TechView4.SetActive(true);

                OBJ_TechInnerTabHighlight.transform.position = OBJ_TechInnerTab4.transform.position;

                // The title and body are rebuilt from localization keys every time the tab opens,
                // so a language change takes effect on the next open.
                L_TechNuclearTitle.text = LocalizationUI.GetItem("NuclearProgramTitle");

                L_TechNuclearText.text = LocalizationUI.GetItem("TechNuclearProgramText1");
                // The second text part is appended with no separator, and the third part is placed
                // after a newline.
                L_TechNuclearText.text += LocalizationUI.GetItem("TechNuclearProgramText2");
                L_TechNuclearText.text += "\n" + LocalizationUI.GetItem("TechNuclearProgramText3");

                // The "4" points and "$ 100M" cost are literal display strings written here; they
                // are not read from the tech tables.
                L_TechNuclearRequiredTechPoint.text = LocalizationUI.GetItem("RequiredTechPoint") + " 4";
                L_TechNuclearDevelopmentCost.text = LocalizationUI.GetItem("DevelopmentCost") + " $ 100M";
                L_TechNuclearProgressTitle.text = LocalizationUI.GetItem("Progress");
                // "0%" is a starting value, and each status branch below overwrites it.
                L_TechNuclearProgressPercent.text = "0%";

                // The three branches set the cancel, denuclearization and research buttons so that
                // exactly one of them is active.
                if (Database.instance.arCountryData[Database.instance.myCountryCode].nuclearProgram.developmentStatus == Database.NuclearDevelopmentStatus.Completed)
                {
                    OBJ_TechNuclearCancelButton.SetActive(false);
                    OBJ_TechNuclearDenuclearizationButton.SetActive(true);
                    OBJ_TechNuclearResearchButton.SetActive(false);

                    // A completed program shows a full slider and 100%, whatever day it is.
                    SL_TechNuclearProgress.value = 1f;
                    L_TechNuclearProgressPercent.text = "100%";

                    // The required-points and cost labels are hidden, and the remaining-time label
                    // is reused to show the localized completion message.
                    L_TechNuclearRequiredTechPoint.gameObject.SetActive(false);
                    L_TechNuclearRemainingTime.gameObject.SetActive(true);
                    L_TechNuclearRemainingTime.text = LocalizationUI.GetItem("NuclearTechCompleted");
                    L_TechNuclearDevelopmentCost.gameObject.SetActive(false);
                }
                else if (Database.instance.arCountryData[Database.instance.myCountryCode].nuclearProgram.developmentStatus == Database.NuclearDevelopmentStatus.Developing)
                {
                    OBJ_TechNuclearCancelButton.SetActive(true);
                    OBJ_TechNuclearDenuclearizationButton.SetActive(false);
                    OBJ_TechNuclearResearchButton.SetActive(false);

                    // Progress is the number of days elapsed since the start day divided by 80.
                    // The subtraction is done in integers before the cast to float. Example:
                    // started on day 100 with daySinceStart at 120 gives 20 / 80 = 0.25. The value
                    // is not clamped here, so more than 80 elapsed days would give a slider value
                    // above 1.
                    SL_TechNuclearProgress.value = (float)(daySinceStart - Database.instance.arCountryData[Database.instance.myCountryCode].nuclearProgram.startedDateCalendar) / 80f;

                    // The percentage is the same ratio times 100, cast to int, which truncates
                    // instead of rounding. Example: 21 elapsed days gives 26.25, which shows as
                    // "26%".
                    L_TechNuclearProgressPercent.text = ((int)((float)(daySinceStart - Database.instance.arCountryData[Database.instance.myCountryCode].nuclearProgram.startedDateCalendar) / 80f * 100)).ToString("N0") + "%";

                    L_TechNuclearRequiredTechPoint.gameObject.SetActive(false);
                    L_TechNuclearDevelopmentCost.gameObject.SetActive(false);

                    // Remaining days are 80 minus the days elapsed; with 20 elapsed this is 60.
                    // The result goes negative if more than 80 days have passed.
                    int remainingDate = 80 - (daySinceStart - Database.instance.arCountryData[Database.instance.myCountryCode].nuclearProgram.startedDateCalendar);
                    // The "@1" in the localized remaining-time template is replaced by the day
                    // count formatted with N0.
                    L_TechNuclearRemainingTime.text = LocalizationUI.GetItem("NuclearTechRemainingTime").Replace("@1", remainingDate.ToString("N0"));

                    // The remaining-time label is shown only after its text has been set, in this
                    // branch as in the completed branch.
                    L_TechNuclearRemainingTime.gameObject.SetActive(true);
                }
                else
                {
                    // This branch covers every status other than Completed and Developing. It
                    // shows the research button with an empty progress bar.
                    OBJ_TechNuclearCancelButton.SetActive(false);
                    OBJ_TechNuclearDenuclearizationButton.SetActive(false);
                    OBJ_TechNuclearResearchButton.SetActive(true);

                    SL_TechNuclearProgress.value = 0f;
                    L_TechNuclearProgressPercent.text = "0%";

                    // The required-points and cost labels are shown again, because a previous open
                    // of this tab in another status may have hidden them.
                    L_TechNuclearRequiredTechPoint.gameObject.SetActive(true);
                    L_TechNuclearDevelopmentCost.gameObject.SetActive(true);

                    // The remaining-time label is hidden, so text left from an earlier status does
                    // not appear here.
                    L_TechNuclearRemainingTime.gameObject.SetActive(false);
                }

                break;
        }
    }

    #endregion
}

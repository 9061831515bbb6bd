/*
 * Shows the selected country's gradual-mergence progress in a UI label. The method totals the
 * points of the completed categories at indices 0 to 5, then builds color-tagged text that lists
 * four of them (indices 1, 2, 4 and 5) and ends with a localized tip.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using System;
using System.Security.Cryptography;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour {

    void UpdateGradualMergenceProgress()
    {
        int point = 0;
        // The loop reads indices 0 to 5, so the selected country's category list must hold at
        // least six entries or indexing throws.
        for (int i = 0; i < 6; i++)
        {
            if (Database.instance.arCountryData[Database.instance.selectedCountryCode].listGradualMergenceCategory[i].completed == true)
            {
                // Only completed categories add their own per-country point value to the total.
                point = point + Database.instance.arCountryData[Database.instance.selectedCountryCode].listGradualMergenceCategory[i].point;
            }
        }

        // Each color tag is appended just before the newline of the item it colors, green when
        // that category is completed and brown otherwise. Listed points come from StaticData under
        // the same index, and the total is shown against fixed 6p text.
        string tempString = "[2587D0FF]" + LocalizationUI.GetItem("OccupationGradualMergence") + "(" + point.ToString() + "p/6p)[-]\n" + (Database.instance.arCountryData[Database.instance.selectedCountryCode].listGradualMergenceCategory[1].completed ? "[00FF00FF]" : "[A79472FF]")
        + "\n1. " + LocalizationUI.GetItem("EconomicIntegration") + " (" + StaticData.dicGradualMergenceData[1].point + "p)[-]" + (Database.instance.arCountryData[Database.instance.selectedCountryCode].listGradualMergenceCategory[2].completed ? "[00FF00FF]" : "[A79472FF]")
        + "\n2. " + LocalizationUI.GetItem("CulturalIntegration") + " (" + StaticData.dicGradualMergenceData[2].point + "p)[-]" + (Database.instance.arCountryData[Database.instance.selectedCountryCode].listGradualMergenceCategory[4].completed ? "[00FF00FF]" : "[A79472FF]")
        + "\n3. " + LocalizationUI.GetItem("StrongerNationalDefense") + " (" + StaticData.dicGradualMergenceData[4].point + "p)[-]" + (Database.instance.arCountryData[Database.instance.selectedCountryCode].listGradualMergenceCategory[5].completed ? "[00FF00FF]" : "[A79472FF]")
        + "\n4. " + LocalizationUI.GetItem("NuclearUmbrella") + " (" + StaticData.dicGradualMergenceData[5].point + "p)[-]";
        // The tip starts on its own line in the brown color, closed by [-].
        tempString += "\n[A79472FF]" + LocalizationUI.GetItem("GradualMergenceCITip") + "[-]";

        L_CIMergenceText.text = tempString;
    }
}

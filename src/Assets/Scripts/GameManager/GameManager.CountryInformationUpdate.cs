/*
 * Fills the country information window for the selected country, and lets it be closed.
 * UpdateInformationWindow reads the selected country and the player's country from
 * Database.instance and sets the friendship slider. It then picks one of six layouts from the
 * selected country's countryStatusItself, and falls back to whether the selection is the player's
 * own country. Each layout writes one multi-line string of localized labels and values into
 * L_CIText, moves that label, and shows or hides L_CIMergenceText. Most layouts show bloc totals:
 * the country's own GDP, population and territory added to those of each country in a
 * listMyMergedCountry list.
 */
using UnityEngine;

public partial class GameManager : MonoBehaviour {
    /// <summary>
    /// Rebuilds the whole window text from current Database values on every call, so it can be
    /// called again after any change to the selected or player country. The status branches are
    /// tested in order: GradualMergence, Colony, Merged and Puppet come before the own-country
    /// check. A player country in one of those states therefore gets that layout, not the
    /// own-country one.
    /// </summary>
    private void UpdateInformationWindow() {
        // selectedCountry is taken once at the top and reused for most display values. Several
        // lines still index arCountryData directly by selectedCountryCode, which reads the same
        // entry.
        Database.stCountryData selectedCountry = Database.instance.arCountryData[Database.instance.selectedCountryCode];
        // StartCoroutine begins a new run of AutoCIFriendship each time this method is called,
        // alongside any run already going.
        StartCoroutine(AutoCIFriendship());
        
        L_CIName.text = selectedCountry.countryName;
        // Maps the two one-way friendship values to the slider as (a + b + 100) * 0.005. For
        // example, 20 and 30 give (50 + 100) * 0.005 = 0.75. A sum of -100 gives 0 and a sum of
        // 100 gives 1. For the player's own country this value is overwritten with 0 at the end of
        // the method.
        SL_CountryFriendship.value = (Database.instance.arCountryData[Database.instance.myCountryCode].friendship[Database.instance.selectedCountryCode] + Database.instance.arCountryData[Database.instance.selectedCountryCode].friendship[Database.instance.myCountryCode] + 100) * 0.005f;

        // In GradualMergence the figures shown are the player's bloc totals (the player's country
        // plus its merged list), not the selected country's own totals. Only this branch shows
        // L_CIMergenceText.
        if (Database.instance.arCountryData[Database.instance.selectedCountryCode].countryStatusItself == Database.CountryStatusItself.GradualMergence) {
            // Refreshes the merge progress display before the text below is built.
            UpdateGradualMergenceProgress();

            double gdp = 0;
            double numPop = 0;
            int planetSize = 0;
            int ga = 0;
            string strCurrPopulation = "";
            // Sums over the player's listMyMergedCountry. Each entry is a country code that
            // indexes arCountryData again. Territory is cast to int per country before adding, so
            // 1234.7 and 10.9 add up to 1244.
            for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Count; i++) {
                gdp += (Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry[i]].GetGDP());
                numPop += (Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry[i]].countryPopulation);
                planetSize += (int)(Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry[i]].territorySize);
            }
            // The player's own country is added after the loop, so an empty merged list still
            // yields the player's own figures.
            gdp += Database.instance.arCountryData[Database.instance.myCountryCode].GetGDP();
            numPop += Database.instance.arCountryData[Database.instance.myCountryCode].countryPopulation;
            planetSize += (int)(Database.instance.arCountryData[Database.instance.myCountryCode].territorySize);
            // GDP per capita is total GDP over total population, truncated to int. For example,
            // 2,000,000,000,000 / 50,000,000 gives 40000.
            ga = (int)(gdp / numPop);
			strCurrPopulation = numPop.ToString("N0");

			bool investigationComplete = false;
			// Missile counts are revealed only if the player owns at least one satellite and the
			// selected country's science level is at most one above the player's. With player
			// level 3, targets up to level 4 qualify. This check ignores tech 300, unlike the
			// Puppet and other-country branches.
			if (Database.instance.arCountryData[Database.instance.myCountryCode].listArtificialSatellite.Count > 0 && selectedCountry.scienceLevel <= Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevel + 1) {
				investigationComplete = true;
			}

			L_CIMergenceText.gameObject.SetActive(true);
            // The text is placed at y -85 here to leave room for the mergence label. Every other
            // branch hides that label and moves the text back to y 389.
            L_CIText.gameObject.transform.localPosition = new Vector3(0, -85, 0);
            // Stability is shown as "-" in this layout. Friendship is the sum of both one-way
            // values, or "-" when the selection is the player's own country. GDP uses "##,0", so a
            // zero total prints as 0. Radiation resistance looks up tech 107's effect table at the
            // selected country's current level of that tech.
            L_CIText.text = LocalizationUI.GetItem("CountryStatus") + " : " + GetCountryStatusString(selectedCountry.countryStatus) + "\n" + LocalizationUI.GetItem("CountryStability") + " : -\n" + LocalizationUI.GetItem("Friendship") + " : " + ((Database.instance.myCountryCode != Database.instance.selectedCountryCode) ? (selectedCountry.friendship[Database.instance.myCountryCode] + Database.instance.arCountryData[Database.instance.myCountryCode].friendship[Database.instance.selectedCountryCode]).ToString() : "-") + "\n" + LocalizationUI.GetItem("Population") + " : " + strCurrPopulation + "\n" + LocalizationUI.GetItem("GDPPC") + " : $ " + ga.ToString("N0") + "\n" + LocalizationUI.GetItem("GDP") + " : $ " + gdp.ToString("##,0") + "\n" + LocalizationUI.GetItem("ScienceLevel") + " : " + selectedCountry.scienceLevel + "\n" + LocalizationUI.GetItem("MissileCount") + " : " + (investigationComplete ? selectedCountry.listMyMissiles[0].count.ToString("#,#0") : LocalizationUI.GetItem("Unknown")) + "\n" + LocalizationUI.GetItem("MDMissileCount") + " : " + selectedCountry.mdMissileCount.ToString("#,#0") + "\n" + LocalizationUI.GetItem("SatelliteCount") + " : " + selectedCountry.listArtificialSatellite.Count + "\n" + LocalizationUI.GetItem("Territory") + " : " + planetSize.ToString("N0") + " ㎢\n" + LocalizationUI.GetItem("OfficialLanguage") + " : " + LocalizationUI.GetLangByCode(selectedCountry.languageCode) + "\n" + LocalizationUI.GetItem("EconomyGrowthRate") + " : " + (selectedCountry.GDPPCGrowthRate * 100).ToString("N1") + " %\n" + LocalizationUI.GetItem("PopulationGrowthRate") + " : " + (selectedCountry.populationGrowthRate * 100).ToString("N1") + " %\n" + LocalizationUI.GetItem("DictatorshipPoint") + " : " + selectedCountry.dictatorshipPoint.ToString("0.00") + "\n" + LocalizationUI.GetItem("Radiation") + " : " + selectedCountry.radiationStatus.ToString("0.00") + " mSv/y\n" + LocalizationUI.GetItem("RadiationResistance") + " : " + StaticData.dicTechTable[107].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.selectedCountryCode].tech.dicCountryTechData[107].currentTechLevel].ToString("0") + "%\n" + LocalizationUI.GetItem("EnvironmentPollution") + " : " + selectedCountry.pollution.ToString("0.00");
		} else if (Database.instance.arCountryData[Database.instance.selectedCountryCode].countryStatusItself == Database.CountryStatusItself.Colony) {
			// Colony layout: the selected country's own figures, with no bloc totals and no
			// satellite check.
			L_CIMergenceText.gameObject.SetActive(false);
			L_CIText.gameObject.transform.localPosition = new Vector3(0, 389, 0);
            // The master country's name comes from the selected country's myColonyDominant code.
            // The missile count from listMyMissiles[0] is shown without any investigation check.
            // GDP uses "##,#", which prints an empty string for zero. Friendship, missile defense,
            // satellites and dictatorship are shown as "-".
            L_CIText.text = LocalizationUI.GetItem("CountryStatus") + " : " + LocalizationUI.GetItem("StatusColony") + "\n" + LocalizationUI.GetItem("MasterCountry") + " : " + Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.selectedCountryCode].myColonyDominant].countryName + "\n" + LocalizationUI.GetItem("Friendship") + " : -\n" + LocalizationUI.GetItem("Population") + " : " + selectedCountry.countryPopulation.ToString("N0") + "\n" + LocalizationUI.GetItem("GDPPC") + " : $ " + selectedCountry.GDPPC.ToString("N0") + "\n" + LocalizationUI.GetItem("GDP") + " : $ " + selectedCountry.GetGDP().ToString("##,#") + "\n" + LocalizationUI.GetItem("ScienceLevel") + " : " + selectedCountry.scienceLevel + "\n" + LocalizationUI.GetItem("MissileCount") + " : " + selectedCountry.listMyMissiles[0].count.ToString("#,#0") + "\n" + LocalizationUI.GetItem("MDMissileCount") + " : -\n" + LocalizationUI.GetItem("SatelliteCount") + " : -\n" + LocalizationUI.GetItem("RegionSize") + " : " + selectedCountry.territorySize.ToString("N0") + " ㎢\n" + LocalizationUI.GetItem("OfficialLanguage") + " : " + LocalizationUI.GetLangByCode(selectedCountry.languageCode) + "\n" + LocalizationUI.GetItem("EconomyGrowthRate") + " : " + (selectedCountry.GDPPCGrowthRate * 100).ToString("N1") + " %\n" + LocalizationUI.GetItem("PopulationGrowthRate") + " : " + (selectedCountry.populationGrowthRate * 100).ToString("N1") + " %\n" + LocalizationUI.GetItem("DictatorshipPoint") + " : -\n" + LocalizationUI.GetItem("Radiation") + " : " + selectedCountry.radiationStatus.ToString("0.00") + " mSv/y\n" + LocalizationUI.GetItem("RadiationResistance") + " : " + StaticData.dicTechTable[107].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.selectedCountryCode].tech.dicCountryTechData[107].currentTechLevel].ToString("0") + "%\n" + LocalizationUI.GetItem("EnvironmentPollution") + " : " + selectedCountry.pollution.ToString("0.00");
		} else if (Database.instance.arCountryData[Database.instance.selectedCountryCode].countryStatusItself == Database.CountryStatusItself.Merged) {
			// Merged layout: only status, master country, population and region size are shown.
			L_CIMergenceText.gameObject.SetActive(false);
			L_CIText.gameObject.transform.localPosition = new Vector3(0, 389, 0);
            // The master country comes from myMergeDominant rather than myColonyDominant.
            // Population uses "##,#", so a population of 0 prints as an empty string.
            L_CIText.text = LocalizationUI.GetItem("CountryStatus") + " : " + LocalizationUI.GetItem("StatusMerged") + "\n" + LocalizationUI.GetItem("MasterCountry") + " : " + Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.selectedCountryCode].myMergeDominant].countryName + "\n" + LocalizationUI.GetItem("Population") + " : " + selectedCountry.countryPopulation.ToString("##,#") + "\n" + LocalizationUI.GetItem("RegionSize") + " : " + selectedCountry.territorySize.ToString("N0") + " ㎢";
		} else if (Database.instance.arCountryData[Database.instance.selectedCountryCode].countryStatusItself == Database.CountryStatusItself.Puppet) {
            // Puppet layout: totals cover the selected country's merged list, not the player's.
            double gdp = 0;
            double numPop = 0;
            int planetSize = 0;
            int ga = 0;
            string strCurrStability = "";
            // The same summing as the GradualMergence branch, but over the selected country's
            // listMyMergedCountry, with its own figures added after the loop.
            for (int i = 0; i < Database.instance.arCountryData[Database.instance.selectedCountryCode].listMyMergedCountry.Count; i++) {
                gdp += (Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.selectedCountryCode].listMyMergedCountry[i]].GetGDP());
                numPop += (Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.selectedCountryCode].listMyMergedCountry[i]].countryPopulation);
                planetSize += (int)(Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.selectedCountryCode].listMyMergedCountry[i]].territorySize);
            }
            gdp += selectedCountry.GetGDP();
            numPop += selectedCountry.countryPopulation;
            planetSize += (int)selectedCountry.territorySize;
            ga = (int)(gdp / numPop);
            strCurrStability = selectedCountry.countryStability.ToString("N1");
			// strDComing keeps "0" when the country is investigated but its nuclear program is not
			// Developed.
			string strDComing = "0";

			bool investigationComplete = false;
			// The investigation check also needs a satellite, but it widens the reach by the
			// player's level in tech 300. The science test is strictly below the player's level
			// plus that tech level plus 1. With player level 3 and tech 300 at level 2, targets up
			// to level 5 qualify.
			if (Database.instance.arCountryData[Database.instance.myCountryCode].listArtificialSatellite.Count > 0) {
				int invTechLevel = Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[300].currentTechLevel;
				if (selectedCountry.scienceLevel < Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevel + invTechLevel + 1) {
					investigationComplete = true;
				}
			}

			if (investigationComplete) {
				// For a Developed program, the second missile entry's count is shown. "-" is shown
				// when the list has only one entry, so index 1 is read only when it exists.
				if (selectedCountry.nuclearProgram.developmentStatus == Database.NuclearDevelopmentStatus.Developed) {
					if (selectedCountry.listMyMissiles.Count > 1) {
						strDComing = selectedCountry.listMyMissiles[1].count.ToString("##,0");
					} else {
						strDComing = "-";
					}
				}
			} else {
				// An uninvestigated country shows the localized Unknown text for this line as well
				// as for missile count.
				strDComing = LocalizationUI.GetItem("Unknown");
			}

			L_CIMergenceText.gameObject.SetActive(false);
            L_CIText.gameObject.transform.localPosition = new Vector3(0, 389, 0);
            // Stability is shown as the puppet label followed by the value in parentheses.
            // Population and GDP are the bloc totals from the loop above.
            L_CIText.text = LocalizationUI.GetItem("CountryStatus") + " : " + GetCountryStatusString(selectedCountry.countryStatus) + "\n" + LocalizationUI.GetItem("CountryStability") + " : " + LocalizationUI.GetItem("StatusPuppet") + "(" + strCurrStability + ")\n" + LocalizationUI.GetItem("Friendship") + " : " + ((Database.instance.myCountryCode != Database.instance.selectedCountryCode) ? (selectedCountry.friendship[Database.instance.myCountryCode] + Database.instance.arCountryData[Database.instance.myCountryCode].friendship[Database.instance.selectedCountryCode]).ToString() : "-") + "\n" + LocalizationUI.GetItem("Population") + " : " + numPop.ToString("N0") + "\n" + LocalizationUI.GetItem("GDPPC") + " : $ " + ga.ToString("N0") + "\n" + LocalizationUI.GetItem("GDP") + " : $ " + gdp.ToString("##,#") + "\n" + LocalizationUI.GetItem("ScienceLevel") + " : " + selectedCountry.scienceLevel + "\n" + LocalizationUI.GetItem("MissileCount") + " : " + (investigationComplete ? selectedCountry.listMyMissiles[0].count.ToString("#,#0") : LocalizationUI.GetItem("Unknown")) + "\n" + LocalizationUI.GetItem("MDMissileCount") + " : " + selectedCountry.mdMissileCount.ToString("#,#0") + "\n" + LocalizationUI.GetItem("CountryDetailTitleNuclearCount") + " : " + strDComing + "\n" + LocalizationUI.GetItem("SatelliteCount") + " : " + selectedCountry.listArtificialSatellite.Count + "\n" + LocalizationUI.GetItem("Territory") + " : " + planetSize.ToString("N0") + " ㎢\n" + LocalizationUI.GetItem("OfficialLanguage") + " : " + LocalizationUI.GetLangByCode(selectedCountry.languageCode) + "\n" + LocalizationUI.GetItem("EconomyGrowthRate") + " : " + (selectedCountry.GDPPCGrowthRate * 100).ToString("N1") + " %\n" + LocalizationUI.GetItem("PopulationGrowthRate") + " : " + (selectedCountry.populationGrowthRate * 100).ToString("N1") + " %\n" + LocalizationUI.GetItem("DictatorshipPoint") + " : " + selectedCountry.dictatorshipPoint.ToString("0.00") + "\n" + LocalizationUI.GetItem("Radiation") + " : " + selectedCountry.radiationStatus.ToString("0.00") + " mSv/y\n" + LocalizationUI.GetItem("RadiationResistance") + " : " + StaticData.dicTechTable[107].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.selectedCountryCode].tech.dicCountryTechData[107].currentTechLevel].ToString("0") + "%\n" + LocalizationUI.GetItem("EnvironmentPollution") + " : " + selectedCountry.pollution.ToString("0.00");
		} else if (Database.instance.selectedCountryCode == Database.instance.myCountryCode) {
            double gdp = 0;
            double numPop = 0;
            int planetSize = 0;
            int ga = 0;
            string strCurrStability = "";
            // For the player's own country the totals use the player's merged list, as in the
            // GradualMergence branch.
            for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Count; i++) {
                gdp += (Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry[i]].GetGDP());
                numPop += (Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry[i]].countryPopulation);
                planetSize += (int)(Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry[i]].territorySize);
            }
            gdp += (Database.instance.arCountryData[Database.instance.myCountryCode].GetGDP());
            numPop += Database.instance.arCountryData[Database.instance.myCountryCode].countryPopulation;
            planetSize += (int)Database.instance.arCountryData[Database.instance.myCountryCode].territorySize;
            ga = (int)(gdp / numPop);
            strCurrStability = selectedCountry.countryStability.ToString("N1");

			// The player's own country is always fully visible, so the missile count needs no
			// satellite or science check.
			bool investigationComplete = true;

			int nuclearWarhead = 0;
			// Counts nuclear warheads by adding the count of every missile entry whose PartHead is
			// nuclear. Entries [0] and [1] are not assumed to mean anything here. For example,
			// entries with counts 5 (nuclear), 7 (not) and 2 (nuclear) give 7.
			for (int i = 0; i < selectedCountry.listMyMissiles.Count; i++) {
				if (selectedCountry.listMyMissiles[i].PartHead.nuclear) {
					nuclearWarhead += selectedCountry.listMyMissiles[i].count;
				}
			}
			
			L_CIMergenceText.gameObject.SetActive(false);
            L_CIText.gameObject.transform.localPosition = new Vector3(0, 389, 0);
            // Friendship here always takes the "-" side of the comparison, since this branch runs
            // only when the selection is the player's own country.
            L_CIText.text = LocalizationUI.GetItem("CountryStatus") + " : " + GetCountryStatusString(selectedCountry.countryStatus) + "\n" + LocalizationUI.GetItem("CountryStability") + " : " + strCurrStability + "\n" + LocalizationUI.GetItem("Friendship") + " : " + ((Database.instance.myCountryCode != Database.instance.selectedCountryCode) ? (selectedCountry.friendship[Database.instance.myCountryCode] + Database.instance.arCountryData[Database.instance.myCountryCode].friendship[Database.instance.selectedCountryCode]).ToString() : "-") + "\n" + LocalizationUI.GetItem("Population") + " : " + numPop.ToString("N0") + "\n" + LocalizationUI.GetItem("GDPPC") + " : $ " + ga.ToString("N0") + "\n" + LocalizationUI.GetItem("GDP") + " : $ " + gdp.ToString("##,#") + "\n" + LocalizationUI.GetItem("ScienceLevel") + " : " + selectedCountry.scienceLevel + "\n" + LocalizationUI.GetItem("MissileCount") + " : " + (investigationComplete ? selectedCountry.listMyMissiles[0].count.ToString("#,#0") : LocalizationUI.GetItem("Unknown")) + "\n" + LocalizationUI.GetItem("MDMissileCount") + " : " + selectedCountry.mdMissileCount.ToString("#,#0") + "\n" + LocalizationUI.GetItem("CountryDetailTitleNuclearCount") + " : " + nuclearWarhead.ToString("##,0") + "\n" + LocalizationUI.GetItem("SatelliteCount") + " : " + selectedCountry.listArtificialSatellite.Count + "\n" + LocalizationUI.GetItem("Territory") + " : " + planetSize.ToString("N0") + " ㎢\n" + LocalizationUI.GetItem("OfficialLanguage") + " : " + LocalizationUI.GetLangByCode(selectedCountry.languageCode) + "\n" + LocalizationUI.GetItem("EconomyGrowthRate") + " : " + (selectedCountry.GDPPCGrowthRate * 100).ToString("N1") + " %\n" + LocalizationUI.GetItem("PopulationGrowthRate") + " : " + (selectedCountry.populationGrowthRate * 100).ToString("N1") + " %\n" + LocalizationUI.GetItem("DictatorshipPoint") + " : " + selectedCountry.dictatorshipPoint.ToString("0.00") + "\n" + LocalizationUI.GetItem("Radiation") + " : " + selectedCountry.radiationStatus.ToString("0.00") + " mSv/y\n" + LocalizationUI.GetItem("RadiationResistance") + " : " + StaticData.dicTechTable[107].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.selectedCountryCode].tech.dicCountryTechData[107].currentTechLevel].ToString("0") + "%\n" + LocalizationUI.GetItem("EnvironmentPollution") + " : " + selectedCountry.pollution.ToString("0.00");
		} else {
            // Layout for any other country not in a special state: bloc totals over the selected
            // country's merged list, with the same tech-300 investigation rule as the Puppet
            // branch.
            double gdp = 0;
            double numPop = 0;
            int planetSize = 0;
            int ga = 0;
            string strCurrStability = "";
            for (int i = 0; i < Database.instance.arCountryData[Database.instance.selectedCountryCode].listMyMergedCountry.Count; i++) {
                gdp += (Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.selectedCountryCode].listMyMergedCountry[i]].GetGDP());
                numPop += (Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.selectedCountryCode].listMyMergedCountry[i]].countryPopulation);
                planetSize += (int)(Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.selectedCountryCode].listMyMergedCountry[i]].territorySize);
            }
            gdp += selectedCountry.GetGDP();
            numPop += selectedCountry.countryPopulation;
            planetSize += (int)selectedCountry.territorySize;
            ga = (int)(gdp / numPop);
            strCurrStability = selectedCountry.countryStability.ToString("N1");
			string strDComing = "0";

			bool investigationComplete = false;
			// Without any satellite, investigationComplete stays false whatever the science
			// levels.
			if (Database.instance.arCountryData[Database.instance.myCountryCode].listArtificialSatellite.Count > 0) {
				int invTechLevel = Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[300].currentTechLevel;
				if (selectedCountry.scienceLevel < Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevel + invTechLevel + 1) {
					investigationComplete = true;
				}
			}

			if (investigationComplete) {
				if (selectedCountry.nuclearProgram.developmentStatus == Database.NuclearDevelopmentStatus.Developed) {
					// The second missile entry is read only when the list has more than one entry;
					// otherwise "-" is shown.
					if (selectedCountry.listMyMissiles.Count > 1) {
						strDComing = selectedCountry.listMyMissiles[1].count.ToString("##,0");
					} else {
						strDComing = "-";
					}
				}
			} else {
				strDComing = LocalizationUI.GetItem("Unknown");
			}

			L_CIMergenceText.gameObject.SetActive(false);
            L_CIText.gameObject.transform.localPosition = new Vector3(0, 389, 0);
            // The same fields as the Puppet layout, except stability is shown as a plain number
            // without the puppet label.
            L_CIText.text = LocalizationUI.GetItem("CountryStatus") + " : " + GetCountryStatusString(selectedCountry.countryStatus) + "\n" + LocalizationUI.GetItem("CountryStability") + " : " + strCurrStability + "\n" + LocalizationUI.GetItem("Friendship") + " : " + ((Database.instance.myCountryCode != Database.instance.selectedCountryCode) ? (selectedCountry.friendship[Database.instance.myCountryCode] + Database.instance.arCountryData[Database.instance.myCountryCode].friendship[Database.instance.selectedCountryCode]).ToString() : "-") + "\n" + LocalizationUI.GetItem("Population") + " : " + numPop.ToString("N0") + "\n" + LocalizationUI.GetItem("GDPPC") + " : $ " + ga.ToString("N0") + "\n" + LocalizationUI.GetItem("GDP") + " : $ " + gdp.ToString("##,#") + "\n" + LocalizationUI.GetItem("ScienceLevel") + " : " + selectedCountry.scienceLevel + "\n" + LocalizationUI.GetItem("MissileCount") + " : " + (investigationComplete ? selectedCountry.listMyMissiles[0].count.ToString("#,#0") : LocalizationUI.GetItem("Unknown")) + "\n" + LocalizationUI.GetItem("MDMissileCount") + " : " + selectedCountry.mdMissileCount.ToString("#,#0") + "\n" + LocalizationUI.GetItem("CountryDetailTitleNuclearCount") + " : " + strDComing + "\n" + LocalizationUI.GetItem("SatelliteCount") + " : " + selectedCountry.listArtificialSatellite.Count + "\n" + LocalizationUI.GetItem("Territory") + " : " + planetSize.ToString("N0") + " ㎢\n" + LocalizationUI.GetItem("OfficialLanguage") + " : " + LocalizationUI.GetLangByCode(selectedCountry.languageCode) + "\n" + LocalizationUI.GetItem("EconomyGrowthRate") + " : " + (selectedCountry.GDPPCGrowthRate * 100).ToString("N1") + " %\n" + LocalizationUI.GetItem("PopulationGrowthRate") + " : " + (selectedCountry.populationGrowthRate * 100).ToString("N1") + " %\n" + LocalizationUI.GetItem("DictatorshipPoint") + " : " + selectedCountry.dictatorshipPoint.ToString("0.00") + "\n" + LocalizationUI.GetItem("Radiation") + " : " + selectedCountry.radiationStatus.ToString("0.00") + " mSv/y\n" + LocalizationUI.GetItem("RadiationResistance") + " : " + StaticData.dicTechTable[107].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.selectedCountryCode].tech.dicCountryTechData[107].currentTechLevel].ToString("0") + "%\n" + LocalizationUI.GetItem("EnvironmentPollution") + " : " + selectedCountry.pollution.ToString("0.00");
		}

		// Runs after every branch and after the slider was set near the top. This zeroes the
		// friendship slider for the player's own country whatever that country's status, so it
		// must stay after the earlier assignment.
		if (Database.instance.selectedCountryCode == Database.instance.myCountryCode) {
            SL_CountryFriendship.value = 0;
        }
    }

    /// <summary>
    /// Only hides the window object. The texts and slider keep their last values until
    /// UpdateInformationWindow runs again.
    /// </summary>
    private void CloseCountryInformationWindow() {
        OBJ_CountryInfoWindow.SetActive(false);
    }
}

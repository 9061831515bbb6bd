/*
 * Opens and fills the country information window for the country whose code is in
 * Database.instance.selectedCountryCode, reading its figures from Database.instance.arCountryData
 * and from the StaticData tech table. The one method picks a single text layout by testing the
 * selected country's own status in a fixed order: gradual mergence, colony, merged, puppet, then
 * the player's own country, then any other country. The first match wins. Most layouts add up GDP,
 * population and territory over a country and its merged countries, and they hide missile figures
 * unless the player's satellites and science allow them. At the end, heavy radiation plays a
 * sound, and the friendship slider is set to zero when the player views their own country.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Leaves the window untouched when selectedCountryCode is -1, the no-selection value.
    /// Otherwise the selected code and myCountryCode index arCountryData and each country's
    /// friendship array directly, so both must be in range. Each call also starts a new
    /// AutoCIFriendship coroutine on this MonoBehaviour.
    /// </summary>
    private void OpenCountryInformationWindow()
    {
        if (Database.instance.selectedCountryCode != -1)
        {
            OBJ_CountryInfoWindow.SetActive(true);
            // Most lines below read from this local. The status tests and several lookups index
            // arCountryData again with the same code.
            Database.stCountryData selectedCountry = Database.instance.arCountryData[Database.instance.selectedCountryCode];

            StartCoroutine(AutoCIFriendship());

            L_CIName.text = selectedCountry.countryName;
            // The flag sprite is looked up by the country code as text, so the sprite names must
            // match the codes. For example, code 12 uses the sprite named "12".
            S_CIFlag.spriteName = Database.instance.selectedCountryCode.ToString();
            // Adds the player's friendship toward the selected country to the selected country's
            // friendship toward the player, adds 100, and scales by 0.005. Both at 0 gives 0.5,
            // both at 50 gives 1.0, and both at -50 gives 0. For the player's own country this
            // value is replaced with 0 at the end of the method.
            SL_CountryFriendship.value = (Database.instance.arCountryData[Database.instance.myCountryCode].friendship[Database.instance.selectedCountryCode] + Database.instance.arCountryData[Database.instance.selectedCountryCode].friendship[Database.instance.myCountryCode] + 100) * 0.005f;
            // Resets the scroll view so a newly chosen country does not open at the previous
            // scroll offset.
            OBJ_CountryInfoSlider.GetComponent<UIScrollView>().ResetPosition();

            // In the gradual mergence layout the totals come from the player's country and the
            // player's merged list, not from the selected country. The status, science, missile
            // and other per-country lines still come from the selected country.
            if (Database.instance.arCountryData[Database.instance.selectedCountryCode].countryStatusItself == Database.CountryStatusItself.GradualMergence)
            {
                // Refreshes the mergence progress. Only this branch switches L_CIMergenceText on;
                // every other branch hides it.
                UpdateGradualMergenceProgress();

                double totalGDP = 0.0;
                double totalPopulation = 0.0;
                int totalTerritory = 0;
                int avgGDPPC = 0;


                // Walks the player's merged list. An empty list leaves the totals at zero until
                // the player's own figures are added after the loop.
                for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Count; i++)
                {
                    totalGDP = totalGDP + Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry[i]].GetGDP();
                    totalPopulation = totalPopulation + Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry[i]].countryPopulation;
                    // Each territory size is cast to int before it is summed, so the fraction of
                    // each country is dropped. For example, 10.7 and 20.6 add up to 30, not 31.
                    totalTerritory = totalTerritory + (int)Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry[i]].territorySize;
                }
                // Adds the player's own country after its merged ones, so with an empty merged
                // list the totals equal the player's figures alone.
                totalGDP = totalGDP + Database.instance.arCountryData[Database.instance.myCountryCode].GetGDP();
                totalPopulation = totalPopulation + Database.instance.arCountryData[Database.instance.myCountryCode].countryPopulation;
                totalTerritory = totalTerritory + (int)Database.instance.arCountryData[Database.instance.myCountryCode].territorySize;
                // GDP per capita is the combined GDP divided by the combined population, truncated
                // toward zero by the int cast. For example, 5,000,999 over 2,000 gives 2,500.
                avgGDPPC = (int)(totalGDP / totalPopulation);

                //얼만큼 보여줄 것인지 true or false
                bool barInfomationView = false;

                // Missile counts are shown only when the player owns at least one satellite and
                // the selected country's science level is at most one above the player's. With the
                // player at level 3, a target at level 4 is shown and one at level 5 reads
                // Unknown.
                if (Database.instance.arCountryData[Database.instance.myCountryCode].listArtificialSatellite.Count > 0 && selectedCountry.scienceLevel <= Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevel + 1)
                {
                    barInfomationView = true;
                }
                L_CIMergenceText.gameObject.SetActive(true);
                // The stats label moves down to y -85 to sit below the mergence text. Every other
                // branch puts it back at y 389, so the label's position depends on which layout
                // ran last.
                L_CIText.gameObject.transform.localPosition = new Vector3(0, -85f, 0);
                // Stability is a dash in this layout. Friendship is the sum of both directions, or
                // a dash when the selected country is the player's. Population, GDP per capita,
                // GDP and territory use the bloc totals, and GDP uses "##,0" so a zero total
                // prints 0. The missile line reads only the first entry of listMyMissiles, and
                // only when it is visible. Radiation resistance is tech 107's effect table indexed
                // by the selected country's current level of that tech, printed with no decimals.
                L_CIText.text = LocalizationUI.GetItem("CountryStatus")  + " : " + GetCountryStatusString(selectedCountry.countryStatus) +
                "\n" + LocalizationUI.GetItem("CountryStability")  + " : -" +
                "\n" + LocalizationUI.GetItem("Friendship")  + " : " + (Database.instance.myCountryCode == Database.instance.selectedCountryCode ? "-" : (selectedCountry.friendship[Database.instance.myCountryCode] + Database.instance.arCountryData[Database.instance.myCountryCode].friendship[Database.instance.selectedCountryCode]).ToString()) +
                 "\n" + LocalizationUI.GetItem("Population")  + " : " + totalPopulation.ToString("N0") +
                 "\n" + LocalizationUI.GetItem("GDPPC")  + " : $ " + avgGDPPC.ToString("N0") +
                 "\n" + LocalizationUI.GetItem("GDP")  + " : $ " + totalGDP.ToString("##,0") +
                 "\n" + LocalizationUI.GetItem("ScienceLevel")  + " : " + selectedCountry.scienceLevel +
                 "\n" + LocalizationUI.GetItem("MissileCount")  + " : " + (barInfomationView == true ? selectedCountry.listMyMissiles[0].count.ToString("#,#0") : LocalizationUI.GetItem("Unknown")) +
                 "\n" + LocalizationUI.GetItem("MDMissileCount")  + " : " + selectedCountry.mdMissileCount.ToString("#,#0") +
                 "\n" + LocalizationUI.GetItem("SatelliteCount")  + " : " + selectedCountry.listArtificialSatellite.Count.ToString() +
                 "\n" + LocalizationUI.GetItem("Territory")  + " : " + totalTerritory.ToString("N0") + " ㎢" +
                 "\n" + LocalizationUI.GetItem("OfficialLanguage")  + " : " + LocalizationUI.GetLangByCode(selectedCountry.languageCode) +
                 "\n" + LocalizationUI.GetItem("EconomyGrowthRate")  + " : " + (selectedCountry.GDPPCGrowthRate * 100f).ToString("N1") + " %" +
                 "\n" + LocalizationUI.GetItem("PopulationGrowthRate")  + " : " + (selectedCountry.populationGrowthRate * 100f).ToString("N1") + " %" +
                 "\n" + LocalizationUI.GetItem("DictatorshipPoint")  + " : " + selectedCountry.dictatorshipPoint.ToString("0.00") +
                 "\n" + LocalizationUI.GetItem("Radiation")  + " : " + selectedCountry.radiationStatus.ToString("0.00") + " mSv/y" +
                 "\n" + LocalizationUI.GetItem("RadiationResistance")  + " : " + StaticData.dicTechTable[107].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.selectedCountryCode].tech.dicCountryTechData[107].currentTechLevel].ToString("0") + "%" +
                 "\n" + LocalizationUI.GetItem("EnvironmentPollution")  + " : " + selectedCountry.pollution.ToString("0.00");
            }
            //점령 식민지인 경우
            else if (Database.instance.arCountryData[Database.instance.selectedCountryCode].countryStatusItself == Database.CountryStatusItself.Colony)
            {
                L_CIMergenceText.gameObject.SetActive(false);
                L_CIText.gameObject.transform.localPosition = new Vector3(0, 389f, 0);
                // A colony shows only its own figures, with no merged countries added. The master
                // country name comes from indexing arCountryData with myColonyDominant, so that
                // field must hold a valid code. Friendship, missile defence, satellites and
                // dictatorship are dashes. The missile line reads listMyMissiles[0] with no
                // satellite check. Growth rates are fractions multiplied by 100 and printed with
                // one decimal, so 0.034 prints 3.4 %.
                L_CIText.text = LocalizationUI.GetItem("CountryStatus")  + " : " + LocalizationUI.GetItem("StatusColony")  +
                "\n" + LocalizationUI.GetItem("MasterCountry")  + " : " + Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.selectedCountryCode].myColonyDominant].countryName +
                "\n" + LocalizationUI.GetItem("Friendship")  + " : -" +
                "\n" + LocalizationUI.GetItem("Population")  + " : " + selectedCountry.countryPopulation.ToString("N0") +
                 "\n" + LocalizationUI.GetItem("GDPPC")  + " : $ " + selectedCountry.GDPPC.ToString("N0") +
                 "\n" + LocalizationUI.GetItem("GDP")  + " : $ " + selectedCountry.GetGDP().ToString("##,#") +
                 "\n" + LocalizationUI.GetItem("ScienceLevel")  + " : " + selectedCountry.scienceLevel +
                 "\n" + LocalizationUI.GetItem("MissileCount")  + " : " + selectedCountry.listMyMissiles[0].count.ToString("#,#0") +
                 "\n" + LocalizationUI.GetItem("MDMissileCount")  + " : -" +
                 "\n" + LocalizationUI.GetItem("SatelliteCount")  + " : -" +
                 "\n" + LocalizationUI.GetItem("RegionSize")  + " : " + selectedCountry.territorySize.ToString("N0") + " ㎢" +
                 "\n" + LocalizationUI.GetItem("OfficialLanguage")  + " : " + LocalizationUI.GetLangByCode(selectedCountry.languageCode) +
                 "\n" + LocalizationUI.GetItem("EconomyGrowthRate")  + " : " + (selectedCountry.GDPPCGrowthRate * 100f).ToString("N1") + " %" +
                 "\n" + LocalizationUI.GetItem("PopulationGrowthRate")  + " : " + (selectedCountry.populationGrowthRate * 100f).ToString("N1") + " %" +
                 "\n" + LocalizationUI.GetItem("DictatorshipPoint")  + " : -" +
                 "\n" + LocalizationUI.GetItem("Radiation")  + " : " + selectedCountry.radiationStatus.ToString("0.00") + " mSv/y" +
                 "\n" + LocalizationUI.GetItem("RadiationResistance")  + " : " + StaticData.dicTechTable[107].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.selectedCountryCode].tech.dicCountryTechData[107].currentTechLevel].ToString("0") + "%" +
                 "\n" + LocalizationUI.GetItem("EnvironmentPollution")  + " : " + selectedCountry.pollution.ToString("0.00");
            }
            //합병당한 국가
            else if (Database.instance.arCountryData[Database.instance.selectedCountryCode].countryStatusItself == Database.CountryStatusItself.Merged)
            {
                L_CIMergenceText.gameObject.SetActive(false);
                L_CIText.gameObject.transform.localPosition = new Vector3(0, 389f, 0);
                // A merged country shows only four lines: the status, the master country found
                // through myMergeDominant, the population and the region size.
                L_CIText.text = LocalizationUI.GetItem("CountryStatus")  + " : " + LocalizationUI.GetItem("StatusMerged")  +
                "\n" + LocalizationUI.GetItem("MasterCountry")  + " : " + Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.selectedCountryCode].myMergeDominant].countryName + "" +
                "\n" + LocalizationUI.GetItem("Population")  + " : " + selectedCountry.countryPopulation.ToString("##,#") +
                 "\n" + LocalizationUI.GetItem("RegionSize")  + " : " + selectedCountry.territorySize.ToString("N0") + " ㎢";
            }
            //종속국인 경우
            else if (Database.instance.arCountryData[Database.instance.selectedCountryCode].countryStatusItself == Database.CountryStatusItself.Puppet)
            {
                // In the puppet layout the totals cover the selected country and the countries in
                // its own merged list, not the player's.
                double totalGDP = 0.0;
                double totalPopulation = 0.0;
                int totalTerritory = 0;
                int avgGDPPC = 0;


                for (int i = 0; i < Database.instance.arCountryData[Database.instance.selectedCountryCode].listMyMergedCountry.Count; i++)
                {
                    totalGDP = totalGDP + Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.selectedCountryCode].listMyMergedCountry[i]].GetGDP();
                    totalPopulation = totalPopulation + Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.selectedCountryCode].listMyMergedCountry[i]].countryPopulation;
                    totalTerritory = totalTerritory + (int)Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.selectedCountryCode].listMyMergedCountry[i]].territorySize;
                }

                // The puppet itself is added last. With an empty merged list the totals are just
                // its own figures, and GDP per capita is its GDP over its population.
                totalGDP = totalGDP + selectedCountry.GetGDP();
                totalPopulation = totalPopulation + selectedCountry.countryPopulation;
                totalTerritory = totalTerritory + (int)selectedCountry.territorySize;
                avgGDPPC = (int)(totalGDP / totalPopulation);


                //얼만큼 보여줄 것인지 true or false
                bool barInfomationView = false;

                //정찰위성이 하나라도 있어야한다. 그리고 조사할 영토의 국가가 자신의 과학력+1 의 값보다 작거나 같으면 보여줘라. 우주 프로그램 하나만 연구해도 보여준다는 것.
                if (Database.instance.arCountryData[Database.instance.myCountryCode].listArtificialSatellite.Count > 0)
                {
                    // The player's level in tech 300 sets how far above the player's science a
                    // target may be and still be visible. With the player at science 2 and this
                    // tech at level 1, targets up to science 3 are visible. At tech level 0, only
                    // targets at or below the player's own science are visible.
                    int temp = Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[300].currentTechLevel;
                    if (selectedCountry.scienceLevel <= Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevel + temp)
                    {
                        barInfomationView = true;
                    }
                }

                // Starts as "0". That value stays when the figures are visible but the country's
                // nuclear program is not Completed.
                string nukeCountString = "0";
                if (barInfomationView == true)
                {
                    // With a completed program, the nuclear count is read from the second missile
                    // entry, listMyMissiles[1]. A list of one entry or fewer shows a dash.
                    if (selectedCountry.nuclearProgram.developmentStatus == Database.NuclearDevelopmentStatus.Completed)
                    {
                        if (selectedCountry.listMyMissiles.Count > 1)
                            nukeCountString = selectedCountry.listMyMissiles[1].count.ToString("##,0");
                        else
                            nukeCountString = "-";
                    }
                }
                else
                {
                    // When the figures are hidden, the nuclear line reads Unknown, the same as the
                    // missile line.
                    nukeCountString = LocalizationUI.GetItem("Unknown") ;
                }

                L_CIMergenceText.gameObject.SetActive(false);
                L_CIText.gameObject.transform.localPosition = new Vector3(0, 389f, 0);
                // Stability shows the puppet status word followed by the number in brackets with
                // one decimal. Unlike the mergence and colony layouts, this layout includes the
                // nuclear count line.
                L_CIText.text = LocalizationUI.GetItem("CountryStatus") + " : " + GetCountryStatusString(selectedCountry.countryStatus) +
                "\n" + LocalizationUI.GetItem("CountryStability") + " : " + LocalizationUI.GetItem("StatusPuppet") + "(" + selectedCountry.countryStability.ToString("N1") + ")" +
                "\n" + LocalizationUI.GetItem("Friendship") + " : " + (Database.instance.myCountryCode == Database.instance.selectedCountryCode ? "-" : (selectedCountry.friendship[Database.instance.myCountryCode] + Database.instance.arCountryData[Database.instance.myCountryCode].friendship[Database.instance.selectedCountryCode]).ToString()) +
                 "\n" + LocalizationUI.GetItem("Population") + " : " + totalPopulation.ToString("N0") +
                 "\n" + LocalizationUI.GetItem("GDPPC") + " : $ " + avgGDPPC.ToString("N0") +
                 "\n" + LocalizationUI.GetItem("GDP") + " : $ " + totalGDP.ToString("##,#") +
                 "\n" + LocalizationUI.GetItem("ScienceLevel") + " : " + selectedCountry.scienceLevel +
                 "\n" + LocalizationUI.GetItem("MissileCount") + " : " + (barInfomationView ? selectedCountry.listMyMissiles[0].count.ToString("#,#0") : LocalizationUI.GetItem("Unknown")) +
                 "\n" + LocalizationUI.GetItem("MDMissileCount") + " : " + selectedCountry.mdMissileCount.ToString("#,#0") +
                 "\n" + LocalizationUI.GetItem("CountryDetailTitleNuclearCount") + " : " + nukeCountString +
                 "\n" + LocalizationUI.GetItem("SatelliteCount") + " : " + selectedCountry.listArtificialSatellite.Count.ToString() +
                 "\n" + LocalizationUI.GetItem("Territory") + " : " + totalTerritory.ToString("N0") + " ㎢" +
                 "\n" + LocalizationUI.GetItem("OfficialLanguage") + " : " + LocalizationUI.GetLangByCode(selectedCountry.languageCode) +
                 "\n" + LocalizationUI.GetItem("EconomyGrowthRate") + " : " + (selectedCountry.GDPPCGrowthRate * 100f).ToString("N1") + " %" +
                 "\n" + LocalizationUI.GetItem("PopulationGrowthRate") + " : " + (selectedCountry.populationGrowthRate * 100f).ToString("N1") + " %" +
                 "\n" + LocalizationUI.GetItem("DictatorshipPoint") + " : " + selectedCountry.dictatorshipPoint.ToString("0.00") +
                 "\n" + LocalizationUI.GetItem("Radiation") + " : " + selectedCountry.radiationStatus.ToString("0.00") + " mSv/y" +
                 "\n" + LocalizationUI.GetItem("RadiationResistance") + " : " + StaticData.dicTechTable[107].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.selectedCountryCode].tech.dicCountryTechData[107].currentTechLevel].ToString("0") + "%" +
                 "\n" + LocalizationUI.GetItem("EnvironmentPollution") + " : " + selectedCountry.pollution.ToString("0.00");
            }
            //자기 나라인 경우
            else if (Database.instance.selectedCountryCode == Database.instance.myCountryCode)
            {
                // Reached only when the selected country is the player's and its status matched
                // none of the cases above. The totals cover the player's country and the player's
                // merged list, as in the mergence branch.
                double totalGDP = 0.0;
                double totalPopulation = 0.0;
                int totalTerritory = 0;
                int avgGDPPC = 0;

                for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Count; i++)
                {
                    totalGDP = totalGDP + Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry[i]].GetGDP();
                    totalPopulation = totalPopulation + Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry[i]].countryPopulation;
                    totalTerritory = totalTerritory + (int)Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry[i]].territorySize;
                }

                totalGDP = totalGDP + Database.instance.arCountryData[Database.instance.myCountryCode].GetGDP();
                totalPopulation = totalPopulation + Database.instance.arCountryData[Database.instance.myCountryCode].countryPopulation;
                totalTerritory = totalTerritory + (int)Database.instance.arCountryData[Database.instance.myCountryCode].territorySize;
                // Uses the same truncated division as the other branches. For example, 3,000,999
                // over 1,000 gives 3,000.
                avgGDPPC = (int)(totalGDP / totalPopulation);

                //얼만큼 보여줄 것인지 true or false
                bool barInfomationView = true;

                // The player always sees their own figures. Instead of reading a fixed entry, the
                // nuclear count sums count over every missile entry whose PartHead is marked
                // nuclear. Entries of 5 and 3 nuclear missiles plus 10 others give 8.
                int nukeCount = 0;
                for (int i = 0; i < selectedCountry.listMyMissiles.Count; i++)
                {
                    if (selectedCountry.listMyMissiles[i].PartHead.nuclear)
                    {
                        nukeCount = nukeCount + selectedCountry.listMyMissiles[i].count;
                    }
                }


                L_CIMergenceText.gameObject.SetActive(false);
                L_CIText.gameObject.transform.localPosition = new Vector3(0, 389f, 0);
                // Friendship always prints a dash here because the selected code equals the
                // player's. The missile line reads listMyMissiles[0], so the player's list must
                // hold at least one entry.
                L_CIText.text = LocalizationUI.GetItem("CountryStatus")  + " : " + GetCountryStatusString(selectedCountry.countryStatus) +
                "\n" + LocalizationUI.GetItem("CountryStability")  + " : " + selectedCountry.countryStability.ToString("N1") +
                "\n" + LocalizationUI.GetItem("Friendship")  + " : " + (Database.instance.myCountryCode == Database.instance.selectedCountryCode ? "-" : (selectedCountry.friendship[Database.instance.myCountryCode] + Database.instance.arCountryData[Database.instance.myCountryCode].friendship[Database.instance.selectedCountryCode]).ToString()) +
                 "\n" + LocalizationUI.GetItem("Population")  + " : " + totalPopulation.ToString("N0") +
                 "\n" + LocalizationUI.GetItem("GDPPC")  + " : $ " + avgGDPPC.ToString("N0") +
                 "\n" + LocalizationUI.GetItem("GDP")  + " : $ " + totalGDP.ToString("##,#") +
                 "\n" + LocalizationUI.GetItem("ScienceLevel")  + " : " + selectedCountry.scienceLevel +
                 "\n" + LocalizationUI.GetItem("MissileCount")  + " : " + (barInfomationView ? selectedCountry.listMyMissiles[0].count.ToString("#,#0") : LocalizationUI.GetItem("Unknown")) +
                 "\n" + LocalizationUI.GetItem("MDMissileCount")  + " : " + selectedCountry.mdMissileCount.ToString("#,#0") +
                 "\n" + LocalizationUI.GetItem("CountryDetailTitleNuclearCount") + " : " + nukeCount.ToString("##,0") +
                 "\n" + LocalizationUI.GetItem("SatelliteCount")  + " : " + selectedCountry.listArtificialSatellite.Count.ToString() +
                 "\n" + LocalizationUI.GetItem("Territory")  + " : " + totalTerritory.ToString("N0") + " ㎢" +
                 "\n" + LocalizationUI.GetItem("OfficialLanguage")  + " : " + LocalizationUI.GetLangByCode(selectedCountry.languageCode) +
                 "\n" + LocalizationUI.GetItem("EconomyGrowthRate")  + " : " + (selectedCountry.GDPPCGrowthRate * 100f).ToString("N1") + " %" +
                 "\n" + LocalizationUI.GetItem("PopulationGrowthRate")  + " : " + (selectedCountry.populationGrowthRate * 100f).ToString("N1") + " %" +
                 "\n" + LocalizationUI.GetItem("DictatorshipPoint")  + " : " + selectedCountry.dictatorshipPoint.ToString("0.00") +
                 "\n" + LocalizationUI.GetItem("Radiation")  + " : " + selectedCountry.radiationStatus.ToString("0.00") + " mSv/y" +
                 "\n" + LocalizationUI.GetItem("RadiationResistance")  + " : " + StaticData.dicTechTable[107].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.selectedCountryCode].tech.dicCountryTechData[107].currentTechLevel].ToString("0") + "%" +
                 "\n" + LocalizationUI.GetItem("EnvironmentPollution")  + " : " + selectedCountry.pollution.ToString("0.00");
            }
            else
            {
                //총 GDP, 총 인구, 국토 일단 선언
                double totalGDP = 0.0;
                // Any other country uses the same totals as the puppet branch: the selected
                // country plus the countries in its own merged list.
                double totalPopulation = 0.0;
                int totalTerritory = 0;
                int avgGDPPC = 0;
                for (int i = 0; i < Database.instance.arCountryData[Database.instance.selectedCountryCode].listMyMergedCountry.Count; i++)
                {
                    totalGDP = totalGDP + Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.selectedCountryCode].listMyMergedCountry[i]].GetGDP();
                    totalPopulation = totalPopulation + Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.selectedCountryCode].listMyMergedCountry[i]].countryPopulation;
                    totalTerritory = totalTerritory + (int)Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.selectedCountryCode].listMyMergedCountry[i]].territorySize;
                }

                totalGDP = totalGDP + selectedCountry.GetGDP();
                totalPopulation = totalPopulation + selectedCountry.countryPopulation;
                totalTerritory = totalTerritory + (int)selectedCountry.territorySize;
                // The average is weighted by population. Members with GDP 100 and population 1,
                // plus GDP 900 and population 9, give 1,000 over 10, which is 100.
                avgGDPPC = (int)(totalGDP / totalPopulation);

                //얼만큼 보여줄 것인지 true or false
                bool barInfomationView = false;

                //정찰위성이 하나라도 있어야한다. 그리고 조사할 영토의 국가가 자신의 과학력+1 의 값보다 작거나 같으면 보여줘라. 우주 프로그램 하나만 연구해도 보여준다는 것.
                if (Database.instance.arCountryData[Database.instance.myCountryCode].listArtificialSatellite.Count > 0)
                {
                    // Uses the same reveal rule as the puppet branch: the player needs a
                    // satellite, and tech 300 sets how far above the player's science the target
                    // may be.
                    int temp = Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[300].currentTechLevel;
                    if (selectedCountry.scienceLevel <= Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevel + temp)
                    {
                        barInfomationView = true;
                    }
                }

                // Uses the same nuclear line rules as the puppet branch. It stays "0" without a
                // completed program, shows the second missile entry or a dash with one, and reads
                // Unknown when hidden.
                string nukeCountString = "0";
                if (barInfomationView == true)
                {
                    if (selectedCountry.nuclearProgram.developmentStatus == Database.NuclearDevelopmentStatus.Completed)
                    {
                        if (selectedCountry.listMyMissiles.Count > 1)
                            nukeCountString = selectedCountry.listMyMissiles[1].count.ToString("##,0");
                        else
                            nukeCountString = "-";
                    }
                }
                else
                {
                    nukeCountString = LocalizationUI.GetItem("Unknown") ;
                }

                L_CIMergenceText.gameObject.SetActive(false);
                L_CIText.gameObject.transform.localPosition = new Vector3(0, 389f, 0);
                // Uses the same lines as the puppet layout, except that stability shows only its
                // number, with one decimal.
                L_CIText.text = LocalizationUI.GetItem("CountryStatus")+ " : " + GetCountryStatusString(selectedCountry.countryStatus) +
                "\n" + LocalizationUI.GetItem("CountryStability")  + " : " + selectedCountry.countryStability.ToString("N1") +
                "\n" + LocalizationUI.GetItem("Friendship")  + " : " + (Database.instance.myCountryCode == Database.instance.selectedCountryCode ? "-" : (selectedCountry.friendship[Database.instance.myCountryCode] + Database.instance.arCountryData[Database.instance.myCountryCode].friendship[Database.instance.selectedCountryCode]).ToString()) +
                 "\n" + LocalizationUI.GetItem("Population")  + " : " + totalPopulation.ToString("N0") +
                 "\n" + LocalizationUI.GetItem("GDPPC")  + " : $ " + avgGDPPC.ToString("N0") +
                 "\n" + LocalizationUI.GetItem("GDP")  + " : $ " + totalGDP.ToString("##,#") +
                 "\n" + LocalizationUI.GetItem("ScienceLevel")  + " : " + selectedCountry.scienceLevel +
                 "\n" + LocalizationUI.GetItem("MissileCount")  + " : " + (barInfomationView == true ? selectedCountry.listMyMissiles[0].count.ToString("#,#0") : LocalizationUI.GetItem("Unknown")) +
                 "\n" + LocalizationUI.GetItem("MDMissileCount")  + " : " + selectedCountry.mdMissileCount.ToString("#,#0") +
                 "\n" + LocalizationUI.GetItem("CountryDetailTitleNuclearCount")  + " : " + nukeCountString +
                 "\n" + LocalizationUI.GetItem("SatelliteCount")  + " : " + selectedCountry.listArtificialSatellite.Count.ToString() +
                 "\n" + LocalizationUI.GetItem("Territory")  + " : " + totalTerritory.ToString("N0") + " ㎢" +
                 "\n" + LocalizationUI.GetItem("OfficialLanguage")  + " : " + LocalizationUI.GetLangByCode(selectedCountry.languageCode) +
                 "\n" + LocalizationUI.GetItem("EconomyGrowthRate")  + " : " + (selectedCountry.GDPPCGrowthRate * 100f).ToString("N1") + " %" +
                 "\n" + LocalizationUI.GetItem("PopulationGrowthRate")  + " : " + (selectedCountry.populationGrowthRate * 100f).ToString("N1") + " %" +
                 "\n" + LocalizationUI.GetItem("DictatorshipPoint")  + " : " + selectedCountry.dictatorshipPoint.ToString("0.00") + 
                "\n" + LocalizationUI.GetItem("Radiation")  + " : " + selectedCountry.radiationStatus.ToString("0.00") + " mSv/y" +
                 "\n" + LocalizationUI.GetItem("RadiationResistance")  + " : " + StaticData.dicTechTable[107].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.selectedCountryCode].tech.dicCountryTechData[107].currentTechLevel].ToString("0") + "%" +
                 "\n" + LocalizationUI.GetItem("EnvironmentPollution")  + " : " + selectedCountry.pollution.ToString("0.00");
            }

            // Runs after whichever layout was chosen. A radiation status above 100 plays the
            // sound, and exactly 100 does not.
            if (Database.instance.arCountryData[Database.instance.selectedCountryCode].radiationStatus > 100f)
            {
                PlayRadiationSound();
            }
        }

        // This test sits outside the selection check. When the player's own country is selected,
        // it overrides the slider value set near the start, matching the dash shown for friendship
        // in the text.
        if (Database.instance.selectedCountryCode == Database.instance.myCountryCode)
        {
            SL_CountryFriendship.value = 0;
        }
    }
}

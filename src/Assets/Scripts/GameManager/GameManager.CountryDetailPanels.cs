/*
 * Builds and fills the country detail screen and the military budget detail panel for GameManager.
 * InitCountryDetailPanel finds scene objects by name, creates one list row for each country code
 * from 0 to 122, and stacks twenty stat rows made from a prefab. It caches each row's value label
 * in L_CountryDetailDetail so the rows can be filled later. OpenBudgetDetailPanel hides the
 * country detail and budget panels and writes an income and cost breakdown from the lastMB*
 * fields, which this file only reads, plus a bankruptcy threshold of 20% of GDP.
 * OpenCountryDetailWindow clears gameIsRunning, refreshes two header labels, hides the camera and
 * basic UI, and shows the detail window. The Init methods fill the cached references that the Open
 * methods use, so they must run first.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour 
{
	/// <summary>
	/// Unity's GameObject.Find returns only active objects, so every named object looked up here
	/// must be active when this runs, or the GetComponent chains throw a NullReferenceException.
	/// Titles are localized once here and are not refreshed if the language changes later.
	/// </summary>
	private void InitCountryDetailPanel() 
	{
		GameObject.Find("CountryDetailCountryListTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailCountryListTitle");
		GameObject.Find("CountryDetailRightTopTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailDetailGroupTitle");
		
		OBJ_CountryDetailCountryListView = GameObject.Find("CountryDetailCountryListView");		
		OBJ_CountryDetailDetailView = GameObject.Find("CountryDetailView");		
		OBJ_CountryDetailCountryGroupHighlgiht = GameObject.Find("CountryDetailCountryGroupHighlight");		
		// Creates a fixed 123 rows, one per country code, so L_CountryDetailCountryName and
		// Database.instance.arCountryData must each hold at least 123 entries or the loop throws
		// IndexOutOfRangeException. Rows are stacked 90 units apart: row 0 sits at y=365, row 1 at
		// 275, and row 122 at 365-10980 = -10615.
		for (int i = 0; i < 123; i++)
		{
			GameObject countryGroup = Instantiate(
PREF_CoutnryDetailCountryGroup, Vector3.zero, Quaternion.identity);
			// Assigning transform.parent keeps the world transform, so the local position and
			// scale are set afterwards. Without the scale reset, a row placed under a scaled UI
			// parent would keep a compensating local scale and appear at the wrong size.
			countryGroup.transform.parent = OBJ_CountryDetailCountryListView.transform;
			countryGroup.transform.localPosition = new Vector3(0, 365 - (i * 90), 0);
			countryGroup.transform.localScale = Vector3.one;

			// The flag sprite is chosen by the country index itself, so the atlas needs a sprite
			// named "0" through "122".
			countryGroup.transform.Find("CountryDetailCountryFlag").GetComponent<UISprite>().spriteName = i.ToString();
			L_CountryDetailCountryName[i] = countryGroup.transform.Find("CountryDetailCountryName").GetComponent<UILabel>();
			L_CountryDetailCountryName[i].text = Database.instance.arCountryData[i].countryName;

			// Dead and Merged countries get the dimmed font colour so they stand out in the list.
			// Every other status uses the normal beige font.
			switch (Database.instance.arCountryData[i].countryStatusItself)
			{
				case Database.CountryStatusItself.Dead:
				case Database.CountryStatusItself.Merged:
					L_CountryDetailCountryName[i].color = FontColorCountryDetailDeactivated;
					break;
				default:
					L_CountryDetailCountryName[i].color = ColorBeigeFont;
					break;
			}

			// The row component keeps its country index so the row can refer to that country's
			// data when it is used later.
			countryGroup.GetComponent<CountryDetailCountryGroup>().countryCode = i;
		}

		// 상세 페이지 초기화
		Color32 alternateRowBackColor = new Color32(29, 29, 29, 128);
		Color32 countryGroupCBackColor = new Color32(0, 0, 0, 128);

		
		// The detail view starts on the player's own country. The status row filled below reads
		// this selection.
		this.selectedCountryDetailCountry = Database.instance.myCountryCode;
		S_CountryDetailDetailFlag = GameObject.Find("CountryDetailDetailGroupFlag").transform.Find("CountryDetailDetailFag").GetComponent<UISprite>();
		S_CountryDetailDetailFlag.spriteName = Database.instance.myCountryCode.ToString();
		
		
		// The territory (TC0) and colony (TC1) groups already exist in the scene rather than being
		// created from a prefab. Only their titles are set here, and their value and button labels
		// are cached for later updates.
		OBJ_CountryDetailGroup_TerritoryMerged = GameObject.Find("CountryDetailDetailGroupTC0");
		OBJ_CountryDetailGroup_TerritoryMerged.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text =
			GameManager.LocalizationUI.GetItem("CountryDetailTitleTerritory");
		L_CountryDetailGroup_TerritoryMerged = OBJ_CountryDetailGroup_TerritoryMerged.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		L_CountryDetailGroup_TerritoryMergedButtonLabel = OBJ_CountryDetailGroup_TerritoryMerged.transform.Find("CountryDetailDetailButtonLabel").GetComponent<UILabel>();
		
		OBJ_CountryDetailGroup_TerritoryColonized = GameObject.Find("CountryDetailDetailGroupTC1");
		OBJ_CountryDetailGroup_TerritoryColonized.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text =
			GameManager.LocalizationUI.GetItem("CountryDetailTitleColony");
		L_CountryDetailGroup_TerritoryColonized = OBJ_CountryDetailGroup_TerritoryColonized.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		L_CountryDetailGroup_TerritoryColonyButtonLabel = OBJ_CountryDetailGroup_TerritoryColonized.transform.Find("CountryDetailDetailButtonLabel").GetComponent<UILabel>();


		GameObject.Find("CountryDetailDetailGroupFlag").transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text =
			GameManager.LocalizationUI.GetItem("CountryDetailTitleFlag");
		// The twenty stat rows below follow one pattern: create the row from the prefab, set its
		// localized title, cache its value label at a fixed index in L_CountryDetailDetail, then
		// reparent it and place it. Row k sits at y = 265 - 75k, so row 0 is at 265 and row 19
		// (pollution) is at 265 - 1425 = -1160. Other code that fills these labels depends on the
		// index order.
		GameObject countryNameGroup = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.identity);
		countryNameGroup.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleCountryName");
		L_CountryDetailDetail[0] = countryNameGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		countryNameGroup.transform.parent = OBJ_CountryDetailDetailView.transform;
		countryNameGroup.transform.localPosition = new Vector3(0, 265, 0);
		countryNameGroup.transform.localScale = Vector3.one;

		GameObject capitalCityGroup = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.identity);
		capitalCityGroup.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleCapitalCity");
		L_CountryDetailDetail[1] = capitalCityGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		capitalCityGroup.transform.parent = OBJ_CountryDetailDetailView.transform;
		capitalCityGroup.transform.localPosition = new Vector3(0, 190, 0);
		capitalCityGroup.transform.localScale = Vector3.one;
		capitalCityGroup.transform.Find("Back").GetComponent<UISprite>().color = alternateRowBackColor;

		GameObject countryStatusGroup = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.identity);
		countryStatusGroup.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleCountryStatus");
		L_CountryDetailDetail[2] = countryStatusGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		// Country status is the only value filled during initialization. It uses
		// selectedCountryDetailCountry, which was just set to the player's country code.
		countryStatusGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>().text =
			GetCountryStatusString(Database.instance.arCountryData[selectedCountryDetailCountry].countryStatus);
		countryStatusGroup.transform.parent = OBJ_CountryDetailDetailView.transform;
		countryStatusGroup.transform.localPosition = new Vector3(0, 115, 0);
		countryStatusGroup.transform.localScale = Vector3.one;

		GameObject friendshipGroup = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.identity);
		friendshipGroup.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleFriendship");
		L_CountryDetailDetail[3] = friendshipGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		friendshipGroup.transform.parent = OBJ_CountryDetailDetailView.transform;
		friendshipGroup.transform.localPosition = new Vector3(0, 40, 0);
		friendshipGroup.transform.localScale = Vector3.one;
		friendshipGroup.transform.Find("Back").GetComponent<UISprite>().color = alternateRowBackColor;
		
		GameObject populationGroup = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.identity);
		populationGroup.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("Population");
		L_CountryDetailDetail[4] = populationGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		populationGroup.transform.parent = OBJ_CountryDetailDetailView.transform;
		populationGroup.transform.localPosition = new Vector3(0, -35, 0);
		populationGroup.transform.localScale = Vector3.one;
		
		GameObject gdpGroup = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.identity);
		gdpGroup.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleGDP");
		L_CountryDetailDetail[5] = gdpGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gdpGroup.transform.parent = OBJ_CountryDetailDetailView.transform;
		gdpGroup.transform.localPosition = new Vector3(0, -110, 0);
		gdpGroup.transform.localScale = Vector3.one;
		gdpGroup.transform.Find("Back").GetComponent<UISprite>().color = alternateRowBackColor;
		
		GameObject gdpPerCapitaGroup = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.identity);
		gdpPerCapitaGroup.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleGDPPC");
		L_CountryDetailDetail[6] = gdpPerCapitaGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gdpPerCapitaGroup.transform.parent = OBJ_CountryDetailDetailView.transform;
		gdpPerCapitaGroup.transform.localPosition = new Vector3(0, -185, 0);
		gdpPerCapitaGroup.transform.localScale = Vector3.one;
		
		GameObject scienceLevelGroup = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.identity);
		scienceLevelGroup.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleScienceLevel");
		L_CountryDetailDetail[7] = scienceLevelGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		scienceLevelGroup.transform.parent = OBJ_CountryDetailDetailView.transform;
		scienceLevelGroup.transform.localPosition = new Vector3(0, -260, 0);
		scienceLevelGroup.transform.localScale = Vector3.one;
		scienceLevelGroup.transform.Find("Back").GetComponent<UISprite>().color = alternateRowBackColor;

		GameObject missileCountGroup = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.identity);
		missileCountGroup.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleMissileCount");
		L_CountryDetailDetail[8] = missileCountGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		missileCountGroup.transform.parent = OBJ_CountryDetailDetailView.transform;
		missileCountGroup.transform.localPosition = new Vector3(0, -335, 0);
		missileCountGroup.transform.localScale = Vector3.one;
		
		GameObject mdMissileCountGroup = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.identity);
		mdMissileCountGroup.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleMDMissileCount");
		L_CountryDetailDetail[9] = mdMissileCountGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		mdMissileCountGroup.transform.parent = OBJ_CountryDetailDetailView.transform;
		mdMissileCountGroup.transform.localPosition = new Vector3(0, -410, 0);
		mdMissileCountGroup.transform.localScale = Vector3.one;
		mdMissileCountGroup.transform.Find("Back").GetComponent<UISprite>().color = alternateRowBackColor;

		
		GameObject nuclearCountGroup = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.identity);
		nuclearCountGroup.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleNuclearCount");
		L_CountryDetailDetail[10] = nuclearCountGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		nuclearCountGroup.transform.parent = OBJ_CountryDetailDetailView.transform;
		nuclearCountGroup.transform.localPosition = new Vector3(0, -485, 0);
		nuclearCountGroup.transform.localScale = Vector3.one;
		
		GameObject satelliteCountGroup = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.identity);
		satelliteCountGroup.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleSatelliteCount");
		L_CountryDetailDetail[11] = satelliteCountGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		satelliteCountGroup.transform.parent = OBJ_CountryDetailDetailView.transform;
		satelliteCountGroup.transform.localPosition = new Vector3(0, -560, 0);
		satelliteCountGroup.transform.localScale = Vector3.one;
		satelliteCountGroup.transform.Find("Back").GetComponent<UISprite>().color = alternateRowBackColor;

		GameObject wholeTerritorySizeGroup = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.identity);
		wholeTerritorySizeGroup.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleWholeTerritorySize");
		L_CountryDetailDetail[12] = wholeTerritorySizeGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		wholeTerritorySizeGroup.transform.parent = OBJ_CountryDetailDetailView.transform;
		wholeTerritorySizeGroup.transform.localPosition = new Vector3(0, -635, 0);
		wholeTerritorySizeGroup.transform.localScale = Vector3.one;
		
		GameObject officialLanguageGroup = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.identity);
		officialLanguageGroup.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleOfficialLanguage");
		L_CountryDetailDetail[13] = officialLanguageGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		officialLanguageGroup.transform.parent = OBJ_CountryDetailDetailView.transform;
		officialLanguageGroup.transform.localPosition = new Vector3(0, -710, 0);
		officialLanguageGroup.transform.localScale = Vector3.one;
		officialLanguageGroup.transform.Find("Back").GetComponent<UISprite>().color = alternateRowBackColor;
		
		GameObject economicGrowthRateGroup = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.identity);
		economicGrowthRateGroup.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleEconomicGrowthRate");
		L_CountryDetailDetail[14] = economicGrowthRateGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		economicGrowthRateGroup.transform.parent = OBJ_CountryDetailDetailView.transform;
		economicGrowthRateGroup.transform.localPosition = new Vector3(0, -785, 0);
		economicGrowthRateGroup.transform.localScale = Vector3.one;
		
		GameObject populationGrowthRateGroup = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.identity);
		populationGrowthRateGroup.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitlePopulationGrowthRate");
		L_CountryDetailDetail[15] = populationGrowthRateGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		populationGrowthRateGroup.transform.parent = OBJ_CountryDetailDetailView.transform;
		populationGrowthRateGroup.transform.localPosition = new Vector3(0, -860, 0);
		populationGrowthRateGroup.transform.localScale = Vector3.one;
		populationGrowthRateGroup.transform.Find("Back").GetComponent<UISprite>().color = alternateRowBackColor;
		
		GameObject politicalSystemGroup = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.identity);
		politicalSystemGroup.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitlePoliticalSystem");
		L_CountryDetailDetail[16] = politicalSystemGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		politicalSystemGroup.transform.parent = OBJ_CountryDetailDetailView.transform;
		politicalSystemGroup.transform.localPosition = new Vector3(0, -935, 0);
		politicalSystemGroup.transform.localScale = Vector3.one;
		
		GameObject dictatorshipPointGroup = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.identity);
		dictatorshipPointGroup.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleDictatorshipPoint");
		L_CountryDetailDetail[17] = dictatorshipPointGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		dictatorshipPointGroup.transform.parent = OBJ_CountryDetailDetailView.transform;
		dictatorshipPointGroup.transform.localPosition = new Vector3(0, -1010, 0);
		dictatorshipPointGroup.transform.localScale = Vector3.one;
		dictatorshipPointGroup.transform.Find("Back").GetComponent<UISprite>().color = alternateRowBackColor;

		GameObject radiationGroup = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.identity);
		radiationGroup.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleRadiation");
		L_CountryDetailDetail[18] = radiationGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		radiationGroup.transform.parent = OBJ_CountryDetailDetailView.transform;
		radiationGroup.transform.localPosition = new Vector3(0, -1085, 0);
		radiationGroup.transform.localScale = Vector3.one;

		GameObject pollutionGroup = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.identity);
		pollutionGroup.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitlePollution");
		L_CountryDetailDetail[19] = pollutionGroup.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		pollutionGroup.transform.parent = OBJ_CountryDetailDetailView.transform;
		pollutionGroup.transform.localPosition = new Vector3(0, -1160, 0);
		pollutionGroup.transform.localScale = Vector3.one;
		pollutionGroup.transform.Find("Back").GetComponent<UISprite>().color = alternateRowBackColor;

		// 국가 간단정보 초기화
		for (int i = 0; i < OBJ_CountryDetailCountryGroupC.Length; i++)
		{
			// Creates a pool of rows whose size is the length of OBJ_CountryDetailCountryGroupC.
			// Each row is parented under the detail view with a translucent black background and
			// starts inactive, so it stays hidden until something activates it. No position is set
			// here.
			OBJ_CountryDetailCountryGroupC[i] = Instantiate(PREF_CountryDetailCountryGroupC, Vector3.zero, Quaternion.identity);
			OBJ_CountryDetailCountryGroupC[i].transform.parent = OBJ_CountryDetailDetailView.transform;
			OBJ_CountryDetailCountryGroupC[i].transform.localScale = Vector3.one;
			OBJ_CountryDetailCountryGroupC[i].transform.Find("Back").GetComponent<UISprite>().color = countryGroupCBackColor;
			OBJ_CountryDetailCountryGroupC[i].gameObject.SetActive(value: false);
		}
	}


	// 예산 상세 페이지.
	private void InitBudgetDetailPanel()
	{
		// Caches the budget detail panel and its three value labels, and localizes the three fixed
		// titles once. OpenBudgetDetailPanel writes into these cached labels, so this method must
		// run before that one.
		OBJ_BudgetDetailPanel = GameObject.Find("CDBudgetDetailPanel");
		L_BudgetDetailText = GameObject.Find("CDBudgetDetailText").GetComponent<UILabel>();
		L_BudgeDetailIncomeExpenditureText = GameObject.Find("CDBudgetIncomeExpenditureText").GetComponent<UILabel>();
		L_BudgetDetailBankruptcyText = GameObject.Find("BudgetDetailBankruptConditon").GetComponent<UILabel>();
		GameObject.Find("CDBudgetDetailTopTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("MilitaryBudgetDetailsTitle");
		GameObject.Find("CDBudgetIncomeExpenditureTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("MilitaryBudgetIncomeAndExpenditureTitle");
		GameObject.Find("BudgetDetailBankruptTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("ExpectedBankruptcyConditionTitle");
	}


	/// <summary>
	/// Shows the budget detail panel in place of the country detail and budget panels. It rebuilds
	/// the whole breakdown text each time it is opened, from the lastMB* amounts and the player's
	/// country data.
	/// </summary>
	private void OpenBudgetDetailPanel()
	{
		OBJ_CountryDetailPanel.SetActive(value: false);
		OBJ_BudgetPanel.SetActive(value: false);
		OBJ_BudgetDetailPanel.SetActive(value: true);
		
		// This first assignment replaces the previous text, so opening the panel again does not
		// pile up old lines. Every later line appends to this text.
		L_BudgetDetailText.text = GameManager.LocalizationUI.GetItem("MBDetailTaxTitle");
		// "##,0" groups thousands and always prints at least one digit. The M$ figure is the
		// amount times 1e-6, rounded to a whole number. For example, 1,234,567 shows as "+ $
		// 1,234,567 ( M$ 1 )".
		L_BudgetDetailText.text = L_BudgetDetailText.text + "\n + $ " + lastMBTaxRealAmount.ToString("##,0") + " ( M$ " + (lastMBTaxRealAmount * 0.000001).ToString("##,0") + " )";
		// The international aid line appears only when the player's country has no assisting
		// countries and budget slot 6 has a share above zero.
		if (Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry.Count < 1 && Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[6].budgetShare > 0f)
		{
			L_BudgetDetailText.text = L_BudgetDetailText.text + "\n + $ " + lastMBInternationalAidCost.ToString("##,0") + " ( M$ " + (lastMBInternationalAidCost * 0.000001).ToString("##,0") + " )";
		}

		// Uses the same condition as above, so the explanatory aid text always appears together
		// with the aid amount line.
		if (Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry.Count < 1 && Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[6].budgetShare > 0f)
		{
			L_BudgetDetailText.text = L_BudgetDetailText.text + "\n" + GameManager.LocalizationUI.GetItem("AssistanceToMilitaryText");
		}

		// Each cost block follows the same pattern: a blank line, the localized title, then the
		// amount on a line with a minus sign and its M$ value. The costs appear in the same order
		// in which they are subtracted below.
		L_BudgetDetailText.text = L_BudgetDetailText.text + "\n\n" + GameManager.LocalizationUI.GetItem("MBDetailMissileMaintenanceCostTitle");
		L_BudgetDetailText.text = L_BudgetDetailText.text + "\n - $ " + lastMBMissileMaintenanceCost.ToString("##,0") + " ( M$ " + (lastMBMissileMaintenanceCost * 0.000001).ToString("##,0") + " )";
		L_BudgetDetailText.text = L_BudgetDetailText.text + "\n\n" + GameManager.LocalizationUI.GetItem("MBDetailMDMissileMaintenanceCostTitle");
		L_BudgetDetailText.text = L_BudgetDetailText.text + "\n - $ " + lastMBMDMissileMaintenanceCost.ToString("##,0") + " ( M$ " + (lastMBMDMissileMaintenanceCost * 0.000001).ToString("##,0") + " )";
		L_BudgetDetailText.text = L_BudgetDetailText.text + "\n\n" + GameManager.LocalizationUI.GetItem("MBDetailOverseasMissileMaintenanceCostTitle");
		L_BudgetDetailText.text = L_BudgetDetailText.text + "\n - $ " + lastMBOverseasMissileMaintenanceCost.ToString("##,0") + " ( M$ " + (lastMBOverseasMissileMaintenanceCost * 0.000001).ToString("##,0") + " )";
		L_BudgetDetailText.text = L_BudgetDetailText.text + "\n\n" + GameManager.LocalizationUI.GetItem("MBDetailSatelliteMaintenanceCostTitle");
		L_BudgetDetailText.text = L_BudgetDetailText.text + "\n - $ " + lastMBSatelliteMaintenanceCost.ToString("##,0") + " ( M$ " + (lastMBSatelliteMaintenanceCost * 0.000001).ToString("##,0") + " )";
		L_BudgetDetailText.text = L_BudgetDetailText.text + "\n\n" + GameManager.LocalizationUI.GetItem("MBDetailSpyMaintenanceCostTitle");
		L_BudgetDetailText.text = L_BudgetDetailText.text + "\n - $ " + lastMBSpyMaintenanceCost.ToString("##,0") + " ( M$ " + (lastMBSpyMaintenanceCost * 0.000001).ToString("##,0") + " )";
		L_BudgetDetailText.text = L_BudgetDetailText.text + "\n\n" + GameManager.LocalizationUI.GetItem("MBDetailOtherCostTitle");
		L_BudgetDetailText.text = L_BudgetDetailText.text + "\n - $ " + lastMBOthers.ToString("##,0") + " ( M$ " + (lastMBOthers * 0.000001).ToString("##,0") + " )";
		
		
		// The net balance is the tax income minus the six cost fields. For example, tax 5,000,000
		// with total costs of 3,000,000 gives 2,000,000.
		double netBalance = lastMBTaxRealAmount - lastMBMissileMaintenanceCost - lastMBMDMissileMaintenanceCost - lastMBOverseasMissileMaintenanceCost - lastMBSatelliteMaintenanceCost - lastMBSpyMaintenanceCost - lastMBOthers;
		// The aid amount is counted as income whenever the player has no assisting countries. Here
		// the budget share of slot 6 is not consulted, unlike the condition for the displayed aid
		// line.
		if (Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry.Count == 0)
		{
			netBalance += lastMBInternationalAidCost;
		}


		// Zero counts as non-negative and therefore gets the green colour.
		if (netBalance >= 0.0)
		{
			// The [RRGGBB]…[-] markers are NGUI label colour tags: green for a surplus, red
			// (FF4040) for a deficit. A negative balance prints its own minus sign through
			// ToString, so no sign is added by hand.
			L_BudgeDetailIncomeExpenditureText.text = "[00FF6B]$ " + netBalance.ToString("##,#") + "\n( M$ " + (netBalance * 0.000001).ToString("##,0") + " )[-]";
		}
		else
		{
			L_BudgeDetailIncomeExpenditureText.text = "[FF4040]$ " + netBalance.ToString("##,#") + "\n( M$ " + (netBalance * 0.000001).ToString("##,0") + " )[-]";
		}

		// 여기서 파산 조건을 계산한다
		double myGdp = Database.instance.arCountryData[Database.instance.myCountryCode].GetGDP();
		
		// The bankruptcy base is the player's own GDP plus the GDP of every country in
		// listMyMergedCountry. Entries in that list are used directly as indices into
		// arCountryData.
		for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Count; i++)
		{
			myGdp += Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry[i]].GetGDP();
		}
		// The threshold is 20% of the combined GDP. For example, a combined GDP of 1,000,000,000
		// gives 200,000,000, shown as "$ -200,000,000 ( M$ -200 )". The minus sign is written into
		// the string because the computed amount is positive.
		var bankruptMoneyAmount = myGdp * 0.20f;
		L_BudgetDetailBankruptcyText.text = GameManager.LocalizationUI.GetItem("ExpectedBankruptcyConditionText");
		L_BudgetDetailBankruptcyText.text = L_BudgetDetailBankruptcyText.text  + "\n $ -" + bankruptMoneyAmount.ToString("##,0")+ " ( M$ -" + (bankruptMoneyAmount * 0.000001).ToString("##,0") +" ) ";
	}

	
	
	
	
	/// <summary>
	/// Switches from the map view to the country detail window. The close event fires first so
	/// other open windows can react before the view changes.
	/// </summary>
	private void OpenCountryDetailWindow()
	{
		OnCloseWindowEvent2.Invoke();
		// The two header labels are refreshed before the window is shown, so they reflect the
		// current budget and science level.
		UpdateCountryDetailMilitaryBudget();
		UpdateCountryDetailScienceLevel();

		// Resets selectedBudgetCode to -1 and clears gameIsRunning while the detail window is
		// open.
		this.selectedBudgetCode = -1;
		this.gameIsRunning = false;

		this.CloseCountryInformationWindow();
		// The main camera object and the basic UI are deactivated while the detail window is
		// active.
		MCamera.gameObject.SetActive(value: false);
		OBJ_BasicUI.SetActive(value: false);
		OBJ_CountryDetailWindow.SetActive(value: true);
		// Moves the tab highlight object to the fixed local position (-811, 354.6) before the
		// country detail panel opens.
		OBJ_CountryDetailTabEmp.transform.localPosition = new Vector3(-811f, 354.6f, 0f);
		this.OpenCountryDetailPanel();
	}
	
	
	/// <summary>
	/// Shows the player's available military budget in millions with two decimals. For example,
	/// 12,345,678 becomes 12.345678 and is shown as "M$ 12.35".
	/// </summary>
	private void UpdateCountryDetailMilitaryBudget()
	{
		var realBudget = Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget;
		double fixedBudgetValue = realBudget * 1e-06;
		L_CountryDetail_MilitaryBudget.text = "M$ " + fixedBudgetValue.ToString("##,0.00");
	}


	private void UpdateCountryDetailScienceLevel()
	{
		// Shows the player's science level as plain ToString output, with no extra formatting.
		L_CountryDetail_ScienceLevel.text = Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevel.ToString();
	}
}

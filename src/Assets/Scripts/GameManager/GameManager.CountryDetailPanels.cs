using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour 
{
	private void InitCountryDetailPanel() 
	{
		GameObject.Find("CountryDetailCountryListTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailCountryListTitle");
		GameObject.Find("CountryDetailRightTopTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailDetailGroupTitle");
		
		OBJ_CountryDetailCountryListView = GameObject.Find("CountryDetailCountryListView");		
		OBJ_CountryDetailDetailView = GameObject.Find("CountryDetailView");		
		OBJ_CountryDetailCountryGroupHighlgiht = GameObject.Find("CountryDetailCountryGroupHighlight");		
		for (int i = 0; i < 123; i++)
		{
			GameObject newValue2 = Instantiate(
PREF_CoutnryDetailCountryGroup, Vector3.zero, Quaternion.Euler(0f, 0f, 0f));
			newValue2.transform.parent = OBJ_CountryDetailCountryListView.transform;
			newValue2.transform.localPosition = new Vector3(0, 365 - (i * 90), 0);
			newValue2.transform.localScale = Vector3.one;

			newValue2.transform.Find("CountryDetailCountryFlag").GetComponent<UISprite>().spriteName = i.ToString();
			L_CountryDetailCountryName[i] = newValue2.transform.Find("CountryDetailCountryName").GetComponent<UILabel>();
			L_CountryDetailCountryName[i].text = Database.instance.arCountryData[i].countryName;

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

			newValue2.GetComponent<CountryDetailCountryGroup>().countryCode = i;
		}

		// 상세 페이지 초기화
		Color32 color = new Color32(29, 29, 29, 128);
		Color32 color2 = new Color32(0, 0, 0, 128);

		
		this.selectedCountryDetailCountry = Database.instance.myCountryCode;
		S_CountryDetailDetailFlag = GameObject.Find("CountryDetailDetailGroupFlag").transform.Find("CountryDetailDetailFag").GetComponent<UISprite>();
		S_CountryDetailDetailFlag.spriteName = Database.instance.myCountryCode.ToString();
		
		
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
		GameObject gameObject = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameObject.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleCountryName");
		L_CountryDetailDetail[0] = gameObject.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gameObject.transform.parent = OBJ_CountryDetailDetailView.transform;
		gameObject.transform.localPosition = new Vector3(0, 265, 0);
		gameObject.transform.localScale = Vector3.one;

		GameObject gameObject2 = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameObject2.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleCapitalCity");
		L_CountryDetailDetail[1] = gameObject2.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gameObject2.transform.parent = OBJ_CountryDetailDetailView.transform;
		gameObject2.transform.localPosition = new Vector3(0, 190, 0);
		gameObject2.transform.localScale = Vector3.one;
		gameObject2.transform.Find("Back").GetComponent<UISprite>().color = color;

		GameObject gameObject3 = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameObject3.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleCountryStatus");
		L_CountryDetailDetail[2] = gameObject3.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gameObject3.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>().text =
			GetCountryStatusString(Database.instance.arCountryData[selectedCountryDetailCountry].countryStatus);
		gameObject3.transform.parent = OBJ_CountryDetailDetailView.transform;
		gameObject3.transform.localPosition = new Vector3(0, 115, 0);
		gameObject3.transform.localScale = Vector3.one;

		GameObject gameObject4 = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameObject4.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleFriendship");
		L_CountryDetailDetail[3] = gameObject4.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gameObject4.transform.parent = OBJ_CountryDetailDetailView.transform;
		gameObject4.transform.localPosition = new Vector3(0, 40, 0);
		gameObject4.transform.localScale = Vector3.one;
		gameObject4.transform.Find("Back").GetComponent<UISprite>().color = color;
		
		GameObject gameObject5 = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameObject5.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("Population");
		L_CountryDetailDetail[4] = gameObject5.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gameObject5.transform.parent = OBJ_CountryDetailDetailView.transform;
		gameObject5.transform.localPosition = new Vector3(0, -35, 0);
		gameObject5.transform.localScale = Vector3.one;
		
		GameObject gameObject6 = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameObject6.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleGDP");
		L_CountryDetailDetail[5] = gameObject6.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gameObject6.transform.parent = OBJ_CountryDetailDetailView.transform;
		gameObject6.transform.localPosition = new Vector3(0, -110, 0);
		gameObject6.transform.localScale = Vector3.one;
		gameObject6.transform.Find("Back").GetComponent<UISprite>().color = color;
		
		GameObject gameObject7 = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameObject7.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleGDPPC");
		L_CountryDetailDetail[6] = gameObject7.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gameObject7.transform.parent = OBJ_CountryDetailDetailView.transform;
		gameObject7.transform.localPosition = new Vector3(0, -185, 0);
		gameObject7.transform.localScale = Vector3.one;
		
		GameObject gameObject8 = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameObject8.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleScienceLevel");
		L_CountryDetailDetail[7] = gameObject8.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gameObject8.transform.parent = OBJ_CountryDetailDetailView.transform;
		gameObject8.transform.localPosition = new Vector3(0, -260, 0);
		gameObject8.transform.localScale = Vector3.one;
		gameObject8.transform.Find("Back").GetComponent<UISprite>().color = color;

		GameObject gameObject9 = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameObject9.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleMissileCount");
		L_CountryDetailDetail[8] = gameObject9.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gameObject9.transform.parent = OBJ_CountryDetailDetailView.transform;
		gameObject9.transform.localPosition = new Vector3(0, -335, 0);
		gameObject9.transform.localScale = Vector3.one;
		
		GameObject gameObject10 = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameObject10.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleMDMissileCount");
		L_CountryDetailDetail[9] = gameObject10.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gameObject10.transform.parent = OBJ_CountryDetailDetailView.transform;
		gameObject10.transform.localPosition = new Vector3(0, -410, 0);
		gameObject10.transform.localScale = Vector3.one;
		gameObject10.transform.Find("Back").GetComponent<UISprite>().color = color;

		
		GameObject gameObject11 = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameObject11.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleNuclearCount");
		L_CountryDetailDetail[10] = gameObject11.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gameObject11.transform.parent = OBJ_CountryDetailDetailView.transform;
		gameObject11.transform.localPosition = new Vector3(0, -485, 0);
		gameObject11.transform.localScale = Vector3.one;
		
		GameObject gameObject12 = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameObject12.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleSatelliteCount");
		L_CountryDetailDetail[11] = gameObject12.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gameObject12.transform.parent = OBJ_CountryDetailDetailView.transform;
		gameObject12.transform.localPosition = new Vector3(0, -560, 0);
		gameObject12.transform.localScale = Vector3.one;
		gameObject12.transform.Find("Back").GetComponent<UISprite>().color = color;

		GameObject gameObject13 = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameObject13.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleWholeTerritorySize");
		L_CountryDetailDetail[12] = gameObject13.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gameObject13.transform.parent = OBJ_CountryDetailDetailView.transform;
		gameObject13.transform.localPosition = new Vector3(0, -635, 0);
		gameObject13.transform.localScale = Vector3.one;
		
		GameObject gameObject14 = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameObject14.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleOfficialLanguage");
		L_CountryDetailDetail[13] = gameObject14.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gameObject14.transform.parent = OBJ_CountryDetailDetailView.transform;
		gameObject14.transform.localPosition = new Vector3(0, -710, 0);
		gameObject14.transform.localScale = Vector3.one;
		gameObject14.transform.Find("Back").GetComponent<UISprite>().color = color;
		
		GameObject gameObject15 = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameObject15.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleEconomicGrowthRate");
		L_CountryDetailDetail[14] = gameObject15.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gameObject15.transform.parent = OBJ_CountryDetailDetailView.transform;
		gameObject15.transform.localPosition = new Vector3(0, -785, 0);
		gameObject15.transform.localScale = Vector3.one;
		
		GameObject gameObject16 = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameObject16.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitlePopulationGrowthRate");
		L_CountryDetailDetail[15] = gameObject16.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gameObject16.transform.parent = OBJ_CountryDetailDetailView.transform;
		gameObject16.transform.localPosition = new Vector3(0, -860, 0);
		gameObject16.transform.localScale = Vector3.one;
		gameObject16.transform.Find("Back").GetComponent<UISprite>().color = color;
		
		GameObject gameObject17 = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameObject17.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitlePoliticalSystem");
		L_CountryDetailDetail[16] = gameObject17.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gameObject17.transform.parent = OBJ_CountryDetailDetailView.transform;
		gameObject17.transform.localPosition = new Vector3(0, -935, 0);
		gameObject17.transform.localScale = Vector3.one;
		
		GameObject gameObject18 = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameObject18.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleDictatorshipPoint");
		L_CountryDetailDetail[17] = gameObject18.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gameObject18.transform.parent = OBJ_CountryDetailDetailView.transform;
		gameObject18.transform.localPosition = new Vector3(0, -1010, 0);
		gameObject18.transform.localScale = Vector3.one;
		gameObject18.transform.Find("Back").GetComponent<UISprite>().color = color;

		GameObject gameObject19 = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameObject19.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitleRadiation");
		L_CountryDetailDetail[18] = gameObject19.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gameObject19.transform.parent = OBJ_CountryDetailDetailView.transform;
		gameObject19.transform.localPosition = new Vector3(0, -1085, 0);
		gameObject19.transform.localScale = Vector3.one;

		GameObject gameObject20 = Instantiate(PREF_CountryDetailDetailGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameObject20.transform.Find("CountryDetailDetailTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CountryDetailTitlePollution");
		L_CountryDetailDetail[19] = gameObject20.transform.Find("CountryDetailDetailLabel").GetComponent<UILabel>();
		gameObject20.transform.parent = OBJ_CountryDetailDetailView.transform;
		gameObject20.transform.localPosition = new Vector3(0, -1160, 0);
		gameObject20.transform.localScale = Vector3.one;
		gameObject20.transform.Find("Back").GetComponent<UISprite>().color = color;

		// 국가 간단정보 초기화
		for (int i = 0; i < OBJ_CountryDetailCountryGroupC.Length; i++)
		{
			OBJ_CountryDetailCountryGroupC[i] = Instantiate(PREF_CountryDetailCountryGroupC, Vector3.zero, Quaternion.Euler(0f, 0f, 0f));
			OBJ_CountryDetailCountryGroupC[i].transform.parent = OBJ_CountryDetailDetailView.transform;
			OBJ_CountryDetailCountryGroupC[i].transform.localScale = Vector3.one;
			OBJ_CountryDetailCountryGroupC[i].transform.Find("Back").GetComponent<UISprite>().color = color2;
			OBJ_CountryDetailCountryGroupC[i].gameObject.SetActive(value: false);
		}
	}


	// 예산 상세 페이지.
	private void InitBudgetDetailPanel()
	{
		OBJ_BudgetDetailPanel = GameObject.Find("CDBudgetDetailPanel");
		L_BudgetDetailText = GameObject.Find("CDBudgetDetailText").GetComponent<UILabel>();
		L_BudgeDetailIncomeExpenditureText = GameObject.Find("CDBudgetIncomeExpenditureText").GetComponent<UILabel>();
		L_BudgetDetailBankruptcyText = GameObject.Find("BudgetDetailBankruptConditon").GetComponent<UILabel>();
		GameObject.Find("CDBudgetDetailTopTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("MilitaryBudgetDetailsTitle");
		GameObject.Find("CDBudgetIncomeExpenditureTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("MilitaryBudgetIncomeAndExpenditureTitle");
		GameObject.Find("BudgetDetailBankruptTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("ExpectedBankruptcyConditionTitle");
	}


	private void OpenBudgetDetailPanel()
	{
		OBJ_CountryDetailPanel.SetActive(value: false);
		OBJ_BudgetPanel.SetActive(value: false);
		OBJ_BudgetDetailPanel.SetActive(value: true);
		
		L_BudgetDetailText.text = GameManager.LocalizationUI.GetItem("MBDetailTaxTitle");
		L_BudgetDetailText.text = L_BudgetDetailText.text + "\n + $ " + lastMBTaxRealAmount.ToString("##,0") + " ( M$ " + (lastMBTaxRealAmount * 0.000001).ToString("##,0") + " )";
		if (Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry.Count < 1 && Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[6].budgetShare > 0f)
		{
			L_BudgetDetailText.text = L_BudgetDetailText.text + "\n + $ " + lastMBInternationalAidCost.ToString("##,0") + " ( M$ " + (lastMBInternationalAidCost * 0.000001).ToString("##,0") + " )";
		}

		if (Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry.Count < 1 && Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[6].budgetShare > 0f)
		{
			L_BudgetDetailText.text = L_BudgetDetailText.text + "\n" + GameManager.LocalizationUI.GetItem("AssistanceToMilitaryText");
		}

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
		
		
		double num3 = lastMBTaxRealAmount - lastMBMissileMaintenanceCost - lastMBMDMissileMaintenanceCost - lastMBOverseasMissileMaintenanceCost - lastMBSatelliteMaintenanceCost - lastMBSpyMaintenanceCost - lastMBOthers;
		if (Database.instance.arCountryData[Database.instance.myCountryCode].listAssistingCountry.Count == 0)
		{
			num3 += lastMBInternationalAidCost;
		}


		if (num3 >= 0.0)
		{
			L_BudgeDetailIncomeExpenditureText.text = "[00FF6B]$ " + num3.ToString("##,#") + "\n( M$ " + (num3 * 0.000001).ToString("##,0") + " )[-]";
		}
		else
		{
			L_BudgeDetailIncomeExpenditureText.text = "[FF4040]$ " + num3.ToString("##,#") + "\n( M$ " + (num3 * 0.000001).ToString("##,0") + " )[-]";
		}

		// 여기서 파산 조건을 계산한다
		double myGdp = Database.instance.arCountryData[Database.instance.myCountryCode].GetGDP();
		
		for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Count; i++)
		{
			myGdp += Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry[i]].GetGDP();
		}
		var bankruptMoneyAmount = myGdp * 0.20f;
		L_BudgetDetailBankruptcyText.text = GameManager.LocalizationUI.GetItem("ExpectedBankruptcyConditionText");
		L_BudgetDetailBankruptcyText.text = L_BudgetDetailBankruptcyText.text  + "\n $ -" + bankruptMoneyAmount.ToString("##,0")+ " ( M$ -" + (bankruptMoneyAmount * 0.000001).ToString("##,0") +" ) ";
	}

	
	
	
	
	private void OpenCountryDetailWindow()
	{
		OnCloseWindowEvent2.Invoke();
		UpdateCountryDetailMilitaryBudget();
		UpdateCountryDetailScienceLevel();

		this.selectedBudgetCode = -1;
		this.gameIsRunning = false;

		this.CloseCountryInformationWindow();
		MCamera.gameObject.SetActive(value: false);
		OBJ_BasicUI.SetActive(value: false);
		OBJ_CountryDetailWindow.SetActive(value: true);
		OBJ_CountryDetailTabEmp.transform.localPosition = new Vector3(-811f, 354.6f, 0f);
		this.OpenCountryDetailPanel();
	}
	
	
	private void UpdateCountryDetailMilitaryBudget()
	{
		var realBudget = Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget;
		double fixedBudgetValue = realBudget * 1e-06;
		L_CountryDetail_MilitaryBudget.text = "M$ " + fixedBudgetValue.ToString("##,0.00");
	}


	private void UpdateCountryDetailScienceLevel()
	{
		L_CountryDetail_ScienceLevel.text = Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevel.ToString();
	}
}

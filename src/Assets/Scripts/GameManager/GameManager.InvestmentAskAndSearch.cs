/*
 * Implements the investment confirmation dialogs and short-sale trades on a selected stock market,
 * the yes/no popup whose pending action is chosen by a numeric code, and a full-screen country
 * search window. Investment code reads the last entry of the market's listLastFourDays as the
 * current index and moves money between the player's availableMilitaryBudget, counted in units of
 * 1,000,000 per contract, and the market's signed investmentBalanceContracts, where a positive
 * balance is long and a negative one is short. The search window lays out 123 pre-built rows,
 * filters them by keyword by reusing rows from the top, and maps each row to a country through
 * SearchCountryGroup.countryCode. Opening it pauses the game and hides the main camera and basic
 * UI, and CloseSearchWindow restores all three.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public partial class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Sells investingAmount contracts against the selected market, first closing any long position
	/// and then opening or adding to a short one; the fractional part of investingAmount is dropped
	/// by the cast to long. Every branch reads the last element of listLastFourDays, so that list
	/// must not be empty.
	/// </summary>
	public void InvestmentProceedShort () {
		long amountInt = (long) investingAmount;
		// A positive balance is a long position, so this sale first pays that position back at
		// half the index's relative change since averageBuyPrice.
		if (Database.instance.arCountryData [selectedStockMarket].stockMarket.investmentBalanceContracts > 0) {
			long balanceLong = Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts;
			float avgBuyPriceFloat = Database.instance.arCountryData[selectedStockMarket].stockMarket.averageBuyPrice;
			
			// The sale is larger than the long position, so the long is closed in full and the
			// rest becomes a new short. Example: balance 100, average 200, index 220 gives
			// returningPer (220/200 - 1) * 0.5 = 0.05, returningAmount 5 and a payout of 105;
			// selling 150 then charges the remaining 50, leaving balance -50 at average 220.
			if (Mathf.Abs (amountInt) > Mathf.Abs (balanceLong)) {
				float nowIdx = Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays [Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays.Count - 1].indexValue;
				
				float returningPer = nowIdx / avgBuyPriceFloat - 1;
				returningPer *= 0.5f;
				
				double returningAmount = Mathf.Abs (balanceLong) * returningPer;
				double returningDollar3 = Mathf.Abs (balanceLong) + returningAmount;
				
				// Payouts and charges are counted in contracts and scaled by 1,000,000 when they
				// reach the budget.
				Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget += returningDollar3 * 1000000;
				
				long finalInvestingAmount = amountInt - (long) Mathf.Abs (balanceLong);
				Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget -= finalInvestingAmount * 1000000;
				// The new short starts fresh, so its average is the current index, not a blend
				// with the old long.
				Database.instance.arCountryData[selectedStockMarket].stockMarket.averageBuyPrice = nowIdx;
				Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts = -finalInvestingAmount;
				
				// The message shows only the profit part, returningAmount, not the full payout
				// returningDollar3 added to the budget.
				OpenWrongWindowUI (LocalizationUI.GetItem("InvestmentManualLiquidationMessage").Replace("@1", "M$ " + returningAmount.ToString("N2")));
				Debug.Log ("1");
				Debug.Log ("returningAmount " + returningDollar3.ToString());
			} else if (Mathf.Abs (amountInt) == Mathf.Abs (balanceLong)) {
				float nowIdx = Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays [Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays.Count - 1].indexValue;
				
				float returningPer = nowIdx / avgBuyPriceFloat - 1;
				returningPer *= 0.5f;
				
				double returningAmount = Mathf.Abs (balanceLong) * returningPer;
				double returningDollar3 = Mathf.Abs (balanceLong) + returningAmount;
				
				Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget += returningDollar3 * 1000000;
				
				Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts = 0;
				
				OpenWrongWindowUI (LocalizationUI.GetItem("InvestmentManualLiquidationMessage").Replace("@1", "M$ " + returningAmount.ToString("N2")));
				Debug.Log ("2");
				Debug.Log ("returningAmount " + returningDollar3.ToString());
			} else {
				// Selling less than the long position pays back only the sold part and keeps the
				// average. Example: selling 40 of 100 at returningPer 0.05 pays 40 + 2 = 42 and
				// leaves the balance at 60.
				float nowIdx = Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays [Database.instance.arCountryData[selectedStockMarket].stockMarket.listLastFourDays.Count - 1].indexValue;
				
				float returningPer = nowIdx / avgBuyPriceFloat - 1;
				returningPer *= 0.5f;
				
				double returningAmount = amountInt * returningPer;
				double returningDollar3 = amountInt + returningAmount;
				
				Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget += returningDollar3 * 1000000;
				
				Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts -= amountInt;
				
				OpenWrongWindowUI (LocalizationUI.GetItem("InvestmentManualLiquidationMessage").Replace("@1", "M$ " + returningAmount.ToString("N2")));
				Debug.Log ("3");
				Debug.Log ("returningAmount " + returningDollar3.ToString());
			}
		} else if (Database.instance.arCountryData [selectedStockMarket].stockMarket.investmentBalanceContracts == 0) {
			Database.instance.arCountryData [selectedStockMarket].stockMarket.investmentBalanceContracts = -amountInt;
			Database.instance.arCountryData [selectedStockMarket].stockMarket.averageBuyPrice = Database.instance.arCountryData [selectedStockMarket].stockMarket.listLastFourDays [Database.instance.arCountryData [selectedStockMarket].stockMarket.listLastFourDays.Count - 1].indexValue;
			Database.instance.arCountryData [Database.instance.myCountryCode].availableMilitaryBudget -= amountInt * 1000000;
			
			OpenWrongWindowUI (LocalizationUI.GetItem("InvestmentTradeDoneMessage").Replace("@1", "M$ " + amountInt.ToString("N2")));
		} else {
			// An existing short grows, so the average becomes the contract-weighted mean of the
			// old and new entry prices. Example: balance -50 at 200 plus 30 at 220 gives (10000 +
			// 6600) / 80 = 207.5 and a new balance of -80.
			double prevDollarAmount = -Database.instance.arCountryData [selectedStockMarket].stockMarket.investmentBalanceContracts * Database.instance.arCountryData [selectedStockMarket].stockMarket.averageBuyPrice;
			double upwardDollarAmount = amountInt * Database.instance.arCountryData [selectedStockMarket].stockMarket.listLastFourDays [Database.instance.arCountryData [selectedStockMarket].stockMarket.listLastFourDays.Count - 1].indexValue;
			double totalContractCount = -Database.instance.arCountryData [selectedStockMarket].stockMarket.investmentBalanceContracts + amountInt;
			
			Database.instance.arCountryData[selectedStockMarket].stockMarket.averageBuyPrice = (float) ((prevDollarAmount + upwardDollarAmount) / totalContractCount);
			
			Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget -= amountInt * 1000000;
			Database.instance.arCountryData[selectedStockMarket].stockMarket.investmentBalanceContracts -= amountInt;
			
			// Only this branch writes the average and balance labels directly before the panel
			// reload below.
			L_InvestmentAverageBuyPrice.text = Database.instance.arCountryData [selectedStockMarket].stockMarket.averageBuyPrice.ToString("N2");
			L_InvestmentBalance.text = Database.instance.arCountryData [selectedStockMarket].stockMarket.investmentBalanceContracts.ToString("##,0");
			
			OpenWrongWindowUI (LocalizationUI.GetItem("InvestmentTradeDoneMessage").Replace("@1", "M$ " + amountInt.ToString("N2")));
		}
		
		// Runs after every branch so the panel reflects the new balance before the confirmation
		// panel closes.
		LoadInvestmentPanel (selectedStockMarket);
		CloseInvestmentSellAskPanel ();
	}
	
	/// <summary>
	/// Caches the buy confirmation panel and its text label, localizes its two buttons and starts
	/// it hidden; it must run before the open and close methods use these fields.
	/// </summary>
	void InitInvestmentBuyAskPanel () {
		OBJ_InvestmentBuyAskPanel = GameObject.Find ("InvestmentBuyAskPanel");
		L_InvestmentBuyAskText = GameObject.Find ("InvestBuyAskText").GetComponent<UILabel> ();
		GameObject.Find ("InvestBuyAskYesButtonLabel").GetComponent<UILabel> ().text = LocalizationUI.GetItem("Proceed");
		GameObject.Find ("InvestBuyAskNoButtonLabel").GetComponent<UILabel> ().text = LocalizationUI.GetItem("No");
		OBJ_InvestmentBuyAskPanel.SetActive (false);
	}
	
	/// <summary>
	/// A zero amount never opens the panel, so no trade can be confirmed for nothing.
	/// </summary>
	public void OpenInvestmentBuyAskPanel () {
		if (investingAmount == 0) {
			return;
		}
		
		OBJ_InvestmentBuyAskPanel.SetActive (true);
		float nowIdx = Database.instance.arCountryData [selectedStockMarket].stockMarket.listLastFourDays [Database.instance.arCountryData [selectedStockMarket].stockMarket.listLastFourDays.Count - 1].indexValue;
		// The localized template has @1 for the amount and @2 for the current index, filled here
		// with the latest listLastFourDays value.
		L_InvestmentBuyAskText.text = LocalizationUI.GetItem("InvestBuyAskText").Replace("@1", "M$ " + investingAmount.ToString("N0")).Replace("@2", nowIdx.ToString("N2"));
	}
	
	public void CloseInvestmentBuyAskPanel () {
		OBJ_InvestmentBuyAskPanel.SetActive (false);
	}
	
	/// <summary>
	/// Same setup as the buy panel, for the sell confirmation panel that leads to
	/// InvestmentProceedShort.
	/// </summary>
	void InitInvestmentSellAskPanel () {
		OBJ_InvestmentSellAskPanel = GameObject.Find ("InvestmentSellAskPanel");
		L_InvestmentSellAskText = GameObject.Find ("InvestSellAskText").GetComponent<UILabel> ();
		GameObject.Find ("InvestSellAskYesButtonLabel").GetComponent<UILabel> ().text = LocalizationUI.GetItem("Proceed");
		GameObject.Find ("InvestSellAskNoButtonLabel").GetComponent<UILabel> ().text = LocalizationUI.GetItem("No");
		OBJ_InvestmentSellAskPanel.SetActive (false);
	}
	
	/// <summary>
	/// As with buying, nothing opens when investingAmount is zero.
	/// </summary>
	public void OpenInvestmentSellAskPanel () {
		if (investingAmount == 0) {
			return;
		}
		
		OBJ_InvestmentSellAskPanel.SetActive (true);
		float nowIdx = Database.instance.arCountryData [selectedStockMarket].stockMarket.listLastFourDays [Database.instance.arCountryData [selectedStockMarket].stockMarket.listLastFourDays.Count - 1].indexValue;
		L_InvestmentSellAskText.text = LocalizationUI.GetItem("InvestSellAskText").Replace("@1", "M$ " + investingAmount.ToString("N0")).Replace("@2", nowIdx.ToString("N2"));
	}
	
	public void CloseInvestmentSellAskPanel () {
		OBJ_InvestmentSellAskPanel.SetActive (false);
	}
	
	/// <summary>
	/// Caches the shared yes/no popup and starts it hidden; the yes and no labels are localized
	/// once here.
	/// </summary>
	void InitUniversalPopupWindow () {
		OBJ_UniversalPopupWindow = GameObject.Find ("UniversalPopupWindow");
		L_UnivPopText = GameObject.Find ("UPopText").GetComponent<UILabel> ();
		GameObject.Find ("UPopYesButtonLabel").GetComponent<UILabel> ().text = LocalizationUI.GetItem("Yes");
		GameObject.Find ("UPopNoButtonLabel").GetComponent<UILabel> ().text = LocalizationUI.GetItem("No");
		OBJ_UniversalPopupWindow.SetActive (false);
	}
	
	/// <summary>
	/// The popup keeps pCode on its UniversalPopupWindow component, so one window serves every
	/// action, and the chosen code is what later reaches ProceedPopup.
	/// </summary>
	public void OpenUnivPopup (int pCode) {
		OBJ_UniversalPopupWindow.SetActive (true);
		OBJ_UniversalPopupWindow.GetComponent<UniversalPopupWindow> ().popupCode = pCode;
	}
	
	/// <summary>
	/// Runs the action for a popup code, reading any arguments from listPopupParameter, which
	/// callers fill before opening the popup.
	/// </summary>
	public void ProceedPopup (int pCode) {
		switch (pCode) {
			// Code 3000 expects listPopupParameter[0] to hold a political system code; it sets it
			// on the player's country, posts news naming the new system and reopens the political
			// system tab.
			case 3000: // 정치제도 변화
				Database.instance.arCountryData [Database.instance.myCountryCode].politicalSystemCode = (int) listPopupParameter[0];
				
				string addValue = LocalizationUI.GetItem("PoliticalSystemChanged") + " : " + LocalizationUI.dicPoliticalSystemName[(int) listPopupParameter[0]];
				
				AddNews (Database.instance.myCountryCode, addValue);
				OpenPoliticalSystemTab ();
			break;
			case 5000: // 첩보전 - 요원 1배치
				HireNewSpy ();
			break;
		}
		
		// The parameter list is cleared after every code, including codes that match no case, so
		// arguments never carry over to the next popup.
		listPopupParameter.Clear ();
	}
	
	
	
	/// <summary>
	/// Caches the search window widgets and builds one row per country from
	/// PREF_SearchCountryGroup; it assumes arCountryData holds at least 123 countries.
	/// </summary>
	void InitSearchWindow () {
		OBJ_SearchWindow = GameObject.Find ("SearchWindow");
		OBJ_SearchWindowCountryListView = GameObject.Find ("SWRightCountryListView");
		
		L_SearchWindowLeftDetail = GameObject.Find ("SWCountryDetail").GetComponent<UILabel> ();
		SL_SearchWindowLeftFriendshipBar = GameObject.Find("SWFriendshipSlider").GetComponent<UISlider> ();
		S_SearchWindowSelectedCountryFlag = GameObject.Find("SWFlag").GetComponent<UISprite> ();
		L_SearchWindowSelectedCountryName = GameObject.Find ("SWCountryName").GetComponent<UILabel> ();
		
		S_SearchWindowLeftNameBack = GameObject.Find ("SWLeftTabBack").GetComponent<UISprite> ();
		OBJ_SearchGroupHighlight = GameObject.Find("SearchCountryHighlight");
		
		GameObject.Find ("SWRightTabTitle").GetComponent<UILabel> ().text = LocalizationUI.GetItem("CountryList") + "(" + LocalizationUI.GetItem("Friendship") + ")";
		GameObject.Find ("SWDirectSearchButtonLabel").GetComponent<UILabel> ().text = LocalizationUI.GetItem("SearchButton1");
		GameObject.Find ("SWFindSelectedCountryButtonLabel").GetComponent<UILabel> ().text = LocalizationUI.GetItem("SearchButton2");
		GameObject.Find ("SWDirectSearchInput").GetComponent<UIInput> ().defaultText = LocalizationUI.GetItem("SearchButton1");
		
		// The row caches are resized to 123 here, and later code indexes them by row position
		// rather than by country once a search filters the list.
		Array.Resize (ref OBJ_SearchCountryGroup, 123);
		Array.Resize (ref L_SearchGroupFriendship, 123);
		Array.Resize (ref S_SearchGroupFlag, 123);
		Array.Resize (ref L_SearchGroupCountryName, 123);
		
		for (int i = 0; i < 123; i ++) {
			OBJ_SearchCountryGroup [i] = Instantiate (PREF_SearchCountryGroup, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
			OBJ_SearchCountryGroup [i].transform.parent = OBJ_SearchWindowCountryListView.transform;
			OBJ_SearchCountryGroup [i].transform.localScale = Vector3.one;
			// Rows form a three-column grid 480 units apart and 60 units per row. Example: i = 4
			// is column 1, row 1, at (12, 309); the last row, i = 122, sits at (492, -2031).
			OBJ_SearchCountryGroup [i].transform.localPosition = new Vector3 (-468 + 480 * (i % 3), 369 - (60 * (i / 3)), 0);
			
			OBJ_SearchCountryGroup [i].transform.Find ("SearchCountryName").GetComponent<UILabel> ().text = Database.instance.arCountryData[i].countryName;
			// Flag sprites are named by the country index as a string.
			OBJ_SearchCountryGroup [i].transform.Find ("SearchCountryFlag").GetComponent<UISprite> ().spriteName = i.ToString ();
			L_SearchGroupFriendship [i] = OBJ_SearchCountryGroup [i].transform.Find ("SearchCountryFriendship").GetComponent<UILabel> ();
			S_SearchGroupFlag [i] = OBJ_SearchCountryGroup [i].transform.Find ("SearchCountryFlag").GetComponent<UISprite> ();
			L_SearchGroupCountryName [i] = OBJ_SearchCountryGroup [i].transform.Find ("SearchCountryName").GetComponent<UILabel> ();
			OBJ_SearchCountryGroup [i].GetComponent<SearchCountryGroup> ().countryCode = i;
		}
		
		OBJ_SearchWindow.SetActive (false);
	}
	
	/// <summary>
	/// Fires OnCloseWindowEvent2, pauses the game and swaps the globe view for the search window;
	/// CloseSearchWindow reverses each of these.
	/// </summary>
	public void OpenSearchWindow () {
		OnCloseWindowEvent2.Invoke ();
		
		gameIsRunning = false;
		CloseCountryInformationWindow ();
		MCamera.gameObject.SetActive (false);
		OBJ_BasicUI.SetActive (false);
		OBJ_SearchWindow.SetActive (true);
		
		// Every row is reset to its own country, which undoes any reordering left by an earlier
		// keyword search.
		for (int i = 0; i < 123; i ++) {
			OBJ_SearchCountryGroup [i].SetActive (true);
			
			L_SearchGroupCountryName [i].text = Database.instance.arCountryData [i].countryName;
			// The friendship shown is the sum of both countries' friendship values toward each
			// other.
			L_SearchGroupFriendship [i].text = (Database.instance.arCountryData [Database.instance.myCountryCode].friendship [i] + Database.instance.arCountryData [i].friendship [Database.instance.myCountryCode]).ToString ();
			
			OBJ_SearchCountryGroup [i].GetComponent<SearchCountryGroup> ().countryCode = i;
		}
		
		// The player's own row shows "-" instead of a friendship value.
		L_SearchGroupFriendship [Database.instance.myCountryCode].text = "-";
		searchSelectedCountryCode = Database.instance.myCountryCode;
		S_SearchWindowSelectedCountryFlag.spriteName = searchSelectedCountryCode.ToString ();
		L_SearchWindowSelectedCountryName.text = Database.instance.arCountryData [searchSelectedCountryCode].countryName;
		// The highlight goes to the parent of the friendship label, which is the player's row,
		// matching the default selection.
		OBJ_SearchGroupHighlight.transform.position = L_SearchGroupFriendship [Database.instance.myCountryCode].transform.parent.position;
		
		UpdateSearchWindowLeftDetail ();
		SearchWindowFriendship ();
	}
	
	/// <summary>
	/// Called with the clicked row's country code and object; it moves the highlight to that row
	/// and refreshes the left detail panel.
	/// </summary>
	public void SearchCountryGroupClicked (int code, GameObject obj) {
		searchSelectedCountryCode = code;
		OBJ_SearchGroupHighlight.transform.position = obj.transform.position;
		L_SearchWindowSelectedCountryName.text = Database.instance.arCountryData [code].countryName;
		S_SearchWindowSelectedCountryFlag.spriteName = code.ToString ();
		// The combined friendship of both directions plus 100, divided by 200, maps a sum from
		// -100 to 100 onto the slider's 0 to 1 range. Example: a sum of 40 gives 0.7.
		SL_SearchWindowLeftFriendshipBar.value = (Database.instance.arCountryData [Database.instance.myCountryCode].friendship [code] + Database.instance.arCountryData [code].friendship [Database.instance.myCountryCode] + 100f) / 200f;
		
		UpdateSearchWindowLeftDetail ();
		SearchWindowFriendship ();
	}
	
	/// <summary>
	/// Fills the left detail text for searchSelectedCountryCode; population, GDP and territory
	/// include every country whose status is Merged and whose myMergeDominant is the selected one,
	/// while all other lines use the selected country alone.
	/// </summary>
	void UpdateSearchWindowLeftDetail () {
		Database.stCountryData cData = Database.instance.arCountryData [searchSelectedCountryCode];
		
		// In this branch the friendship line always prints "-", because the selected country is
		// the player's own.
		if (searchSelectedCountryCode == Database.instance.myCountryCode) {
			double gdpMerge = 0;
			double populationMerge = 0;
			int territorySizeMerge = 0;
			
			for (int i = 0; i < 123; i ++) {
				if (Database.instance.arCountryData [i].countryStatusItself == Database.CountryStatusItself.Merged && Database.instance.arCountryData [i].myMergeDominant == Database.instance.myCountryCode) {
					gdpMerge += Database.instance.arCountryData [i].GetGDP ();
					populationMerge += Database.instance.arCountryData [i].countryPopulation;
					// Each territory is truncated to int before it is added, so the total can fall
					// below the sum of the exact sizes.
					territorySizeMerge += (int) Database.instance.arCountryData [i].territorySize;
				}
			}
			
			gdpMerge += Database.instance.arCountryData [Database.instance.myCountryCode].GetGDP ();
			populationMerge += Database.instance.arCountryData [Database.instance.myCountryCode].countryPopulation;
			territorySizeMerge += (int) Database.instance.arCountryData [Database.instance.myCountryCode].territorySize;
			
			// listMyMissiles must hold at least one entry, because its first element supplies the
			// missile count.
			L_SearchWindowLeftDetail.text = LocalizationUI.GetItem("CountryStatus") + " : " + GetCountryStatusString (cData.countryStatus) + "\n"
				+ LocalizationUI.GetItem("CountryStability") + " : " + cData.countryStability.ToString ("N1") + "\n"
				+ LocalizationUI.GetItem("Friendship") + " : " + ((Database.instance.myCountryCode != searchSelectedCountryCode) ? (cData.friendship [Database.instance.myCountryCode] + Database.instance.arCountryData [Database.instance.myCountryCode].friendship [searchSelectedCountryCode]).ToString () : "-") + "\n"
				+ LocalizationUI.GetItem ("Population") + " : " + populationMerge.ToString ("N0") + "\n"
				+ LocalizationUI.GetItem ("GDPPC") + " : $" + cData.GDPPC.ToString ("N0") + "\n"
				+ LocalizationUI.GetItem ("GDP") + " : $" + gdpMerge.ToString ("##,#") + "\n"
				+ LocalizationUI.GetItem ("ScienceLevel") + " : " + cData.scienceLevel.ToString () + "\n"
				+ LocalizationUI.GetItem ("MissileCount") + " : " + cData.listMyMissiles [0].count.ToString ("0,00") + "\n"
				+ LocalizationUI.GetItem ("MDMissileCount") + " : " + cData.mdMissileCount.ToString ("0,00") + "\n"
				+ LocalizationUI.GetItem ("SatelliteCount") + " : " + cData.listArtificialSatellite.Count.ToString () + "\n"
				+ LocalizationUI.GetItem ("Territory") + " : " + territorySizeMerge.ToString ("N0") + " ㎢\n"
				+ LocalizationUI.GetItem ("OfficialLanguage") + " : " + LocalizationUI.GetLangByCode (cData.languageCode) + "\n"
				+ LocalizationUI.GetItem ("EconomyGrowthRate") + " : " + (cData.GDPPCGrowthRate * 100).ToString ("N1") + " %\n"
				+ LocalizationUI.GetItem ("PopulationGrowthRate") + " : " + (cData.populationGrowthRate * 100).ToString ("N1") + " %\n"
				+ LocalizationUI.GetItem ("DictatorshipPoint") + " : " + cData.dictatorshipPoint.ToString ("0.00") + "\n"
				+ LocalizationUI.GetItem ("Radiation") + " : " + cData.radiationStatus.ToString ("0.00") + " mSv/y\n"
				+ LocalizationUI.GetItem ("EnvironmentPollution") + " : " + cData.pollution.ToString ("0.00");
		} else {
			// The same totals as above, merging into the selected country instead of the player's.
			double gdpMerge = 0;
			double populationMerge = 0;
			int territorySizeMerge = 0;
			
			for (int i = 0; i < 123; i ++) {
				if (Database.instance.arCountryData [i].countryStatusItself == Database.CountryStatusItself.Merged && Database.instance.arCountryData [i].myMergeDominant == searchSelectedCountryCode) {
					gdpMerge += Database.instance.arCountryData [i].GetGDP ();
					populationMerge += Database.instance.arCountryData [i].countryPopulation;
					territorySizeMerge += (int) Database.instance.arCountryData [i].territorySize;
				}
			}
			
			gdpMerge += cData.GetGDP ();
			populationMerge += cData.countryPopulation;
			territorySizeMerge += (int) cData.territorySize;
			
			L_SearchWindowLeftDetail.text = LocalizationUI.GetItem("CountryStatus") + " : " + GetCountryStatusString (cData.countryStatus) + "\n"
				+ LocalizationUI.GetItem("CountryStability") + " : " + cData.countryStability.ToString ("N1") + "\n"
				+ LocalizationUI.GetItem("Friendship") + " : " + ((Database.instance.myCountryCode != searchSelectedCountryCode) ? (cData.friendship [Database.instance.myCountryCode] + Database.instance.arCountryData [Database.instance.myCountryCode].friendship [searchSelectedCountryCode]).ToString () : "-") + "\n"
				+ LocalizationUI.GetItem ("Population") + " : " + populationMerge.ToString ("N0") + "\n"
				+ LocalizationUI.GetItem ("GDPPC") + " : $ " + cData.GDPPC.ToString ("N0") + "\n"
				+ LocalizationUI.GetItem ("GDP") + " : $" + gdpMerge.ToString ("##,#") + "\n"
				+ LocalizationUI.GetItem ("ScienceLevel") + " : " + cData.scienceLevel.ToString () + "\n"
				+ LocalizationUI.GetItem ("MissileCount") + " : " + cData.listMyMissiles [0].count.ToString ("0,00") + "\n"
				+ LocalizationUI.GetItem ("MDMissileCount") + " : " + cData.mdMissileCount.ToString ("0,00") + "\n"
				+ LocalizationUI.GetItem ("SatelliteCount") + " : " + cData.listArtificialSatellite.Count.ToString () + "\n"
				+ LocalizationUI.GetItem ("Territory") + " : " + territorySizeMerge.ToString ("N0") + " ㎢\n"
				+ LocalizationUI.GetItem ("OfficialLanguage") + " : " + LocalizationUI.GetLangByCode (cData.languageCode) + "\n"
				+ LocalizationUI.GetItem ("EconomyGrowthRate") + " : " + (cData.GDPPCGrowthRate * 100).ToString ("N1") + " %\n"
				+ LocalizationUI.GetItem ("PopulationGrowthRate") + " : " + (cData.populationGrowthRate * 100).ToString ("N1") + " %\n"
				+ LocalizationUI.GetItem ("DictatorshipPoint") + " : " + cData.dictatorshipPoint.ToString ("0.00") + "\n"
				+ LocalizationUI.GetItem ("Radiation") + " : " + cData.radiationStatus.ToString ("0.00") + " mSv/y\n"
				+ LocalizationUI.GetItem ("EnvironmentPollution") + " : " + cData.pollution.ToString ("0.00");
		}
	}
	
	/// <summary>
	/// Moves the camera to the chosen country, stores it in Database.selectedCountryCode before the
	/// information window opens, marks it with the selected material and then leaves the search
	/// window, which also resumes the game.
	/// </summary>
	public void GotoSelectedLocation () {
		camPivotScript.StartAutoMove (tsCountryOnEarth[searchSelectedCountryCode].position);
		Database.instance.selectedCountryCode = searchSelectedCountryCode;
		OpenCountryInformationWindow ();
		
		tsCountryOnEarth [searchSelectedCountryCode].GetComponent<MeshRenderer> ().material = Mat_Nation_Selected;
		
		CloseSearchWindow ();
	}
	
	/// <summary>
	/// Centers the camera on the player's country without changing Database.selectedCountryCode;
	/// recoloring happens only while the attack window is hidden, so colors set there are left
	/// alone.
	/// </summary>
	public void GotoHome() {
		camPivotScript.StartAutoMove(tsCountryOnEarth[Database.instance.myCountryCode].position);
		OpenCountryInformationWindow();
		
		if (!OBJ_AttackWindow.activeSelf) {
			BackCountryColor_All ();
			tsCountryOnEarth [Database.instance.myCountryCode].GetComponent<MeshRenderer> ().material = Mat_Nation_Selected;
		}
	}
	
	/// <summary>
	/// Sets the friendship slider and its colors for the current selection; the name background
	/// uses the same color multiplied by 0.5, which also halves the alpha because Unity multiplies
	/// all four channels.
	/// </summary>
	void SearchWindowFriendship () {
		if (searchSelectedCountryCode == Database.instance.myCountryCode) {
			// The player's own country has no friendship with itself, so the bar is empty and uses
			// the player's country material color.
			SL_SearchWindowLeftFriendshipBar.value = 0;
			
			Color color = Mat_Nation_MyCountry.color;
			SL_SearchWindowLeftFriendshipBar.foregroundWidget.color = color;
			color *= 0.5f;
			S_SearchWindowLeftNameBack.color = color;
		} else {
			SL_SearchWindowLeftFriendshipBar.value = (Database.instance.arCountryData [searchSelectedCountryCode].friendship [Database.instance.myCountryCode] + Database.instance.arCountryData [Database.instance.myCountryCode].friendship [searchSelectedCountryCode] + 100f) / 200f;
			
			Color color = GetCIFriendshipColor (searchSelectedCountryCode);
			SL_SearchWindowLeftFriendshipBar.foregroundWidget.color = color;
			color *= 0.5f;
			S_SearchWindowLeftNameBack.color = color;
		}
	}
	
	/// <summary>
	/// An empty keyword restores every row to its own country; any other keyword hides all rows and
	/// refills rows from the top with matches in index order.
	/// </summary>
	public void SearchCountryByKeyword (string keyward) {
		// 전체 검색일때
		if (keyward == string.Empty) {
			for (int i = 0; i < OBJ_SearchCountryGroup.Length; i ++) {
				OBJ_SearchCountryGroup [i].SetActive (true);
				
				int friendshipPoint = Database.instance.arCountryData [Database.instance.myCountryCode].friendship [i] + Database.instance.arCountryData [i].friendship [Database.instance.myCountryCode];
				// The custom format "#,##" prints an empty string for zero, so zero is written out
				// as "0".
				if (friendshipPoint == 0) {
					L_SearchGroupFriendship [i].text = "0";
				} else {
					L_SearchGroupFriendship [i].text = friendshipPoint.ToString ("#,##");
				}
				
				L_SearchGroupCountryName [i].text = Database.instance.arCountryData [i].countryName;
				// Name and flag are rewritten because a previous search may have shown another
				// country in this row.
				S_SearchGroupFlag [i].spriteName = i.ToString ();
				OBJ_SearchCountryGroup [i].GetComponent<SearchCountryGroup> ().countryCode = i;
			}
			
			return;
		}
		
		// 요소 가리기
		for (int i = 0; i < OBJ_SearchCountryGroup.Length; i ++) {
			OBJ_SearchCountryGroup [i].SetActive (false);
		}
		
		// 검색
		List<int> tList = new List<int> ();
		for (int i = 0; i < 123; i ++) {
			// The match uses string.Contains, which is ordinal and case-sensitive, on the stored
			// country name.
			if (Database.instance.arCountryData [i].countryName.Contains (keyward)) {
				tList.Add (i);
			}
		}
		
		// 리스팅
		for (int i = 0; i < tList.Count; i ++) {
			OBJ_SearchCountryGroup [i].SetActive (true);
			OBJ_SearchCountryGroup [i].GetComponent<SearchCountryGroup> ().countryCode = tList [i];
			
			L_SearchGroupCountryName [i].text = Database.instance.arCountryData [tList [i]].countryName;
			S_SearchGroupFlag [i].spriteName = tList [i].ToString ();
			
			int friendshipPoint = Database.instance.arCountryData [Database.instance.myCountryCode].friendship [tList [i]] + Database.instance.arCountryData [tList [i]].friendship [Database.instance.myCountryCode];
			if (friendshipPoint == 0) {
				L_SearchGroupFriendship [i].text = "0";
			} else {
				L_SearchGroupFriendship [i].text = friendshipPoint.ToString ("#,##");
			}
		}
	}
	
	/// <summary>
	/// Resumes the game, reopens the information window, runs OpenRBG2, closes the attack window
	/// and shows the camera and basic UI again before hiding the search window.
	/// </summary>
	public void CloseSearchWindow () {
		gameIsRunning = true;
		OpenCountryInformationWindow ();
		OpenRBG2 ();
		CloseAttackWindow ();
		
		MCamera.gameObject.SetActive (true);
		OBJ_BasicUI.SetActive (true);
		OBJ_SearchWindow.SetActive (false);
	}
}

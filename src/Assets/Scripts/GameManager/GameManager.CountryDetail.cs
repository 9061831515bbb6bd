/*
 * Drives the country-detail window and its budget tab for the player's country, reading from and
 * writing to the country records in `Database.instance.arCountryData`. Closing the window resumes
 * the game. The country tab keeps the code of the displayed country in
 * `selectedCountryDetailCountry`, which `UpdateCountryDetailRightSide` and
 * `UpdateCountryDetailMergedColonized` both read, so that field must be set before either runs.
 * The budget tab adds up GDP over the player's country and its merged countries, and turns the tax
 * rate and the per-category shares into labels. The tax, hold and share buttons change those
 * stored values in place.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class GameManager : MonoBehaviour{

	/// <summary>
	/// Undoes the window's takeover of the screen: it sets `gameIsRunning` again, reopens the
	/// country-information panel, reactivates the main camera and the basic UI, and only then hides
	/// the detail window.
	/// </summary>
	public void CloseCountryDetailWindow(){
		gameIsRunning=true;
		OpenCountryInformationWindow();
		OpenRBG2();
		CloseAttackWindow();
		MCamera.gameObject.SetActive(true);
		OBJ_BasicUI.SetActive(true);
		OBJ_CountryDetailWindow.SetActive(false);
	}


	/// <summary>
	/// Resets the selection to budget category 0 and shows only the budget panel. The loop turns
	/// every category row off, then relights the hold button of each held category, and the first
	/// group is lit as the default. Throughout, the loop index i is used as the category index into
	/// `arBudget`.
	/// </summary>
	private void OpenCDBudgetPanel(){
		selectedBudgetCode=0;

		OBJ_CountryDetailPanel.SetActive(false);
		OBJ_BudgetPanel.SetActive(true);
		OBJ_BudgetDetailPanel.SetActive(false);

		// Scrolls the budget list back to its start, so reopening the panel does not keep an old
		// scroll offset.
		OBJ_CountryDetailBudgetView.GetComponent<UIScrollView>().ResetPosition();

		// The budget list and the hold buttons are indexed 0..6 here, so they must hold at least
		// seven entries each.
		for(int i=0;i<7;i++){
			OBJ_CountryDetailBudgetView.transform.GetChild(i).SendMessage("LightOff");
			if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[i].hold){
				OBJ_BudgetShareHoldButton[i].SendMessage("LightOn");
			}
		}
		CDBG[0].GetComponent<CountryDetailBudgetGroup>().LightOn();


		// The budget base is the player's own GDP plus the GDP of every country in
		// `listMyMergedCountry`. Colonies are not added here.
		double GDP=Database.instance.arCountryData[Database.instance.myCountryCode].GetGDP();
		for(int i=0;i<Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Count;i++){
			GDP+=Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry[i]].GetGDP();
		}
		L_BudgetGDP.text=LocalizationUI.GetItem("GDPLong")+" : $ "+GDP.ToString("##,#");
		// Yearly budget = total GDP × taxRate. For example, a GDP of 1,000,000 at a tax rate of
		// 0.2 gives 200,000.
		double taxAmount=GDP*Database.instance.arCountryData[Database.instance.myCountryCode].taxRate;
		L_BudgetTaxAmount.text=LocalizationUI.GetItem("GovernmentBudget")+" : $ "+taxAmount.ToString("##,#");
		// Each category amount is taxAmount × that category's budgetShare. With the 200,000 budget
		// above, a military share of 0.3 shows 60,000. `arBudget` indices 0–3 are paired with the
		// Military, Education, Environment and Science keys.
		L_BudgetAmountAndShare1.text=LocalizationUI.GetItem("BudgetShareMilitary")+"(1"+LocalizationUI.GetItem("Year")+") : $ "+(taxAmount*Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[0].budgetShare).ToString("##,#")+"\n"+
			LocalizationUI.GetItem("BudgetShareEducation")+"(1"+LocalizationUI.GetItem("Year")+") : $ "+(taxAmount*Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[1].budgetShare).ToString("##,#")+"\n"+
			LocalizationUI.GetItem("BudgetShareEnvironment")+"(1"+LocalizationUI.GetItem("Year")+") : $ "+(taxAmount*Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[2].budgetShare).ToString("##,#")+"\n"+
			LocalizationUI.GetItem("BudgetShareScience")+"(1"+LocalizationUI.GetItem("Year")+") : $ "+(taxAmount*Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[3].budgetShare).ToString("##,#");
		
		// Indices 4–6 are paired with the AntiCorruption, Welfare and InternationalAid keys. These
		// three are split into a second label from the first four.
		L_BudgetAmountAndShare2.text=LocalizationUI.GetItem("BudgetShareAntiCorruption")+"(1"+LocalizationUI.GetItem("Year")+") : $ "+(taxAmount*Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[4].budgetShare).ToString("##,#")+"\n"+
			LocalizationUI.GetItem("BudgetShareWelfare")+"(1"+LocalizationUI.GetItem("Year")+") : $ "+(taxAmount*Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[5].budgetShare).ToString("##,#")+"\n"+
			LocalizationUI.GetItem("BudgetShareInternationalAid")+"(1"+LocalizationUI.GetItem("Year")+") : $ "+(taxAmount*Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[6].budgetShare).ToString("##,#");
		
		// The rate is stored as a fraction and shown as a whole percent: 0.15 → "15%".
		L_BudgetTaxRate.text=LocalizationUI.GetItem("TaxRate")+" "+(Database.instance.arCountryData[Database.instance.myCountryCode].taxRate*100).ToString("N0")+"%";
		UpdateBudgetShareLabel();
		UpdateBudgetShareGraph();
	}

	/// <summary>
	/// Starts the country tab on the player's own country. It fills the right side, then moves the
	/// highlight onto the matching list entry.
	/// </summary>
	private void OpenCountryDetailPanel(){
		selectedCountryDetailCountry=Database.instance.myCountryCode;
		UpdateCountryDetailRightSide();
		for(int i=0;i<OBJ_CountryDetailCountryListView.transform.childCount;i++){
			// List children without a `CountryDetailCountryGroup` are skipped, so the list may
			// hold other objects besides country rows.
			if(OBJ_CountryDetailCountryListView.transform.GetChild(i).GetComponent<CountryDetailCountryGroup>()!=null){
				if(OBJ_CountryDetailCountryListView.transform.GetChild(i).GetComponent<CountryDetailCountryGroup>().countryCode==selectedCountryDetailCountry){
					OBJ_CountryDetailCountryGroupHighlgiht.transform.position=OBJ_CountryDetailCountryListView.transform.GetChild(i).gameObject.transform.position;
				}
			}
		}

		OBJ_CountryDetailPanel.SetActive(true);
		OBJ_BudgetPanel.SetActive(false);
		OBJ_BudgetDetailPanel.SetActive(false);
	}


	/// <summary>
	/// Fills every right-side label for `selectedCountryDetailCountry`. The label array index fixes
	/// the meaning of each field, so reordering the labels in the scene changes what each slot
	/// shows. It finishes by rebuilding the merged/colonized section.
	/// </summary>
	private void UpdateCountryDetailRightSide(){
		//오른쪽 국가 정보
		S_CountryDetailDetailFlag.spriteName=selectedCountryDetailCountry.ToString();
		L_CountryDetailDetail[0].text=Database.instance.arCountryData[selectedCountryDetailCountry].countryName;
		L_CountryDetailDetail[1].text=Database.instance.arCountryData[selectedCountryDetailCountry].countryCapitalName;
		L_CountryDetailDetail[2].text=GetCountryStatusString(Database.instance.arCountryData[selectedCountryDetailCountry].countryStatus);
		// Friendship is the sum of both directions: how the player rates the target plus how the
		// target rates the player. For the player's own country it is replaced with "-" below.
		int totalFriendship=Database.instance.arCountryData[Database.instance.myCountryCode].friendship[selectedCountryDetailCountry]+Database.instance.arCountryData[selectedCountryDetailCountry].friendship[Database.instance.myCountryCode];
		if(totalFriendship==0){
			L_CountryDetailDetail[3].text="0";
		}else{
			L_CountryDetailDetail[3].text=totalFriendship.ToString();
		}
		if(selectedCountryDetailCountry==Database.instance.myCountryCode){
			L_CountryDetailDetail[3].text="-";
		}

		// Population and GDP include every merged country of the selected one. GDP per capita is
		// their ratio, truncated to an int, e.g. 5,000,000 / 1,000 → 5,000.
		double totalGDP=Database.instance.arCountryData[selectedCountryDetailCountry].GetGDP();
		double totalPopulation=Database.instance.arCountryData[selectedCountryDetailCountry].countryPopulation;
		for(int i=0;i<Database.instance.arCountryData[selectedCountryDetailCountry].listMyMergedCountry.Count;i++){
			totalGDP+=Database.instance.arCountryData[Database.instance.arCountryData[selectedCountryDetailCountry].listMyMergedCountry[i]].GetGDP();
			totalPopulation+=Database.instance.arCountryData[Database.instance.arCountryData[selectedCountryDetailCountry].listMyMergedCountry[i]].countryPopulation;
		}

		// A total population of zero would make this a division by zero.
		int totalGDPPC=(int)(totalGDP/totalPopulation);
		// The "##,#" format prints an empty string for zero, so a zero total here would show as a
		// blank label.
		L_CountryDetailDetail[4].text=totalPopulation.ToString("##,#");
		L_CountryDetailDetail[5].text="$ "+totalGDP.ToString("##,#");
		L_CountryDetailDetail[6].text="$ "+totalGDPPC.ToString("##,#");

		L_CountryDetailDetail[7].text=Database.instance.arCountryData[selectedCountryDetailCountry].scienceLevel.ToString();
		if(Database.instance.arCountryData[selectedCountryDetailCountry].scienceLevel==0){
			L_CountryDetailDetail[7].text="0";
		}

		// Hidden figures are revealed for the player's own country. They are also revealed when
		// the player owns at least one satellite and the target's science level is no higher than
		// the player's own. Otherwise the missile and ICBM fields show "Unknown".
		bool showDetail=false;
		if(selectedCountryDetailCountry==Database.instance.myCountryCode){
			showDetail=true;
		}else if(Database.instance.arCountryData[Database.instance.myCountryCode].listArtificialSatellite.Count>0 && Database.instance.arCountryData[selectedCountryDetailCountry].scienceLevel<=Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevel){
			showDetail=true;
		}


		if(showDetail){
			// The installed-missile total sums the `count` of every entry in
			// `overseasAttackPoint.listInstalledMissiles`, taken over the selected country's
			// merged countries and its colonies.
			int totalInstalledMissiles=0;
			for(int i=0;i<Database.instance.arCountryData[selectedCountryDetailCountry].listMyMergedCountry.Count;i++){
				int mergedCode=Database.instance.arCountryData[selectedCountryDetailCountry].listMyMergedCountry[i];
				for(int j=0;j<Database.instance.arCountryData[mergedCode].overseasAttackPoint.listInstalledMissiles.Count;j++){
					totalInstalledMissiles+=Database.instance.arCountryData[mergedCode].overseasAttackPoint.listInstalledMissiles[j].count;
				}
			}

			for(int i=0;i<Database.instance.arCountryData[selectedCountryDetailCountry].listMyColony.Count;i++){
				int colonyCode=Database.instance.arCountryData[selectedCountryDetailCountry].listMyColony[i];
				for(int j=0;j<Database.instance.arCountryData[colonyCode].overseasAttackPoint.listInstalledMissiles.Count;j++){
					totalInstalledMissiles+=Database.instance.arCountryData[colonyCode].overseasAttackPoint.listInstalledMissiles[j].count;
				}
			}
			// "##,0" keeps a single 0 for zero, so no explicit zero check is needed here, unlike
			// the "##,#" fields.
			L_CountryDetailDetail[8].text=totalInstalledMissiles.ToString("##,0");
		}else{
			L_CountryDetailDetail[8].text=LocalizationUI.GetItem("Unknown");
		}
		
		// "##,#" renders zero as an empty string, which is why the next check writes "0"
		// explicitly. The same pattern is used for the satellite count.
		L_CountryDetailDetail[9].text=Database.instance.arCountryData[selectedCountryDetailCountry].mdMissileCount.ToString("##,#");
		if(Database.instance.arCountryData[selectedCountryDetailCountry].mdMissileCount==0){
			L_CountryDetailDetail[9].text="0";
		}

		if(showDetail){
			// An ICBM count is shown only once the nuclear program is Completed. The missile list
			// must also be long enough to hold the `KN24_A1` slot, whose enum value is used
			// directly as the list index. Otherwise the field shows "-".
			if(Database.instance.arCountryData[selectedCountryDetailCountry].nuclearProgram.developmentStatus==Database.NuclearDevelopmentStatus.Completed){
				if(Database.instance.arCountryData[selectedCountryDetailCountry].listMyMissiles.Count>(int)CustomStructure.icbm.KN24_A1){
					L_CountryDetailDetail[10].text=Database.instance.arCountryData[selectedCountryDetailCountry].listMyMissiles[(int)CustomStructure.icbm.KN24_A1].count.ToString("##,0");
				}else{
					L_CountryDetailDetail[10].text="-";
				}
			}else{
				L_CountryDetailDetail[10].text="-";
			}
		}else{
			L_CountryDetailDetail[10].text=LocalizationUI.GetItem("Unknown");
		}
		
		
		L_CountryDetailDetail[11].text=Database.instance.arCountryData[selectedCountryDetailCountry].listArtificialSatellite.Count.ToString("##,#");
		if(Database.instance.arCountryData[selectedCountryDetailCountry].listArtificialSatellite.Count==0){
			L_CountryDetailDetail[11].text="0";
		}

		
		// Territory starts from the country's own size. It then scans entries 0..122 of
		// `arCountryData` and adds each colony whose `myColonyDominant` is the selected country,
		// and each merged country whose `myMergeDominant` is the selected country.
		float territory=Database.instance.arCountryData[selectedCountryDetailCountry].territorySize;
		for(int i=0;i<123;i++){
			if(Database.instance.arCountryData[i].countryStatusItself==Database.CountryStatusItself.Colony){
				if(Database.instance.arCountryData[i].myColonyDominant==selectedCountryDetailCountry){
					territory+=Database.instance.arCountryData[i].territorySize;
				}
			}else if(Database.instance.arCountryData[i].countryStatusItself==Database.CountryStatusItself.Merged){
				if(Database.instance.arCountryData[i].myMergeDominant==selectedCountryDetailCountry){
					territory+=Database.instance.arCountryData[i].territorySize;
				}
			}
		}
		// The area is truncated to an int before formatting, so 1234.9 shows as "1,234 km²".
		L_CountryDetailDetail[12].text=((int)territory).ToString("##,#")+" km²";
		// The language and political-system codes must exist as keys in these `LocalizationUI`
		// dictionaries, or the lookup throws.
		L_CountryDetailDetail[13].text=LocalizationUI.dicLanguageName[Database.instance.arCountryData[selectedCountryDetailCountry].languageCode];
		// Growth rates are stored as fractions: 0.0312 shows as "3.12 %".
		L_CountryDetailDetail[14].text=(Database.instance.arCountryData[selectedCountryDetailCountry].GDPPCGrowthRate*100).ToString("0.00")+" %";
		L_CountryDetailDetail[15].text=(Database.instance.arCountryData[selectedCountryDetailCountry].populationGrowthRate*100).ToString("0.00")+" %";
		L_CountryDetailDetail[16].text=LocalizationUI.dicPoliticalSystemName[Database.instance.arCountryData[selectedCountryDetailCountry].politicalSystemCode];
		L_CountryDetailDetail[17].text=Database.instance.arCountryData[selectedCountryDetailCountry].dictatorshipPoint.ToString("0.00");
		L_CountryDetailDetail[18].text=Database.instance.arCountryData[selectedCountryDetailCountry].radiationStatus.ToString("0.00")+" mSv/y";
		L_CountryDetailDetail[19].text=Database.instance.arCountryData[selectedCountryDetailCountry].pollution.ToString("##,0");

		UpdateCountryDetailMergedColonized();

	}

	/// <summary>
	/// Toggles the merged list open or closed. The button label shows "-" while open and "+" while
	/// closed. The layout is then rebuilt.
	/// </summary>
	public void CountryDetailTerritoryShowButtonClicked(){
		if(countryDetailTerritoryMergedOpen){
			countryDetailTerritoryMergedOpen=false;
			L_CountryDetailGroup_TerritoryMergedButtonLabel.text="+";
		}else{
			countryDetailTerritoryMergedOpen=true;
			L_CountryDetailGroup_TerritoryMergedButtonLabel.text="-";
		}
		UpdateCountryDetailMergedColonized();
	}

	/// <summary>
	/// Same toggle as the merged button, but for the colonized list.
	/// </summary>
	public void CountryDetailColonyShowButtonClicked(){
		if(countryDetailTerritoryColonizedOpen){
			countryDetailTerritoryColonizedOpen=false;
			L_CountryDetailGroup_TerritoryColonyButtonLabel.text="+";
		}else{
			countryDetailTerritoryColonizedOpen=true;
			L_CountryDetailGroup_TerritoryColonyButtonLabel.text="-";
		}
		UpdateCountryDetailMergedColonized();
	}

	/// <summary>
	/// Lays out the territory section as a vertical stack. The two section headers and the reusable
	/// entry rows from the `OBJ_CountryDetailCountryGroupC` pool are placed at y = -1235 - 75 ×
	/// position.
	/// </summary>
	private void UpdateCountryDetailMergedColonized(){
		L_CountryDetailGroup_TerritoryMerged.text=Database.instance.arCountryData[selectedCountryDetailCountry].listMyMergedCountry.Count.ToString();
		L_CountryDetailGroup_TerritoryColonized.text=Database.instance.arCountryData[selectedCountryDetailCountry].listMyColony.Count.ToString();
		// Every pooled row is hidden first, so rows left over from a previously viewed country do
		// not stay visible.
		for(int i=0;i<OBJ_CountryDetailCountryGroupC.Length;i++){
			OBJ_CountryDetailCountryGroupC[i].gameObject.SetActive(false);
		}
		// With both lists closed, only the two headers are shown, at -1235 and -1310 (positions 0
		// and 1).
		if(!countryDetailTerritoryMergedOpen && !countryDetailTerritoryColonizedOpen){
			OBJ_CountryDetailGroup_TerritoryMerged.transform.localPosition=new Vector3(0,-1235,0);
			OBJ_CountryDetailGroup_TerritoryColonized.transform.localPosition=new Vector3(0,-1310,0);
		}else if(countryDetailTerritoryMergedOpen && !countryDetailTerritoryColonizedOpen){
			// Merged open: the merged header comes first, then one pooled row per merged country,
			// then the colonized header. With two merged countries the rows land at -1310 and
			// -1385 and the colonized header at -1460.
			List<GameObject> OBJ_CountryList=new List<GameObject>();
			OBJ_CountryList.Add(OBJ_CountryDetailGroup_TerritoryMerged);
			int count=Database.instance.arCountryData[selectedCountryDetailCountry].listMyMergedCountry.Count;
			List<int> tempList=Database.instance.arCountryData[selectedCountryDetailCountry].listMyMergedCountry;
			// Each row gets its flag from the country code used as the sprite name, and its name
			// from the country data. The pool must have at least as many rows as there are merged
			// countries.
			for(int i=0;i<count;i++){
				OBJ_CountryList.Add(OBJ_CountryDetailCountryGroupC[i]);
				OBJ_CountryDetailCountryGroupC[i].transform.Find("CountryFlag").GetComponent<UISprite>().spriteName=tempList[i].ToString();
				OBJ_CountryDetailCountryGroupC[i].transform.Find("CountryName").GetComponent<UILabel>().text=Database.instance.arCountryData[tempList[i]].countryName;
				OBJ_CountryDetailCountryGroupC[i].SetActive(true);
				
			}
			OBJ_CountryList.Add(OBJ_CountryDetailGroup_TerritoryColonized);
			for(int i=0;i<OBJ_CountryList.Count;i++){
				OBJ_CountryList[i].transform.localPosition=new Vector3(0,-1235-(75*i),0);
			}
		}else if(!countryDetailTerritoryMergedOpen && countryDetailTerritoryColonizedOpen){
			// Colonized open: both headers come first, at -1235 and -1310, and the colony rows
			// follow from -1385 downward.
			List<GameObject> OBJ_CountryList=new List<GameObject>();
			OBJ_CountryList.Add(OBJ_CountryDetailGroup_TerritoryMerged);
			int count=Database.instance.arCountryData[selectedCountryDetailCountry].listMyColony.Count;
			OBJ_CountryList.Add(OBJ_CountryDetailGroup_TerritoryColonized);
			List<int> tempList=Database.instance.arCountryData[selectedCountryDetailCountry].listMyColony;

			for(int i=0;i<count;i++){
				OBJ_CountryList.Add(OBJ_CountryDetailCountryGroupC[i]);
				OBJ_CountryDetailCountryGroupC[i].transform.Find("CountryFlag").GetComponent<UISprite>().spriteName=tempList[i].ToString();
				OBJ_CountryDetailCountryGroupC[i].transform.Find("CountryName").GetComponent<UILabel>().text=Database.instance.arCountryData[tempList[i]].countryName;
				OBJ_CountryDetailCountryGroupC[i].SetActive(true);
			}

			for(int i=0;i<OBJ_CountryList.Count;i++){
				OBJ_CountryList[i].transform.localPosition=new Vector3(0,-1235-(75*i),0);
			}
		}else{
			// Both lists open: the merged rows use pool slots 0..count-1, and the colony rows
			// continue at slot count+i, after the colonized header.
			List<GameObject> OBJ_CountryList=new List<GameObject>();
			OBJ_CountryList.Add(OBJ_CountryDetailGroup_TerritoryMerged);
			int count=Database.instance.arCountryData[selectedCountryDetailCountry].listMyMergedCountry.Count;
			List<int> tempList=Database.instance.arCountryData[selectedCountryDetailCountry].listMyMergedCountry;
			for(int i=0;i<count;i++){
				OBJ_CountryList.Add(OBJ_CountryDetailCountryGroupC[i]);
				OBJ_CountryDetailCountryGroupC[i].transform.Find("CountryFlag").GetComponent<UISprite>().spriteName=tempList[i].ToString();
				OBJ_CountryDetailCountryGroupC[i].transform.Find("CountryName").GetComponent<UILabel>().text=Database.instance.arCountryData[tempList[i]].countryName;
				OBJ_CountryDetailCountryGroupC[i].SetActive(true);
				
			}
			int count2=Database.instance.arCountryData[selectedCountryDetailCountry].listMyColony.Count;
			OBJ_CountryList.Add(OBJ_CountryDetailGroup_TerritoryColonized);
			List<int> tempList2=Database.instance.arCountryData[selectedCountryDetailCountry].listMyColony;
			for(int i=0;i<count2;i++){
				// Colony rows stop once the pool runs out. In this case the section shows fewer
				// colonies than the count label says.
				if(count+i>=OBJ_CountryDetailCountryGroupC.Length){
					break;
				}
				OBJ_CountryList.Add(OBJ_CountryDetailCountryGroupC[count+i]);
				OBJ_CountryDetailCountryGroupC[count+i].transform.Find("CountryFlag").GetComponent<UISprite>().spriteName=tempList2[i].ToString();
				OBJ_CountryDetailCountryGroupC[count+i].transform.Find("CountryName").GetComponent<UILabel>().text=Database.instance.arCountryData[tempList2[i]].countryName;
				OBJ_CountryDetailCountryGroupC[count+i].SetActive(true);
			}
			for(int i=0;i<OBJ_CountryList.Count;i++){
				OBJ_CountryList[i].transform.localPosition=new Vector3(0,-1235-(75*i),0);
			}
		}

	}


	/// <summary>
	/// Called by a country row in the list. The object must carry a `CountryDetailCountryGroup`,
	/// whose `countryCode` becomes the selection. The highlight moves onto that row, and the right
	/// side is refreshed.
	/// </summary>
	public void CountryDetailCountryClicked(GameObject obj){
		selectedCountryDetailCountry=obj.GetComponent<CountryDetailCountryGroup>().countryCode;
		OBJ_CountryDetailCountryGroupHighlgiht.transform.position=obj.transform.position;
		UpdateCountryDetailRightSide();
	}

	/// <summary>
	/// The step is added only while the rate is below 1. Only the tax label is refreshed: the
	/// budget amount labels keep their old values until `OpenCDBudgetPanel` runs again.
	/// </summary>
	public void BudgetTaxUpButtonClicked(float percent){
		if(Database.instance.arCountryData[Database.instance.myCountryCode].taxRate<1){
			Database.instance.arCountryData[Database.instance.myCountryCode].taxRate+=percent;
		}
		L_BudgetTaxRate.text=LocalizationUI.GetItem("TaxRate")+" "+(Database.instance.arCountryData[Database.instance.myCountryCode].taxRate*100).ToString("N0")+"%";
	}

	/// <summary>
	/// The step is subtracted only while the rate is above 0.01, and only the tax label is
	/// refreshed.
	/// </summary>
	public void BudgetTaxDownButtonClicked(float percent){
		if(Database.instance.arCountryData[Database.instance.myCountryCode].taxRate>0.01f){
			Database.instance.arCountryData[Database.instance.myCountryCode].taxRate-=percent;
		}
		L_BudgetTaxRate.text=LocalizationUI.GetItem("TaxRate")+" "+(Database.instance.arCountryData[Database.instance.myCountryCode].taxRate*100).ToString("N0")+"%";
	}

	/// <summary>
	/// Flips the hold flag of one budget category, with `buttonCode` used as the `arBudget` index.
	/// Only the stored flag changes. `OpenCDBudgetPanel` reads it to decide which hold buttons to
	/// light.
	/// </summary>
	public void BudgetHoldButtonClicked(int buttonCode){
		if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[buttonCode].hold){
			Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[buttonCode].hold=false;
			
		}else{
			Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[buttonCode].hold=true;
		
		}
	}


	/// <summary>
	/// Clears every hold flag, then turns off every hold button. `DontRequireReceiver` keeps
	/// `SendMessage` from reporting an error for a button that has no `LightOff` handler.
	/// </summary>
	public void BudgetReleaseAllHolding(){
		for(int i=0;i<Database.instance.arCountryData[Database.instance.myCountryCode].arBudget.Length;i++){
			Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[i].hold=false;
		}
		for(int i=0;i<OBJ_BudgetShareHoldButton.Length;i++){
			OBJ_BudgetShareHoldButton[i].SendMessage("LightOff",SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Marked obsolete, so any caller gets a compiler warning. It adjusts the selected budget share
	/// by a fixed step and spreads the opposite change over the other unheld categories. It does
	/// nothing when no category is selected (-1) or when the selected one is held.
	/// </summary>
	[System.Obsolete]
	public void ShareArrowClickedOld(int buttonCode){
		if(selectedBudgetCode==-1){
			return;
		}

		//만약 현재 선택한 예산이 홀드되어 있으면 실행하지 않는다
		if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].hold){
			return;
		}

		//만약 예산 홀드 수가 6개이면 실행하지 못함 (나머지 하나도 홀드하면 예산 설정 불가능)
		int holdingCount=0;
		for(int i=0;i<7;i++){
			if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[i].hold){
				holdingCount++;
			}
		}
		// With six or more holds, at most the selected category would stay free, leaving nothing
		// to take up the change.
		if(holdingCount>=6){
			return;
		}

		// Builds the list of categories that absorb the change: all seven, minus the selected one
		// and any held ones. After the hold-count check, at least one always remains, so the later
		// division is by a nonzero count.
		List<int> tempList_Increase=new List<int>();
		for(int i=0;i<7;i++){
			tempList_Increase.Add(i);
		}
		tempList_Increase.Remove(selectedBudgetCode);
		tempList_Increase.RemoveAll(t=>{
			if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[t].hold){
				return true;
			}
			return false;
		});

		float share=0;//증감되는 수치
		float restShare=0;//선택한 예산 분야에서 실제로 증감된 수치

		// buttonCode 0–3 raise the share by 0.001, 0.01, 0.1 or 0.2, and 4–7 lower it by the same
		// amounts. The result is clamped to [0,1], and `restShare` keeps the change actually
		// applied.
		switch(buttonCode){
			case 0:
				share=0.001f;
				Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare+=share;
				// Example: a share of 0.95 raised by 0.1 becomes 1.05. It is clamped to 1, and
				// restShare becomes the overshoot, 0.05.
				if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare>1){
					restShare=Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare-1;
					Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare=1;
				}else{
					restShare=share;
				}
				break;
			case 1:
				share=0.01f;
				Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare+=share;
				if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare>1){
					restShare=Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare-1;
					Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare=1;
				}else{
					restShare=share;
				}
				break;
			case 2:
				share=0.1f;
				Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare+=share;
				if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare>1){
					restShare=Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare-1;
					Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare=1;
				}else{
					restShare=share;
				}
				break;
			case 3:
				share=0.2f;
				Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare+=share;
				if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare>1){
					restShare=Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare-1;
					Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare=1;
				}else{
					restShare=share;
				}
				break;
			case 4:
				share=-0.001f;
				float temp1=Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare;
				Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare+=share;
				// On a decrease that would go below zero, the share is set to 0 and restShare
				// becomes minus the old value. For example, 0.05 lowered by 0.1 gives restShare =
				// -0.05.
				if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare<0){
					restShare=-temp1;
					Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare=0;
				}else{
					restShare=share;
				}
				break;
			case 5:
				share=-0.01f;
				float temp2=Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare;
				Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare+=share;
				if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare<0){
					restShare=-temp2;
					Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare=0;
				}else{
					restShare=share;
				}
				break;
			case 6:
				share=-0.1f;
				float temp3=Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare;
				Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare+=share;
				if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare<0){
					restShare=-temp3;
					Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare=0;
				}else{
					restShare=share;
				}
				break;
			case 7:
				share=-0.2f;
				float temp4=Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare;
				Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare+=share;
				if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare<0){
					restShare=-temp4;
					Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[selectedBudgetCode].budgetShare=0;
				}else{
					restShare=share;
				}
				break;
		}

		// The applied change is split evenly and negated for the absorbing categories. For
		// example, restShare 0.05 over five categories gives each one -0.01.
		restShare/=tempList_Increase.Count;
		restShare*=-1;
		List<int> tempList_Reduce=new List<int>();
		List<int> tempList_Add=new List<int>();


		//3.증가 혹은 감소한 d를 나머지 예산분야들에 증감시키는 중, 만약 해당 예산분야의 예산 비율이 0 미만으로 떨어진다면, 떨어진 예산 비율만큼 증가시킨다.
		for(int i=0;i<tempList_Increase.Count;i++){
			// Categories that would leave [0,1] when the raw step `share` is added are moved out
			// of the absorbing list, into separate lists for going below 0 and above 1.
			if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[tempList_Increase[i]].budgetShare+share<0){
				tempList_Reduce.Add(tempList_Increase[i]);
				tempList_Increase.Remove(tempList_Increase[i]);
			}
		}
		for(int i=0;i<tempList_Increase.Count;i++){
			if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[tempList_Increase[i]].budgetShare+share>1){
				tempList_Add.Add(tempList_Increase[i]);
				tempList_Increase.Remove(tempList_Increase[i]);
			}
		}

		float restReduce=0;
		float restAdd=0;
		// `restAdd` sums how far each over-limit category would pass 1. `restReduce` sums each
		// under-limit category's share plus the step.
		for(int j=0;j<tempList_Add.Count;j++){
			restAdd+=Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[tempList_Add[j]].budgetShare+share-1;
		}
		for(int j=0;j<tempList_Reduce.Count;j++){
			restReduce+=Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[tempList_Reduce[j]].budgetShare+share;
		}
			

		// Each category in these two lists gets the average of its list's sum added to its share.
		for(int j=0;j<tempList_Add.Count;j++){
			Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[tempList_Add[j]].budgetShare+=restAdd/tempList_Add.Count;
		}
		for(int j=0;j<tempList_Reduce.Count;j++){
			Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[tempList_Reduce[j]].budgetShare+=restReduce/tempList_Reduce.Count;
		}


		// The remaining absorbing categories get the split amount, each clamped back into [0,1].
		// The share label and the share graph are then redrawn.
		for(int i=0;i<tempList_Increase.Count;i++){
			Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[tempList_Increase[i]].budgetShare+=restShare;
			if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[tempList_Increase[i]].budgetShare<0){
				Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[tempList_Increase[i]].budgetShare=0;
			}
			if(Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[tempList_Increase[i]].budgetShare>1){
				Database.instance.arCountryData[Database.instance.myCountryCode].arBudget[tempList_Increase[i]].budgetShare=1;
			}
		}

		UpdateBudgetShareLabel();
		UpdateBudgetShareGraph();
	}
	

}

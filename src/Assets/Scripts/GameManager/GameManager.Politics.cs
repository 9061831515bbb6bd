/*
 * Builds and runs the politics window and the military tech tab of the GameManager. The Init
 * methods look up scene objects with GameObject.Find, which only finds active objects, so they
 * must run while everything is still active and they hide the panels last. They also instantiate
 * one prefab row per political system, language, law and tech code, and cache the labels that the
 * Open methods fill. OpenPoliticsWindow clears gameIsRunning and swaps the map camera and basic UI
 * for the window; ClosePoliticsWindow turns them back. Law figures come from the player's country
 * in Database.instance.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
	// 매일 틱(MonitorCoroutine)이 읽는 정적 참조
	public static GameManager main;
	/// <summary>
	/// Reads through main, so it fails with a NullReferenceException until some GameManager has run
	/// OnEnable.
	/// </summary>
	public static float days { get { return main.daySinceStart; } }

	void OnEnable()
	{
		// Each enable overwrites main, so if more than one GameManager is enabled the last one
		// wins.
		main = this;
	}

	// 매일 틱: 법/경제/예산 (MonitorCoroutine 한 바퀴 = 123개국)
	IEnumerator UpdateLawsCo()
	{
		while (true)
			yield return MonitorCoroutine();
	}

	#region 정치 윈도우
	void InitPoliticsWindow()
	{
		OBJ_PoliticsWindow = GameObject.Find("PoliticsWindow");
		OBJ_PoliticsTabSelectedEmp = GameObject.Find("PolTabSelectedEmp");
		// Title texts are set once here; the number labels beside them are refreshed by
		// OpenPoliticsWindow.
		GameObject.Find("PolBudgetTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("MilitaryBudget");
		GameObject.Find("PolScLvTitle").GetComponent<UILabel>().text = LocalizationUI.GetItem("ScienceLevel");
		L_PolMilitaryBudget = GameObject.Find("PolBudgetNum").GetComponent<UILabel>();
		L_PolScienceLevel = GameObject.Find("PolScLvNum").GetComponent<UILabel>();

		OBJ_ScienceLevelShowerPolitics = GameObject.Find("ScienceLevelShowerPol");
		L_ScienceLevelShowerPolitics = GameObject.Find("ScienceLevelShowerPolLabel").GetComponent<UILabel>();
		OBJ_ScienceLevelShowerPolitics.SetActive(false);

		// 정치 체제 탭
		OBJ_PoliticalSystemPanel = GameObject.Find("PoliticalSystemPanel");
		OBJ_PoliticalSystemView = GameObject.Find("PSystemView");
		L_PolMine = GameObject.Find("PolMineTitle").GetComponent<UILabel>();
		L_PolMineEffect = GameObject.Find("PolMineEffect").GetComponent<UILabel>();
		// n is the running row index that drives the vertical layout; it is reset before each
		// list.
		int n = 0;
		foreach (int psCode in LocalizationUI.dicPoliticalSystemName.Keys)
		{
			GameObject ps = Instantiate(PREF_PoliticalSystemGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
			ps.transform.parent = OBJ_PoliticalSystemView.transform;
			ps.transform.localScale = Vector3.one;
			// Rows stack downward 145 units apart from y = 308 (308, 163, 18, ...), in the order
			// the dictionary enumerates its keys.
			ps.transform.localPosition = new Vector3(0, 308 - 145 * n++, 0);
			ps.transform.Find("PSystemName").GetComponent<UILabel>().text = LocalizationUI.dicPoliticalSystemName[psCode];
			ps.transform.Find("PSystemText").GetComponent<UILabel>().text = LocalizationUI.dicPoliticalSystemData[psCode];
			// Each adopt button carries its own system code, so its click can tell which system
			// was chosen.
			ps.transform.Find("PSystemAdoptButton").GetComponent<PoliticalSystemAdoptButton>().psCode = psCode;
		}

		// 공용어 탭
		OBJ_LangSelectionPanel = GameObject.Find("LangSelectionPanel");
		OBJ_LangView = GameObject.Find("LangView");
		OBJ_LangUserView = GameObject.Find("LangUseView");
		L_LangUseCountryTop = GameObject.Find("LangUseCountryTop").GetComponent<UILabel>();
		L_LangSelectionLeftTitle = GameObject.Find("LangSelectionLeftTitle").GetComponent<UILabel>();
		n = 0;
		foreach (int langCode in LocalizationUI.dicLanguageName.Keys)
		{
			GameObject lg = Instantiate(PREF_LangGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
			lg.transform.parent = OBJ_LangView.transform;
			lg.transform.localScale = Vector3.one;
			// Language rows are 58 units apart from y = 292: 292, 234, 176, and so on.
			lg.transform.localPosition = new Vector3(0, 292 - 58 * n++, 0);
			lg.transform.Find("LangName").GetComponent<UILabel>().text = LocalizationUI.GetLangByCode(langCode);
			lg.GetComponent<LangGroup>().langCode = langCode;
		}
		// A pool of 123 rows is made once and kept hidden in listLangUseGroup; they get no
		// position here.
		for (int i = 0; i < 123; i++)
		{
			GameObject lu = Instantiate(PREF_LangUseGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
			lu.transform.parent = OBJ_LangUserView.transform;
			lu.transform.localScale = Vector3.one;
			lu.SetActive(false);
			listLangUseGroup.Add(lu);
		}

		// 국내법 탭
		OBJ_DomesticLawPanel = GameObject.Find("DomesticLawPanel");
		OBJ_DomesticLawView = GameObject.Find("DomesticLawView");
		L_DomesticLawTotalPointTitle = GameObject.Find("LawTotalPointTitle").GetComponent<UILabel>();
		L_DomesticLawTotalPointTax = GameObject.Find("LawTotalPointTax").GetComponent<UILabel>();
		L_DomesticLawTotalPointSatbility = GameObject.Find("LawTotalPointStability").GetComponent<UILabel>();
		L_DomesticLawTotalPointPopulation = GameObject.Find("LawTotalPointPopulation").GetComponent<UILabel>();
		L_DomesticLawTotalPointDictatorship = GameObject.Find("LawTotalPointDictatorship").GetComponent<UILabel>();
		L_DomesticLawTotalPointTitle.text = LocalizationUI.GetItem("Effect");
		// One row per entry in the player's lawData; the index i doubles as the law code, so
		// dicLawName and StaticData.dicLawData need an entry for every index from 0 to Length - 1.
		for (int i = 0; i < Database.instance.arCountryData[Database.instance.myCountryCode].lawData.Length; i++)
		{
			GameObject lw = Instantiate(PREF_LawGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
			lw.transform.parent = OBJ_DomesticLawView.transform;
			lw.transform.localScale = Vector3.one;
			lw.transform.localPosition = new Vector3(0, 308 - 100 * i, 0);
			lw.GetComponent<DomesticLawGroup>().lawCode = i;
			lw.transform.Find("LawName").GetComponent<UILabel>().text = LocalizationUI.dicLawName[i];
			Database.stLawData law = StaticData.dicLawData[i];
			// The eight effects in fixed order, each as legal value then illegal value: tax,
			// stability, population, dictatorship point; value k goes to the label LawNum k.
			int[] values = { law.taxPositive, law.taxNegative, law.stabilityPositive, law.stabilityNegative, law.populationPositive, law.populationNegative, law.dictatorPointPositive, law.dictatorPointNegative };
			for (int k = 0; k < values.Length; k++)
				lw.transform.Find("LawNum" + k.ToString()).GetComponent<UILabel>().text = values[k].ToString("+0;-0;0");
		}

		// Panels are hidden only after every Find above, since Find cannot reach inactive objects.
		OBJ_PoliticalSystemPanel.SetActive(false);
		OBJ_LangSelectionPanel.SetActive(false);
		OBJ_DomesticLawPanel.SetActive(false);
		OBJ_PoliticsWindow.SetActive(false);
	}

	void OpenPoliticsWindow()
	{
		OnCloseWindowEvent2.Invoke();
		// Budget in millions with up to two decimals: 12,345,678 becomes "M$ 12.35".
		L_PolMilitaryBudget.text = "M$ " + (Database.instance.arCountryData[Database.instance.myCountryCode].availableMilitaryBudget * 0.000001).ToString("#,#0.##");
		L_PolScienceLevel.text = Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevel.ToString();

		// gameIsRunning stays false until ClosePoliticsWindow sets it back.
		gameIsRunning = false;
		CloseCountryInformationWindow();
		MCamera.gameObject.SetActive(false);
		OBJ_BasicUI.SetActive(false);
		OBJ_PoliticsWindow.SetActive(true);
		OBJ_PoliticsTabSelectedEmp.transform.localPosition = new Vector3(-811f, 354.6f, 0f);
		OpenPoliticalSystemTab();
	}

	/// <summary>
	/// Restores the game view without remembering what was open before: it always reopens the
	/// country information window, runs OpenRBG2 and closes the attack window.
	/// </summary>
	public void ClosePoliticsWindow()
	{
		gameIsRunning = true;
		OpenCountryInformationWindow();
		OpenRBG2();
		CloseAttackWindow();
		MCamera.gameObject.SetActive(true);
		OBJ_BasicUI.SetActive(true);
		OBJ_PoliticsWindow.SetActive(false);
	}

	void OpenDomesticLawPanel()
	{
		OBJ_LangSelectionPanel.SetActive(false);
		OBJ_PoliticalSystemPanel.SetActive(false);
		OBJ_DomesticLawPanel.SetActive(true);
		OBJ_DomesticLawView.GetComponent<UIScrollView>().ResetPosition();

		// Each row maps to lawData through its own lawCode, not its child index; every child of
		// the view must carry a DomesticLawGroup.
		for (int i = 0; i < OBJ_DomesticLawView.transform.childCount; i++)
		{
			DomesticLawGroup dg = OBJ_DomesticLawView.transform.GetChild(i).GetComponent<DomesticLawGroup>();
			dg.SetLegalOrIllegal(Database.instance.arCountryData[Database.instance.myCountryCode].lawData[dg.lawCode].isLegal);
		}

		UpdateDomesticLawTotalPoints();
	}

	// 합법이면 Positive, 불법이면 Negative (UpdateLawsCo와 같은 합산)
	void UpdateDomesticLawTotalPoints()
	{
		// Example: a legal law with taxPositive 3 plus an illegal one with taxNegative -1 give
		// "+2". These sums use the country's lawData values, while the row figures use
		// StaticData.dicLawData.
		int tax = 0, stability = 0, population = 0, dictator = 0;
		Database.stLawData[] laws = Database.instance.arCountryData[Database.instance.myCountryCode].lawData;
		for (int i = 0; i < laws.Length; i++)
		{
			tax += laws[i].isLegal ? laws[i].taxPositive : laws[i].taxNegative;
			stability += laws[i].isLegal ? laws[i].stabilityPositive : laws[i].stabilityNegative;
			population += laws[i].isLegal ? laws[i].populationPositive : laws[i].populationNegative;
			dictator += laws[i].isLegal ? laws[i].dictatorPointPositive : laws[i].dictatorPointNegative;
		}

		L_DomesticLawTotalPointTax.text = LocalizationUI.GetItem("TaxRate") + " : " + tax.ToString("+0;-0;0");
		L_DomesticLawTotalPointSatbility.text = LocalizationUI.GetItem("CountryStability") + " : " + stability.ToString("+0;-0;0");
		L_DomesticLawTotalPointPopulation.text = LocalizationUI.GetItem("Population") + " : " + population.ToString("+0;-0;0");
		L_DomesticLawTotalPointDictatorship.text = LocalizationUI.GetItem("DictatorshipPoint") + " : " + dictator.ToString("+0;-0;0");
	}

	// 정치 체제 설명(여러 줄)을 한 줄로
	string GetPolEffectString_Horizontal(int psCode)
	{
		// Splitting on both CR and LF and dropping empty entries turns "A\r\nB" into "A, B" rather
		// than "A, , B".
		return string.Join(", ", LocalizationUI.dicPoliticalSystemData[psCode].Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
	}

	public void OpenScienceLevelShowerPolitics()
	{
		// Shows the stacked points against the next level's cost, 400 + 100 × scienceLevel: level
		// 3 with 250.6 points reads "+1p : 251/700", the "0" format rounding.
		L_ScienceLevelShowerPolitics.text = "+1p : " + Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevelPointStacked.ToString("0") + "/" + (400 + Database.instance.arCountryData[Database.instance.myCountryCode].scienceLevel * 100).ToString();

		// Each call starts a new timer without stopping an older one, so a second open may be
		// hidden early by the first timer.
		StartCoroutine(ScienceLevelShowerPoliticsCo());
	}

	IEnumerator ScienceLevelShowerPoliticsCo()
	{
		OBJ_ScienceLevelShowerPolitics.SetActive(true);
		yield return new WaitForSeconds(5f);
		OBJ_ScienceLevelShowerPolitics.SetActive(false);
	}

	public void CloseScienceLevelShowerPolitics()
	{
		// Hides at once; a running ScienceLevelShowerPoliticsCo is not stopped and later sets it
		// inactive again.
		OBJ_ScienceLevelShowerPolitics.SetActive(false);
	}
	#endregion

	#region 군사 윈도우 - 기술 탭
	void InitTechTab()
	{
		OBJ_TechPanel = GameObject.Find("TechPanel");
		OBJ_TechInnerTab0 = GameObject.Find("TechInnerTab0");
		OBJ_TechInnerTab1 = GameObject.Find("TechInnerTab1");
		OBJ_TechInnerTab2 = GameObject.Find("TechInnerTab2");
		OBJ_TechInnerTab3 = GameObject.Find("TechInnerTab3");
		OBJ_TechInnerTab4 = GameObject.Find("TechInnerTab4");
		OBJ_TechView0 = GameObject.Find("TechView0");
		OBJ_TechView1 = GameObject.Find("TechView1");
		OBJ_TechView2 = GameObject.Find("TechView2");
		OBJ_TechView3 = GameObject.Find("TechView3");
		OBJ_TechView4 = GameObject.Find("TechView4");
		OBJ_TechInnerTabHighlight = GameObject.Find("TechInnerTabHighlight");

		// 배열 칸 = OpenTechPanel/UpdateTechDetail의 인덱스 (-1 : 빈 칸)
		InitTechGroups(OBJ_TechView0, new int[] { 100, 101, 102, 103, 104, 105, 107 }, out L_TechDetail100, out L_TechReq100, out L_TechLevel100);
		InitTechGroups(OBJ_TechView1, new int[] { 200, 201, 202, 203, 204, 205 }, out L_TechDetail200, out L_TechReq200, out L_TechLevel200);
		InitTechGroups(OBJ_TechView2, new int[] { 300, 301, 302, 303 }, out L_TechDetail300, out L_TechReq300, out L_TechLevel300);
		// The -1 leaves slot 0 empty, so 401 and 402 take slots 1 and 2, and the slot 0 entries of
		// the three 400 label arrays stay null.
		InitTechGroups(OBJ_TechView3, new int[] { -1, 401, 402 }, out L_TechDetail400, out L_TechReq400, out L_TechLevel400);
		dicTechActivation[401] = true;
		dicTechActivation[402] = true;

		// 핵 개발 탭
		L_TechNuclearTitle = GameObject.Find("TechNuclearTitle").GetComponent<UILabel>();
		L_TechNuclearText = GameObject.Find("TechNuclearText").GetComponent<UILabel>();
		L_TechNuclearRequiredTechPoint = GameObject.Find("TechNuclearReqPoint").GetComponent<UILabel>();
		L_TechNuclearDevelopmentCost = GameObject.Find("TechNuclearCost").GetComponent<UILabel>();
		L_TechNuclearProgressTitle = GameObject.Find("TechNuclearProgressTitle").GetComponent<UILabel>();
		L_TechNuclearRemainingTime = GameObject.Find("TechNuclearRemainingTime").GetComponent<UILabel>();
		SL_TechNuclearProgress = GameObject.Find("TechNuclearProgress").GetComponent<UISlider>();
		L_TechNuclearProgressPercent = GameObject.Find("TechNuclearProgressPercent").GetComponent<UILabel>();
		OBJ_TechNuclearResearchButton = GameObject.Find("TechNuclearResearchButton");
		OBJ_TechNuclearCancelButton = GameObject.Find("TechNuclearCancelButton");
		OBJ_TechNuclearDenuclearizationButton = GameObject.Find("TechNuclearDenuclearizationButton");
		OBJ_TechNuclearProgramAskPanel = GameObject.Find("TechNuclearProgramAskPanel");
		// Found first and hidden second, because Find cannot locate it once it is inactive.
		OBJ_TechNuclearProgramAskPanel.SetActive(false);
		InitDenuclearizationAskPanel();

		OBJ_TechPanel.SetActive(false);
	}

	/// <summary>
	/// Each label array matches techCodes index for index; a negative code gets no row and null
	/// labels but still takes its vertical slot. Rows are 160 apart from y = 308: 308, 148, -12.
	/// </summary>
	void InitTechGroups(GameObject view, int[] techCodes, out UILabel[] details, out UILabel[] reqs, out UILabel[] levels)
	{
		details = new UILabel[techCodes.Length];
		reqs = new UILabel[techCodes.Length];
		levels = new UILabel[techCodes.Length];
		for (int i = 0; i < techCodes.Length; i++)
		{
			if (techCodes[i] < 0)
				continue;
			GameObject tg = Instantiate(PREF_TechGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));
			tg.transform.parent = view.transform;
			tg.transform.localScale = Vector3.one;
			tg.transform.localPosition = new Vector3(0, 308 - 160 * i, 0);
			tg.GetComponent<MilitaryTechGroup>().techCode = techCodes[i];
			tg.transform.Find("MTechTitle").GetComponent<UILabel>().text = LocalizationUI.dicTechName[techCodes[i]];
			details[i] = tg.transform.Find("MTechDetail").GetComponent<UILabel>();
			reqs[i] = tg.transform.Find("MTechReqPointLabel").GetComponent<UILabel>();
			levels[i] = tg.transform.Find("MTechLevelLabel").GetComponent<UILabel>();
		}
	}
	#endregion
}

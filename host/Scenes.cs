using System;
using UnityEngine;

// What each scene holds for the code to find: the managers, and the objects the code walks that no scene file holds.
static class Scenes
{
	const float EarthRadius = 5f;

	// Latitude and longitude of each country's capital, by country code 0..122: where the earth mesh puts the country.
	static readonly float[] capitals = {
		39.9f,116.4f, 37.6f,127f, 39f,125.7f, 35.7f,139.7f, 47.9f,106.9f, 25f,121.5f, 21f,105.8f, 13.8f,100.5f, 14.6f,121f, -6.2f,106.8f,
		3.1f,101.7f, 1.3f,103.8f, 19.8f,96.1f, 11.6f,104.9f, 28.6f,77.2f, 33.7f,73f, 23.8f,90.4f, 6.9f,79.9f, 27.7f,85.3f, 34.5f,69.2f,
		51.2f,71.4f, 41.3f,69.2f, 42.9f,74.6f, 38.6f,68.8f, 41.7f,44.8f, 40.2f,44.5f, 40.4f,49.9f, 35.7f,51.4f, 33.3f,44.4f, 24.7f,46.7f,
		39.9f,32.9f, 31.8f,35.2f, 33.5f,36.3f, 31.9f,35.9f, 24.5f,54.4f, 15.4f,44.2f, 23.6f,58.4f, 29.4f,48f, 25.3f,51.5f, 33.9f,35.5f,
		55.8f,37.6f, 50.5f,30.5f, 53.9f,27.6f, 52.2f,21f, 50.1f,14.4f, 47.5f,19f, 42.7f,23.3f, 44.4f,26.1f, 48.1f,17.1f, 47f,28.9f,
		51.5f,-0.1f, 48.9f,2.4f, 52.5f,13.4f, 52.4f,4.9f, 50.8f,4.4f, 46.9f,7.4f, 48.2f,16.4f, 53.3f,-6.3f, 59.3f,18.1f, 59.9f,10.8f,
		60.2f,24.9f, 55.7f,12.6f, 41.9f,12.5f, 40.4f,-3.7f, 38.7f,-9.1f, 38f,23.7f, 44.8f,20.5f, 45.8f,16f, 43.9f,18.4f, 35.2f,33.4f,
		-15.8f,-47.9f, -34.6f,-58.4f, -33.4f,-70.7f, 4.7f,-74.1f, -12f,-77f, 10.5f,-66.9f, -0.2f,-78.5f, -16.5f,-68.1f, -25.3f,-57.6f, -34.9f,-56.2f,
		23.1f,-82.4f, 14.6f,-90.5f, 9f,-79.5f, 18.5f,-69.9f, 14.1f,-87.2f, 12.1f,-86.3f, 9.9f,-84.1f, 13.7f,-89.2f, 18f,-76.8f, 18.6f,-72.3f,
		38.9f,-77f, 45.4f,-75.7f, 19.4f,-99.1f, 30f,31.2f, 32.9f,13.2f, 36.8f,3.1f, 34f,-6.8f, 36.8f,10.2f, 15.6f,32.5f, 9.1f,7.5f,
		5.6f,-0.2f, 14.7f,-17.5f, 6.8f,-5.3f, 12.6f,-8f, -4.3f,15.3f, 3.8f,11.5f, -8.8f,13.2f, 12.1f,15f, 9f,38.7f, -1.3f,36.8f,
		-6.2f,35.7f, 0.3f,32.6f, 2f,45.3f, -18.9f,47.5f, -25.7f,28.2f, -17.8f,31f, -26f,32.6f, -15.4f,28.3f, -24.6f,25.9f, -22.6f,17.1f,
		-35.3f,149.1f, -41.3f,174.8f, -9.4f,147.2f };

	// The Lobby's windows and what they hold: the code shows the selected country's group through the name's parent,
	// and each window's labels and lists show and hide with it.
	static readonly string[] lobbyWindows = {
		"CountrySelectPanel/RightSelectedGroup/RightSelectedName", "CountrySelectPanel/RightSelectedGroup/RightSelectedFlag",
		"CountrySelectPanel/DifficultyCurrentLevel", "CountrySelectPanel/SCView", "TutorialSelectionWindow/TutorialSelectionTitle",
		"CustomWindow/NameChangePanel/CustomCountryView", "CustomWindow/NameChangePanel/ChangeSelectedName",
		"CustomWindow/NameChangePanel/NameChangeOriginalName", "CustomWindow/NameChangePanel/ChangeIntoInput",
		"CustomWindow/FlagChangePanel/CustomCountryFlagView", "CustomWindow/FlagChangePanel/FlagChangeFolderView",
		"CustomWindow/FlagChangePanel/FlagChangePathLabel", "CustomWindow/FlagChangePanel/FlagChangeOriginalFlagName",
		"LobbySettingsWindow/SettingsSoundView/SettingsGroup100", "LobbySettingsWindow/SettingsSoundView/SettingsGroup101",
		"LobbySettingsWindow/SettingsCreditView", "LanguageChangePopupPanel/LangChangeText",
		"VictoryConditonHelpPanel/VictoryHelpTopTitle", "DifficultyHelpPanel/DifficultyHelpTopTitle", "LoadWindow/LoadDataList" };

	public static void Register()
	{
		Engine.RegisterScene("Lobby", () =>
		{
			Camera("Main Camera");
			new GameObject("ResourceObject").AddComponent<LobbyResourceObject>();
			Earth();
			foreach (string path in lobbyWindows) GameObject.Find(path);
			for (int i = 0; i <= 10; i++) GameObject.Find("LobbySettingsWindow/SettingsGraphicsView/SettingsGroup" + i);
			for (int i = 0; i <= 10; i++) GameObject.Find("LobbySettingsWindow/SettingsLanguageView/SettingsGroup" + (200 + i));
			new GameObject("LobbyManager").AddComponent<LobbyManager>();
		});
		Engine.RegisterScene("Loading", () => new GameObject("LoadingSceneManager").AddComponent<LoadingSceneManager>());
		Engine.RegisterScene("InGame", () =>
		{
			Camera("Main Camera");
			Earth();
			var gm = new GameObject("GameManager") { tag = "GameManager" };
			var ro = gm.AddComponent<ResourceObject>();
			// The part prefabs, indexed by part number 1..10 as GetPartPrefabByCode reads them.
			ro.PREF_MS_WarHead = new GameObject[11];
			ro.PREF_MS_FuelBody = new GameObject[11];
			ro.PREF_MS_Engine = new GameObject[11];
			// The budget panel holds its pie graph; the science level showers and the universal popup hold their labels.
			GameObject.Find("CDBudgetPanel/CDBudgetGraph");
			new GameObject("ScienceLevelShowerCD").transform.Find("ScienceLevelShowerCDLabel");
			new GameObject("ScienceLevelShowerPol").transform.Find("ScienceLevelShowerPolLabel");
			new GameObject("UniversalPopupWindow").transform.Find("UPopText");
			// The toasts, the save list, the end windows and the tutorial panel hold their labels; the tutorial's next button.
			foreach (string path in new[] { "WrongWindow/WrongLabel", "WrongWindowUI/WrongLabelUI", "SaveLoadWindow/SettingsSavePanel/SaveView",
				"VictoryWindow/VictoryLabel", "LoseWindow/LoseLabel", "TutorialPanel/TutorialText" }) GameObject.Find(path);
			GameObject.Find("TutorialPanel/TutorialNextButton").AddComponent<TutorialNextButton>();
			// The diplomatic window: its panels and labels, the treaty category buttons (types 0, 1, 2, 3, 6) and the help panel's okay button,
			// which closes its parent; the negotiation, intelligence, occupation and ask windows hold their labels.
			foreach (string path in new[] { "DiplomaticWindow/IntlTreatyPanel/TreatyStatus", "DiplomaticWindow/IntlTreatyPanel/TreatyExitSet/TreatyExitSubTitleBack2",
				"DiplomaticWindow/DiFriendshipPanel/DiFBack2/DiFriendshipView2", "DiplomaticWindow/DiIntelligencePanel/DiSpyProfileLabel",
				"DiplomaticWindow/DiAssistancePanel/DiAssistanceRightView", "DiplomaticWindow/DiInvestmentPanel/DiInvestmentRightGroup/DiInvestmentBalanceLabel",
				"DiplomaticWindow/DiHelpPanel/DiHelpText", "TreatyExitAskPanel/TreatyExitAskText", "HireSpyAskPanel/HireSpyAskText",
				"InvestmentBuyAskPanel/InvestBuyAskText", "InvestmentSellAskPanel/InvestSellAskText", "NegotiationSuggestionWindow/NegSugTabOpponentName",
				"NegotiationSuggestionWindow/NegSucSuccessRateLabel", "NegotiationSuggestionWindow/NegReparationPopupTool/NegReparationRateLabel",
				"NegotiationPopupPanel/NPName", "NegotiationPopupPanel/NPText", "IntelligenceNoticePanel/IntelligenceNoticeText",
				"IntelligenceCheckDetailPanel/IntelligenceCheckDetailText", "OccupationSelectWindow/OccText", "OccupationDescriptionWindow/OCCRightText",
				"IndependenceAskPanel/IndependenceAskText" }) GameObject.Find(path);
			foreach (int t in new[] { 0, 1, 2, 3, 6 }) GameObject.Find("DiplomaticWindow/IntlTreatyPanel/TreatyCateButton" + t).AddComponent<TreatyCategoryButton>().treatyCode = t;
			GameObject.Find("DiplomaticWindow/DiHelpPanel/IntelligencHelpOkayButton").AddComponent<IntelligencHelpOkayButton>();
			var game = gm.AddComponent<GameManager>();
			// The law row prefab: the row and its change button (the button finds the row as its parent).
			game.PREF_LawGroup = Engine.CreateAsset("PREF_LawGroup");
			game.PREF_LawGroup.AddComponent<DomesticLawGroup>();
			game.PREF_LawGroup.transform.Find("DomesticLawChangeButton").gameObject.AddComponent<DomesticLawChangeButton>();
			// The military window holds its labels, cards and popups; the missile card prefab holds its order, activate and detail buttons,
			// the tech group its arrows and apply button, the satellite group its produce and dispose buttons.
			foreach (string path in new[] { "MilitaryWindow/MMBudgetNum", "MilitaryWindow/MMTechPointNum", "MilitaryWindow/MilitaryManagePanel/MilitaryManageView",
				"MilitaryWindow/MilitaryMissileDetailPanel/MMissileDetailName", "MilitaryWindow/TechPointShower/TechPointShowerLabel",
				"MilitaryWindow/ScienceLevelShowerMilitary/ScienceLevelShowerMilitaryLabel" }) GameObject.Find(path);
			game.PREF_MissileManageObject = Engine.CreateAsset("PREF_MissileManageObject");
			game.PREF_MissileManageObject.AddComponent<MilitaryManageObject>();
			game.PREF_MissileManageObject.transform.Find("MMWaitOrderButton").gameObject.AddComponent<MilitaryManageObjectButton>().left = true;
			game.PREF_MissileManageObject.transform.Find("MMWaitActiveButton").gameObject.AddComponent<MilitaryManageObjectButton>().left = false;
			game.PREF_MissileManageObject.transform.Find("MMDetailOpenButton").gameObject.AddComponent<MMDetailOpenButton>();
			game.PREF_TechGroup = Engine.CreateAsset("PREF_TechGroup");
			game.PREF_TechGroup.AddComponent<MilitaryTechGroup>();
			game.PREF_TechGroup.transform.Find("MTechUpButton").gameObject.AddComponent<MilitaryTechArrowButton>().isUp = true;
			game.PREF_TechGroup.transform.Find("MTechDownButton").gameObject.AddComponent<MilitaryTechArrowButton>().isUp = false;
			game.PREF_TechGroup.transform.Find("MTechApplyButton").gameObject.AddComponent<MilitaryTechApplyButton>();
			game.PREF_SatelliteGroup = Engine.CreateAsset("PREF_SatelliteGroup");
			game.PREF_SatelliteGroup.AddComponent<ArtificialSatelliteGroup>();
			game.PREF_SatelliteGroup.transform.Find("MilitarySatelliteProduceButton").gameObject.AddComponent<ArtificialSatelliteProductionButton>();
			game.PREF_SatelliteGroup.transform.Find("MilitarySatelliteDisposeButton").gameObject.AddComponent<ArtificialSatelliteDisposeButton>();
			// The satellite launch: its clip ends (5 s) with the event LaunchFinished.
			game.PREF_SatelliteStart = Engine.CreateAsset("PREF_SatelliteStart");
			game.PREF_SatelliteStart.AddComponent<SatelliteStartScript>();
			game.PREF_SatelliteStart.AddComponent<Animation>().clip = new AnimationClip { events = new[] { new AnimationEvent { time = 5f, functionName = "LaunchFinished" } } };
			// The country information, search, attack and attack base windows hold their labels, the overseas weapon window its lists;
			// the overseas missile card prefab holds its withdraw button (the button reads the card as its parent).
			foreach (string path in new[] { "CountryInfoWindow/CIName", "CountryInfoWindow/CIText", "SearchWindow/SWCountryName",
				"AttackWindow/AttackWindowLeft/ATSlotGroup0/ATSlotName0", "AttackWindow/AttackWindowLeft/ATSlotGroup0/ATSlotCount0",
				"AttackWindow/ATTargetShow/ATTargetShowLabel", "AttackWindow/AttackWindowLeftOverseas/ATBaseCurrentLocationLabel",
				"AttackWindow/AttackWindowLeftOverseas/ATSlotGroupOverseas0/ATSlotCountOverseas0", "ATLocationWindow/ATLTitle",
				"OverseasWeaponWindow/InstalledMissilesMainlandView", "OverseasWeaponWindow/InstalledMissilesOverseasView" }) GameObject.Find(path);
			game.PREF_OverseasMissileGroup = Engine.CreateAsset("PREF_OverseasMissileGroup");
			game.PREF_OverseasMissileGroup.transform.Find("IMDiscardButton").gameObject.AddComponent<InstalledMissilesOverseasGroupButton>();
			// The negotiation offer rows: the label first (child 0); an added offer holds its remove button (the button reads the offer as its parent).
			game.PREF_NegotiationSuggestionAddingObject = Engine.CreateAsset("PREF_NegotiationSuggestionAddingObject");
			game.PREF_NegotiationSuggestionAddingObject.AddComponent<NegotiationSuggestionAddingObject>().transform.Find("NegSugAddObjectLabel");
			game.PREF_NegotiationSuggestAddedOfferObject = Engine.CreateAsset("PREF_NegotiationSuggestAddedOfferObject");
			game.PREF_NegotiationSuggestAddedOfferObject.AddComponent<NegotiationSuggestionAddedOfferObject>().transform.Find("NegAddedOfferName");
			game.PREF_NegotiationSuggestAddedOfferObject.transform.Find("NegSugXButton").gameObject.AddComponent<NegotiationSuggestionXButton>();
		});
	}

	static void Camera(string name) => new GameObject(name) { tag = "MainCamera" }.AddComponent<Camera>();

	static Vector3 OnEarth(float lat, float lon)
	{
		double la = lat * Math.PI / 180, lo = lon * Math.PI / 180;
		return new Vector3((float)(Math.Cos(la) * Math.Cos(lo)), (float)Math.Sin(la), (float)(Math.Cos(la) * Math.Sin(lo))) * EarthRadius;
	}

	// The earth: one child per country carrying its code, with its missile points (child 0), centre (child 1) and border vertices (child 2).
	static void Earth()
	{
		Transform earth = new GameObject("Earth_Optimize").transform;
		for (int i = 0; i < 123; i++)
		{
			float lat = capitals[i * 2], lon = capitals[i * 2 + 1];
			Transform country = Child(earth, "Country" + i, OnEarth(lat, lon));
			country.gameObject.AddComponent<MeshRenderer>();
			country.gameObject.AddComponent<CountryCollider>().code = i;
			Transform points = Child(country, "MissilePoints", OnEarth(lat, lon));
			for (int j = 0; j < 3; j++)
			{
				Transform p = Child(points, "MissilePoint" + j, OnEarth(lat + j * 0.3f, lon - j * 0.3f));
				p.gameObject.tag = "CountryCollider";
				p.gameObject.layer = LayerMask.NameToLayer("Country");
			}
			Child(Child(country, "CenterGroup", OnEarth(lat, lon)), "Center", OnEarth(lat, lon));
			Transform vertices = Child(country, "Vertices", OnEarth(lat, lon));
			for (int j = 0; j < 4; j++) Child(vertices, "Vertex" + j, OnEarth(lat + (j % 2 == 0 ? 1 : -1), lon + (j < 2 ? 1 : -1)));
		}
	}

	static Transform Child(Transform parent, string name, Vector3 position)
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent;
		t.position = position;
		return t;
	}
}

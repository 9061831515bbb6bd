/*
 * Runs the lobby scene. Awake restores the saved settings or creates defaults, loads the localized
 * UI strings and country names for the active language, and adds the lobby audio sources. Start
 * then finds the scene objects, builds each panel and hides it. The public handler methods move
 * between the start page and the country-selection, custom name/flag, load, tutorial and settings
 * screens, and most screen switches happen behind a fade of one shared overlay sprite. Choices are
 * passed on through StaticData fields and through ES3 files for settings, difficulty, custom names
 * and flag changes. The new-game, tutorial and load paths all end by loading the Loading scene.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using UnityEngine.UI;

/// <summary>
/// Awake must finish before Start, because every Init method reads labels from dicLocalizaionUI by
/// key and indexes the country names that Awake fills in. A key missing from the CSV makes the
/// dictionary lookup throw.
/// </summary>
public class LobbyManager : MonoBehaviour
{
	/// <summary>
	/// Instantiated by Awake only when the scene has no object named StaticData. Returning to the
	/// lobby therefore reuses the existing object instead of creating a second copy.
	/// </summary>
	public GameObject PREF_StaticData;
	/// <summary>
	/// Applied to every Earth mesh in Start and to every country mesh when a country is picked.
	/// Mat_Selected then goes onto the single chosen country.
	/// </summary>
	public Material Mat_Normal;
	public Material Mat_Selected;

	private GameObject OBJ_Earth;
	/// <summary>
	/// Receives the click count and the world position that the camera pivot should move toward
	/// when a country row is clicked.
	/// </summary>
	LobbyCamPivotScript lobbyCamPivotScript;
	private GameObject OBJ_EarthCamera;

	private GameObject OBJ_StartPagePanel;

	private GameObject OBJ_PhaseOutGroup;
	/// <summary>
	/// The first child of PhaseOutGroup. Its alpha is tweened from 0 to 1 and back around each
	/// screen change so that panels can be swapped while it fully covers them.
	/// </summary>
	private UISprite S_PhaseOutBack;

	private GameObject OBJ_LobbyBack;
	private UI2DSprite S_MainTitle;

	private GameObject OBJ_CountrySelectionPanel;
	public GameObject PREF_CountrySelectionGroup;
	private GameObject OBJ_ContinentEmp;
	private GameObject OBJ_SubContinentEmp;
	/// <summary>
	/// Marker moved onto the chosen country row. It is shown only while the sub-continent on screen
	/// equals lastSavedSubContinentCode, so it disappears when the list shows other countries.
	/// </summary>
	private GameObject OBJ_CSEmp;
	
	public UIAtlas Atlas_Flags_Original;
	public Material Mat_Flags_Original;
	/// <summary>
	/// An unmodified copy of the flag atlas pixels. RestoreFlag and ResetAllFlags read from it to
	/// undo custom flags.
	/// </summary>
	public Texture2D Tex_Flags_Original;
	/// <summary>
	/// The flag atlas texture that ChangeFlag, RestoreFlag and ResetAllFlags write into directly.
	/// Edits appear wherever the atlas sprites are drawn once Apply uploads them.
	/// </summary>
	public Texture2D Tex_Flags_Using;

	/// <summary>
	/// Looked up in Awake from the object named ResourceObject. Awake adds both lobby AudioSources
	/// to its GameObject, and the volume, toggle and click handlers reach the audio only through
	/// it.
	/// </summary>
	LobbyResourceObject RO;

	private GameObject OBJ_SelectionSubsetAsia;
	private GameObject OBJ_SelectionSubsetAmerica;
	private GameObject OBJ_SelectionSubsetAfrica;
	private GameObject OBJ_SelectionSubsetEurope;
	private GameObject OBJ_SelectionSubsetOceania;
	
	private GameObject OBJ_SelectionCountryView;
	/// <summary>
	/// Resized to 123 in InitCountrySelectionPanel. These are reusable list rows: LoadCountries
	/// fills rows 0..n-1 for the current sub-continent, so a row index is not a country code.
	/// </summary>
	private GameObject[] OBJ_SelectionCountryGroup;
	private UILabel[] L_SelectionCountryName;
	private UISprite[] S_SelectionCountryFlag;

	private UILabel L_RightSelectedCountryName;
	private UISprite S_RightSelectedCountryFlag;
	/// <summary>
	/// -1 means no country has been chosen. SelectionComplete refuses to start while the value is
	/// negative, and NewGameButtonClickedCo resets the list to Asia only in that case.
	/// </summary>
	int selectedCountryCode = -1;

	/// <summary>
	/// Indexed by country code (0..122). Each entry is the transform of the CountryCollider with
	/// that code, filled by LoadCountryOnEarth.
	/// </summary>
	private Transform[] tsCountryOnEarth = new Transform[123];

	/// <summary>
	/// Sub-continent code of the list currently on screen. Continent tabs set it to 0, 10, 20, 30
	/// or 40, and sub-continent buttons set it to their own code.
	/// </summary>
	[HideInInspector]
	public int lastSelectedSubContinentCode = 0;
	/// <summary>
	/// Sub-continent that was on screen when a country was last clicked. Comparing it with
	/// lastSelectedSubContinentCode decides whether the chosen-row marker is shown.
	/// </summary>
	private int lastSavedSubContinentCode = 0;
	
	private UILabel L_DifficultyLevel;
	/// <summary>
	/// Five arrow sprites. SetDifficulty colours the first (level + 1) of them yellow and the rest
	/// gray.
	/// </summary>
	private GameObject[] OBJ_DifficultyGuage = new GameObject[5];
	private Color32 DifficultyArrowColorYellow = new Color32(255, 120, 000, 255);
	private Color32 DifficultyArrowColorGray = new Color32(63, 63, 63, 255);

	public GameObject PREF_CustomNameGroup;
	private GameObject OBJ_CustomTabButtonEmp;
	private GameObject OBJ_CustomWindow;
	private UIInput Input_ChangeName;

	private GameObject OBJ_CustomNameHighlight;
	private GameObject OBJ_CustomNameView;
	private GameObject OBJ_CustomNamePanel;
	private GameObject OBJ_CustomFlagPanel;

	private UISprite S_CustomNameSelectedCountryFlag;
	private UILabel L_CustomNameSelectedCountryName;
	private UISprite S_CustomNameSelectedCountryOriginalFlag;
	private UILabel L_CustomNameSelectedCountryOriginalName;
	private UISprite S_CustomNameSelectedCountryNewFlag;
	private UIInput Input_CustomNameSelectedCountryNewName;

	/// <summary>
	/// Country code whose name is being edited. It also indexes the CustomCountryName.dat array
	/// directly.
	/// </summary>
	int selectedChangeCountryCode = -1;

	private Color FontColor_Normal = new Color32(167, 148, 114, 255);
	private Color FontColor_Orange = new Color32(255, 120, 000, 255);

	/// <summary>
	/// One row per country. InitCustomNamePanel sets each row's countryCode to its index, which
	/// lets the other methods use the same index for the row, the country and the saved name set.
	/// </summary>
	private GameObject[] OBJ_CustomNameGroup = new GameObject[123];

	public GameObject PREF_CustomFlagGroup;
	public GameObject PREF_ImageFileLabel;

	private GameObject OBJ_CustomFlagView;
	private GameObject OBJ_FlagFolderView;
	private GameObject OBJ_CustomFlagGroupHighlight;

	private UILabel L_CustomFlagPersisPath;
	private UISprite S_ShowingOriginalFlag;
	private UILabel L_ShowingOriginalFlagCountryName;
	private UITexture Tex_Preview;

	/// <summary>
	/// One flag-list row per country, with the row index equal to the country code, the same layout
	/// as OBJ_CustomNameGroup.
	/// </summary>
	private GameObject[] OBJ_CustomFlagGroup = new GameObject[123];

	/// <summary>
	/// Texture loaded from the clicked image file and shown in the preview. ChangeFlag loads the
	/// file again instead of reusing this texture.
	/// </summary>
	private Texture tempCustomFlagTex;

	/// <summary>
	/// -1 until a country row is clicked in the flag panel. RestoreFlag does nothing while it is
	/// -1, and OpenCustomFlagPanel resets it to -1.
	/// </summary>
	private int selectedCustomFlagCountry = -1;
	/// <summary>
	/// Full path of the image file last clicked in the folder list. OpenCustomFlagPanel clears it
	/// on each open.
	/// </summary>
	private string selectedCustomFlagImagePath = string.Empty;

	private GameObject OBJ_LobbyLoadWindow;
	public GameObject PREF_LobbyLoadGroup;
	private GameObject OBJ_LobbyLoadView;
	private GameObject OBJ_LobbyLoadGroupHighlight;

	/// <summary>
	/// Fixed at 100 save slots. Slot i uses row i, the labels at index i and the files under "Slot"
	/// + i.
	/// </summary>
	private GameObject[] OBJ_LobbyLoadGroup = new GameObject[100];
	private UILabel[] L_LoadDataSlotNum = new UILabel[100];
	private UILabel[] L_LoadDataCountryName = new UILabel[100];
	private UITexture[] S_LoadDataFlag = new UITexture[100];
	private UILabel[] L_LoadDataTag = new UILabel[100];
	private UILabel[] L_LoadDataGameTime = new UILabel[100];
	private UILabel[] L_LoadDataRealTime = new UILabel[100];

	/// <summary>
	/// Mirrors StaticData.selectedLoadingSlot, which LobbyLoadGroupClicked sets at the same moment.
	/// </summary>
	int selectedLoadingSlot = -1;

	private GameObject OBJ_TutorialSelectionWindow;

	private GameObject OBJ_LobbySettingWindow;
	private GameObject OBJ_LobbySettingGraphicsPanel;
	private GameObject OBJ_LobbySettingSoundPanel;
	private GameObject OBJ_LobbySettingLanguagePanel;
	private GameObject OBJ_LobbySettingCreditPanel;

	/// <summary>
	/// Sized 11 to match graphicsSetting indexes 0..10. Each button's buttonCode is used directly
	/// as the index.
	/// </summary>
	private GameObject[] OBJ_LobbySettingGraphicHighliht = new GameObject[11];
	private UILabel[] L_LobbySettingsGraphicRight = new UILabel[11];
	
	private GameObject OBJ_LobbySettingSoundHighlight0;
	private GameObject OBJ_LobbySettingSoundHighlight1;

	private UISlider SL_LobbySettingSound0;
	private UISlider SL_LobbySettingSound1;

	/// <summary>
	/// A 0.5 base multiplied by 2, so the final volume equals the stored or slider value. For
	/// example, a setting of 0.8 gives 0.8 × 0.5 × 2 = 0.8.
	/// </summary>
	float original_volume_LobbyMusic = 0.5f;
	float original_volume_ClickSound = 0.5f;

	private UILabel L_SettingTabButtonGraphics;
	private UILabel L_SettingTabButtonSound;
	private UILabel L_SettingTabButtonLanguage;
	private UILabel L_SettingTabButtonCredit;

	/// <summary>
	/// Eleven languages. Index i belongs to button code 200 + i and to languageCode i.
	/// </summary>
	private GameObject[] OBJ_LobbyLanguageHighlight = new GameObject[11];
	private GameObject OBJ_LanguageChangePopupPanel;

	private UILabel[] L_LobbySettingsLanguageRight = new UILabel[11];

	private GameObject OBJ_VictoryConditionHelpWindow;

	private GameObject OBJ_DifficultyHelpPanel;

	/// <summary>
	/// Maps UI key to text in the active language. It is filled once by LoadLobbyLocalizaionData in
	/// Awake.
	/// </summary>
	private Dictionary<string, string> dicLocalizaionUI = new Dictionary<string, string>();

	/// <summary>
	/// Maps a sub-continent code to its localized name. The key also picks the button label
	/// "SubContinentTabButtonLabel" + code.
	/// </summary>
	private Dictionary<int, string> dicSubContinentName = new Dictionary<int, string>();

	/// <summary>
	/// Runs before Start. It prepares the shared settings, the language, the strings and the audio,
	/// all of which the Init methods rely on.
	/// </summary>
	void Awake () {
		// Resets the time scale in case an earlier scene left it paused or scaled. The
		// WaitForSeconds delays in the fade coroutines use scaled time.
		Time.timeScale = 1;

		// Creates the StaticData object only if no object with that name exists yet. The static
		// fields used below live there.
		if (GameObject.Find("StaticData") == null) {
			GameObject temp = Instantiate (PREF_StaticData, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0)).gameObject;
			temp.name = "StaticData";
		}
        lobbyCamPivotScript = GameObject.Find("CameraRotation").GetComponent<LobbyCamPivotScript>();

        // A saved SettingsData file wins. Its languageCode becomes the active game language before
        // any localized text is loaded.
        if (ES3.FileExists("SettingsData")) {
			StaticData.sharedSettingsData = ES3.Load<Database.stSettingsSaveData> ("settings", "SettingsData");
			StaticData.gameLanguageCode = StaticData.sharedSettingsData.languageCode;
		} else {
			// Defaults for a first run: graphics options 0..7 are switched on (1).
			StaticData.sharedSettingsData.graphicsSetting = new int[11];
			for (int i = 0; i < 8; i++) {
				StaticData.sharedSettingsData.graphicsSetting [i] = 1;
			}

			// Option 8 starts at 0 (its label reads "60"), option 9 at 0 (Theme1) and option 10 at
			// 1 (On).
			StaticData.sharedSettingsData.graphicsSetting[8]  = 0;
			StaticData.sharedSettingsData.graphicsSetting[9] = 0;
			StaticData.sharedSettingsData.graphicsSetting[10] = 1;

			StaticData.sharedSettingsData.soundSettings = new float[2];
			StaticData.sharedSettingsData.soundSettings [0] = 0.5f;
			StaticData.sharedSettingsData.soundSettings [1] = 0.5f;

			Debug.Log(StaticData.sharedSettingsData.soundSettings[1]);

			StaticData.sharedSettingsData.bgmOn = true;
			StaticData.sharedSettingsData.sfxOn = true;

			// Maps the system language to a languageCode from 0 to 10. This is the same numbering
			// used for the CSV columns and for settings buttons 200..210.
			if(Application.systemLanguage == SystemLanguage.Korean) {
				StaticData.sharedSettingsData.languageCode = 0;	
			} else if(Application.systemLanguage == SystemLanguage.Japanese) {
				StaticData.sharedSettingsData.languageCode = 1;
			} else if(Application.systemLanguage == SystemLanguage.English) {
				StaticData.sharedSettingsData.languageCode = 2;
			} else if(Application.systemLanguage == SystemLanguage.Russian) {
				StaticData.sharedSettingsData.languageCode = 3;
			} else if(Application.systemLanguage == SystemLanguage.Spanish) {
				StaticData.sharedSettingsData.languageCode = 4;
			} else if(Application.systemLanguage == SystemLanguage.French) {
				StaticData.sharedSettingsData.languageCode = 5;
			} else if(Application.systemLanguage == SystemLanguage.German) {
				StaticData.sharedSettingsData.languageCode = 6;
			} else if(Application.systemLanguage == SystemLanguage.ChineseTraditional) {
				// Traditional and Simplified Chinese both map to code 7, so a single Chinese
				// column is used.
				StaticData.sharedSettingsData.languageCode = 7;
			} else if(Application.systemLanguage == SystemLanguage.ChineseSimplified) {
				StaticData.sharedSettingsData.languageCode = 7;
			} else if(Application.systemLanguage == SystemLanguage.Portuguese) {
				StaticData.sharedSettingsData.languageCode = 8;
			} else if(Application.systemLanguage == SystemLanguage.Polish) {
				StaticData.sharedSettingsData.languageCode = 9;
			} else if(Application.systemLanguage == SystemLanguage.Italian) {
				StaticData.sharedSettingsData.languageCode = 10;
			} else {
				StaticData.sharedSettingsData.languageCode = 0;
			}
			StaticData.gameLanguageCode = StaticData.sharedSettingsData.languageCode;

			Database.stSettingsSaveData data = StaticData.sharedSettingsData;
			// Writes the defaults at once, so SettingsData exists from here on. Later handlers
			// that reload it with ES3.Load rely on that.
			ES3.Save ("settings", data, "SettingsData");
		}

		// Must come after gameLanguageCode is set, because both loaders choose their CSV column
		// from it. SetCountryNameByLanguage rewrites the names in
		// StaticData.dicInitialCountryData.
		LoadLobbyLocalizaionData ();
		SetCountryNameByLanguage ();

		// The AudioSources are added at runtime. Each Awake adds a new pair to the ResourceObject
		// GameObject.
		RO = GameObject.Find("ResourceObject").GetComponent<LobbyResourceObject>();

		RO.AS_LobbyClickSound = RO.gameObject.AddComponent<AudioSource>();
		RO.AS_LobbyClickSound.clip = RO.AC_LobbyClickSound;
		// The volume equals soundSettings[1] because 0.5 × 2 cancels out. A saved 0.3 gives 0.3.
		RO.AS_LobbyClickSound.volume = StaticData.sharedSettingsData.soundSettings[1] * original_volume_ClickSound * 2;

		RO.AS_LobbyMusic = RO.gameObject.AddComponent<AudioSource>();
		RO.AS_LobbyMusic.clip = RO.AC_LobbyMusic;
		RO.AS_LobbyMusic.volume = StaticData.sharedSettingsData.soundSettings[0] * original_volume_LobbyMusic * 2;		 
		RO.AS_LobbyMusic.loop = true;
	}

	/// <summary>
	/// Finds the scene objects and builds each panel while its object is still active. The Init
	/// methods rely on GameObject.Find, which only returns active objects, so each panel is hidden
	/// only after its children have been looked up.
	/// </summary>
	void Start () {
		S_MainTitle = GameObject.Find ("LobbyTitle").GetComponent<UI2DSprite> ();

		OBJ_LobbyBack = GameObject.Find ("LobbyBackgroundGroup");
		OBJ_EarthCamera = GameObject.Find ("EarthCamera");
		// The Earth camera stays off on the start page. The new-game fade turns it on and the back
		// fade turns it off again.
		OBJ_EarthCamera.SetActive (false);

		OBJ_StartPagePanel = GameObject.Find ("StartPagePanel");

		OBJ_PhaseOutGroup = GameObject.Find ("PhaseOutGroup");
		S_PhaseOutBack = OBJ_PhaseOutGroup.transform.GetChild (0).GetComponent<UISprite> ();
		// The overlay stays inactive until a fade coroutine shows it.
		OBJ_PhaseOutGroup.SetActive (false);

		// The start-page labels read dicLocalizaionUI. A key missing for the active language
		// throws KeyNotFoundException here.
		GameObject.Find("NewGameButtonLabel").GetComponent<UILabel>().text = dicLocalizaionUI["MainNewGameButton"];
		GameObject.Find("GameLoadButtonLabel").GetComponent<UILabel>().text = dicLocalizaionUI["MainGameLoadButton"];
		GameObject.Find("TutorialButtonLabel").GetComponent<UILabel>().text = dicLocalizaionUI["MainTutorialButton"];
		GameObject.Find("CustomButtonLabel").GetComponent<UILabel>().text = dicLocalizaionUI["MainCustomButton"];
		GameObject.Find("OptionButtonLabel").GetComponent<UILabel>().text = dicLocalizaionUI["MainSettingsButton"];
		GameObject.Find("ExitButtonLabel").GetComponent<UILabel>().text = dicLocalizaionUI["MainExitButton"];
		
		OBJ_Earth = GameObject.Find ("Earth_Optimize");
		// Resets every child mesh of Earth_Optimize to the normal material, so no country looks
		// selected at start.
		for(int i = 0; i < OBJ_Earth.transform.childCount; i++) {
			OBJ_Earth.transform.GetChild (i).GetComponent<MeshRenderer>().material = Mat_Normal;
		}

		// Must run before any country click. SelectionCountryGroupClicked indexes tsCountryOnEarth
		// by country code.
		LoadCountryOnEarth ();

		// Each Init finds its objects, fills its labels and then deactivates its window. The order
		// matters only in that all of them need the localized strings already loaded.
		InitCountrySelectionPanel ();
		InitCustomWindow ();
		InitLobbyLoadWindow ();
		InitTutorialSelectionWindow ();
		InitLobbySettingsWindow ();
		InitVictoryConditionHelp ();
		InitDifficultyHelpPanel ();

		if (StaticData.sharedSettingsData.bgmOn) {
			RO.AS_LobbyMusic.Play ();
		}

		// Runs for the whole life of this component. Nothing stops it.
		StartCoroutine (AutoTitleFlicker ());
	}
	
	/// <summary>
	/// For each code 0..122 it searches all CountryCollider components under Earth_Optimize for the
	/// one whose code matches. Every code in that range needs a collider, because a missing one
	/// makes Find return null and reading .transform then throws.
	/// </summary>
	void LoadCountryOnEarth () {
		Transform temp = GameObject.Find ("Earth_Optimize").transform;
		for (int i = 0; i < tsCountryOnEarth.Length; i++) {
			CountryCollider[] param = temp.GetComponentsInChildren<CountryCollider> ();
			List<CountryCollider> param1 = param.ToList ();
			// List.Find returns the first match, so if two colliders share a code the earlier one
			// in hierarchy order is used.
			tsCountryOnEarth [i] = param1.Find (cc => {if (cc.code == i) {return true; } return false;}).transform;
		}
	}

	/// <summary>
	/// Creates the 123 reusable country rows, fills the continent, sub-continent, difficulty and
	/// victory labels, and caches the markers. It hides the continent markers and the panel once
	/// their references are stored.
	/// </summary>
	void InitCountrySelectionPanel () {
		OBJ_CountrySelectionPanel = GameObject.Find ("CountrySelectPanel");

		OBJ_SelectionSubsetAsia = GameObject.Find ("SubContinentAsia");
		OBJ_SelectionSubsetAmerica = GameObject.Find ("SubContinentAmerica");
		OBJ_SelectionSubsetAfrica = GameObject.Find ("SubContinentAfrica");
		OBJ_SelectionSubsetEurope = GameObject.Find ("SubContinentEurope");
		OBJ_SelectionSubsetOceania = GameObject.Find ("SubContinentOceania");

		OBJ_ContinentEmp = GameObject.Find ("ContinentHighlight");
		OBJ_SubContinentEmp = GameObject.Find ("SubContinentHighlight");
		OBJ_CSEmp = GameObject.Find ("CSEmp");
		OBJ_ContinentEmp.SetActive (false);
		OBJ_SubContinentEmp.SetActive (false);
		OBJ_CSEmp.SetActive (false);

		GameObject.Find ("DiffiulctyTopTitle").GetComponent<UILabel> ().text = dicLocalizaionUI ["GameDifficultyTop"];
		GameObject.Find ("CountrySelectTitle").GetComponent<UILabel> ().text = dicLocalizaionUI ["CountrySelectionTitle"];

		OBJ_SelectionCountryView = GameObject.Find ("SCView");
		// The arrays are declared without a size, so they are given 123 slots here, one for each
		// possible row.
		System.Array.Resize<GameObject> (ref OBJ_SelectionCountryGroup, 123);
		System.Array.Resize<UILabel> (ref L_SelectionCountryName, 123);
		System.Array.Resize<UISprite> (ref S_SelectionCountryFlag, 123);

		for (int i = 0; i < 123; i++) {
			OBJ_SelectionCountryGroup [i] = Instantiate (PREF_CountrySelectionGroup, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
			OBJ_SelectionCountryGroup [i].transform.parent = OBJ_SelectionCountryView.transform;
			OBJ_SelectionCountryGroup [i].transform.localScale = Vector3.one;
			// Rows are stacked 75 units apart from y = 375 downward. Row 0 sits at 375, row 2 at
			// 225 and row 10 at -375.
			OBJ_SelectionCountryGroup [i].transform.localPosition = new Vector3 (0, 375 - (i * 75), 0);
			L_SelectionCountryName [i] = OBJ_SelectionCountryGroup [i].transform.Find ("SCName").GetComponent<UILabel> ();
			S_SelectionCountryFlag [i] = OBJ_SelectionCountryGroup [i].transform.Find ("SCFlag").GetComponent<UISprite> ();
			OBJ_SelectionCountryGroup [i].SetActive (false);
		}

		GameObject.Find("ContinentTabButtonLabel0").GetComponent<UILabel>().text = dicLocalizaionUI["ContinentAsia"];
		GameObject.Find("ContinentTabButtonLabel1").GetComponent<UILabel>().text = dicLocalizaionUI["ContinentAmerica"];
		GameObject.Find("ContinentTabButtonLabel2").GetComponent<UILabel>().text = dicLocalizaionUI["ContinentAfrica"];
		GameObject.Find("ContinentTabButtonLabel3").GetComponent<UILabel>().text = dicLocalizaionUI["ContinentEurope"];
		GameObject.Find("ContinentTabButtonLabel4").GetComponent<UILabel>().text = dicLocalizaionUI["ContinentOceania"];
		
		// One label per entry of the ContinentLocationCode CSV, so that file decides which
		// sub-continent buttons must exist in the scene.
		foreach (KeyValuePair<int, string> kv in dicSubContinentName) {
			GameObject.Find("SubContinentTabButtonLabel" + kv.Key.ToString()).GetComponent<UILabel>().text = kv.Value;
		}
		
		L_RightSelectedCountryName = GameObject.Find ("RightSelectedName").GetComponent<UILabel> ();
		S_RightSelectedCountryFlag = GameObject.Find ("RightSelectedFlag").GetComponent<UISprite> ();


		for (int i = 0; i < OBJ_DifficultyGuage.Length; i++) {
			OBJ_DifficultyGuage [i] = GameObject.Find ("DifficultyGuage" + i.ToString ());
		}
		// Shows three yellow arrows (the Normal pattern) before any difficulty is loaded.
		// NewGameButtonClickedCo replaces this pattern with the saved level.
		OBJ_DifficultyGuage [0].GetComponent<UISprite> ().color = DifficultyArrowColorYellow;
		OBJ_DifficultyGuage [1].GetComponent<UISprite> ().color = DifficultyArrowColorYellow;
		OBJ_DifficultyGuage [2].GetComponent<UISprite> ().color = DifficultyArrowColorYellow;
		OBJ_DifficultyGuage [3].GetComponent<UISprite> ().color = DifficultyArrowColorGray;
		OBJ_DifficultyGuage [4].GetComponent<UISprite> ().color = DifficultyArrowColorGray;

		L_DifficultyLevel = GameObject.Find ("DifficultyCurrentLevel").GetComponent<UILabel> ();

		GameObject.Find ("SCTopLabel").GetComponent<UILabel> ().text = dicLocalizaionUI ["CountryToPlay"];
		GameObject.Find ("SelectionCompleteButtonLabel").GetComponent<UILabel> ().text = dicLocalizaionUI ["CountrySelectionCompleteButton"];

		GameObject.Find("VictoryConditionTitle").GetComponent<UILabel>().text = dicLocalizaionUI["VictoryConditionsTitle"];
		GameObject.Find("VConName0").GetComponent<UILabel>().text = dicLocalizaionUI["VictoryWar"];
		GameObject.Find("VConName1").GetComponent<UILabel>().text = dicLocalizaionUI["VictoryEconomy"];
		GameObject.Find("VConName2").GetComponent<UILabel>().text = dicLocalizaionUI["VictoryDestruction"];
		GameObject.Find("VConName3").GetComponent<UILabel>().text = dicLocalizaionUI["VictoryPeace"];

		// Hides all five sub-continent groups. Opening the panel or a continent tab then shows
		// just one of them.
		OffAllContinentButton ();
		OBJ_CountrySelectionPanel.SetActive (false);
	}

	/// <summary>
	/// Colours the gauge, stores the level in DifficultySetting and shows the text under the key
	/// "Difficulty" + level. VeryEasy lights one arrow, and each step up lights one more, up to
	/// five for VeryHard.
	/// </summary>
	void SetDifficulty (Database.DifficultyLevel difficulty) {
		switch (difficulty) {
		case Database.DifficultyLevel.VeryEasy:
			OBJ_DifficultyGuage [0].GetComponent<UISprite> ().color = DifficultyArrowColorYellow;
			OBJ_DifficultyGuage [1].GetComponent<UISprite> ().color = DifficultyArrowColorGray;
			OBJ_DifficultyGuage [2].GetComponent<UISprite> ().color = DifficultyArrowColorGray;
			OBJ_DifficultyGuage [3].GetComponent<UISprite> ().color = DifficultyArrowColorGray;
			OBJ_DifficultyGuage [4].GetComponent<UISprite> ().color = DifficultyArrowColorGray;

			ES3.Save<Database.DifficultyLevel> ("difficulty", Database.DifficultyLevel.VeryEasy, "DifficultySetting");
			break;

		case Database.DifficultyLevel.Easy:
			OBJ_DifficultyGuage [0].GetComponent<UISprite> ().color = DifficultyArrowColorYellow;
			OBJ_DifficultyGuage [1].GetComponent<UISprite> ().color = DifficultyArrowColorYellow;
			OBJ_DifficultyGuage [2].GetComponent<UISprite> ().color = DifficultyArrowColorGray;
			OBJ_DifficultyGuage [3].GetComponent<UISprite> ().color = DifficultyArrowColorGray;
			OBJ_DifficultyGuage [4].GetComponent<UISprite> ().color = DifficultyArrowColorGray;

			ES3.Save<Database.DifficultyLevel> ("difficulty", Database.DifficultyLevel.Easy, "DifficultySetting");
			break;

		case Database.DifficultyLevel.Normal:
			OBJ_DifficultyGuage [0].GetComponent<UISprite> ().color = DifficultyArrowColorYellow;
			OBJ_DifficultyGuage [1].GetComponent<UISprite> ().color = DifficultyArrowColorYellow;
			OBJ_DifficultyGuage [2].GetComponent<UISprite> ().color = DifficultyArrowColorYellow;
			OBJ_DifficultyGuage [3].GetComponent<UISprite> ().color = DifficultyArrowColorGray;
			OBJ_DifficultyGuage [4].GetComponent<UISprite> ().color = DifficultyArrowColorGray;

			ES3.Save<Database.DifficultyLevel> ("difficulty", Database.DifficultyLevel.Normal, "DifficultySetting");
			break;

		case Database.DifficultyLevel.Hard:
			OBJ_DifficultyGuage [0].GetComponent<UISprite> ().color = DifficultyArrowColorYellow;
			OBJ_DifficultyGuage [1].GetComponent<UISprite> ().color = DifficultyArrowColorYellow;
			OBJ_DifficultyGuage [2].GetComponent<UISprite> ().color = DifficultyArrowColorYellow;
			OBJ_DifficultyGuage [3].GetComponent<UISprite> ().color = DifficultyArrowColorYellow;
			OBJ_DifficultyGuage [4].GetComponent<UISprite> ().color = DifficultyArrowColorGray;

			ES3.Save<Database.DifficultyLevel> ("difficulty", Database.DifficultyLevel.Hard, "DifficultySetting");
			break;

		case Database.DifficultyLevel.VeryHard:
			OBJ_DifficultyGuage [0].GetComponent<UISprite> ().color = DifficultyArrowColorYellow;
			OBJ_DifficultyGuage [1].GetComponent<UISprite> ().color = DifficultyArrowColorYellow;
			OBJ_DifficultyGuage [2].GetComponent<UISprite> ().color = DifficultyArrowColorYellow;
			OBJ_DifficultyGuage [3].GetComponent<UISprite> ().color = DifficultyArrowColorYellow;
			OBJ_DifficultyGuage [4].GetComponent<UISprite> ().color = DifficultyArrowColorYellow;

			ES3.Save<Database.DifficultyLevel> ("difficulty", Database.DifficultyLevel.VeryHard, "DifficultySetting");
			break;
		}

		// The key uses the enum's integer value. The clamps in DifficultyUp and DifficultyDown
		// show the levels run from 0 to 4, so the keys Difficulty0..Difficulty4 must exist.
		L_DifficultyLevel.text = dicLocalizaionUI ["Difficulty" + ((int)difficulty).ToString()];
	}

	/// <summary>
	/// Reads the level from the DifficultySetting file rather than from a field. That file exists
	/// once NewGameButtonClickedCo has called SetDifficulty, which it does every time the selection
	/// panel opens.
	/// </summary>
	public void DifficultyUp () {
		Database.DifficultyLevel dif = ES3.Load<Database.DifficultyLevel> ("difficulty", "DifficultySetting");
		dif = (Database.DifficultyLevel)dif + 1;

		// Stepping past the highest level (4) stays at VeryHard. For example, VeryHard + 1 = 5 is
		// clamped back and saved as VeryHard.
		if ((int)dif > 4) {
			dif = Database.DifficultyLevel.VeryHard;
			SetDifficulty (Database.DifficultyLevel.VeryHard);
		} else {
			SetDifficulty (dif);
		}
	}

	/// <summary>
	/// Mirror of DifficultyUp. One step down from the saved level, clamped at VeryEasy so that 0 -
	/// 1 stays at 0.
	/// </summary>
	public void DifficultyDown () {
		Database.DifficultyLevel dif = ES3.Load<Database.DifficultyLevel> ("difficulty", "DifficultySetting");
		dif = (Database.DifficultyLevel)dif - 1;
		
		if ((int)dif < 0) {
			dif = Database.DifficultyLevel.VeryEasy;
			SetDifficulty (Database.DifficultyLevel.VeryEasy);
		} else {
			SetDifficulty (dif);
		}
	}

	/// <summary>
	/// Switches to one continent. It shows that continent's sub-continent buttons, puts the
	/// sub-continent marker on the first button and lists the first sub-continent, whose code is
	/// ten times buttonCode (Asia 0 through Oceania 40). An unknown buttonCode changes nothing in
	/// the switch, but the markers below are still moved and shown.
	/// </summary>
	public void ContinentTabButtonClicked (int buttonCode, GameObject obj) {
		switch (buttonCode) {
			case 0:
				OffAllContinentButton ();
				OBJ_SelectionSubsetAsia.SetActive (true);
				// Child 0 of each group is taken as its first sub-continent button, the one whose
				// code matches the value listed next.
				OBJ_SubContinentEmp.transform.position = OBJ_SelectionSubsetAsia.transform.GetChild (0).position;
                lastSelectedSubContinentCode = 0;
				LoadCountries (0);
			// The chosen-row marker stays only if the chosen country belongs to this
			// sub-continent. Otherwise it would point at an unrelated row.
			if (lastSavedSubContinentCode == 0) {
					OBJ_CSEmp.SetActive (true);
				}
				else {
					OBJ_CSEmp.SetActive (false);
				}
				break;
		case 1:
				OffAllContinentButton ();
				OBJ_SelectionSubsetAmerica.SetActive (true);
				OBJ_SubContinentEmp.transform.position = OBJ_SelectionSubsetAmerica.transform.GetChild (0).position;
                lastSelectedSubContinentCode = 10;
				LoadCountries (10);
				if (lastSavedSubContinentCode == 10) {
					OBJ_CSEmp.SetActive (true);
				}
				else {
					OBJ_CSEmp.SetActive (false);
				}
				break;
		case 2:
				OffAllContinentButton ();
				OBJ_SelectionSubsetAfrica.SetActive (true);
				OBJ_SubContinentEmp.transform.position = OBJ_SelectionSubsetAfrica.transform.GetChild (0).position;
                lastSelectedSubContinentCode = 20;
				LoadCountries (20);
				if (lastSavedSubContinentCode == 20) {
					OBJ_CSEmp.SetActive (true);
				}
				else {
					OBJ_CSEmp.SetActive (false);
				}
				break;
		case 3:
				OffAllContinentButton ();
				OBJ_SelectionSubsetEurope.SetActive (true);
				OBJ_SubContinentEmp.transform.position = OBJ_SelectionSubsetEurope.transform.GetChild (0).position;
				lastSelectedSubContinentCode = 30;
				LoadCountries (30);
				if (lastSavedSubContinentCode == 30) {
					OBJ_CSEmp.SetActive (true);
				}
				else {
					OBJ_CSEmp.SetActive (false);
				}
                break;
		case 4:
				OffAllContinentButton ();
				OBJ_SelectionSubsetOceania.SetActive (true);
				OBJ_SubContinentEmp.transform.position = OBJ_SelectionSubsetOceania.transform.GetChild (0).position;
				lastSelectedSubContinentCode = 40;
				LoadCountries (40);
				if (lastSavedSubContinentCode == 40) {
					OBJ_CSEmp.SetActive (true);
				}
				else {
					OBJ_CSEmp.SetActive (false);
				}
                break;
		}

		OBJ_SubContinentEmp.SetActive (true);
		// The continent marker follows the tab object that was passed in, whatever the buttonCode.
		OBJ_ContinentEmp.transform.position = obj.transform.position;
		OBJ_ContinentEmp.SetActive (true);
	}

	/// <summary>
	/// Records the chosen country, shows its name and flag on the right, moves the marker to the
	/// clicked row, starts the camera move toward the country on the globe and highlights that
	/// country's mesh.
	/// </summary>
	public void SelectionCountryGroupClicked (int countryCode, GameObject obj) {
        lobbyCamPivotScript.clickCount++;
        // Stores the sub-continent now on screen, so later tab changes can tell whether the chosen
        // row is visible.
        lastSavedSubContinentCode = lastSelectedSubContinentCode;

		selectedCountryCode = countryCode;
		L_RightSelectedCountryName.transform.parent.gameObject.SetActive (true);
		L_RightSelectedCountryName.text = StaticData.dicInitialCountryData [selectedCountryCode].countryName;
		// Flag sprites in the atlas are named by country code, so code 42 uses sprite "42". The
		// same rule holds in the custom panels.
		S_RightSelectedCountryFlag.spriteName = selectedCountryCode.ToString ();

		OBJ_CSEmp.transform.position = obj.transform.position;
		OBJ_CSEmp.SetActive (true);

        // tsCountryOnEarth must already be filled by LoadCountryOnEarth, and countryCode must lie
        // between 0 and 122.
        lobbyCamPivotScript.StartAutoMove(tsCountryOnEarth[countryCode].position);

		// Resets all 123 country meshes before highlighting one, so only a single country shows
		// Mat_Selected at a time.
		for (int i = 0; i < tsCountryOnEarth.Length; i++) {
			tsCountryOnEarth [i].GetComponent<MeshRenderer> ().material = Mat_Normal;
		}

		tsCountryOnEarth [countryCode].GetComponent<MeshRenderer> ().material = Mat_Selected;
	}

	/// <summary>
	/// Lists the countries of one sub-continent code and moves the sub-continent marker to the
	/// clicked button. The chosen-row marker is shown only if this is the sub-continent where the
	/// country was picked.
	/// </summary>
	public void SubContinentGroupClicked (int buttonCode, GameObject obj) {
		lastSelectedSubContinentCode = buttonCode;
		if (lastSavedSubContinentCode == lastSelectedSubContinentCode) {
			OBJ_CSEmp.SetActive (true);
		}
		else {
			OBJ_CSEmp.SetActive (false);
		}

		OBJ_SubContinentEmp.transform.position = obj.transform.position;
		OBJ_SubContinentEmp.SetActive (true);

		LoadCountries (buttonCode);
	}

	/// <summary>
	/// Collects, in ascending code order, every country whose subContinentCode matches, hides all
	/// rows and then fills rows 0..n-1. For example, if codes 3, 17 and 40 match, rows 0, 1 and 2
	/// show those countries. A code with no countries leaves every row hidden.
	/// </summary>
	void LoadCountries (int subContinentCode) {
		List<int> countryCodes = new List<int> ();
		for (int i = 0; i < 123; i++) {
			if (StaticData.dicInitialCountryData[i].subContinentCode == subContinentCode) {
				countryCodes.Add (i);
			}
		}

		// Hides every row first, so rows left over from a longer earlier list do not stay visible.
		for (int i = 0; i < OBJ_SelectionCountryGroup.Length; i++) {
			OBJ_SelectionCountryGroup [i].SetActive (false);
		}

		// At most 123 countries exist, so there is always a row for each match.
		for (int i = 0; i < countryCodes.Count; i++) {
			OBJ_SelectionCountryGroup [i].SetActive (true);
			L_SelectionCountryName [i].text = StaticData.dicInitialCountryData [countryCodes [i]].countryName;
			S_SelectionCountryFlag [i].spriteName = countryCodes [i].ToString ();
			// The row remembers its country code. The row's click is then reported with that code,
			// not with the row index.
			OBJ_SelectionCountryGroup [i].GetComponent<LobbyCountrySelectionGroup> ().coutnryCode = countryCodes [i];
		}
	}

	/// <summary>
	/// Hides the five sub-continent button groups. The caller then turns one back on.
	/// </summary>
	void OffAllContinentButton () {
		OBJ_SelectionSubsetAsia.SetActive (false);
		OBJ_SelectionSubsetAmerica.SetActive (false);
		OBJ_SelectionSubsetAfrica.SetActive (false);
		OBJ_SelectionSubsetEurope.SetActive (false);
		OBJ_SelectionSubsetOceania.SetActive (false);
	}

	/// <summary>
	/// Every 0.05 seconds it sets the title colour to one of three near-white shades. Random.Range
	/// with int bounds excludes the upper bound, so the index is 0, 1 or 2.
	/// </summary>
	IEnumerator AutoTitleFlicker () {
		Color[] flickerColor = 
		{
			new Color (1f, 1f, 1f), 
			new Color (0.97f, 0.97f, 0.97f), 
			new Color (0.95f, 0.95f, 0.95f)
		};

		while(true) {
			yield return new WaitForSeconds (0.05f);
			// Only small brightness changes (1.0, 0.97 and 0.95) are chosen, so the title flickers
			// slightly instead of blinking.
			S_MainTitle.color = flickerColor [Random.Range (0, flickerColor.Length)];
		}
	}

	/// <summary>
	/// Public entry for the New Game button. The work runs as a coroutine so the fade can wait
	/// between steps.
	/// </summary>
	public void NewGameButtonClicked () {
		StartCoroutine (NewGameButtonClickedCo ());
	}

	/// <summary>
	/// Fades the overlay in, switches from the start page to the country-selection panel with the
	/// Earth camera on, loads the saved difficulty and fades out. Fog is switched off for this view
	/// and switched back on by CountrySelectionBackButtonClickedCo.
	/// </summary>
	IEnumerator NewGameButtonClickedCo () {
		// Snaps the overlay alpha to 0 at once (zero duration). Each fade then starts from a
		// transparent state whatever alpha the last fade left.
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0, 0, 0);
		// Waiting one frame lets the instant tween apply before the 0.3-second tween to alpha 1
		// starts.
		yield return new WaitForEndOfFrame ();
		// Tweens the overlay to full opacity over 0.3 seconds. The overlay group is activated
		// straight after, so the tween runs while it is visible.
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 1, 0);
		OBJ_PhaseOutGroup.SetActive (true);
        RenderSettings.fog = false;
        // 0.35 seconds is slightly longer than the 0.3-second fade-in, so the panels below are
        // swapped only once the overlay fully covers them.
        yield return new WaitForSeconds (0.35f);
		OBJ_EarthCamera.SetActive (true);
		OBJ_StartPagePanel.SetActive (false);

		OBJ_CountrySelectionPanel.SetActive (true);
		// Only the first visit (no country chosen yet) resets the list to Asia. After a country is
		// picked, the panel keeps the list and markers where the player left them.
		if (selectedCountryCode > -1) {

		} else {
			L_RightSelectedCountryName.transform.parent.gameObject.SetActive (false);
			OBJ_ContinentEmp.transform.position = GameObject.Find ("ContinentTabButton0").transform.position;

			OBJ_SelectionSubsetAsia.SetActive (true);
			OBJ_SubContinentEmp.transform.position = GameObject.Find ("SubContinentTabButton0").transform.position;


			OBJ_ContinentEmp.SetActive (true);
			OBJ_SubContinentEmp.SetActive (true);


			OBJ_SelectionSubsetAmerica.SetActive (false);
			OBJ_SelectionSubsetAfrica.SetActive (false);
			OBJ_SelectionSubsetEurope.SetActive (false);
			OBJ_SelectionSubsetOceania.SetActive (false);

			// Shows the Asia sub-continent code 0, the same list Asia's tab would load.
			// lastSelectedSubContinentCode keeps its current value.
			LoadCountries (0);
		}

		// A missing DifficultySetting file means the difficulty was never set. Normal is used, and
		// SetDifficulty writes the file, which the up and down buttons then read.
		if (ES3.FileExists ("DifficultySetting")) {
			Database.DifficultyLevel dif = ES3.Load<Database.DifficultyLevel> ("difficulty", "DifficultySetting");
			SetDifficulty (dif);
		} else {
			SetDifficulty (Database.DifficultyLevel.Normal);
		}

		// Mirror of the fade-in: snap to alpha 1, wait one frame, tween to 0 over 0.3 seconds,
		// then deactivate the overlay once the tween has ended.
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 1, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 0, 0);
		yield return new WaitForSeconds (0.3f);
		// The overlay is turned off only after the fade-out, so it does not disappear in one jump
		// while still opaque.
		OBJ_PhaseOutGroup.SetActive (false);
	}

	/// <summary>
	/// Public entry for the Back button of the country-selection panel.
	/// </summary>
	public void CountrySelectionBackButtonClicked () {
		StartCoroutine (CountrySelectionBackButtonClickedCo ());
	}

	IEnumerator CountrySelectionBackButtonClickedCo () {
		// Reactivated before the fade, so the lobby background is in place when the overlay
		// clears.
		OBJ_LobbyBack.SetActive (true);
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 1, 0);
		OBJ_PhaseOutGroup.SetActive (true);

        // Restores the fog that NewGameButtonClickedCo turned off for the globe view.
        RenderSettings.fog = true;

        yield return new WaitForSeconds (0.35f);
		OBJ_StartPagePanel.SetActive (true);
		OBJ_CountrySelectionPanel.SetActive (false);
		OBJ_EarthCamera.SetActive (false);

		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 1, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 0, 0);
		yield return new WaitForSeconds (0.3f);
		OBJ_PhaseOutGroup.SetActive (false);
	}

	/// <summary>
	/// Starts a new game with the chosen country. It does nothing while no country is selected.
	/// </summary>
	public void SelectionComplete () {
		if (selectedCountryCode < 0) {
			return;
		}

		StaticData.isTutorial = false;
		StaticData.isLoadedgame = false;
		
		// A failed settings save is ignored on purpose, so an I/O error here does not stop the
		// game from starting.
		try {
			ES3.Save ("settings", StaticData.sharedSettingsData, "SettingsData");
		} catch {

		}
		StartCoroutine (SelectionCompleteCo ());
	}

	/// <summary>
	/// Shared by the new-game and tutorial paths. It fades to opaque, hands the country code to
	/// StaticData and loads the Loading scene after 0.5 seconds, without fading back.
	/// </summary>
	IEnumerator SelectionCompleteCo () {
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 1, 0);
		OBJ_PhaseOutGroup.SetActive (true);

		// selectedStartCountryCode is written before the scene load. That is the only way the
		// chosen country reaches the next scene from here.
		StaticData.selectedStartCountryCode = selectedCountryCode;
		yield return new WaitForSeconds (0.5f);

        SceneManager.LoadScene("Loading");
    }





	/// <summary>
	/// Finds the custom window, the tab marker and the name and flag panels, then builds both
	/// panels before hiding the window. Both panels must be built while the window is still active,
	/// so that their GameObject.Find calls succeed.
	/// </summary>
	void InitCustomWindow () {
		OBJ_CustomWindow = GameObject.Find ("CustomWindow");
		// Finds the same "ChangeIntoInput" object that InitCustomNamePanel stores in
		// Input_CustomNameSelectedCountryNewName, so both fields hold the same UIInput.
		Input_ChangeName = GameObject.Find ("ChangeIntoInput").GetComponent<UIInput>();
		
		OBJ_CustomTabButtonEmp = GameObject.Find ("CustomTabHighlight");

		OBJ_CustomNamePanel = GameObject.Find ("NameChangePanel");
		OBJ_CustomFlagPanel = GameObject.Find ("FlagChangePanel");
		GameObject.Find ("CustomTitle").GetComponent<UILabel> ().text = dicLocalizaionUI ["CustomTitle"];
		GameObject.Find ("CustomTabButtonLabel0").GetComponent<UILabel> ().text = dicLocalizaionUI ["CustomTabButton0"];
		GameObject.Find ("CustomTabButtonLabel1").GetComponent<UILabel> ().text = dicLocalizaionUI ["CustomTabButton1"];

		OBJ_CustomNameView = GameObject.Find ("CustomCountryView");

		InitCustomNamePanel ();
		InitCustomFlagPanel ();
		OBJ_CustomWindow.SetActive (false);

	}


	/// <summary>
	/// Puts the tab marker back on the name tab at a fixed local position and opens the name panel,
	/// which is the default view of the custom window.
	/// </summary>
	public void OpenCustomWindow () {
		OBJ_CustomTabButtonEmp.transform.localPosition = new Vector3 (-792.3f, 360.1f, 0);
		OpenCustomNamePanel ();
	}



	/// <summary>
	/// Creates 123 name rows, 99 units apart from y = 353 downward (row 1 at 254), and tags each
	/// with its country code. Names already marked changed in CustomCountryName.dat are shown in
	/// orange.
	/// </summary>
	void InitCustomNamePanel () {
		for (int i = 0; i < 123; i++) {
			OBJ_CustomNameGroup[i] = Instantiate(PREF_CustomNameGroup, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
			// The row index is the country code, which lets later code read temp[i] from the saved
			// array for row i.
			OBJ_CustomNameGroup[i].GetComponent<LobbyCustomNameCountryGroup>().countryCode = i;
			OBJ_CustomNameGroup[i].transform.parent = OBJ_CustomNameView.transform;
			OBJ_CustomNameGroup[i].transform.localScale = Vector3.one;
			OBJ_CustomNameGroup[i].transform.localPosition = new Vector3(0, 353 - (i * 99f), 0);
		}

		// The saved array is indexed by country code. temp.Length must not exceed 123, because
		// that index is also used on OBJ_CustomNameGroup.
		if (ES3.FileExists ("CustomCountryName.dat")) {
			Database.CustomCountryNameSet[] temp = ES3.Load<Database.CustomCountryNameSet[]> ("nameset", "CustomCountryName.dat");

			for (int i = 0; i < temp.Length; i++) {
				if (temp [i].changed) {
					OBJ_CustomNameGroup [i].transform.Find ("CustomCountryName").GetComponent<UILabel> ().color = FontColor_Orange;
					OBJ_CustomNameGroup [i].transform.Find ("CustomCountryName").GetComponent<UILabel> ().text = temp [i].customName;
				}
			}
		}

		OBJ_CustomNameHighlight = GameObject.Find ("CustomCountryEmp");
		OBJ_CustomNameHighlight.SetActive (false);

		GameObject.Find ("CustomTopLabel").GetComponent<UILabel> ().text = dicLocalizaionUI ["SelectCountryToChangeName"];
		GameObject.Find ("ChangeSelectedTitle").GetComponent<UILabel> ().text = dicLocalizaionUI ["SelectedCountry"];
		GameObject.Find ("NameChangeOriginalTitle").GetComponent<UILabel> ().text = dicLocalizaionUI ["OriginalCountryName"];
		GameObject.Find ("ChangeIntoTitle").GetComponent<UILabel> ().text = dicLocalizaionUI ["TypeNewName"];
		GameObject.Find ("NameChangeResetButtonLabel").GetComponent<UILabel> ().text = dicLocalizaionUI ["RestoreNameButton"];
		GameObject.Find ("NameChangeResetAllButtonLabel").GetComponent<UILabel> ().text = dicLocalizaionUI ["ResetAllNameButton"];
		GameObject.Find ("CustomNameApplyButtonLabel").GetComponent<UILabel> ().text = dicLocalizaionUI ["ChangeName"];
	
		S_CustomNameSelectedCountryFlag = GameObject.Find("ChangeSelectedFlag").GetComponent<UISprite>();
		L_CustomNameSelectedCountryName = GameObject.Find("ChangeSelectedName").GetComponent<UILabel>();
		S_CustomNameSelectedCountryOriginalFlag = GameObject.Find ("NameChangeOriginalFlag").GetComponent<UISprite> ();
		L_CustomNameSelectedCountryOriginalName = GameObject.Find ("NameChangeOriginalName").GetComponent<UILabel> ();
		S_CustomNameSelectedCountryNewFlag = GameObject.Find ("ChangeIntoFlag").GetComponent<UISprite> ();
		Input_CustomNameSelectedCountryNewName = GameObject.Find ("ChangeIntoInput").GetComponent<UIInput> ();

	}

	/// <summary>
	/// Shows the name panel, selects row 0 and rewrites every row's label and flag from
	/// CustomCountryName.dat, or from the original names when no file exists. It hides the flag
	/// panel, which is how the two tabs switch.
	/// </summary>
	void OpenCustomNamePanel () {
		OBJ_CustomWindow.SetActive (true);
		OBJ_CustomNamePanel.SetActive (true);

		// Selecting the first row means the edit fields always hold some country's data when the
		// panel opens.
		CustomNameChangeCountrySelected (OBJ_CustomNameGroup [0]);

		if (ES3.FileExists ("CustomCountryName.dat")) {
			Database.CustomCountryNameSet[] temp = ES3.Load<Database.CustomCountryNameSet[]> ("nameset", "CustomCountryName.dat");
			// The saved array is indexed by row i, which is only correct because
			// InitCustomNamePanel set countryCode equal to i.
			for (int i = 0; i < OBJ_CustomNameGroup.Length; i++) {
				if (OBJ_CustomNameGroup [i].GetComponent<LobbyCustomNameCountryGroup> ().countryCode > -1) {
					int code = OBJ_CustomNameGroup [i].GetComponent<LobbyCustomNameCountryGroup> ().countryCode;
					if (temp [i].changed) {
						OBJ_CustomNameGroup [i].transform.Find ("CustomCountryName").GetComponent<UILabel> ().text = temp [i].customName;
					} else {
						OBJ_CustomNameGroup [i].transform.Find ("CustomCountryName").GetComponent<UILabel> ().text = StaticData.dicInitialCountryData [code].countryName;
					}
					OBJ_CustomNameGroup [i].transform.Find ("CustomFlag").GetComponent<UISprite> ().spriteName = code.ToString ();
				}
			}
		} else {

			for (int i = 0; i < OBJ_CustomNameGroup.Length; i++) {
				if (OBJ_CustomNameGroup [i].GetComponent<LobbyCustomNameCountryGroup> ().countryCode > -1) {
					int code = OBJ_CustomNameGroup [i].GetComponent<LobbyCustomNameCountryGroup> ().countryCode;
					OBJ_CustomNameGroup [i].transform.Find ("CustomCountryName").GetComponent<UILabel> ().text = StaticData.dicInitialCountryData [code].countryName;
					OBJ_CustomNameGroup [i].transform.Find ("CustomFlag").GetComponent<UISprite> ().spriteName = code.ToString ();
				}
			}
		}
		OBJ_CustomFlagPanel.SetActive (false);
	}

	/// <summary>
	/// Makes the clicked row the edit target. It shows the current name (custom if changed,
	/// otherwise original), the original name and flag, and puts the current name into the input
	/// field as its starting value.
	/// </summary>
	public void CustomNameChangeCountrySelected (GameObject obj) {
		selectedChangeCountryCode = obj.GetComponent<LobbyCustomNameCountryGroup>().countryCode;

		OBJ_CustomNameHighlight.transform.position = obj.transform.position;
		OBJ_CustomNameHighlight.SetActive (true);

		S_CustomNameSelectedCountryFlag.spriteName = selectedChangeCountryCode.ToString();

		if (ES3.FileExists ("CustomCountryName.dat")) {
			Database.CustomCountryNameSet[] temp = ES3.Load<Database.CustomCountryNameSet[]> ("nameset", "CustomCountryName.dat");

			// Falls back to the original name when the entry is not marked changed, even if
			// customName holds some text.
			if (temp [selectedChangeCountryCode].changed) {
				L_CustomNameSelectedCountryName.text = temp [selectedChangeCountryCode].customName;
			} else {
				L_CustomNameSelectedCountryName.text = StaticData.dicInitialCountryData [selectedChangeCountryCode].countryName;
			}
		} else {
			L_CustomNameSelectedCountryName.text = StaticData.dicInitialCountryData [selectedChangeCountryCode].countryName;
		}
		S_CustomNameSelectedCountryOriginalFlag.spriteName = selectedChangeCountryCode.ToString ();
		L_CustomNameSelectedCountryOriginalName.text = StaticData.dicInitialCountryData [selectedChangeCountryCode].countryName;

		S_CustomNameSelectedCountryNewFlag.spriteName = selectedChangeCountryCode.ToString ();
		// Fills the shared input with the current name, so applying without typing saves the same
		// text again and marks the entry changed.
		Input_CustomNameSelectedCountryNewName.value = L_CustomNameSelectedCountryName.text;
	}

	/// <summary>
	/// Clears every custom name in CustomCountryName.dat, setting changed to false and the name
	/// back to the original, then redraws the panel. With no file, nothing is written.
	/// </summary>
	public void ResetCustomAllNames () {
		if (ES3.FileExists ("CustomCountryName.dat")) {
			Database.CustomCountryNameSet[] temp = ES3.Load<Database.CustomCountryNameSet[]> ("nameset", "CustomCountryName.dat");
			for (int i = 0; i < temp.Length; i++) {
				temp [i].changed = false;
				temp [i].customName = StaticData.dicInitialCountryData [i].countryName;
			}

			ES3.Save ("nameset", temp, "CustomCountryName.dat");
		}
		OpenCustomNamePanel ();
	}

	/// <summary>
	/// Restores just the selected country's name. With no file yet, it first creates a full
	/// 123-entry array of original names, so the file always holds one entry per country afterward.
	/// </summary>
	public void ResetCustomName () {
		if (ES3.FileExists ("CustomCountryName.dat")) {
			Database.CustomCountryNameSet[] temp = ES3.Load<Database.CustomCountryNameSet[]> ("nameset", "CustomCountryName.dat");

			temp [selectedChangeCountryCode].changed = false;
			temp [selectedChangeCountryCode].customName = StaticData.dicInitialCountryData [selectedChangeCountryCode].countryName;
			
			ES3.Save ("nameset", temp, "CustomCountryName.dat");
		} else {
			// An array with one entry per country code (0..122), so later reads can index it by
			// any code.
			Database.CustomCountryNameSet[] temp = new Database.CustomCountryNameSet[123];
			for (int i = 0; i < 123; i++) {
				temp [i].changed = false;
				temp [i].customName = StaticData.dicInitialCountryData [i].countryName;
			}

			ES3.Save ("nameset", temp, "CustomCountryName.dat");
		}
		OpenCustomNamePanel ();
	}

	/// <summary>
	/// Saves the input text as the selected country's custom name and marks it changed, creating
	/// the 123-entry file first if needed. The panel is then redrawn from the file.
	/// </summary>
	public void CustomNameChange () {
		if (ES3.FileExists ("CustomCountryName.dat")) {
			Database.CustomCountryNameSet[] temp = ES3.Load<Database.CustomCountryNameSet[]> ("nameset", "CustomCountryName.dat");

			// Reads Input_ChangeName, the same UIInput that CustomNameChangeCountrySelected
			// filled.
			temp [selectedChangeCountryCode].customName = Input_ChangeName.value;
			temp [selectedChangeCountryCode].changed = true;

			ES3.Save ("nameset", temp, "CustomCountryName.dat");
		} else {
			Database.CustomCountryNameSet[] temp = new Database.CustomCountryNameSet[123];
			for (int i = 0; i < temp.Length; i++) {
				temp [i].changed = false;
				temp [i].customName = StaticData.dicInitialCountryData [i].countryName;
			}

			temp [selectedChangeCountryCode].customName = Input_ChangeName.value;
			temp [selectedChangeCountryCode].changed = true;
			ES3.Save ("nameset", temp, "CustomCountryName.dat");
		}
		OpenCustomNamePanel ();
	}



	/// <summary>
	/// Creates 123 flag rows tagged with their country codes, shows the original sprite and name in
	/// each, and caches the preview, path label and folder-list objects.
	/// </summary>
	void InitCustomFlagPanel () {
		OBJ_CustomFlagView = GameObject.Find ("CustomCountryFlagView");
		OBJ_CustomFlagGroupHighlight = GameObject.Find ("CustomCountryFlagEmp");
		OBJ_CustomFlagGroupHighlight.SetActive (false);

		for (int i = 0; i < 123; i++) {
			OBJ_CustomFlagGroup [i] = Instantiate (PREF_CustomFlagGroup, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
			OBJ_CustomFlagGroup [i].GetComponent<LobbyCustomFlagGroup> ().countryCode = i;

			OBJ_CustomFlagGroup [i].transform.parent = OBJ_CustomFlagView.transform;
			OBJ_CustomFlagGroup [i].transform.localScale = Vector3.one;
			// The rows are 101 units apart from y = 353 downward. For example, row 2 sits at 353 -
			// 202 = 151.
			OBJ_CustomFlagGroup [i].transform.localPosition = new Vector3 (0, 353 - (101f * i), 0);

			OBJ_CustomFlagGroup [i].transform.Find ("CustomFlag").GetComponent<UISprite> ().spriteName = i.ToString ();
			OBJ_CustomFlagGroup [i].transform.Find ("CustomCountryName").GetComponent<UILabel> ().text = StaticData.dicInitialCountryData [i].countryName;
		}

		S_ShowingOriginalFlag = GameObject.Find ("FlagChangeOriginalFlag").GetComponent<UISprite>();
		L_ShowingOriginalFlagCountryName = GameObject.Find ("FlagChangeOriginalFlagName").GetComponent<UILabel> ();
		Tex_Preview = GameObject.Find ("FlagChangePreviewImage").GetComponent<UITexture> ();
		L_CustomFlagPersisPath = GameObject.Find ("FlagChangePathLabel").GetComponent<UILabel>();
		OBJ_FlagFolderView = GameObject.Find("FlagChangeFolderView");

		GameObject.Find("CustomFlagTopLabel").GetComponent<UILabel>().text = dicLocalizaionUI["CustomFlagCountryListTitle"];
		GameObject.Find("FlagChangePathTitle").GetComponent<UILabel>().text = dicLocalizaionUI["CustomFlagPathTitle"];
		GameObject.Find("FlagChangePreviewTitle").GetComponent<UILabel>().text = dicLocalizaionUI["CustomFlagImagePreviewTitle"];
		GameObject.Find("FlagChangeOriginalFlagTitle").GetComponent<UILabel>().text = dicLocalizaionUI["CustomFlagOriginalFlagTitle"];
		GameObject.Find("FlagChangeFolderTitle").GetComponent<UILabel>().text = dicLocalizaionUI["CustomFlagSupportedImageFileTitle"];
		GameObject.Find("CustomFlagRestoreButtonLabel").GetComponent<UILabel>().text = dicLocalizaionUI["CustomFlagButtonRestore"];
		GameObject.Find("CustomFlagResetButtonLabel").GetComponent<UILabel>().text = dicLocalizaionUI["CustomFlagButtonRestoreAll"];
		GameObject.Find("CustomFlagApplyButtonLabel").GetComponent<UILabel>().text = dicLocalizaionUI["CustomFlagButtonChangeFlag"];
	}

	/// <summary>
	/// Switches to the flag tab. It clears the chosen image and country, shows the CustomImages
	/// folder path, refreshes the country rows and rebuilds the list of image files in that folder.
	/// </summary>
	void OpenCustomFlagPanel () {
		OBJ_CustomNamePanel.SetActive (false);
		OBJ_CustomFlagPanel.SetActive (true);

		// Both selections reset on every open, so ChangeFlag cannot use a path or country picked
		// during an earlier visit.
		selectedCustomFlagImagePath = string.Empty;
		selectedCustomFlagCountry = -1;

		L_CustomFlagPersisPath.text = Path.Combine (Application.persistentDataPath, "CustomImages");
		Tex_Preview.mainTexture = null;


		// Removes the file labels created by the last open before new ones are added. Without
		// this, reopening the tab would stack duplicate entries.
		NGUITools.DestroyChildren (OBJ_FlagFolderView.transform);
		for (int i = 0; i < 123; i++) {
			OBJ_CustomFlagGroup [i].transform.Find ("CustomFlag").GetComponent<UISprite> ().spriteName = i.ToString ();
			OBJ_CustomFlagGroup [i].transform.Find ("CustomCountryName").GetComponent<UILabel> ().text = StaticData.dicInitialCountryData [i].countryName;
		}

		if (ES3.DirectoryExists ("CustomImages")) {
			Debug.Log ("Folder Exist");
			// Searches only the top level of persistentDataPath/CustomImages, once for each of
			// four patterns. Each result becomes its own label.
			string[] jpgImagePath = Directory.GetFiles (Application.persistentDataPath + @"/CustomImages/", "*.png");
			string[] pngImagePath = Directory.GetFiles (Application.persistentDataPath + @"/CustomImages/", "*.jpg");
			string[] jpegImagePath = Directory.GetFiles (Application.persistentDataPath + @"/CustomImages/", "*.jpeg");
			string[] gifImagePath = Directory.GetFiles (Application.persistentDataPath + @"/CustomImages/", "*.gif");

			// The labels are stacked 87 units apart starting at y = 38, continuing across all four
			// groups. The third label sits at 38 - 174 = -136.
			float yAxis = 38f;
		
			for (int i = 0; i < jpgImagePath.Length; i++) {
				GameObject temp = Instantiate (PREF_ImageFileLabel, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
				temp.transform.parent = OBJ_FlagFolderView.transform;
				temp.GetComponent<LobbyCustomImageFile> ().fileName = Path.GetFileName (jpgImagePath [i]);
				temp.GetComponent<LobbyCustomImageFile> ().wholePath = jpgImagePath [i];
				temp.GetComponent<UILabel> ().text = Path.GetFileName (jpgImagePath [i]);
				temp.transform.localPosition = new Vector3 (0, yAxis, 0);
				temp.transform.localScale = Vector3.one;
				yAxis -= 87;
			}

			for (int i = 0; i < pngImagePath.Length; i++) {
				GameObject temp = Instantiate (PREF_ImageFileLabel, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
				temp.transform.parent = OBJ_FlagFolderView.transform;
				temp.GetComponent<LobbyCustomImageFile> ().fileName = Path.GetFileName (pngImagePath [i]);
				temp.GetComponent<LobbyCustomImageFile> ().wholePath = pngImagePath [i];
				temp.GetComponent<UILabel> ().text = Path.GetFileName (pngImagePath [i]);
				temp.transform.localPosition = new Vector3 (0, yAxis, 0);
				temp.transform.localScale = Vector3.one;
				yAxis -= 87;
			}

			for (int i = 0; i < jpegImagePath.Length; i++) {
				GameObject temp = Instantiate (PREF_ImageFileLabel, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
				temp.transform.parent = OBJ_FlagFolderView.transform;
				temp.GetComponent<LobbyCustomImageFile> ().fileName = Path.GetFileName (jpegImagePath [i]);
				temp.GetComponent<LobbyCustomImageFile> ().wholePath = jpegImagePath [i];
				temp.GetComponent<UILabel> ().text = Path.GetFileName (jpegImagePath [i]);
				temp.transform.localPosition = new Vector3 (0, yAxis, 0);
				temp.transform.localScale = Vector3.one;
				yAxis -= 87;
			}

			for (int i = 0; i < gifImagePath.Length; i++) {
				GameObject temp = Instantiate (PREF_ImageFileLabel, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
				temp.transform.parent = OBJ_FlagFolderView.transform;
				temp.GetComponent<LobbyCustomImageFile> ().fileName = Path.GetFileName (gifImagePath [i]);
				temp.GetComponent<LobbyCustomImageFile> ().wholePath = gifImagePath [i];
				temp.GetComponent<UILabel> ().text = Path.GetFileName (gifImagePath [i]);
				temp.transform.localPosition = new Vector3 (0, yAxis, 0);
				temp.transform.localScale = Vector3.one;
				yAxis -= 87;
			}
		}
	}

	/// <summary>
	/// Loads the clicked file for the preview, remembers its path for ChangeFlag and colours that
	/// label orange while the others go back to normal. LoadSprite returns null for a missing file,
	/// so the path must point at an existing file.
	/// </summary>
	public void CustomImageFileClicked (string wholePath, GameObject obj) {
		tempCustomFlagTex = LoadSprite (wholePath).texture;
		Tex_Preview.mainTexture = tempCustomFlagTex;
		selectedCustomFlagImagePath = wholePath;

		// Every child of the folder view is expected to carry a UILabel, which holds because only
		// PREF_ImageFileLabel instances are placed there.
		for (int i = 0; i < OBJ_FlagFolderView.transform.childCount; i++) {
			OBJ_FlagFolderView.transform.GetChild (i).GetComponent<UILabel> ().color = FontColor_Normal;
		}
		obj.GetComponent<UILabel> ().color = FontColor_Orange;
	}

	/// <summary>
	/// Reads the whole file, decodes it into a new texture and wraps that in a sprite covering the
	/// full texture with a centred pivot. It returns null for a null or empty path or a missing
	/// file.
	/// </summary>
	Sprite LoadSprite(string path) {
		if(string.IsNullOrEmpty(path)) {
			return null;
		}
		if(File.Exists(path)) {
			byte[] bytes = File.ReadAllBytes(path);
			//テクスチャ生成
			Texture2D texture = new Texture2D(1,1);
			// The 1×1 size is only a starting point. Texture2D.LoadImage replaces the size with
			// the decoded image's width and height.
			texture.LoadImage(bytes);
			//画像の内容でスプライト生成
			Sprite sprite = Sprite.Create(
				texture,
				new Rect(0,0,texture.width,texture.height),
				new Vector2(0.5f,0.5f)
				);
			//スプライトを返す
			return sprite;
		}
		return null;
	} 

	/// <summary>
	/// Makes the clicked flag row the target for ChangeFlag and RestoreFlag, moves the marker there
	/// and shows that country's original flag and name.
	/// </summary>
	public void CustomFlagCountrySelected (GameObject obj) {
		selectedCustomFlagCountry = obj.GetComponent<LobbyCustomFlagGroup>().countryCode;

		OBJ_CustomFlagGroupHighlight.transform.position = obj.transform.position;
		OBJ_CustomFlagGroupHighlight.SetActive (true);

		S_ShowingOriginalFlag.spriteName = selectedCustomFlagCountry.ToString();
		L_ShowingOriginalFlagCountryName.text = StaticData.dicInitialCountryData [selectedCustomFlagCountry].countryName;
	}

	/// <summary>
	/// Copies the chosen image into the chosen country's region of Tex_Flags_Using and records the
	/// change in FlagChanges.dat. Nothing happens unless ES3 reports the stored image path as
	/// existing. A country must also be chosen, because its code names the atlas sprite.
	/// </summary>
	public void ChangeFlag () {
		if (ES3.FileExists (selectedCustomFlagImagePath)) {
			Debug.Log ("File Exist Change Flag " + selectedCustomFlagImagePath);
			Debug.Log ("contryCode" + selectedCustomFlagCountry.ToString ());

			Texture2D tData = LoadSprite (selectedCustomFlagImagePath).texture;
			// The atlas sprite gives the target size. tData and the sprite's width and height go
			// to TextureScale.Bilinear, and the copy loop below uses tData's width and height as
			// they are after that call.
			TextureScale.Bilinear (tData, Atlas_Flags_Original.GetSprite (selectedCustomFlagCountry.ToString ()).width, Atlas_Flags_Original.GetSprite (selectedCustomFlagCountry.ToString ()).height);

			Debug.Log ("width height " + tData.width.ToString () + " " + tData.height.ToString ());

			Vector2 leftTop = new Vector2 (Atlas_Flags_Original.GetSprite (selectedCustomFlagCountry.ToString ()).x, Atlas_Flags_Original.GetSprite (selectedCustomFlagCountry.ToString ()).y);

			// Atlas sprite coordinates count y from the top, while SetPixel counts from the
			// bottom, so y is flipped against a 1024-pixel atlas height. A sprite at y = 100
			// becomes row 924, and the copy then writes downward from there.
			leftTop = new Vector3 (leftTop.x, 1024 - leftTop.y);

			// One more row than the image height is copied. With a height of 61, k runs from 0 to
			// 61.
			Vector2Int tempSize = new Vector2Int (tData.width, tData.height + 1);
			Debug.Log (
				tempSize.ToString ()
			);

			string colorString = string.Empty;

			// Column j goes to atlas x = left + j. Row k goes to atlas y = top - k and is read
			// from image row height - k, so the image's top row lands on the sprite's top row.
			for (int j = 0; j < tempSize.x; j++) {
				for (int k = 0; k < tempSize.y; k++) {
					Tex_Flags_Using.SetPixel ((int)leftTop.x + j, (int)leftTop.y - k, tData.GetPixel (j, tData.height - k));
				}
			}
			Debug.Log (colorString);
			// Apply runs once after all pixels are set, because SetPixel changes only the CPU copy
			// until the texture is uploaded.
			Tex_Flags_Using.Apply ();

			// FlagChanges.dat holds one entry per country code. Only the chosen entry is marked
			// changed, and the others keep their values.
			if (ES3.FileExists ("FlagChanges.dat")) {
				Database.CustomCountryFlagChangeOrNot[] temp = ES3.Load<Database.CustomCountryFlagChangeOrNot[]> ("flagchanges", "FlagChanges.dat");
				temp [selectedCustomFlagCountry].flagChanged = true;
				temp [selectedCustomFlagCountry].countryCode = selectedCustomFlagCountry;
				ES3.Save ("flagchanges", temp, "FlagChanges.dat");
			} else {
				// The first change creates the array with every code set and every flag unchanged,
				// then marks the chosen one.
				Database.CustomCountryFlagChangeOrNot[] temp = new Database.CustomCountryFlagChangeOrNot[123];
				for (int i = 0; i < temp.Length; i++) {
					temp [i].countryCode = i;
					temp [i].flagChanged = false;
				}
				temp [selectedCustomFlagCountry].flagChanged = true;
				ES3.Save ("flagchanges", temp, "FlagChanges.dat");
			}
		}
	}

	/// <summary>
	/// Copies the original pixels back over the chosen country's region and clears its changed mark
	/// in FlagChanges.dat when that file exists. It does nothing while no flag country is chosen.
	/// </summary>
	public void RestoreFlag () {
		if(selectedCustomFlagCountry != -1) {
			UISpriteData spriteData = Atlas_Flags_Original.GetSprite (selectedCustomFlagCountry.ToString ());

			Vector2Int leftTop = new Vector2Int (spriteData.x, spriteData.y);

			// The same top-to-bottom flip against a 1024-pixel atlas that ChangeFlag uses, so both
			// touch the same rows.
			leftTop = new Vector2Int (leftTop.x, 1024 - leftTop.y);

			// The restored region is a fixed 90 × 61 pixels from the flipped corner, not the
			// sprite's own size.
			Vector2Int tempSize = new Vector2Int (90, 61);
			for (int i = 0; i < tempSize.x; i++) {
				for (int j = 0; j < tempSize.y; j++) {
					Tex_Flags_Using.SetPixel (leftTop.x + i, leftTop.y - j, Tex_Flags_Original.GetPixel (leftTop.x + i, leftTop.y - j));
				}
			}
			Tex_Flags_Using.Apply ();

			if (ES3.FileExists ("FlagChanges.dat")) {
				Database.CustomCountryFlagChangeOrNot[] temp = ES3.Load<Database.CustomCountryFlagChangeOrNot[]> ("flagchanges", "FlagChanges.dat");
				temp [selectedCustomFlagCountry].flagChanged = false;
				ES3.Save ("flagchanges", temp, "FlagChanges.dat");
			}
		}
	}

	/// <summary>
	/// Restores the 90 × 61 region of each of the 123 flag sprites from Tex_Flags_Original.
	/// </summary>
	public void ResetAllFlags () {
		for (int i = 0; i < 123; i++) {
			UISpriteData spriteData = Atlas_Flags_Original.GetSprite (i.ToString ());

			Vector2Int leftTop = new Vector2Int (spriteData.x, spriteData.y);

			leftTop = new Vector2Int (leftTop.x, 1024 - leftTop.y);

			Vector2Int tempSize = new Vector2Int (90, 61);
			for (int j = 0; j < tempSize.x; j++) {
				for (int k = 0; k < tempSize.y; k++) {
					Tex_Flags_Using.SetPixel (leftTop.x + j, leftTop.y - k, Tex_Flags_Original.GetPixel (leftTop.x + j, leftTop.y - k));
				}
			}
		}

		// Uploads once after all 123 regions are written, not once per flag.
		Tex_Flags_Using.Apply ();
	}

	/// <summary>
	/// Public entry for the Custom button on the start page.
	/// </summary>
	public void CustomButtonClicked () {
		StartCoroutine (CustomButtonClickedCo ());
	}

	/// <summary>
	/// Runs the standard fade and opens the custom window on the name tab while the overlay covers
	/// the screen.
	/// </summary>
	IEnumerator CustomButtonClickedCo () {
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 1, 0);
		OBJ_PhaseOutGroup.SetActive (true);

		yield return new WaitForSeconds (0.35f);
		OBJ_StartPagePanel.SetActive (false);

		OpenCustomWindow ();

		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 1, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 0, 0);
		yield return new WaitForSeconds (0.3f);
		OBJ_PhaseOutGroup.SetActive (false);
	}

	/// <summary>
	/// Public entry for the custom window's Back button. Its coroutine hides the window and brings
	/// back the start page behind the fade.
	/// </summary>
	public void CustomBackButtonClicked () {
		StartCoroutine (CustomBackButtonClickedCo ());
	}

	IEnumerator CustomBackButtonClickedCo () {
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 1, 0);
		OBJ_PhaseOutGroup.SetActive (true);

		yield return new WaitForSeconds (0.35f);
		OBJ_LobbyBack.SetActive (true);
		OBJ_CustomWindow.SetActive (false);
		OBJ_StartPagePanel.SetActive (true);

		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 1, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 0, 0);
		yield return new WaitForSeconds (0.3f);
		OBJ_PhaseOutGroup.SetActive (false);
	}

	public void CustomTabCountryNameClicked () {
		OpenCustomNamePanel ();
	}

	public void CustomTabCountryFlagClicked () {
		OpenCustomFlagPanel ();
	}

	/// <summary>
	/// Moves the tab marker onto the clicked tab. It is separate from the tab handlers, so the
	/// marker and the panel switch are two separate calls.
	/// </summary>
	public void MoveCustomTabButtonEmp (GameObject obj) {
		OBJ_CustomTabButtonEmp.transform.position = obj.transform.position;
	}



	/// <summary>
	/// Creates 100 save-slot rows, 102 units apart from y = 284 downward (slot 3 at -22). Each row
	/// gets its slot number, and every field starts as "-" with no flag texture.
	/// </summary>
	void InitLobbyLoadWindow () {
		OBJ_LobbyLoadWindow = GameObject.Find ("LoadWindow");
		OBJ_LobbyLoadView = GameObject.Find ("LoadDataList");
		OBJ_LobbyLoadGroupHighlight = GameObject.Find ("LoadDataGroupEmp");
		OBJ_LobbyLoadGroupHighlight.SetActive (false);

		GameObject.Find ("LoadTitle").GetComponent<UILabel> ().text = dicLocalizaionUI ["LobbyLoadTitle"];
		GameObject.Find ("LoadDataSlotNumLegend").GetComponent<UILabel> ().text = dicLocalizaionUI ["LobbyLegendSlot"];
		GameObject.Find ("LoadDataCountryNameLegend").GetComponent<UILabel> ().text = dicLocalizaionUI ["LobbyLegendName"];
		GameObject.Find ("LoadDataTagLegend").GetComponent<UILabel> ().text = dicLocalizaionUI ["LobbyLegendTag"];
		GameObject.Find ("LoadDataGameLegend").GetComponent<UILabel> ().text = dicLocalizaionUI ["LobbyLegendGameTime"];
		GameObject.Find ("LoadDataRealLegend").GetComponent<UILabel> ().text = dicLocalizaionUI ["LobbyLegendRealTime"];
		GameObject.Find ("LoadButtonLabel").GetComponent<UILabel> ().text = dicLocalizaionUI ["LobbyLoadButton"];



		for (int i = 0; i < 100; i++) {
			OBJ_LobbyLoadGroup [i] = Instantiate (PREF_LobbyLoadGroup, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
			OBJ_LobbyLoadGroup [i].transform.parent = OBJ_LobbyLoadView.transform;
			OBJ_LobbyLoadGroup [i].transform.localScale = Vector3.one;
			// The slot number stored on the row is what LobbyLoadGroupClicked later hands to
			// StaticData.
			OBJ_LobbyLoadGroup [i].transform.localPosition = new Vector3 (0, 284 - (i * 102f), 0);
			OBJ_LobbyLoadGroup [i].GetComponent<LobbyLoadDataGroup> ().slotNum = i;

			L_LoadDataSlotNum [i] = OBJ_LobbyLoadGroup [i].transform.Find ("LoadDataSlotNum").GetComponent<UILabel> ();
			L_LoadDataSlotNum [i].text = "#" + i.ToString ();

			L_LoadDataCountryName [i] = OBJ_LobbyLoadGroup [i].transform.Find ("LoadDataCountryName").GetComponent<UILabel> ();
			L_LoadDataCountryName [i].text = "-";

			S_LoadDataFlag [i] = OBJ_LobbyLoadGroup [i].transform.Find ("LoadDataFlag").GetComponent<UITexture> ();
			S_LoadDataFlag [i].mainTexture = null;

			L_LoadDataTag [i] = OBJ_LobbyLoadGroup [i].transform.Find ("LoadDataTagLabel").GetComponent<UILabel> ();
			L_LoadDataTag [i].text = "-";

			L_LoadDataGameTime [i] = OBJ_LobbyLoadGroup [i].transform.Find ("LoadDataGameTime").GetComponent<UILabel> ();
			L_LoadDataGameTime [i].text = "-";

			L_LoadDataRealTime [i] = OBJ_LobbyLoadGroup [i].transform.Find ("LoadDataRealTime").GetComponent<UILabel> ();
			L_LoadDataRealTime [i].text = "-";
		}

		OBJ_LobbyLoadWindow.SetActive (false);
	}

	/// <summary>
	/// Shows the load window, scrolls the list back to the top and refreshes all 100 rows from disk
	/// every time it opens, so saves made since the last visit appear.
	/// </summary>
	void OpenLobbyLoadWindow () {
		OBJ_LobbyLoadWindow.SetActive (true);
		// ResetPosition runs right after activation, so the list opens at its first slot and not
		// wherever it was last scrolled.
		OBJ_LobbyLoadView.GetComponent<UIScrollView> ().ResetPosition ();

		for (int i = 0; i < 100; i++) {
			// A slot shows details only when both SlotN/SaveDataN.dat and SlotN/summaryN.dat
			// exist. If either is missing, the row falls back to "#N" and dashes.
			if (ES3.FileExists ("Slot" + i.ToString () + "/SaveData" + i.ToString () + ".dat")) {
				if (ES3.FileExists ("Slot" + i.ToString () + "/summary" + i.ToString () + ".dat")) {
					Database.SaveSummary temp = ES3.Load<Database.SaveSummary> ("summary" + i.ToString (), "Slot" + i.ToString () + "/summary" + i.ToString () + ".dat");

					L_LoadDataSlotNum [i].text = "#" + i.ToString ();
					L_LoadDataCountryName [i].text = temp.countryName;
					// The summary flag is optional. Without it the slot still shows its text with
					// an empty flag.
					if (ES3.FileExists ("Slot" + i.ToString () + "/Flags/SummaryFlag")) {
						S_LoadDataFlag [i].mainTexture = ES3.Load<Texture2D> ("flag", "Slot" + i.ToString () + "/Flags/SummaryFlag");
					} else {
						S_LoadDataFlag [i].mainTexture = null;
					}
					L_LoadDataTag [i].text = temp.tag;
					// Both dates are wrapped in brackets and formatted by GetDateByLang for the
					// active language.
					L_LoadDataGameTime [i].text = "[" + GetDateByLang (temp.gameTime.Year, temp.gameTime.Month, temp.gameTime.Day) + "]";
					L_LoadDataRealTime [i].text = "[" + GetDateByLang (temp.realTime.Year, temp.realTime.Month, temp.realTime.Day) + "]";
				} else {
					L_LoadDataSlotNum [i].text = "#" + i.ToString ();
					L_LoadDataCountryName [i].text = "-";
					S_LoadDataFlag [i].mainTexture = null;
					L_LoadDataTag [i].text = "-";
					L_LoadDataGameTime [i].text = "-";
					L_LoadDataRealTime [i].text = "-";
				}
			} else {
				L_LoadDataSlotNum [i].text = "#" + i.ToString ();
				L_LoadDataCountryName [i].text = "-";
				S_LoadDataFlag [i].mainTexture = null;
				L_LoadDataTag [i].text = "-";
				L_LoadDataGameTime [i].text = "-";
				L_LoadDataRealTime [i].text = "-";
			}
		}
	}

	/// <summary>
	/// Starts a saved game. It marks the run as loaded rather than tutorial, fades to opaque and
	/// loads the Loading scene after 0.5 seconds. StaticData.selectedLoadingSlot holds whatever
	/// LobbyLoadGroupClicked last stored.
	/// </summary>
	public void LobbyLoadButtonClickd () {
		StartCoroutine (LobbyLoadCo ());
	}

	IEnumerator LobbyLoadCo () {
		StaticData.isTutorial = false;
		StaticData.isLoadedgame = true;
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 1, 0);
		OBJ_PhaseOutGroup.SetActive (true);

		yield return new WaitForSeconds (0.5f);
        SceneManager.LoadScene("Loading");
    }

	/// <summary>
	/// Moves the marker onto the clicked row and records its slot number both in StaticData, for
	/// the next scene, and locally.
	/// </summary>
	public void LobbyLoadGroupClicked (GameObject obj) {
		OBJ_LobbyLoadGroupHighlight.transform.position = obj.transform.position;
		OBJ_LobbyLoadGroupHighlight.SetActive (true);

		StaticData.selectedLoadingSlot = obj.GetComponent<LobbyLoadDataGroup> ().slotNum;
		selectedLoadingSlot = obj.GetComponent<LobbyLoadDataGroup> ().slotNum;
	}

	/// <summary>
	/// Public entry for the Load button on the start page. Its coroutine hides the start page and
	/// refreshes and shows the load window behind the fade.
	/// </summary>
	public void LoadButtonClicked () {
		StartCoroutine (LoadButtonClickedCo ());
	}

	IEnumerator LoadButtonClickedCo () {
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 1, 0);
		OBJ_PhaseOutGroup.SetActive (true);

		yield return new WaitForSeconds (0.35f);
		OBJ_StartPagePanel.SetActive (false);
		OpenLobbyLoadWindow ();

		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 1, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 0, 0);
		yield return new WaitForSeconds (0.3f);
		OBJ_PhaseOutGroup.SetActive (false);
	}

	/// <summary>
	/// Public entry for the load window's Back button. Its coroutine hides the window and brings
	/// back the start page and background behind the fade.
	/// </summary>
	public void LobbyLoadBackButtonClicked () {
		StartCoroutine (LobbyLoadBackButtonClickedCo ());
	}

	IEnumerator LobbyLoadBackButtonClickedCo () {
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 1, 0);
		OBJ_PhaseOutGroup.SetActive (true);

		yield return new WaitForSeconds (0.35f);
		OBJ_LobbyBack.SetActive (true);
		OBJ_LobbyLoadWindow.SetActive (false);
		OBJ_StartPagePanel.SetActive (true);

		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 1, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 0, 0);
		yield return new WaitForSeconds (0.3f);
		OBJ_PhaseOutGroup.SetActive (false);
	}



	/// <summary>
	/// Fills the title and short description of tutorials 1 to 6 from the localization keys
	/// Tutorial1..6 and TutorialShort1..6, then hides the window.
	/// </summary>
	void InitTutorialSelectionWindow () {
		OBJ_TutorialSelectionWindow = GameObject.Find ("TutorialSelectionWindow");

		GameObject.Find ("TutorialSelectionTitle").GetComponent<UILabel> ().text = dicLocalizaionUI ["TutorialTitle"];
		GameObject.Find ("TutorialSelectionTitle1").GetComponent<UILabel> ().text = dicLocalizaionUI ["Tutorial1"];
		GameObject.Find ("TutorialSelectionTitle2").GetComponent<UILabel> ().text = dicLocalizaionUI ["Tutorial2"];
		GameObject.Find ("TutorialSelectionTitle3").GetComponent<UILabel> ().text = dicLocalizaionUI ["Tutorial3"];
		GameObject.Find ("TutorialSelectionTitle4").GetComponent<UILabel> ().text = dicLocalizaionUI ["Tutorial4"];
		GameObject.Find ("TutorialSelectionTitle5").GetComponent<UILabel> ().text = dicLocalizaionUI ["Tutorial5"];
		GameObject.Find ("TutorialSelectionTitle6").GetComponent<UILabel> ().text = dicLocalizaionUI ["Tutorial6"];

		GameObject.Find ("TutorialSelectionDescription1").GetComponent<UILabel> ().text = dicLocalizaionUI ["TutorialShort1"];
		GameObject.Find ("TutorialSelectionDescription2").GetComponent<UILabel> ().text = dicLocalizaionUI ["TutorialShort2"];
		GameObject.Find ("TutorialSelectionDescription3").GetComponent<UILabel> ().text = dicLocalizaionUI ["TutorialShort3"];
		GameObject.Find ("TutorialSelectionDescription4").GetComponent<UILabel> ().text = dicLocalizaionUI ["TutorialShort4"];
		GameObject.Find ("TutorialSelectionDescription5").GetComponent<UILabel> ().text = dicLocalizaionUI ["TutorialShort5"];
		GameObject.Find ("TutorialSelectionDescription6").GetComponent<UILabel> ().text = dicLocalizaionUI ["TutorialShort6"];

		OBJ_TutorialSelectionWindow.SetActive (false);
	}

	/// <summary>
	/// Starts tutorial 1 to 6. It sets the tutorial flags and picks that tutorial's starting
	/// country, then uses the same fade and scene load as a new game.
	/// </summary>
	public void TutorialGoButtonClicked (int code) {
		StaticData.isTutorial = true;
		StaticData.loadingTutorialSceneNumber = code;

		switch (code) {
		case 1:
			// Tutorial 1 picks a random country. The int overload of Random.Range excludes 123, so
			// codes run from 0 to 122.
			selectedCountryCode = Random.Range (0, 123);
			break;
		case 2:
			selectedCountryCode = 1;
			break;
		case 3:
			selectedCountryCode = 1;
			break;
		case 4:
			selectedCountryCode = 1;
			break;
		case 5:
			selectedCountryCode = 1;
			break;
		case 6:
			selectedCountryCode = 90;
			break;
		}
		// An unlisted code leaves selectedCountryCode unchanged, which may still be -1 from the
		// lobby. Unlike SelectionComplete, this path has no check.
		StartCoroutine (SelectionCompleteCo ());
	}

	/// <summary>
	/// Public entry for the Tutorial button on the start page.
	/// </summary>
	public void LobbyTutorialSelectionkButtonClicked () {
		StartCoroutine (LobbyTutorialSelectionButtonClickedCo ());
	}

	IEnumerator LobbyTutorialSelectionButtonClickedCo () {
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 1, 0);
		OBJ_PhaseOutGroup.SetActive (true);

		yield return new WaitForSeconds (0.35f);
		OBJ_LobbyBack.SetActive (true);
		OBJ_TutorialSelectionWindow.SetActive (true);
		OBJ_StartPagePanel.SetActive (false);

		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 1, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 0, 0);
		yield return new WaitForSeconds (0.3f);
		OBJ_PhaseOutGroup.SetActive (false);
	}

	public void LobbyTutorialSelectionBackButtonClicked () {
		StartCoroutine (LobbyTutorialSelectionBackButtonClickedCo ());
	}

	/// <summary>
	/// Returns from the tutorial window to the start page behind the standard fade.
	/// </summary>
	IEnumerator LobbyTutorialSelectionBackButtonClickedCo () {
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 1, 0);
		OBJ_PhaseOutGroup.SetActive (true);

		yield return new WaitForSeconds (0.35f);
		OBJ_LobbyBack.SetActive (true);
		OBJ_TutorialSelectionWindow.SetActive (false);
		OBJ_StartPagePanel.SetActive (true);

		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 1, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 0, 0);
		yield return new WaitForSeconds (0.3f);
		OBJ_PhaseOutGroup.SetActive (false);
	}






	/// <summary>
	/// Ties each settings row to its button code and shows the stored values. Graphics rows are
	/// 0..10, the sound rows are 100 and 101, and the language rows are 200..210.
	/// SettingsRightButtonClicked receives these codes.
	/// </summary>
	void InitLobbySettingsWindow () {
		OBJ_LobbySettingWindow = GameObject.Find ("LobbySettingsWindow");

		GameObject.Find ("LobbySettingsTitle").GetComponent<UILabel> ().text = dicLocalizaionUI ["Settings"];

		L_SettingTabButtonGraphics = GameObject.Find ("SettingsTab0").GetComponent<UILabel> ();
		L_SettingTabButtonGraphics.text = dicLocalizaionUI ["SettingsTabGraphics"];
		L_SettingTabButtonSound = GameObject.Find ("SettingsTab1").GetComponent<UILabel> ();
		L_SettingTabButtonSound.text = dicLocalizaionUI ["SettingsTabSound"];
		L_SettingTabButtonLanguage = GameObject.Find ("SettingsTab2").GetComponent<UILabel> ();
		L_SettingTabButtonLanguage.text = dicLocalizaionUI ["SettingsTabLanguage"];
		L_SettingTabButtonCredit = GameObject.Find ("SettingsTab3").GetComponent<UILabel> ();
		L_SettingTabButtonCredit.text = dicLocalizaionUI ["SettingsTabCredit"];

		OBJ_LobbySettingGraphicsPanel = GameObject.Find ("SettingsGraphicsView");
		OBJ_LobbySettingSoundPanel = GameObject.Find ("SettingsSoundView");
		OBJ_LobbySettingLanguagePanel = GameObject.Find ("SettingsLanguageView");
		OBJ_LobbySettingCreditPanel = GameObject.Find ("SettingsCreditView");

		// Rows 0..7 are plain On/Off switches. The highlight is visible exactly when the stored
		// value is nonzero.
		for (int i = 0; i < 8; i++) {
			GameObject temp = GameObject.Find ("SettingsGroup" + i.ToString ());
			temp.transform.Find ("STTitle").GetComponent<UILabel> ().text = dicLocalizaionUI ["SettingsGraphicName" + i.ToString ()];
			temp.transform.Find ("STButton").GetComponent<LobbySettingsGroupButton> ().buttonCode = i;

			OBJ_LobbySettingGraphicHighliht [i] = temp.transform.Find ("STButton").Find ("Highlight").gameObject;
			// Any nonzero stored value counts as On here, while SettingsRightButtonClicked only
			// ever writes 0 or 1.
			if (StaticData.sharedSettingsData.graphicsSetting [i] == 0) {
				L_LobbySettingsGraphicRight [i] = temp.transform.Find ("STButton").transform.Find ("STButtonLabel").GetComponent<UILabel> ();
				L_LobbySettingsGraphicRight [i].text = dicLocalizaionUI ["Off"];

				OBJ_LobbySettingGraphicHighliht [i].SetActive (false);
			} else {

				L_LobbySettingsGraphicRight [i] = temp.transform.Find ("STButton").transform.Find ("STButtonLabel").GetComponent<UILabel> ();
				L_LobbySettingsGraphicRight [i].text = dicLocalizaionUI ["On"];

				OBJ_LobbySettingGraphicHighliht [i].SetActive (true);
			}
		}
		// Row 8 shows "60" for a stored 0 and "30" otherwise, rather than On/Off.
		GameObject temp1 = GameObject.Find ("SettingsGroup8");
		temp1.transform.Find ("STTitle").GetComponent<UILabel> ().text = dicLocalizaionUI ["SettingsGraphicName8"];
		temp1.transform.Find ("STButton").GetComponent<LobbySettingsGroupButton> ().buttonCode = 8;

		OBJ_LobbySettingGraphicHighliht [8] = temp1.transform.Find ("STButton").Find ("Highlight").gameObject;
		if (StaticData.sharedSettingsData.graphicsSetting [8]  == 0) {
			L_LobbySettingsGraphicRight [8] = temp1.transform.Find ("STButton").transform.Find ("STButtonLabel").GetComponent<UILabel> ();
			L_LobbySettingsGraphicRight [8].text = "60";

			OBJ_LobbySettingGraphicHighliht [8].SetActive (false);
		} else {

			L_LobbySettingsGraphicRight [8] = temp1.transform.Find ("STButton").transform.Find ("STButtonLabel").GetComponent<UILabel> ();
			L_LobbySettingsGraphicRight [8].text = "30";

			OBJ_LobbySettingGraphicHighliht [8].SetActive (false);
		}


		// Row 9 chooses between two themes, Theme1 for 0 and Theme2 otherwise.
		GameObject temp2 = GameObject.Find ("SettingsGroup9");
		temp2.transform.Find ("STTitle").GetComponent<UILabel> ().text = dicLocalizaionUI ["SettingsGraphicName9"];
		temp2.transform.Find ("STButton").GetComponent<LobbySettingsGroupButton> ().buttonCode = 9;

		OBJ_LobbySettingGraphicHighliht[9] = temp2.transform.Find ("STButton").Find ("Highlight").gameObject;
		if (StaticData.sharedSettingsData.graphicsSetting [9] == 0) {
			L_LobbySettingsGraphicRight [9] = temp2.transform.Find ("STButton").transform.Find ("STButtonLabel").GetComponent<UILabel> ();
			L_LobbySettingsGraphicRight [9].text = dicLocalizaionUI ["Theme1"];
			
			OBJ_LobbySettingGraphicHighliht [9].SetActive (false);
		} else {
			L_LobbySettingsGraphicRight [9] = temp2.transform.Find ("STButton").transform.Find ("STButtonLabel").GetComponent<UILabel> ();
			L_LobbySettingsGraphicRight [9].text = dicLocalizaionUI ["Theme2"];
			OBJ_LobbySettingGraphicHighliht [9].SetActive (false);
		}


		// Row 10 is an On/Off switch like rows 0..7, which is why SettingsRightButtonClicked
		// handles 10 in the same branch.
		GameObject temp3 = GameObject.Find ("SettingsGroup10");
		temp3.transform.Find ("STTitle").GetComponent<UILabel> ().text = dicLocalizaionUI ["SettingsGraphicName10"];
		temp3.transform.Find ("STButton").GetComponent<LobbySettingsGroupButton> ().buttonCode = 10;

		OBJ_LobbySettingGraphicHighliht[10] = temp3.transform.Find ("STButton").Find ("Highlight").gameObject;
		if (StaticData.sharedSettingsData.graphicsSetting [10] == 0) {
			L_LobbySettingsGraphicRight [10] = temp3.transform.Find ("STButton").transform.Find ("STButtonLabel").GetComponent<UILabel> ();
			L_LobbySettingsGraphicRight [10].text = dicLocalizaionUI ["Off"];
			
			OBJ_LobbySettingGraphicHighliht [10].SetActive (false);
		} else {
			L_LobbySettingsGraphicRight [10] = temp3.transform.Find ("STButton").transform.Find ("STButtonLabel").GetComponent<UILabel> ();
			L_LobbySettingsGraphicRight [10].text = dicLocalizaionUI ["On"];
			OBJ_LobbySettingGraphicHighliht [10].SetActive (true);
		}


		// Row 100 controls the music. Its slider starts at soundSettings[0] and its highlight
		// follows bgmOn.
		GameObject temp4 = GameObject.Find ("SettingsGroup100");
		temp4.transform.Find ("STTitle").GetComponent<UILabel> ().text = dicLocalizaionUI ["SettingsSoundName0"];
		temp4.transform.Find ("STButton").GetComponent<LobbySettingsGroupButton> ().buttonCode = 100;

		OBJ_LobbySettingSoundHighlight0 = temp4.transform.Find ("STButton").Find ("Highlight").gameObject;
		SL_LobbySettingSound0 = temp4.transform.Find ("STSlider").GetComponent<UISlider> ();
		// The slider range 0..1 maps straight to volume, because OnVolumeChange0 multiplies by 0.5
		// × 2.
		SL_LobbySettingSound0.value = StaticData.sharedSettingsData.soundSettings [0];
		if (StaticData.sharedSettingsData.bgmOn) {
			OBJ_LobbySettingSoundHighlight0.SetActive (true);
		} else {
			OBJ_LobbySettingSoundHighlight0.SetActive (false);
		}


		GameObject temp5 = GameObject.Find ("SettingsGroup101");
		temp5.transform.Find ("STTitle").GetComponent<UILabel> ().text = dicLocalizaionUI ["SettingsSoundName1"];
		temp5.transform.Find ("STButton").GetComponent<LobbySettingsGroupButton> ().buttonCode = 101;

		OBJ_LobbySettingSoundHighlight1 = temp5.transform.Find ("STButton").Find ("Highlight").gameObject;
		SL_LobbySettingSound1 = temp5.transform.Find ("STSlider").GetComponent<UISlider> ();
		SL_LobbySettingSound1.value = StaticData.sharedSettingsData.soundSettings [1];
		if (StaticData.sharedSettingsData.sfxOn) {
			OBJ_LobbySettingSoundHighlight1.SetActive (true);
		} else {
			OBJ_LobbySettingSoundHighlight1.SetActive (false);
		}


		// Language rows use button codes 200..210. Each shows the "Selected" text, but only the
		// highlight of the current languageCode is turned on.
		for (int i = 0; i < 11; i++) {
			GameObject temp = GameObject.Find ("SettingsGroup" + (200+i).ToString ());
			temp.transform.Find ("STTitle").GetComponent<UILabel> ().text = dicLocalizaionUI ["SettingsLanguageName" + i.ToString ()];
			temp.transform.Find ("STButton").GetComponent<LobbySettingsGroupButton> ().buttonCode = 200+i;

			OBJ_LobbyLanguageHighlight [i] = temp.transform.Find ("STButton").Find ("Highlight").gameObject;
			L_LobbySettingsLanguageRight [i] = temp.transform.Find ("STButton").transform.Find ("STButtonLabel").GetComponent<UILabel> ();
			L_LobbySettingsLanguageRight [i].text = dicLocalizaionUI ["Selected"];
		
			OBJ_LobbyLanguageHighlight [i].SetActive (false);
			if (StaticData.sharedSettingsData.languageCode == i) {
				OBJ_LobbyLanguageHighlight [i].SetActive (true);
			}
		}

		// The popup is set up inside this method while its object can still be found, before the
		// settings window is hidden.
		InitLanguageChangePopupPanel ();
		OBJ_LobbySettingWindow.SetActive (false);
	}

	public void OpenLobbySettingsWindow () {
		StartCoroutine (OpenLobbySettingsWindowCo ());
	}

	/// <summary>
	/// Opens the settings window on the graphics tab behind the standard fade.
	/// </summary>
	IEnumerator OpenLobbySettingsWindowCo () {
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 1, 0);
		OBJ_PhaseOutGroup.SetActive (true);

		yield return new WaitForSeconds (0.35f);
		OBJ_StartPagePanel.SetActive (false);
		OBJ_LobbySettingWindow.SetActive (true);
		OpenSettingsGraphicsPanel ();

		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 1, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 0, 0);
		yield return new WaitForSeconds (0.3f);
		OBJ_PhaseOutGroup.SetActive (false);
	}

	/// <summary>
	/// Same as OpenLobbySettingsWindow but opens on the language tab.
	/// </summary>
	public void OpenLobbySettingsWindow_Lang () {
		StartCoroutine (OpenLobbySettingsWindow_LangCo ());
	}

	IEnumerator OpenLobbySettingsWindow_LangCo () {
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 1, 0);
		OBJ_PhaseOutGroup.SetActive (true);

		yield return new WaitForSeconds (0.35f);
		OBJ_StartPagePanel.SetActive (false);
		OBJ_LobbySettingWindow.SetActive (true);
		OpenSettingsLanguagePanel ();

		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 1, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 0, 0);
		yield return new WaitForSeconds (0.3f);
		OBJ_PhaseOutGroup.SetActive (false);
	}

	/// <summary>
	/// Public entry for closing the settings window. Its coroutine brings back the start page
	/// behind the standard fade.
	/// </summary>
	public void CloseLobbySettingsWindow () {
		StartCoroutine (CloseLobbySettingsWindowCo ());

	}

	IEnumerator CloseLobbySettingsWindowCo () {
		OBJ_LobbyBack.SetActive (true);
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 1, 0);
		OBJ_PhaseOutGroup.SetActive (true);

		yield return new WaitForSeconds (0.35f);
		OBJ_StartPagePanel.SetActive (true);
		OBJ_LobbySettingWindow.SetActive (false);

		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 1, 0, 0);
		yield return new WaitForEndOfFrame ();
		TweenAlpha.Begin (S_PhaseOutBack.gameObject, 0.3f, 0, 0);
		yield return new WaitForSeconds (0.3f);
		OBJ_PhaseOutGroup.SetActive (false);
	}

	/// <summary>
	/// Each Open*Panel hides all four tab panels first, so only one is visible after any call.
	/// </summary>
	void OpenSettingsGraphicsPanel () {
		CloseAllSettingsPanel ();
		OBJ_LobbySettingGraphicsPanel.SetActive (true);
	}

	void OpenSettingsSoundPanel () {
		CloseAllSettingsPanel ();
		OBJ_LobbySettingSoundPanel.SetActive (true);
	}

	public void OpenSettingsLanguagePanel () {
		CloseAllSettingsPanel ();
		OBJ_LobbySettingLanguagePanel.SetActive (true);
	}

	void OpenSettingsCreditPanel () {
		CloseAllSettingsPanel ();
		OBJ_LobbySettingCreditPanel.SetActive (true);
	}

	/// <summary>
	/// Hides the graphics, sound, language and credit panels together.
	/// </summary>
	void CloseAllSettingsPanel () {
		OBJ_LobbySettingGraphicsPanel.SetActive (false);
		OBJ_LobbySettingSoundPanel.SetActive (false);
		OBJ_LobbySettingLanguagePanel.SetActive (false);
		OBJ_LobbySettingCreditPanel.SetActive (false);
	}

	/// <summary>
	/// Sets the music volume from the slider and stores the result. Since 0.5 × 2 = 1, a slider at
	/// 0.7 gives a volume of 0.7, and soundSettings[0] becomes 0.7. Nothing is saved to disk here.
	/// </summary>
	public void OnVolumeChange0 () {
		RO.AS_LobbyMusic.volume = original_volume_LobbyMusic * 2 * SL_LobbySettingSound0.value;
		StaticData.sharedSettingsData.soundSettings [0] = RO.AS_LobbyMusic.volume;
	}

	/// <summary>
	/// Same as OnVolumeChange0 for the click sound. The value lands in soundSettings[1], which
	/// Awake later uses to set the click volume.
	/// </summary>
	public void OnVolumeChange1 () {
		RO.AS_LobbyClickSound.volume = original_volume_ClickSound * 2 * SL_LobbySettingSound1.value;
		StaticData.sharedSettingsData.soundSettings [1] = RO.AS_LobbyClickSound.volume;
	}

	public void VolumeChanged (int code) {
		if (code == 100) {
		} else if (code == 101) {
		}
	}

	/// <summary>
	/// Greys all four tab labels and then turns the clicked tab orange while opening its panel. An
	/// unknown code leaves every tab grey and the panels unchanged.
	/// </summary>
	public void SettingsTabClicked (int buttonCode) {
		L_SettingTabButtonGraphics.color = new Color32 (167, 168, 114, 255);
		L_SettingTabButtonSound.color = new Color32 (167, 168, 114, 255);
		L_SettingTabButtonLanguage.color = new Color32 (167, 168, 114, 255);
		L_SettingTabButtonCredit.color = new Color32 (167, 168, 114, 255);

		switch (buttonCode) {
		case 0:
			OpenSettingsGraphicsPanel ();
			L_SettingTabButtonGraphics.color = new Color32 (255, 120, 000, 255);
			break;
		case 1:
			OpenSettingsSoundPanel ();
			L_SettingTabButtonSound.color = new Color32 (255, 120, 000, 255);
			break;
		case 2:
			OpenSettingsLanguagePanel ();
			L_SettingTabButtonLanguage.color = new Color32 (255, 120, 000, 255);
			break;
		case 3:
			OpenSettingsCreditPanel ();
			L_SettingTabButtonCredit.color = new Color32 (255, 120, 000, 255);
			break;
		}
	}

	/// <summary>
	/// Handles a settings-row button by its code and saves SettingsData after each change. Codes
	/// 0..10 flip graphics options, 100 and 101 flip music and effects, and 200..210 set the
	/// language and show the restart popup.
	/// </summary>
	public void SettingsRightButtonClicked (int buttonCode) {
		// Codes 0..7 and 10 flip between 0 and 1, with the label and highlight kept in step.
		if (buttonCode < 8 || buttonCode == 10) {
			if (StaticData.sharedSettingsData.graphicsSetting [buttonCode] == 0) {
				StaticData.sharedSettingsData.graphicsSetting [buttonCode] = 1;

				OBJ_LobbySettingGraphicHighliht [buttonCode].SetActive (true);
				L_LobbySettingsGraphicRight [buttonCode].text = dicLocalizaionUI ["On"];
				//Graphics settings => 1
			} else {
				StaticData.sharedSettingsData.graphicsSetting [buttonCode] = 0;

				OBJ_LobbySettingGraphicHighliht [buttonCode].SetActive (false);
				L_LobbySettingsGraphicRight [buttonCode].text = dicLocalizaionUI ["Off"];
				//Graphics settings => 0
			}
			// This branch saves the in-memory settings as they are, so slider volumes changed
			// since the last save are written too.
			ES3.Save ("settings", StaticData.sharedSettingsData, "SettingsData");
		} else if (buttonCode == 8) {
			// Codes 8 and 9 first reload SettingsData from disk. Unsaved in-memory values, such as
			// slider volumes, are replaced by the saved ones before the flip and save.
			StaticData.sharedSettingsData = ES3.Load<Database.stSettingsSaveData> ("settings", "SettingsData");
			
			if (StaticData.sharedSettingsData.graphicsSetting [buttonCode] == 0) {
				StaticData.sharedSettingsData.graphicsSetting [buttonCode] = 1;

				OBJ_LobbySettingGraphicHighliht [buttonCode].SetActive (true);
				L_LobbySettingsGraphicRight [buttonCode].text = "30";
				
				//Graphics settings => 1
			} else {
				StaticData.sharedSettingsData.graphicsSetting [buttonCode] = 0;

				OBJ_LobbySettingGraphicHighliht [buttonCode].SetActive (false);
				L_LobbySettingsGraphicRight [buttonCode].text = "60";
				
				//Graphics settings => 0
			}
			ES3.Save ("settings", StaticData.sharedSettingsData, "SettingsData");

		} else if (buttonCode == 9) {
			// Code 9 flips the theme value, with 1 showing Theme2 and 0 showing Theme1.
			StaticData.sharedSettingsData = ES3.Load<Database.stSettingsSaveData> ("settings", "SettingsData");
			
			if (StaticData.sharedSettingsData.graphicsSetting [buttonCode] == 0) {
				StaticData.sharedSettingsData.graphicsSetting [buttonCode] = 1;

				OBJ_LobbySettingGraphicHighliht [buttonCode].SetActive (true);
				L_LobbySettingsGraphicRight [buttonCode].text = dicLocalizaionUI ["Theme2"];
				//Graphics settings => 1
			} else {
				StaticData.sharedSettingsData.graphicsSetting [buttonCode] = 0;

				OBJ_LobbySettingGraphicHighliht [buttonCode].SetActive (false);
				L_LobbySettingsGraphicRight [buttonCode].text = dicLocalizaionUI ["Theme1"];
				//Graphics settings => 0
			}
			ES3.Save ("settings", StaticData.sharedSettingsData, "SettingsData");
		}
		
		// Code 100 pauses or resumes the lobby music at once, along with flipping bgmOn.
		if (buttonCode == 100) {
			if (StaticData.sharedSettingsData.bgmOn) {
				StaticData.sharedSettingsData.bgmOn = false;
				OBJ_LobbySettingSoundHighlight0.SetActive (false);

				// Pause keeps the playback position, so turning music back on resumes where it
				// stopped.
				RO.AS_LobbyMusic.Pause();
				//Sound settings => 0
			} else {
				StaticData.sharedSettingsData.bgmOn = true;
				OBJ_LobbySettingSoundHighlight0.SetActive (true);
                RO.AS_LobbyMusic.Play();
				//Sound settings => 1
			}

			ES3.Save ("settings", StaticData.sharedSettingsData, "SettingsData");
		} else if (buttonCode == 101) {
			// Code 101 only flips sfxOn. PlayClickSound checks that flag before each click.
			if (StaticData.sharedSettingsData.sfxOn) {
				StaticData.sharedSettingsData.sfxOn = false;
				OBJ_LobbySettingSoundHighlight1.SetActive (false);

				//Sound settings => 0
			} else {
				StaticData.sharedSettingsData.sfxOn = true;
				OBJ_LobbySettingSoundHighlight1.SetActive (true);

				//Sound settings => 1
			}

			ES3.Save ("settings", StaticData.sharedSettingsData, "SettingsData");
		}

		// Any code from 200 to 299 opens the notice popup. The actual language change below covers
		// only 200..210.
		if (buttonCode >= 200 && buttonCode < 300) {
			OpenLanguageChangePopupPanel ();
		}

		// Each language case sets the code to buttonCode - 200 (for example, 203 gives language
		// 3), reloads SettingsData, stores the new languageCode, saves it and moves the highlight.
		// dicLocalizaionUI and the country names are filled only in Awake, so labels already on
		// screen stay in the old language.
		switch(buttonCode) {
		case 200:
			StaticData.gameLanguageCode = 0;
			StaticData.sharedSettingsData = ES3.Load<Database.stSettingsSaveData> ("settings", "SettingsData");
			StaticData.sharedSettingsData.languageCode = StaticData.gameLanguageCode;
			ES3.Save ("settings", StaticData.sharedSettingsData, "SettingsData");
			OffAllLanguageHighlight ();
			OBJ_LobbyLanguageHighlight [0].SetActive (true);
			break;
		case 201:
			StaticData.gameLanguageCode = 1;
			StaticData.sharedSettingsData = ES3.Load<Database.stSettingsSaveData> ("settings", "SettingsData");
			StaticData.sharedSettingsData.languageCode = StaticData.gameLanguageCode;
			ES3.Save ("settings", StaticData.sharedSettingsData, "SettingsData");
			OffAllLanguageHighlight ();
			OBJ_LobbyLanguageHighlight [1].SetActive (true);
			break;
		case 202:
			StaticData.gameLanguageCode = 2;
			StaticData.sharedSettingsData = ES3.Load<Database.stSettingsSaveData> ("settings", "SettingsData");
			StaticData.sharedSettingsData.languageCode = StaticData.gameLanguageCode;
			ES3.Save ("settings", StaticData.sharedSettingsData, "SettingsData");
			OffAllLanguageHighlight ();
			OBJ_LobbyLanguageHighlight [2].SetActive (true);
			break;
		case 203:
			StaticData.gameLanguageCode = 3;
			StaticData.sharedSettingsData = ES3.Load<Database.stSettingsSaveData> ("settings", "SettingsData");
			StaticData.sharedSettingsData.languageCode = StaticData.gameLanguageCode;
			ES3.Save ("settings", StaticData.sharedSettingsData, "SettingsData");
			OffAllLanguageHighlight ();
			OBJ_LobbyLanguageHighlight [3].SetActive (true);
			break;
		case 204:
			StaticData.gameLanguageCode = 4;
			StaticData.sharedSettingsData = ES3.Load<Database.stSettingsSaveData> ("settings", "SettingsData");
			StaticData.sharedSettingsData.languageCode = StaticData.gameLanguageCode;
			ES3.Save ("settings", StaticData.sharedSettingsData, "SettingsData");
			OffAllLanguageHighlight ();
			OBJ_LobbyLanguageHighlight [4].SetActive (true);
			break;
		case 205:
			StaticData.gameLanguageCode = 5;
			StaticData.sharedSettingsData = ES3.Load<Database.stSettingsSaveData> ("settings", "SettingsData");
			StaticData.sharedSettingsData.languageCode = StaticData.gameLanguageCode;
			ES3.Save ("settings", StaticData.sharedSettingsData, "SettingsData");
			OffAllLanguageHighlight ();
			OBJ_LobbyLanguageHighlight [5].SetActive (true);
			break;
		case 206:
			StaticData.gameLanguageCode = 6;
			StaticData.sharedSettingsData = ES3.Load<Database.stSettingsSaveData> ("settings", "SettingsData");
			StaticData.sharedSettingsData.languageCode = StaticData.gameLanguageCode;
			ES3.Save ("settings", StaticData.sharedSettingsData, "SettingsData");
			OffAllLanguageHighlight ();
			OBJ_LobbyLanguageHighlight [6].SetActive (true);
			break;
		case 207:
			StaticData.gameLanguageCode = 7;
			StaticData.sharedSettingsData = ES3.Load<Database.stSettingsSaveData> ("settings", "SettingsData");
			StaticData.sharedSettingsData.languageCode = StaticData.gameLanguageCode;
			ES3.Save ("settings", StaticData.sharedSettingsData, "SettingsData");
			OffAllLanguageHighlight ();
			OBJ_LobbyLanguageHighlight [7].SetActive (true);
			break;
		case 208:
			StaticData.gameLanguageCode = 8;
			StaticData.sharedSettingsData = ES3.Load<Database.stSettingsSaveData> ("settings", "SettingsData");
			StaticData.sharedSettingsData.languageCode = StaticData.gameLanguageCode;
			ES3.Save ("settings", StaticData.sharedSettingsData, "SettingsData");
			OffAllLanguageHighlight ();
			OBJ_LobbyLanguageHighlight [8].SetActive (true);
			break;
		case 209:
			StaticData.gameLanguageCode = 9;
			StaticData.sharedSettingsData = ES3.Load<Database.stSettingsSaveData> ("settings", "SettingsData");
			StaticData.sharedSettingsData.languageCode = StaticData.gameLanguageCode;
			ES3.Save ("settings", StaticData.sharedSettingsData, "SettingsData");
			OffAllLanguageHighlight ();
			OBJ_LobbyLanguageHighlight [9].SetActive (true);
			break;
		case 210:
			StaticData.gameLanguageCode = 10;
			StaticData.sharedSettingsData = ES3.Load<Database.stSettingsSaveData> ("settings", "SettingsData");
			StaticData.sharedSettingsData.languageCode = StaticData.gameLanguageCode;
			ES3.Save ("settings", StaticData.sharedSettingsData, "SettingsData");
			OffAllLanguageHighlight ();
			OBJ_LobbyLanguageHighlight [10].SetActive (true);
			break;
		}
	}

	/// <summary>
	/// Sets the popup's message text from the localization table, then hides the popup until a
	/// language button opens it.
	/// </summary>
	void InitLanguageChangePopupPanel () {
		OBJ_LanguageChangePopupPanel = GameObject.Find ("LanguageChangePopupPanel");
		GameObject.Find ("LangChangeText").GetComponent<UILabel> ().text = dicLocalizaionUI ["LanguageSettingMessage"];
		OBJ_LanguageChangePopupPanel.SetActive (false);
	}

	/// <summary>
	/// Shows the popup that SettingsRightButtonClicked opens for any language button. Its text was
	/// set once by InitLanguageChangePopupPanel.
	/// </summary>
	public void OpenLanguageChangePopupPanel () {
		OBJ_LanguageChangePopupPanel.SetActive (true);
	}

	public void CloseLanguageChangePopupPanel () {
		OBJ_LanguageChangePopupPanel.SetActive (false);
	}

	/// <summary>
	/// Hides all eleven language highlights, so the caller can turn on just the new one.
	/// </summary>
	void OffAllLanguageHighlight () {
		for (int i = 0; i < OBJ_LobbyLanguageHighlight.Length; i++) {
			OBJ_LobbyLanguageHighlight[i].SetActive (false);
		}
	}


	/// <summary>
	/// Plays the click only while sfxOn is set. The volume comes from the AudioSource set in Awake
	/// or by OnVolumeChange1.
	/// </summary>
	public void PlayClickSound () {
		if (StaticData.sharedSettingsData.sfxOn) {
			RO.AS_LobbyClickSound.Play();
		}
	}


	/// <summary>
	/// Overwrites each country's name and capital in StaticData.dicInitialCountryData with the
	/// active language's columns from Data/CountryName. Entries 0..122 must already exist in that
	/// dictionary.
	/// </summary>
	void SetCountryNameByLanguage () {
		TextAsset countryNameCSV = (TextAsset)Resources.Load ("Data/CountryName");

		// The grid is indexed [column, row], so row 0 is the header and CSV rows 1..123 hold
		// country codes 0..122.
		string[,] spreadRow = CSVReader.SplitCsvGrid (countryNameCSV.text);

		for (int i = 1; i <= 123; i++) {
			Database.stCountryData temp = StaticData.dicInitialCountryData [i - 1];
			// Each language takes two columns, the name at 2 × code + 1 and the capital next to
			// it. For language 2 that gives columns 5 and 6.
			temp.countryName = spreadRow [(StaticData.gameLanguageCode * 2) + 1, i];
			temp.countryCapitalName = spreadRow [(StaticData.gameLanguageCode * 2) + 2, i];
			// The entry is copied out, changed and written back under the same key, so the
			// dictionary holds the updated values.
			StaticData.dicInitialCountryData [i - 1] = temp;
		}
	}

	/// <summary>
	/// Fills the four victory-condition titles and descriptions in the help panel, then hides it.
	/// </summary>
	void InitVictoryConditionHelp () {
		OBJ_VictoryConditionHelpWindow = GameObject.Find ("VictoryConditonHelpPanel");

		GameObject.Find ("VictoryHelpTopTitle").GetComponent<UILabel>().text = dicLocalizaionUI["VictoryConditionsTitle"];
		GameObject.Find ("VictoryConditionTitle0").GetComponent<UILabel>().text = dicLocalizaionUI["VictoryWar"];
		GameObject.Find ("VictoryConditionTitle1").GetComponent<UILabel>().text = dicLocalizaionUI["VictoryPeace"];
		GameObject.Find ("VictoryConditionTitle2").GetComponent<UILabel>().text = dicLocalizaionUI["VictoryEconomy"];
		GameObject.Find ("VictoryConditionTitle3").GetComponent<UILabel>().text = dicLocalizaionUI["VictoryDestruction"];

		GameObject.Find ("VictoryConditionDescription0").GetComponent<UILabel>().text = dicLocalizaionUI["VictoryWarDescription"];
		GameObject.Find ("VictoryConditionDescription1").GetComponent<UILabel>().text = dicLocalizaionUI["VictoryPeaceDescription"];
		GameObject.Find ("VictoryConditionDescription2").GetComponent<UILabel>().text = dicLocalizaionUI["VictoryEconomyDescription"];
		GameObject.Find ("VictoryConditionDescription3").GetComponent<UILabel>().text = dicLocalizaionUI["VictoryDestructionDescription"];

		OBJ_VictoryConditionHelpWindow.SetActive (false);
	}

	public void OpenVictoryConditionHelpPanel () {
		OBJ_VictoryConditionHelpWindow.SetActive (true);
	}

	public void CloseVictoryConditionHelpPanel () {
		OBJ_VictoryConditionHelpWindow.SetActive (false);
	}

	/// <summary>
	/// Fills the difficulty help texts and hides the panel. The rows run from the hardest level at
	/// row 0 to the easiest at row 4.
	/// </summary>
	void InitDifficultyHelpPanel () {
		OBJ_DifficultyHelpPanel = GameObject.Find ("DifficultyHelpPanel");

		GameObject.Find ("DifficultyHelpTopTitle").GetComponent<UILabel>().text = dicLocalizaionUI["GameDifficultyTop"];
		// Help row n shows Difficulty(4 - n), the reverse of the level order used by
		// SetDifficulty.
		GameObject.Find ("DifficultyHelpTitle0").GetComponent<UILabel>().text = dicLocalizaionUI["Difficulty4"];
		GameObject.Find ("DifficultyHelpTitle1").GetComponent<UILabel>().text = dicLocalizaionUI["Difficulty3"];
		GameObject.Find ("DifficultyHelpTitle2").GetComponent<UILabel>().text = dicLocalizaionUI["Difficulty2"];
		GameObject.Find ("DifficultyHelpTitle3").GetComponent<UILabel>().text = dicLocalizaionUI["Difficulty1"];
		GameObject.Find ("DifficultyHelpTitle4").GetComponent<UILabel>().text = dicLocalizaionUI["Difficulty0"];

		GameObject.Find ("DifficultyHelpDescription0").GetComponent<UILabel>().text = dicLocalizaionUI["VeryHardDescription"];
		// Most descriptions append a second key on a new line. Normal uses a single key.
		GameObject.Find ("DifficultyHelpDescription0").GetComponent<UILabel>().text += "\n" + dicLocalizaionUI["VeryHardDescription1"];
		GameObject.Find ("DifficultyHelpDescription1").GetComponent<UILabel>().text = dicLocalizaionUI["HardDescription"];
		GameObject.Find ("DifficultyHelpDescription1").GetComponent<UILabel>().text += "\n" + dicLocalizaionUI["HardDescription1"];
		GameObject.Find ("DifficultyHelpDescription2").GetComponent<UILabel>().text = dicLocalizaionUI["NormalDescription"];
		GameObject.Find ("DifficultyHelpDescription3").GetComponent<UILabel>().text = dicLocalizaionUI["EasyDescription"];
		GameObject.Find ("DifficultyHelpDescription3").GetComponent<UILabel>().text += "\n" + dicLocalizaionUI["EasyDescription1"];
		GameObject.Find ("DifficultyHelpDescription4").GetComponent<UILabel>().text = dicLocalizaionUI["VeryEasyDescription"];
		GameObject.Find ("DifficultyHelpDescription4").GetComponent<UILabel>().text += "\n" + dicLocalizaionUI["VeryEasyDescription1"];

		OBJ_DifficultyHelpPanel.SetActive (false);
	}

	public void OpenDifficultyHelpPanel () {
		OBJ_DifficultyHelpPanel.SetActive (true);
	}

	public void CloseDifficultyHelpPanel () {
		OBJ_DifficultyHelpPanel.SetActive (false);
	}

	/// <summary>
	/// Writes the in-memory settings before quitting, so slider volume changes that were never
	/// saved elsewhere are kept.
	/// </summary>
	public void QuitGame () {
		ES3.Save ("settings", StaticData.sharedSettingsData, "SettingsData");
		Application.Quit ();
	}

	/// <summary>
	/// Builds year/month/day for the load list. Languages 1, 2 and 7 use a month number, and 4, 5,
	/// 6, 8, 9 and 10 use that language's abbreviated month name. Every other code (0 and 3
	/// included) uses English abbreviations.
	/// </summary>
	string GetDateByLang (int year, int month_param, int day) {
		string day_string = string.Empty;
		// The branches check StaticData.gameLanguageCode, not a parameter, so the format follows
		// the language active when the load window was filled.
		if (StaticData.gameLanguageCode == 1) {
			//日本語
			day_string = year.ToString() + "/" + month_param.ToString () + "/" + day.ToString ();
		}
		else if (StaticData.gameLanguageCode == 2) {
			day_string = year.ToString() + "/" + month_param.ToString () + "/" + day.ToString ();
		}
		else if (StaticData.gameLanguageCode == 4) {
			//スペイン
			string month_config = string.Empty;
			// A month outside 1..12 leaves month_config empty, which gives "year//day".
			switch(month_param) {
			case 1:
				month_config = "Ene";
				break;
			case 2:
				month_config = "Feb";
				break;
			case 3:
				month_config = "Mar";
				break;
			case 4:
				month_config = "Abr";
				break;
			case 5:
				month_config = "May";
				break;
			case 6:
				month_config = "Jun";
				break;
			case 7:
				month_config = "Jul";
				break;
			case 8:
				month_config = "Ago";
				break;
			case 9:
				month_config = "Sep";
				break;
			case 10:
				month_config = "Oct";
				break;
			case 11:
				month_config = "Nov";
				break;
			case 12:
				month_config = "Dic";
				break;
			}
			// The month text sits between the year and the day. For example, month 4 in language 4
			// gives the year, "/Abr/" and the day.
			day_string = year.ToString() + "/" + month_config + "/" + day.ToString ();
		}
		else if (StaticData.gameLanguageCode == 5) {
			string month_config = string.Empty;
			switch(month_param) {
			case 1:
				month_config = "Jan";
				break;
			case 2:
				month_config = "Fév";
				break;
			case 3:
				month_config = "Mar";
				break;
			case 4:
				month_config = "Avr";
				break;
			case 5:
				month_config = "Mai";
				break;
			case 6:
				month_config = "Jun";
				break;
			case 7:
				month_config = "Jui";
				break;
			case 8:
				month_config = "Aoû";
				break;
			case 9:
				month_config = "Sep";
				break;
			case 10:
				month_config = "Oct";
				break;
			case 11:
				month_config = "Nov";
				break;
			case 12:
				month_config = "Déc";
				break;
			}
			day_string = year.ToString() + "/" + month_config + "/" + day.ToString ();
		}
		else if (StaticData.gameLanguageCode == 6) {
			//독일
			string month_config = string.Empty;
			switch(month_param) {
			case 1:
				month_config = "Jan";
				break;
			case 2:
				month_config = "Feb";
				break;
			case 3:
				month_config = "Mar";
				break;
			case 4:
				month_config = "Apr";
				break;
			case 5:
				month_config = "Mai";
				break;
			case 6:
				month_config = "Jun";
				break;
			case 7:
				month_config = "Jul";
				break;
			case 8:
				month_config = "Aug";
				break;
			case 9:
				month_config = "Sep";
				break;
			case 10:
				month_config = "Okt";
				break;
			case 11:
				month_config = "Nov";
				break;
			case 12:
				month_config = "Dez";
				break;
			}
			day_string = year.ToString() + "/" + month_config + "/" + day.ToString ();
		}
		else if (StaticData.gameLanguageCode == 7) {
			//중국
			day_string = year.ToString() + "/" + month_param.ToString () + "/" + day.ToString ();
		}
		else if (StaticData.gameLanguageCode == 8) {
			//포르투갈
			string month_config = string.Empty;
			switch(month_param) {
			case 1:
				month_config = "Jan";
				break;
			case 2:
				month_config = "Fev";
				break;
			case 3:
				month_config = "Mar";
				break;
			case 4:
				month_config = "Abr";
				break;
			case 5:
				month_config = "Mai";
				break;
			case 6:
				month_config = "Jun";
				break;
			case 7:
				month_config = "Jul";
				break;
			case 8:
				month_config = "Ago";
				break;
			case 9:
				month_config = "Set";
				break;
			case 10:
				month_config = "Out";
				break;
			case 11:
				month_config = "Nov";
				break;
			case 12:
				month_config = "Dez";
				break;
			}
			day_string = year.ToString() + "/" + month_config + "/" + day.ToString ();
		}
		else if (StaticData.gameLanguageCode == 9) {
			//폴란드
			string month_config = string.Empty;
			switch(month_param) {
			case 1:
				month_config = "Sty";
				break;
			case 2:
				month_config = "Lut";
				break;
			case 3:
				month_config = "Mar";
				break;
			case 4:
				month_config = "Kwi";
				break;
			case 5:
				month_config = "Maj";
				break;
			case 6:
				month_config = "Cze";
				break;
			case 7:
				month_config = "Lip";
				break;
			case 8:
				month_config = "Sie";
				break;
			case 9:
				month_config = "Wrz";
				break;
			case 10:
				month_config = "Paź";
				break;
			case 11:
				month_config = "Lis";
				break;
			case 12:
				month_config = "Gru";
				break;
			}
			day_string = year.ToString() + "/" + month_config + "/" + day.ToString ();
		}
		else if (StaticData.gameLanguageCode == 10) {
			string month_config = string.Empty;
			switch(month_param) {
			case 1:
				month_config = "Gen";
				break;
			case 2:
				month_config = "Feb";
				break;
			case 3:
				month_config = "Mar";
				break;
			case 4:
				month_config = "Apr";
				break;
			case 5:
				month_config = "Mag";
				break;
			case 6:
				month_config = "Giu";
				break;
			case 7:
				month_config = "Lug";
				break;
			case 8:
				month_config = "Ago";
				break;
			case 9:
				month_config = "Set";
				break;
			case 10:
				month_config = "Ott";
				break;
			case 11:
				month_config = "Nov";
				break;
			case 12:
				month_config = "Dic";
				break;
			}
			day_string = year.ToString() + "/" + month_config + "/" + day.ToString ();
		}
		else {
			//영어
			string month_config = string.Empty;
			// This fallback covers every code not matched above, including 0 and 3.
			switch(month_param) {
			case 1:
				month_config = "Jan";
				break;
			case 2:
				month_config = "Feb";
				break;
			case 3:
				month_config = "Mar";
				break;
			case 4:
				month_config = "Apr";
				break;
			case 5:
				month_config = "May";
				break;
			case 6:
				month_config = "Jun";
				break;
			case 7:
				month_config = "Jul";
				break;
			case 8:
				month_config = "Aug";
				break;
			case 9:
				month_config = "Sep";
				break;
			case 10:
				month_config = "Oct";
				break;
			case 11:
				month_config = "Nov";
				break;
			case 12:
				month_config = "Dec";
				break;
			}
			day_string = year.ToString() + "/" + month_config + "/" + day.ToString ();
		}
		// Only the date part is returned. OpenLobbyLoadWindow adds the square brackets.
		return day_string;
	}

	/// <summary>
	/// Builds dicLocalizaionUI from Data/LOBBYUILOCAL and dicSubContinentName from
	/// Data/ContinentLocationCode, reading column 0 for keys and column languageCode + 1 for text.
	/// </summary>
	void LoadLobbyLocalizaionData () {
		TextAsset LobbyUILocalization = (TextAsset)Resources.Load ("Data/LOBBYUILOCAL");
		string[,] spreadUI = CSVReader.SplitCsvGrid (LobbyUILocalization.text);

		// Column 0 holds the keys, so language n is read from column n + 1. Language 2 reads
		// column 3.
		int languageCodeUI = StaticData.gameLanguageCode + 1;


		// Starts at row 1, skipping the header row. Rows with no key are skipped, and a repeated
		// key makes Dictionary.Add throw.
		for (int i = 1; i < spreadUI.GetLength (1); i++) {
			if (spreadUI [0, i] != null)
				dicLocalizaionUI.Add (spreadUI [0, i], spreadUI [languageCodeUI, i]);
		}


		TextAsset SubContinentCodeAndLocalization = (TextAsset)Resources.Load ("Data/ContinentLocationCode");
		string[,] spreadAC = CSVReader.SplitCsvGrid (SubContinentCodeAndLocalization.text);

		int languageCodeAC = StaticData.gameLanguageCode + 1;
		// Starts at row 0, so every non-null cell in column 0 of this file, including the first
		// row, must parse as an integer.
		for (int i = 0; i < spreadAC.GetLength (1); i ++) {
			if (spreadAC [0, i] != null)
				dicSubContinentName.Add (int.Parse (spreadAC [0, i]), spreadAC [languageCodeAC, i]);
		}
	}
}

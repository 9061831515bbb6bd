/*
 * Builds and drives several in-game windows: the missile provision panel used in negotiations, two
 * self-hiding error popups, the combined settings and save/load window, and the overseas weapon
 * window. Each Init method finds scene objects by name, instantiates prefab rows, caches their
 * labels into arrays, localizes text and then hides the window, so Init must run before the
 * matching Open or click handlers and while the named objects are still active, because
 * GameObject.Find skips inactive objects. Opening a full-screen window pauses play by clearing
 * gameIsRunning and hiding the main camera and basic UI, and closing it restores all three.
 * Provision counts live in negoProvidingMissileCount and are echoed into each row as
 * "chosen/owned", with the total recomputed after every change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rabbit.Modules;

public partial class GameManager : MonoBehaviour {
	/// <summary>
	/// Closes the suggestion window and restores normal map play: the game runs again, country
	/// clicks are unblocked, and the main camera and basic UI come back.
	/// </summary>
	public void NegotiationSuggestionCancelButtonClicked() {
		OBJ_NegotiationSuggestionWindow.SetActive(false);
		OpenRBG1();
		gameIsRunning = true;
		countryClickBlock = false;
		MCamera.gameObject.SetActive(true);
		OBJ_BasicUI.SetActive(true);
	}

	/// <summary>
	/// Creates the 20 provision rows and caches each row's name, specs and counter input by index
	/// i, so row i always matches listMyMissiles[i] of the providing country.
	/// </summary>
	void InitNegotiationMissileProvision() {
		OBJ_NegotiationMissileSelectionPanel = GameObject.Find("NegSugMissileSelectionPanel");
		OBJ_NegotiationProvisionMissileView = GameObject.Find("NSMSView");

		// The count is fixed at 20, not taken from any array length, so every L_Negotiation* array
		// must hold at least 20 entries.
		for (int i = 0; i < 20; i++) {
			GameObject temp = Instantiate(PREF_NegotiationMissileSelectionGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));

			L_NegotiationProvisionMissileName[i] = temp.transform.Find("MissileName").GetComponent<UILabel>();
			L_NegotiationProvisionMissileSpecs[i] = temp.transform.Find("MissileSpecs").GetComponent<UILabel>();
			L_NegotiationProvidingMissileCount[i] = temp.transform.Find("MissileCounterInput").GetComponent<UIInput>();
			// The input and both arrow components store the row index; the handlers below use an
			// index of the same kind to pick which counter to change.
			L_NegotiationProvidingMissileCount[i].GetComponent<NegotiationMissileInputScript>().myIndex = i;
			temp.transform.Find("MissileCounterLeftArrow").GetComponent<NegotiationMissileCounterArrow>().myIndex = i;
			temp.transform.Find("MissileCounterRightArrow").GetComponent<NegotiationMissileCounterArrow>().myIndex = i;

			// Assigning transform.parent keeps the world transform, so local scale and position
			// are set afterwards to place the row inside the view.
			temp.transform.parent = OBJ_NegotiationProvisionMissileView.transform;
			temp.transform.localScale = Vector3.one;
			// Rows sit side by side 530 units apart: row 0 at x = -524, row 1 at x = 6, row 19 at
			// x = 9546.
			temp.transform.localPosition = new Vector3(-524 + 530 * i, -22, 0);

			// Each row shows its own render texture, loaded by appending the row index to the
			// resource path.
			temp.transform.Find("MissileRenderImage").GetComponent<UITexture>().mainTexture = (RenderTexture)Resources.Load("RenderTex/MOppo/NegoOpponentMissileRender" + i);
		}

		// Found before the panel is hidden below, because Find cannot reach children of an
		// inactive panel.
		L_NegotiationProvisionTotalCount = GameObject.Find("NSMSTotalCountNum").GetComponent<UILabel>();

		OBJ_NegotiationMissileSelectionPanel.SetActive(false);
	}

	/// <summary>
	/// Resets the scroll view and zeroes every chosen count, writing "0/owned" into each input. The
	/// owned count uses "##,0", so 1234 shows as "1,234" and 0 shows as "0". The provider's
	/// listMyMissiles must hold at least negoProvidingMissileCount.Length entries.
	/// </summary>
	void OpenNegotiationMissileProvision() {
		OBJ_NegotiationProvisionMissileView.GetComponent<UIScrollView>().ResetPosition();

		for (int i = 0; i < negoProvidingMissileCount.Length; i++) {
			negoProvidingMissileCount[i] = 0;
			L_NegotiationProvidingMissileCount[i].value = 0 + "/" + Database.instance.arCountryData[negoMissileProviderCode].listMyMissiles[i].count.ToString("##,0");
		}

		OBJ_NegotiationMissileSelectionPanel.SetActive(true);
	}

	/// <summary>
	/// Adds one and clamps to the provider's owned count: with 3 owned, a count of 3 becomes 4 and
	/// is cut back to 3. With 0 owned, the count stays at 0.
	/// </summary>
	public void NegotiationMissileProvisionArrowUpClicked(int index) {
		negoProvidingMissileCount[index]++;
		if (negoProvidingMissileCount[index] > Database.instance.arCountryData[negoMissileProviderCode].listMyMissiles[index].count) {
			negoProvidingMissileCount[index] = Database.instance.arCountryData[negoMissileProviderCode].listMyMissiles[index].count;
		}

		// The input text is rebuilt after the clamp, so it always shows the stored value and never
		// the raw increment.
		L_NegotiationProvidingMissileCount[index].value = negoProvidingMissileCount[index].ToString() + "/" + Database.instance.arCountryData[negoMissileProviderCode].listMyMissiles[index].count.ToString("##,0");

		UpdateNegotiationMissileTotal();
	}

	/// <summary>
	/// Subtracts one with a floor of zero, so clicking down at 0 leaves 0.
	/// </summary>
	public void NegotiationMissileProvisionArrowDownClicked (int index) {
		negoProvidingMissileCount[index]--;
		if (negoProvidingMissileCount[index] < 0) {
			negoProvidingMissileCount[index] = 0;
		}

		L_NegotiationProvidingMissileCount[index].value = negoProvidingMissileCount[index].ToString() + "/" + Database.instance.arCountryData[negoMissileProviderCode].listMyMissiles[index].count.ToString("##,0");

		UpdateNegotiationMissileTotal();
	}

	/// <summary>
	/// Stores the typed count exactly as given, with no clamp to the owned count or to zero, unlike
	/// the arrow handlers.
	/// </summary>
	public void NegotiationMissileCounterDirectInput(int index, int count) {
		negoProvidingMissileCount[index] = count;

		L_NegotiationProvidingMissileCount[index].value = negoProvidingMissileCount[index].ToString() + "/" + Database.instance.arCountryData[negoMissileProviderCode].listMyMissiles[index].count.ToString("##,0");

		UpdateNegotiationMissileTotal();
	}

	/// <summary>
	/// Sums all chosen counts and shows the result with a thousands separator, for example 1500 as
	/// "1,500". Every count change calls this, so the label stays in step with the array.
	/// </summary>
	void UpdateNegotiationMissileTotal() {
		int tempTotal = 0;

		for (int i = 0; i < negoProvidingMissileCount.Length; i++) {
			tempTotal += negoProvidingMissileCount[i];
		}

		L_NegotiationProvisionTotalCount.text = tempTotal.ToString("##,0");
	}

	/// <summary>
	/// Zeroes every count and its input text, then refreshes the total, which becomes "0".
	/// </summary>
	public void NegotiationMProvisionMissileResetButtonClicked() {
		for (int i = 0; i < negoProvidingMissileCount.Length; i++) {
			negoProvidingMissileCount[i] = 0;

			L_NegotiationProvidingMissileCount[i].value = negoProvidingMissileCount[i] + "/" + Database.instance.arCountryData[negoMissileProviderCode].listMyMissiles[i].count.ToString("##,0");
		}

		UpdateNegotiationMissileTotal();
	}

	public void NegotiationMProvisionMissileFinishButtonClicked() {
	}

	/// <summary>
	/// Hides only the selection panel. The chosen counts stay in the array until the next open
	/// zeroes them.
	/// </summary>
	public void NegotiationMProvisionMissileCnacelButtonClicked() {
		OBJ_NegotiationMissileSelectionPanel.SetActive(false);
	}

	/// <summary>
	/// Caches the popup and its label while they are active, then hides the popup.
	/// </summary>
	void InitWrongWindow() {
		OBJ_WrongWindow = GameObject.Find("WrongWindow");
		L_WrongWindowLabel = GameObject.Find("WrongLabel").GetComponent<UILabel>();

		OBJ_WrongWindow.SetActive(false);
	}

	/// <summary>
	/// Shows the message and bumps wrongWindowCounter before starting the timer, so the coroutine
	/// captures the new value.
	/// </summary>
	void OpenWrongWindow(string txt) {
		OBJ_WrongWindow.SetActive(true);
		L_WrongWindowLabel.text = txt;
		wrongWindowCounter++;
		StartCoroutine(AutoFalseWrongWindow());
	}
	/// <summary>
	/// Hides the popup after 3.5 s only if no newer message arrived in the meantime. Example: an
	/// open at t=0 sets the counter to 1, and an open at t=2 sets it to 2. At t=3.5 the first
	/// coroutine sees 1 ≠ 2 and leaves the popup up; the second hides it at t=5.5.
	/// </summary>
	IEnumerator AutoFalseWrongWindow() {
		// StartCoroutine runs this body up to the first yield at once, so this line reads the
		// counter right after OpenWrongWindow incremented it.
		int wrongCounter = wrongWindowCounter;

		yield return new WaitForSeconds(3.5f);
		if (wrongCounter == wrongWindowCounter) {
			OBJ_WrongWindow.SetActive(false);
		}
	}

	public void CloseWrongWindow() {
		OBJ_WrongWindow.SetActive(false);
	}

	void InitWrongWindowUI() {
		OBJ_WrongWindowUI = GameObject.Find("WrongWindowUI");
		L_WrongWindowLabelUI = GameObject.Find("WrongLabelUI").GetComponent<UILabel>();

		OBJ_WrongWindowUI.SetActive(false);
	}

	/// <summary>
	/// Same pattern as OpenWrongWindow, but it uses its own popup and counter, so messages on one
	/// popup never cancel the timer of the other.
	/// </summary>
	void OpenWrongWindowUI(string txt) {
		OBJ_WrongWindowUI.SetActive(true);
		L_WrongWindowLabelUI.text = txt;
		wrongWindowCounterUI++;
		StartCoroutine(AutoFalseWrongWindowUI());
	}
	/// <summary>
	/// Compares against wrongWindowCounterUI, which only OpenWrongWindowUI changes, with the same
	/// 3.5 s delay.
	/// </summary>
	IEnumerator AutoFalseWrongWindowUI() {
		int wrongCounterUI = wrongWindowCounterUI;

		yield return new WaitForSeconds(3.5f);
		if (wrongCounterUI == wrongWindowCounterUI) {
			OBJ_WrongWindowUI.SetActive(false);
		}
	}

	public void CloseWrongWindowUI() {
		OBJ_WrongWindowUI.SetActive(false);
	}

	/// <summary>
	/// Only sets localized label text and caches nothing. SaveTagInputTitle is also written in
	/// InitSaveLoadWindow with a different key, so whichever runs last decides that label.
	/// </summary>
	void InitSettingWindow() {
		GameObject.Find("SettingBGMTitleLabel").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("BGMVolume");
		GameObject.Find("SettingSFXTitleLabel").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("SoundEffectVolume");

		GameObject.Find("SettingsDoneButtonLabel").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("CommonDone");
		GameObject.Find("SettingsSaveLoadButtonLabel").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("SettingsSaveAndLoad");

		GameObject.Find("SaveTagInputTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("SavingTag");
	}

	/// <summary>
	/// Invokes OnCloseWindowEvent2, pauses play, closes the country information window, hides the
	/// camera and basic UI, and opens the shared settings/save-load window on the option tab.
	/// </summary>
	public void OpenSettingsWindow() {
		OnCloseWindowEvent2.Invoke();

		gameIsRunning = false;
		CloseCountryInformationWindow();
		MCamera.gameObject.SetActive(false);
		OBJ_BasicUI.SetActive(false);
		OBJ_SaveLoadWindow.SetActive(true);
		OpenSettingsOptionTab();
	}

	/// <summary>
	/// Reverses OpenSettingsWindow's pause: the game runs again and the camera and basic UI return.
	/// The country information window is not reopened.
	/// </summary>
	public void CloseSettingsWindow() {
		gameIsRunning = true;
		MCamera.gameObject.SetActive(true);
		OBJ_BasicUI.SetActive(true);
		OBJ_SaveLoadWindow.SetActive(false);
	}

	public void SettingsToLobbyButtonClicked() {
		OBJ_SettingsToLobbyAskWindow.SetActive(true);
	}

	public void SettingsExitGameButtonClicked() {
		OBJ_SettingsExitGameAskWindow.SetActive(true);
	}

	public void SettingsToLobbyAskProceed() {
		StartCoroutine(SettingsToLobbyCo());
	}

	/// <summary>
	/// Hides the confirmation dialog, calls PhaseOut with 1.0, then waits 1.2 s, 0.2 s longer than
	/// that argument, before loading the "Lobby" scene.
	/// </summary>
	IEnumerator SettingsToLobbyCo() {
		OBJ_SettingsToLobbyAskWindow.SetActive(false);

		PhaseOut(1.0f);
		yield return new WaitForSeconds(1.2f);

		UnityEngine.SceneManagement.SceneManager.LoadScene("Lobby");
	}

	public void SettingsToLobbyAskNo() {
		OBJ_SettingsToLobbyAskWindow.SetActive(false);
	}

	public void SettingsExitGameProceed() {
		// Application.Quit has no effect inside the Unity editor, only in a built player.
		Application.Quit();
	}

	public void SettingsExitGameNo() {
		OBJ_SettingsExitGameAskWindow.SetActive(false);
	}

	/// <summary>
	/// Caches the settings/save-load window parts, localizes their labels, builds 100 save-slot
	/// rows and sets slider starting values. Every Find runs before the final SetActive(false)
	/// calls, since Find cannot see objects under an inactive window.
	/// </summary>
	void InitSaveLoadWindow() {
		OBJ_SaveLoadWindow = GameObject.Find("SaveLoadWindow");
		OBJ_SaveView = GameObject.Find("SaveView");
		OBJ_SavePanel = GameObject.Find("SettingsSavePanel");
		OBJ_LoadPanel = GameObject.Find("SettingsLoadPanel");
		OBJ_OptionPanel = GameObject.Find("SettingsOptionPanel");
		OBJ_SettingsTabButtonHighlight = GameObject.Find("SettingsTabButtonHighlight");

		OBJ_SaveHighlight = GameObject.Find("SaveHighlight");
		OBJ_SaveHighlight.SetActive(false);

		//Localization
		GameObject.Find("SaveLoadTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("Settings");
		GameObject.Find("SaveTabButtonLabel").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("SaveButton");
		GameObject.Find("SettingsTabButtonLabel").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("Settings");
		GameObject.Find("SettingsOptionLegend").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("Settings");
		GameObject.Find("SaveLegendSlot").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("LegendSlot");
		GameObject.Find("SaveLegendCountryName").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("LegendCountry");
		GameObject.Find("SaveLegendTag").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("LegendTag");
		GameObject.Find("SaveLegendGameDate").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("LegendGameTime");
		GameObject.Find("SaveLegendRealDate").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("LegendRealTime");
		// Overwrites the SaveTagInputTitle text that InitSettingWindow sets with another key.
		GameObject.Find("SaveTagInputTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("LegendTag");
		GameObject.Find("SaveDoButtonLabel").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("SaveButton");

		Input_SaveTag = GameObject.Find("SaveTagInput").GetComponent<UIInput>();
		// The save tag defaults to the player's country name, looked up through myCountryCode.
		Input_SaveTag.value =  Database.instance.arCountryData[Database.instance.myCountryCode].countryName;

		// Slot rows are stacked 114 units apart: slot 0 at y = -102, slot 1 at y = -216, slot 99
		// at y = -11388. The loop count of 100 must match the slot arrays and the loop in
		// OpenSettingsSaveTab.
		for (int i = 0; i < 100; i++) {
			GameObject temp = Instantiate(PREF_SaveLoadObject, Vector3.zero, Quaternion.Euler(0, 0, 0));

			temp.transform.parent = OBJ_SaveView.transform;
			temp.transform.localScale = Vector3.one;
			temp.transform.localPosition = new Vector3(0, -102 - 114 * i, 0);
			// SaveSlotSelected reads this number back when the row is clicked.
			temp.GetComponent<SaveSlotObject>().slotNum = i;

			L_SaveSlotNum[i] = temp.transform.Find("SaveSlotNum").GetComponent<UILabel>();
			S_SaveSlotFlag[i] = temp.transform.Find("SaveCountryFlag").GetComponent<UITexture>();
			L_SaveSlotCountryName[i] = temp.transform.Find("SaveCountryName").GetComponent<UILabel>();
			L_SaveSlotTag[i] = temp.transform.Find("SaveTag").GetComponent<UILabel>();
			L_SaveSlotGameTime[i] = temp.transform.Find("SaveGameDate").GetComponent<UILabel>();
			L_SaveSlotRealTime[i] = temp.transform.Find("SaveRealDate").GetComponent<UILabel>();
		}

		// Index 0 of the highlight array belongs to the BGM group (2000) and index 1 to the
		// sound-effect group (2001).
		OBJ_SettingsButtonHighlight[0] = GameObject.Find("SettingsGroup2000").transform.Find("STButton").Find("Highlight").gameObject;
		OBJ_SettingsButtonHighlight[1] = GameObject.Find("SettingsGroup2001").transform.Find("STButton").Find("Highlight").gameObject;
		OBJ_SettingsTimeScaleHighlight = GameObject.Find("TimescaleHighlight");

		// Localize
		GameObject.Find("SettingsGroup1000").transform.Find("STTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("TouchScrollSpeed");
		GameObject.Find("SettingsGroup2000").transform.Find("STTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("BGMVolume");
		GameObject.Find("SettingsGroup2001").transform.Find("STTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("SoundEffectVolume");
		GameObject.Find("SettingsGroup3000").transform.Find("STTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("GameSpeed");

		GameObject.Find("SettingsAnnouncement").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("SettingsAnnouncment");



		OBJ_SettingsButton3000 = GameObject.Find("STButton3000");
		OBJ_SettingsButton3001 = GameObject.Find("STButton3001");
		OBJ_SettingsButton3002 = GameObject.Find("STButton3002");
		OBJ_SettingsButton3003 = GameObject.Find("STButton3003");
		OBJ_SettingsButton3004 = GameObject.Find("STButton3004");

		OBJ_SettingsToLobbyAskWindow = GameObject.Find("SettingToLobbyAskWindow");
		OBJ_SettingsExitGameAskWindow = GameObject.Find("SettingExitGameAskWindow");

		// Localize
		GameObject.Find("ToLobbyAskText").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("ToLobbyAskMessage");
		GameObject.Find("ToLobbyAskYesButtonLabel").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("Yes");
		GameObject.Find("ToLobbyAskNoButtonLabel").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("No");

		GameObject.Find("ExitGameAskText").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("ExitGameAskMessage");
		GameObject.Find("ExitGameAskYesButtonLabel").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("Yes");
		GameObject.Find("ExitGameAskNoButtonLabel").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("No");

		GameObject.Find("SettingsToMainButtonLabel").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("ToLobbyButtonLabel");
		GameObject.Find("SettingsExitButtonLabel").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("ExitButtonLabel");




		SL_BGMVolume = GameObject.Find("SettingsGroup2000").transform.Find("STSlider").GetComponent<UISlider>();
		SL_SFXVolume = GameObject.Find("SettingsGroup2001").transform.Find("STSlider").GetComponent<UISlider>();
		SL_TouchSpeed = GameObject.Find("SettingsGroup1000").transform.Find("STSlider").GetComponent<UISlider>();

		// The sliders start from the shared settings: soundSettings[0] drives BGM and
		// soundSettings[1] drives sound effects.
		SL_BGMVolume.value = StaticData.sharedSettingsData.soundSettings[0];
		SL_SFXVolume.value = StaticData.sharedSettingsData.soundSettings[1];

		// Touch scroll speed is not read from saved settings and always starts at 0.5.
		SL_TouchSpeed.value = 0.5f;

		// Localize
		GameObject.Find("SpeedWarning").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("SpeedWarning");


		// Both confirmation dialogs and the whole window are hidden last, after all their children
		// have been found.
		OBJ_SettingsToLobbyAskWindow.SetActive(false);
		OBJ_SettingsExitGameAskWindow.SetActive(false);

		OBJ_SaveLoadWindow.SetActive(false);
	}

	/// <summary>
	/// Does the same pause steps as OpenSettingsWindow, but shows the window before invoking
	/// OnCloseWindowEvent2. It also resets the save tag to the player's country name and scrolls
	/// the slot list back to the top.
	/// </summary>
	public void OpenSaveLoadWindow() {
		OBJ_SaveLoadWindow.SetActive(true);
		OpenSettingsOptionTab();

		OnCloseWindowEvent2.Invoke();

		gameIsRunning = false;
		CloseCountryInformationWindow();
		MCamera.gameObject.SetActive(false);
		OBJ_BasicUI.SetActive(false);

		Input_SaveTag.value = Database.instance.arCountryData[Database.instance.myCountryCode].countryName;
		OBJ_SaveView.GetComponent<UIScrollView>().ResetPosition();
	}

	public void CloseSaveLoadWindow() {
		OBJ_SaveLoadWindow.SetActive(false);
		gameIsRunning = true;
		MCamera.gameObject.SetActive(true);
		OBJ_BasicUI.SetActive(true);
	}

	/// <summary>
	/// Records the clicked row's slot number, moves the highlight onto the row by world position
	/// and resets the tag text.
	/// </summary>
	public void SaveSlotSelected(GameObject obj) {
		selectedSaveSlotNum = obj.GetComponent<SaveSlotObject>().slotNum;
		OBJ_SaveHighlight.transform.position = obj.transform.position;
		OBJ_SaveHighlight.SetActive(true);

		Input_SaveTag.value = Database.instance.arCountryData[Database.instance.myCountryCode].countryName;
	}

	/// <summary>
	/// Shows the save panel and refreshes all 100 slot rows from files on disk. A slot counts as
	/// used when "Slot{i}/SaveData{i}.dat" exists; for i = 7 that is "Slot7/SaveData7.dat", with
	/// its summary loaded from key "summary7" in "Slot7/summary7.dat".
	/// </summary>
	public void OpenSettingsSaveTab() {
		OBJ_SavePanel.SetActive(true);
		OBJ_LoadPanel.SetActive(false);
		OBJ_OptionPanel.SetActive(false);

		// Slot files don't reset every new game
		for (int i = 0; i < 100; i++) {
			if (ES3.FileExists("Slot" + i + "/SaveData" + i + ".dat")) {
				// When the data file exists but the summary does not, the row is left untouched
				// and keeps whatever text it showed before.
				if (ES3.FileExists("Slot" + i + "/summary" + i + ".dat")) {
					Database.SaveSummary tmpSummary = ES3.Load<Database.SaveSummary>("summary" + i, "Slot" + i + "/summary" + i + ".dat");

					L_SaveSlotNum[i].text = "#" + i;
					// The flag image is optional; without it the texture is cleared so a flag from
					// an earlier refresh does not stay on screen.
					if (ES3.FileExists("Slot" + i + "/Flags/SummaryFlag")) {
						S_SaveSlotFlag[i].mainTexture = ES3.Load<Texture2D>("flag", "Slot" + i + "/Flags/SummaryFlag");
					}
					else {
						S_SaveSlotFlag[i].mainTexture = null;
					}
					// The country name comes from the current database by the saved country code,
					// not from text stored in the summary.
					L_SaveSlotCountryName[i].text = Database.instance.arCountryData[tmpSummary.countryCode].countryName;
					L_SaveSlotTag[i].text = tmpSummary.tag;
					L_SaveSlotGameTime[i].text = GetDateByLang(tmpSummary.gameTime.Year, tmpSummary.gameTime.Month, tmpSummary.gameTime.Day);
					L_SaveSlotRealTime[i].text = GetDateByLang(tmpSummary.realTime.Year, tmpSummary.realTime.Month, tmpSummary.realTime.Day);
				}
			}
			else {
				// Slots without a data file show only their number, with "-" in every other field.
				L_SaveSlotNum[i].text = "#" + i;
				S_SaveSlotFlag[i].mainTexture = null;
				L_SaveSlotCountryName[i].text = "-";
				L_SaveSlotTag[i].text = "-";
				L_SaveSlotGameTime[i].text = "-";
				L_SaveSlotRealTime[i].text = "-";
			}
		}
	}

	public void OpenSettingsLoadTab() {
		OBJ_SavePanel.SetActive(false);
		OBJ_LoadPanel.SetActive(true);
		OBJ_OptionPanel.SetActive(false);
	}

	public void OpenSettingsOptionTab() {
		OBJ_SavePanel.SetActive(false);
		OBJ_LoadPanel.SetActive(false);
		OBJ_OptionPanel.SetActive(true);
		// Only the option tab moves the tab highlight itself, to a fixed local position. For the
		// other tabs, MoveSettingsTabHighlight moves it by copying the pressed button's world
		// position.
		OBJ_SettingsTabButtonHighlight.transform.localPosition = new Vector3(-810.9f, 223, 0);
	}

	/// <summary>
	/// Codes 0, 1 and 2 open the save, load and option tabs. Any other code does nothing.
	/// </summary>
	public void SettingsTabButtonClicked(int buttonCode) {
		switch (buttonCode) {
			case 0: OpenSettingsSaveTab(); break;
			case 1: OpenSettingsLoadTab(); break;
			case 2: OpenSettingsOptionTab(); break;
		}
	}

	public void MoveSettingsTabHighlight (GameObject obj) {
		OBJ_SettingsTabButtonHighlight.transform.position = obj.transform.position;
	}

	/// <summary>
	/// Builds the overseas weapon window: 123 hidden profile rows, one mainland and one overseas
	/// missile card per array slot, then the render setup, and finally hides the window.
	/// </summary>
	void InitOverseasWeaponWindow() {
		OBJ_OverseasWeaponWindow = GameObject.Find("OverseasWeaponWindow");
		OBJ_OverseasWeaponProfileView = GameObject.Find("InstalledMissilesProfileView");
		OBJ_MainlandInstalledView = GameObject.Find("InstalledMissilesMainlandView");
		OBJ_OverseasInstalledView = GameObject.Find("InstalledMissilesOverseasView");

		OBJ_OverseasWeaponProfileHighlight = GameObject.Find("OverseasWeaponProfileHighlight");
		OBJ_OverseasWeaponProfileHighlight.SetActive(false);

		//localization
		GameObject.Find("InstalledMissilesOverseasTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("OverseasWeaponsTitle");
		GameObject.Find("InstalledMissileProfileTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("OverseasWeaponsMyTerritoryTop");
		GameObject.Find("InstalledMissilesMainlandTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("MissilesInstalledInMainlandTop");
		GameObject.Find("InstalledMissilesOverseasSetTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("MissilesInstalledOverseasTop");

		//Overseas List
		for (int i = 0; i < 123; i++) {
			OBJ_OverseasWeaponProfileGroup[i] = Instantiate(PREF_OverseasWeaponProfileGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));

			OBJ_OverseasWeaponProfileGroup[i].transform.parent = OBJ_OverseasWeaponProfileView.transform;
			OBJ_OverseasWeaponProfileGroup[i].transform.localPosition = new Vector3(0, 345 - 102 * i, 0);
			OBJ_OverseasWeaponProfileGroup[i].transform.localScale = Vector3.one;

			OBJ_OverseasWeaponProfileGroup[i].SetActive(false);
		}

		//Mainland List
		for (int i = 0; i < OBJ_MainlandMissilesGroup.Length; i++) {
			OBJ_MainlandMissilesGroup[i] = Instantiate(PREF_MainlandMissileGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));

			OBJ_MainlandMissilesGroup[i].transform.parent = OBJ_MainlandInstalledView.transform;
			OBJ_MainlandMissilesGroup[i].transform.localPosition = new Vector3(-415 + 385 * i, 0, 0);
			OBJ_MainlandMissilesGroup[i].transform.localScale = Vector3.one;

			L_MainlandMissileName[i] = OBJ_MainlandMissilesGroup[i].transform.Find("IMName").GetComponent<UILabel>();
			L_MainlandMissileAttack[i] = OBJ_MainlandMissilesGroup[i].transform.Find("IMAttackNum").GetComponent<UILabel>();
			L_MainlandMissileRange[i] = OBJ_MainlandMissilesGroup[i].transform.Find("IMRangeNum").GetComponent<UILabel>();
			L_MainlandMissileSpeed[i] = OBJ_MainlandMissilesGroup[i].transform.Find("IMSpeedNum").GetComponent<UILabel>();
			L_MainlandMissileRadiation[i] = OBJ_MainlandMissilesGroup[i].transform.Find("IMRadiationNum").GetComponent<UILabel>();
			L_MainlandMissileCount[i] = OBJ_MainlandMissilesGroup[i].transform.Find("IMCountNum").GetComponent<UILabel>();
			L_MainlandMissileSlotNum[i] = OBJ_MainlandMissilesGroup[i].transform.Find("IMSlotNum").GetComponent<UILabel>();

			OBJ_MainlandMissilesGroup[i].transform.Find("IMImage").GetComponent<UITexture>().mainTexture = (RenderTexture)Resources.Load("RenderTex/MM/MissileRen" + i);

			OBJ_MainlandMissilesGroup[i].transform.Find("IMInstallButton").GetComponent<InstalledMissilesMainlandGroupButton>().index = i;
			OBJ_MainlandMissilesGroup[i].transform.Find("IMInstallButton").Find("IMInstallButtonLabel").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("InstallThisMissileOverseasButton");
		}

		//Overseas List
		for (int i = 0; i < OBJ_OverseasMissileGroup.Length; i++) {
			OBJ_OverseasMissileGroup[i] = Instantiate(PREF_OverseasMissileGroup, Vector3.zero, Quaternion.Euler(0, 0, 0));

			OBJ_OverseasMissileGroup[i].transform.parent = OBJ_OverseasInstalledView.transform;
			OBJ_OverseasMissileGroup[i].transform.localPosition = new Vector3(-415 + 385 * i, 0, 0);
			OBJ_OverseasMissileGroup[i].transform.localScale = Vector3.one;

			OverseasMissileGroupScript[i] = OBJ_OverseasMissileGroup[i].GetComponent<InstalledMissilesOverseasGroupScript>();
			OverseasMissileGroupScript[i].index_order = i;
			OverseasMissileGroupScript[i].renderCam = GameObject.Find("OverseasMissileCamera" + i).GetComponent<Camera>();
			OverseasMissileGroupScript[i].OBJ_OverseasMissilePosition = GameObject.Find("OverseasMissileRenderPoint" + i);

			L_OverseasMissileName[i] = OBJ_OverseasMissileGroup[i].transform.Find("IMName").GetComponent<UILabel>();
			L_OverseasMissileAttack[i] = OBJ_OverseasMissileGroup[i].transform.Find("IMAttackNum").GetComponent<UILabel>();
			L_OverseasMissileRange[i] = OBJ_OverseasMissileGroup[i].transform.Find("IMRangeNum").GetComponent<UILabel>();
			L_OverseasMissileSpeed[i] = OBJ_OverseasMissileGroup[i].transform.Find("IMSpeedNum").GetComponent<UILabel>();
			L_OverseasMissileRadiation[i] = OBJ_OverseasMissileGroup[i].transform.Find("IMRadiationNum").GetComponent<UILabel>();
			L_OverseasMissileCount[i] = OBJ_OverseasMissileGroup[i].transform.Find("IMCountNum").GetComponent<UILabel>();
			L_OverseasMissileSlotNum[i] = OBJ_OverseasMissileGroup[i].transform.Find("IMSlotNum").GetComponent<UILabel>();
			// The group script sits on the card object itself, so its transform reaches the same
			// child as OBJ_OverseasMissileGroup[i].
			OverseasMissileGroupScript[i].transform.Find("IMImage").GetComponent<UITexture>().mainTexture = (RenderTexture)Resources.Load("RenderTex/MM/MissileRenOverseas" + i);

			//localization
			OBJ_OverseasMissileGroup[i].transform.Find("IMDiscardButton").Find("IMDiscardButtonLabel").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("DisposeInstalledMissilesOverseas");
		}

		// Runs after every overseas card has its camera and render point assigned, and before the
		// window is hidden.
		InitOverseasMissileRendering();

		OBJ_OverseasWeaponWindow.SetActive(false);
	}
}

/*
 * Writes and restores a game slot with Easy Save (ES3), applies graphics and sound settings, plays
 * sound effects and background music, and sets up the tutorial UI. ImpleteSave gathers GameManager
 * and Database.instance state into a Database.SaveData. It also exports each changed flag out of
 * the flag atlas as its own texture, records the pose of every object tagged Missile or MDMissile,
 * and writes a separate SaveSummary with the player's flag. GameLoadV0 reverses this when
 * StaticData.isLoadedgame is set: it copies the saved fields back, paints the saved flags into
 * tex_flags_using and rebuilds each missile under a new rotating pivot. Volumes are scaled from
 * the original volumes kept on RO, and most sound methods check
 * StaticData.sharedSettingsData.sfxOn before playing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using DG.Tweening;
using Kino;

public partial class GameManager : MonoBehaviour {

	/// <summary>
	/// Builds and writes save slot slotNum; a slot outside 0..99 is ignored and nothing is written.
	/// For slot 3, the main data goes to key "slot3" in "Slot3/SaveData3.dat", changed flags go to
	/// "Slot3/Flags/&lt;code&gt;", and the summary goes to "Slot3/summary3.dat". Lists and arrays
	/// are assigned by reference, so what is written is their content at the ES3.Save call below,
	/// not a copy taken at this point.
	/// </summary>
	private void ImpleteSave(int slotNum){

		if (slotNum < 0 || slotNum > 99)
			return;

		// Save 할 데이터 생성
		saveDat = new Database.SaveData ();
		// The 123 here and in the loops below is the country count the code assumes, so
		// arCountryData must hold at least that many entries.
		saveDat.countryCount = 123;
		saveDat.countryData = Database.instance.arCountryData;

		saveDat.myCountryCode = Database.instance.myCountryCode;
		saveDat.selectedMissileSlotNumber = Database.instance.selectedMissileSlotNumber;
		saveDat.listWorldTreaty = Database.instance.listWorldTreaty;
		saveDat.selectedCountryCode = Database.instance.selectedCountryCode;
		saveDat.gameMode = gameMode;
		saveDat.gameDifficulty = gameDiffiulty;
		saveDat.gameIsEnded = gameIsEnded;
		saveDat.attackCooldownTimer = attackCooldownTimer;

		saveDat.listReparationDate = listReparationData;

		saveDat.queueNewsLog = queueNewsLog;
		saveDat.queueNewsStandby = queueNewsStandby;

		saveDat.listWorldNewsLogForSummary = listWorldNewsLogForSummary;
		saveDat.listDomesticNewsLogForSummary = listDomesticNewsLogForSummary;

		saveDat.listOccupiedCountryByPlayer = listOccupiedCountryByPlayer;
		saveDat.listArtificialSatellitePlan = listArtificialSatellitePlan;

		saveDat.currentDateTime = currentDateTime;
		saveDat.daySinceStart = daySinceStart;
		saveDat.assistanceCurrentCountry = assistanceCurrentCountry;

		// Every country gets an entry with changed set to true and its current name, so loading
		// replaces all 123 names, not only the edited ones.
		saveDat.listCountryNames = new List<Database.CustomCountryNameSet>();
		for (int i = 0; i < 123; i++)
		{
			Database.CustomCountryNameSet newNameSet = new Database.CustomCountryNameSet ();
			newNameSet.changed = true;
			newNameSet.customName = Database.instance.arCountryData[i].countryName;

			saveDat.listCountryNames.Add (newNameSet);
		}

		// Stays null unless the player's own flag is among the changed flags; it is written as
		// SummaryFlag at the end.
		Texture2D exportTempTexture = null;

		//Write Flags
		Texture2D atlasTex = (Texture2D)atlas_flags_using.texture;
		// Only flags marked in arFlagChangedOrNot are exported, one texture per country code;
		// unchanged flags are not written to the slot.
		for (int i = 0; i < 123; i++)
		{
			// 바뀌었음.
			if (arFlagChangedOrNot [i].flagChanged) 
			{
				var spr = atlas_flags_using.GetSprite(i.ToString());

				// Created at 1x1, resized to the sprite's size, and applied once before any pixels
				// are copied into it.
				var exportTex = new Texture2D(1, 1, TextureFormat.ARGB32, false);
				exportTex.Resize(spr.width, spr.height);
				exportTex.Apply();

				// Treats spr.y as measured from the atlas top and turns it into the bottom-up row
				// origin that Texture2D uses. With an atlas 1024 high, spr.y 100 and spr.height
				// 64, the base is 924, so y = 64 reads atlas row 924 and y = 1 reads row 861.
				Vector2Int exportTexSprPos = new Vector2Int(spr.x, atlasTex.height - spr.y);

				// Copy pixels.
				for (int x = 0; x < spr.width; x++)
				{
					// Rows run from spr.height down to 1, the same mapping GameLoadV0 uses when it
					// writes the flag back into the atlas.
					for (int y = spr.height; y > 0; y--)
					{
						exportTex.SetPixel(x, y, atlasTex.GetPixel(exportTexSprPos.x + x, exportTexSprPos.y + y - spr.height));
					}
				}
				// One Apply after all the SetPixel calls commits the copied block before ES3
				// writes the texture.
				exportTex.Apply();

				ES3.Save<Texture2D> ("flag", exportTex, ("Slot" + slotNum.ToString() + "/Flags/" + i.ToString()));

				// 플레이어 국기만 따로 저장해서, 불러오기에 쓴다.
				if (i == Database.instance.myCountryCode) {
					// Keeps the player's flag texture for the summary thumbnail that is saved
					// after the main data.
					exportTempTexture = exportTex;
				}
			}
		}

		saveDat.dicTechActivation = dicTechActivation;
		saveDat.savedCurrentRadiationExposureOrder = savedCurrentRadiationExposureOrder;
		saveDat.currentFriendshipSearchingForWar = currentFriendshipSearchingForWar;

		saveDat.listIntelligenceData = listIntelligenceData;
		saveDat.listIntelligenceStabilityRecovery = listIntelligenceStabilityRecovery;
		saveDat.listIntelligenceColonySeller = listIntelligenceColonySeller;
		saveDat.listStockMarketUpwards = listStockMarketUpwards;
		saveDat.listStockMarketDownwards = listStockMarketDownwards;
		saveDat.autoLawOn = autoLawOn;
		saveDat.listNegotiationRecords = listNegotiationRecords;
		saveDat.negoBlockingData = negoBlockingData;

		saveDat.playerAttackClickCount = playerAttackClickCount;
		saveDat.nuclearAttacker = nuclearAttacker;
		// victoryConditionOn lives in StaticData rather than on GameManager, and loading writes it
		// back there.
		saveDat.victoryConditionOn = StaticData.victoryConditionOn;
		saveDat.worldAverageGDPPC = worldAverageGDPPC;

		saveDat.listNuclearDeveloperCode = Database.instance.listNuclearDeveloperCode;

		// Missile Save Data 생성
		GameObject[] savedMissiles = GameObject.FindGameObjectsWithTag ("Missile");
		// Each missile is stored with both its own transform and its parent pivot's transform. A
		// missile moves as a child of a pivot whose Circulate component turns at pivotSpeed. Pivot
		// values are world position and rotation but local scale.
		var tempMissileList = new List<Database.SavingMissile>();

		for (int i = 0; i < savedMissiles.Length; i++) {
			// An exception while reading one missile, such as a parent without Circulate or an
			// object without a Missile component, drops only that missile from the list, and the
			// loop continues.
			try
			{
				Database.SavingMissile savingMissile = new Database.SavingMissile();

				savingMissile.pivotWorldPosition = savedMissiles [i].transform.parent.position;
				savingMissile.pivotWorldRotation = savedMissiles [i].transform.parent.rotation;
				savingMissile.pivotScale = savedMissiles [i].transform.parent.localScale;
				savingMissile.missileWorldPosition = savedMissiles [i].transform.position;
				savingMissile.missileWorldRotation = savedMissiles [i].transform.rotation;
				// These are local scales, so on load they are set only after the missile has been
				// reparented under its new pivot.
				savingMissile.missileScale = savedMissiles [i].transform.localScale;
				savingMissile.pivotSpeed = savedMissiles [i].transform.parent.GetComponent<Circulate> ().GetSpeed ();

				Missile thisMissile = savedMissiles [i].GetComponent<Missile> ();
				savingMissile.missileData = thisMissile.thisMissileData;
				savingMissile.targetCode = thisMissile.targetCountryCode;
				savingMissile.targetPosition = thisMissile.targetPosition;
				savingMissile.attackerCountryCode = thisMissile.attackerCountryCode;
				savingMissile.distanceInAngle = thisMissile.distanceInAngle;
				savingMissile.collisionID = thisMissile.collisionID;
				savingMissile.overseasAttack = thisMissile.overseasAttack;

				tempMissileList.Add (savingMissile);
			}
			catch{

			}
		}

		saveDat.listSavingMissile = tempMissileList;
		// Missile Save Data 생성 완

		// SavingMDMissile Save Data 생성
		GameObject[] savedMDMissiles = GameObject.FindGameObjectsWithTag ("MDMissile");
		// Same capture as above for objects tagged MDMissile, reading the launch and destination
		// codes, collisionID and success flag from the MDMissile component.
		var tempMDMissileList = new List<Database.SavingMDMissile>();

		for (int i = 0; i < savedMDMissiles.Length; i++) {
			try
			{
				Database.SavingMDMissile savingMDMissile = new Database.SavingMDMissile();

				savingMDMissile.pivotWorldPosition = savedMDMissiles [i].transform.parent.position;
				savingMDMissile.pivotWorldRotation = savedMDMissiles [i].transform.parent.rotation;
				savingMDMissile.pivotScale = savedMDMissiles [i].transform.parent.localScale;
				savingMDMissile.missileWorldPosition = savedMDMissiles [i].transform.position;
				savingMDMissile.missileWorldRotation = savedMDMissiles [i].transform.rotation;
				savingMDMissile.missileScale = savedMDMissiles [i].transform.localScale;
				savingMDMissile.pivotSpeed = savedMDMissiles [i].transform.parent.GetComponent<Circulate> ().GetSpeed ();


				savingMDMissile.launchingCountryCode = savedMDMissiles [i].GetComponent<MDMissile> ().countryCode;
				savingMDMissile.destinationCountryCode = savedMDMissiles [i].GetComponent<MDMissile> ().destinationCountryCode;
				savingMDMissile.collisionID = savedMDMissiles [i].GetComponent<MDMissile> ().collisionID;
				savingMDMissile.success = savedMDMissiles [i].GetComponent<MDMissile> ().success;

				tempMDMissileList.Add (savingMDMissile);
			}
			catch{

			}
		}

		saveDat.listSavingMDMissile = tempMDMissileList;
		// SavingMDMissile Save Data 생성 완

		ES3.Save<Database.SaveData> ("slot" + slotNum.ToString(), saveDat, "Slot" + slotNum.ToString() + "/SaveData" + slotNum.ToString() + ".dat");

		// 세이브 요약 데이터
		Database.SaveSummary newSaveSummary = new Database.SaveSummary ();
		// Written to its own file, apart from SaveData, and holds the tag, in-game date, real
		// time, country, difficulty and a flag thumbnail.
		newSaveSummary.saveDataVersion = 0;

		newSaveSummary.tag = Input_SaveTag.value;
		// The in-game date is daySinceStart added to a fixed start date, so 31 days gives the
		// first day of the following month.
		newSaveSummary.gameTime = new DateTime (2018, 1, 1, 0, 0, 0).AddDays (daySinceStart);
		newSaveSummary.realTime = DateTime.Now;

		newSaveSummary.countryCode = Database.instance.myCountryCode;
		newSaveSummary.countryName = Database.instance.arCountryData [Database.instance.myCountryCode].countryName;
		// Difficulty is read from the separate DifficultySetting file, not from the gameDiffiulty
		// field saved above.
		newSaveSummary.currentDifficulty = ES3.Load<Database.DifficultyLevel> ("difficulty", "DifficultySetting");

		// Uses the texture kept from the flag loop; if the player's flag was not exported, the
		// value passed is null.
		ES3.Save<Texture2D> ("flag", exportTempTexture, ("Slot" + slotNum.ToString() + "/Flags/SummaryFlag"));

		ES3.Save<Database.SaveSummary> ("summary" + slotNum.ToString (), newSaveSummary, ("Slot" + slotNum.ToString() + "/summary" + slotNum.ToString() + ".dat"));
	}

	/// <summary>
	/// Restores state from StaticData.selectedLoadingSlot when the game was started as a loaded
	/// game. It does nothing otherwise, and it also does nothing when the slot's SaveData file is
	/// absent. The assignments mirror ImpleteSave field by field, so a field added to SaveData
	/// needs a line in both methods.
	/// </summary>
	private void GameLoadV0()
	{
		if (StaticData.isLoadedgame == false)
			return;

		Debug.Log ("This is loaded game");
		int loadFromSlotNum = StaticData.selectedLoadingSlot;

		bool saveFileExist = false;
		// Only the SaveData file is checked here; the flag files are loaded later without a check
		// of their own.
		if (ES3.FileExists ("Slot" + loadFromSlotNum.ToString() + "/SaveData" + loadFromSlotNum.ToString() + ".dat"))
		{
			saveFileExist = true;
			Debug.Log ("SaveFile Exist");
		}

		if (saveFileExist)
		{
			// The key and path follow the same "slot<n>" and "Slot<n>/SaveData<n>.dat" pattern
			// that ImpleteSave writes.
			Database.SaveData loadedDat = ES3.Load<Database.SaveData>("slot" + loadFromSlotNum.ToString(), ("Slot" + loadFromSlotNum.ToString() + "/SaveData" + loadFromSlotNum.ToString() + ".dat"));
			Database.instance.arCountryData = loadedDat.countryData;

			Database.instance.myCountryCode = loadedDat.myCountryCode;
			Database.instance.selectedMissileSlotNumber = loadedDat.selectedMissileSlotNumber;
			Database.instance.listWorldTreaty = loadedDat.listWorldTreaty;
			Database.instance.selectedCountryCode = loadedDat.selectedCountryCode;
			gameMode = loadedDat.gameMode;
			gameDiffiulty = loadedDat.gameDifficulty;
			gameIsEnded = loadedDat.gameIsEnded;
			attackCooldownTimer = loadedDat.attackCooldownTimer;

			listReparationData = loadedDat.listReparationDate;

			queueNewsLog = loadedDat.queueNewsLog;
			queueNewsStandby = loadedDat.queueNewsStandby;

			listWorldNewsLogForSummary = loadedDat.listWorldNewsLogForSummary;
			listDomesticNewsLogForSummary = loadedDat.listDomesticNewsLogForSummary;

			listOccupiedCountryByPlayer = loadedDat.listOccupiedCountryByPlayer;
			listArtificialSatellitePlan = loadedDat.listArtificialSatellitePlan;

			currentDateTime = loadedDat.currentDateTime;
			daySinceStart = loadedDat.daySinceStart;
			assistanceCurrentCountry = loadedDat.assistanceCurrentCountry;

			Database.instance.listNuclearDeveloperCode = loadedDat.listNuclearDeveloperCode;

			// Reads entries 0 to 122 by index, so the saved list must have 123 entries. Because
			// ImpleteSave marks every entry as changed, every name is replaced.
			List<Database.CustomCountryNameSet> loadedClassicNames = loadedDat.listCountryNames;
			for (int i = 0; i < 123; i++) 
			{
				if (loadedClassicNames[i].changed) {
					Database.instance.arCountryData [i].countryName = loadedClassicNames[i].customName;
				}
			}

			//Flags from Resource to Save
			Texture2D atlasTex = (Texture2D) Resources.Load("FlagAtlas/AT_FlagsOriginal", typeof(Texture2D));

			// Which flags are read depends on the current arFlagChangedOrNot, not on anything
			// stored in the save, and each one is expected under Slot<n>/Flags/<code>.
			for (int i = 0; i < 123; i++)
			{
				// 바뀌었음.
				if (arFlagChangedOrNot [i].flagChanged) 
				{
					var spr = atlas_flags_using.GetSprite(i.ToString());

					var savedTex = ES3.Load<Texture2D> ("flag", ("Slot" + StaticData.selectedLoadingSlot.ToString() + "/Flags/" + i.ToString ()));
					// The row base uses the height of the original atlas loaded from Resources,
					// while pixels go into tex_flags_using at that position, the inverse of the
					// copy in ImpleteSave.
					Vector2Int atlasTempTexPos = new Vector2Int(spr.x, atlasTex.height - spr.y);

					// Copy pixels.
					for (int x = 0; x < spr.width; x++)
					{
						for (int y = spr.height; y > 0; y--)
						{
							tex_flags_using.SetPixel(atlasTempTexPos.x + x, atlasTempTexPos.y + y - spr.height, savedTex.GetPixel(x, y));
						}
					}
					// Apply runs once for each restored flag, after its pixels are copied.
					tex_flags_using.Apply();
				}
			}

			// Each saved missile is rebuilt as a new OBJ_Center pivot with Circulate set to the
			// saved speed, plus a missile assembled from its head, fuel and engine part codes.
			for (int i = 0; i < loadedDat.listSavingMissile.Count; i++) 
			{
				// Center 껍데기를 만들자.
				CustomStructure.stMissileData prefMissileData = loadedDat.listSavingMissile [i].missileData;

				GameObject centerObj = new GameObject ();
				centerObj.name = "OBJ_Center";
				centerObj.transform.localScale = loadedDat.listSavingMissile [i].pivotScale;
				centerObj.transform.rotation = loadedDat.listSavingMissile [i].pivotWorldRotation;
				centerObj.transform.position = loadedDat.listSavingMissile [i].pivotWorldPosition;
				Circulate cir = centerObj.AddComponent<Circulate> ();
				cir.ChangeSpeed (loadedDat.listSavingMissile [i].pivotSpeed);

				var looted = AssemblePartsTest (RO.GetPartPrefabByCode (prefMissileData.PartHead.code),
					RO.GetPartPrefabByCode (prefMissileData.PartFuel.code),
					RO.GetPartPrefabByCode (prefMissileData.PartEngine.code));

				Transform missileTr = looted.transform;
				// The parent is set before scale and pose because missileScale is a local scale
				// relative to the pivot. The saved world rotation and position are then applied,
				// so the missile ends up where it was saved, whatever the pivot's transform.
				missileTr.parent = centerObj.transform;
				missileTr.localScale = loadedDat.listSavingMissile [i].missileScale;
				missileTr.rotation = loadedDat.listSavingMissile [i].missileWorldRotation;
				missileTr.position = loadedDat.listSavingMissile [i].missileWorldPosition;
				// A new Missile component is added to the assembled object and given the saved
				// target, attacker, angle distance, collision ID, overseas flag and missile data.
				Missile centerTrMissile = looted.gameObject.AddComponent<Missile> ();
				centerTrMissile.targetCountryCode = loadedDat.listSavingMissile [i].targetCode;
				centerTrMissile.targetPosition = loadedDat.listSavingMissile [i].targetPosition;
				centerTrMissile.attackerCountryCode = loadedDat.listSavingMissile [i].attackerCountryCode;
				centerTrMissile.distanceInAngle = loadedDat.listSavingMissile [i].distanceInAngle;
				centerTrMissile.collisionID = loadedDat.listSavingMissile [i].collisionID;
				centerTrMissile.overseasAttack = loadedDat.listSavingMissile [i].overseasAttack;

				centerTrMissile.thisMissileData = loadedDat.listSavingMissile [i].missileData;

				StartCoroutine (AutoFalse (centerObj));
				Debug.Log ("OBJ Loaded Missile");
			}

			// SavingMDMissile
			for (int i = 0; i < loadedDat.listSavingMDMissile.Count; i++) 
			{
				GameObject centerObj = new GameObject ();
				centerObj.name = "OBJ_Center";
				centerObj.transform.localScale = loadedDat.listSavingMDMissile [i].pivotScale;
				centerObj.transform.rotation = loadedDat.listSavingMDMissile [i].pivotWorldRotation;
				centerObj.transform.position = loadedDat.listSavingMDMissile [i].pivotWorldPosition;
				Circulate cir = centerObj.AddComponent<Circulate> ();
				cir.ChangeSpeed (loadedDat.listSavingMDMissile [i].pivotSpeed);

				// Spawned at the origin from PREF_MDMissile, which must carry an MDMissile
				// component, and then posed under its pivot in the same order as the missiles
				// above.
				Transform mdMissileTr = ((GameObject)Instantiate (PREF_MDMissile, Vector3.zero, Quaternion.Euler(0f, 0f, 0f))).transform;
				mdMissileTr.parent = centerObj.transform;
				mdMissileTr.localScale = loadedDat.listSavingMDMissile [i].missileScale;
				mdMissileTr.rotation = loadedDat.listSavingMDMissile [i].missileWorldRotation;
				mdMissileTr.position = loadedDat.listSavingMDMissile [i].missileWorldPosition;
				var mdmsCenter = mdMissileTr.GetComponent<MDMissile> ();
				mdmsCenter.countryCode = loadedDat.listSavingMDMissile [i].launchingCountryCode;
				mdmsCenter.success = loadedDat.listSavingMDMissile [i].success;
				mdmsCenter.collisionID = loadedDat.listSavingMDMissile [i].collisionID;
				mdmsCenter.destinationCountryCode = loadedDat.listSavingMDMissile [i].destinationCountryCode;

				StartCoroutine (AutoFalse (centerObj));
			}

			dicTechActivation = loadedDat.dicTechActivation;
			savedCurrentRadiationExposureOrder = loadedDat.savedCurrentRadiationExposureOrder;
			currentFriendshipSearchingForWar = loadedDat.currentFriendshipSearchingForWar;

			listIntelligenceData = loadedDat.listIntelligenceData;
			listIntelligenceStabilityRecovery = loadedDat.listIntelligenceStabilityRecovery;
			listIntelligenceColonySeller = loadedDat.listIntelligenceColonySeller;
			listStockMarketUpwards = loadedDat.listStockMarketUpwards;
			listStockMarketDownwards = loadedDat.listStockMarketDownwards;
			autoLawOn = loadedDat.autoLawOn;
			listNegotiationRecords = loadedDat.listNegotiationRecords;
			negoBlockingData = loadedDat.negoBlockingData;

			playerAttackClickCount = loadedDat.playerAttackClickCount;
			nuclearAttacker = loadedDat.nuclearAttacker;

			StaticData.victoryConditionOn = loadedDat.victoryConditionOn;
			worldAverageGDPPC = loadedDat.worldAverageGDPPC;

			// The main-screen label and flag are refreshed after the country data is restored;
			// flag sprites are named by the country code as a string, for example "42".
			L_MainMyCountryName.text = Database.instance.arCountryData[Database.instance.myCountryCode].countryName;

			S_MainMyCountryFlag.spriteName = Database.instance.myCountryCode.ToString ();
			BackCountryColor_All ();
		}
	}

	/// <summary>
	/// Fills in default settings only when no SettingsData file exists; otherwise it uses whatever
	/// StaticData.sharedSettingsData already holds, because nothing here reads that file. It then
	/// turns off the scene features whose graphicsSetting entry is 0 and applies both volumes.
	/// </summary>
	private void LoadGameSettings(){
		if (ES3.FileExists ("SettingsData") == false) {
			// Defaults are 1 for entries 0 to 7, 0 for entries 8 and 9, and 1 for entry 10. So on
			// a first run, color correction (entry 9) is turned off below while bloom (entry 0)
			// stays on.
			StaticData.sharedSettingsData.graphicsSetting = new int[11];
			for(int i = 0; i <= 7; i++) {
				StaticData.sharedSettingsData.graphicsSetting [i] = 1;
			}
			//bloom
			StaticData.sharedSettingsData.graphicsSetting[8] = 0;
			StaticData.sharedSettingsData.graphicsSetting [9] = 0;
			StaticData.sharedSettingsData.graphicsSetting [10] = 1;
			StaticData.sharedSettingsData.languageCode = 0;

			StaticData.sharedSettingsData.soundSettings = new float[2];
			StaticData.sharedSettingsData.soundSettings [0] = 0.5f;
			StaticData.sharedSettingsData.soundSettings [1] = 0.5f;
			StaticData.sharedSettingsData.bgmOn = true;
			StaticData.sharedSettingsData.sfxOn = true;
		}

		// Indices read here: 0 bloom, 2 sun and directional light, 3 space sphere, 4 back light, 5
		// cloud, 6 moon, 9 color correction. Entries 1, 7, 8 and 10 are not used in this method.
		if (StaticData.sharedSettingsData.graphicsSetting[0] == 0) {
			GameObject.Find ("Main Camera").GetComponent<Kino.Bloom> ().enabled = false;
		}

		if (StaticData.sharedSettingsData.graphicsSetting [2] == 0) {
			// GameObject.Find returns only active objects, so each named object must be active
			// when this runs, or Find returns null and the SetActive call throws.
			GameObject.Find ("SunUsing").SetActive (false);
			GameObject.Find ("Directional Light").SetActive (false);
		}

		if (StaticData.sharedSettingsData.graphicsSetting [3] == 0) {
			GameObject.Find ("Sphere_Space").SetActive (false);
		}
		if (StaticData.sharedSettingsData.graphicsSetting [4] == 0) {
			GameObject.Find ("Back_Light").SetActive (false);
		}
		if (StaticData.sharedSettingsData.graphicsSetting [5] == 0) {
			GameObject.Find ("Cloud").SetActive (false);
		}
		if (StaticData.sharedSettingsData.graphicsSetting [6] == 0) {
			GameObject.Find ("Moon").SetActive (false);
		}
		if (StaticData.sharedSettingsData.graphicsSetting [9] == 0) {
			GameObject.Find ("Main Camera").GetComponent<ColorCorrectionLookup> ().enabled = false;
		}

		// Index 0 is the BGM volume and index 1 the SFX volume, both slider values where 0.5 means
		// the original volume.
		SetVolumeBGM (StaticData.sharedSettingsData.soundSettings[0]);
		SetVolumeSFX (StaticData.sharedSettingsData.soundSettings [1]);
	}

	// Settings
	public void SettingsRightButtonClicked(int buttonCode){
		// Button codes: 2000 and 2001 toggle BGM and SFX and show or hide their highlights. Codes
		// 3000 to 3004 set Time.timeScale to 1 through 5 and move the shared highlight onto the
		// pressed button. 5000 returns to the lobby and 5001 exits; other codes do nothing.
		switch (buttonCode) {
		case 2000:
			// BGM Setting Change
			if (StaticData.sharedSettingsData.bgmOn) {
				// In this file, bgmOn is read by AutoBGM only when a track is about to start, so
				// turning it off or on takes effect from the next track.
				StaticData.sharedSettingsData.bgmOn = false;
				OBJ_SettingsButtonHighlight [0].SetActive (false);

			}
			else {
				StaticData.sharedSettingsData.bgmOn = true;
				OBJ_SettingsButtonHighlight [0].SetActive (true);
			}

			break;
		case 2001:
			// SFX Setting Change
			if (StaticData.sharedSettingsData.sfxOn) {
				StaticData.sharedSettingsData.sfxOn = false;
				OBJ_SettingsButtonHighlight [1].SetActive (false);
			}
			else {
				StaticData.sharedSettingsData.sfxOn = true;
				OBJ_SettingsButtonHighlight [1].SetActive (true);
			}
			break;

		case 3000:
			// The time scale also speeds up WaitForSeconds waits, such as the warning sound delay,
			// but not the WaitForSecondsRealtime waits in AutoBGM.
			Time.timeScale = 1f;
			OBJ_SettingsTimeScaleHighlight.transform.position = OBJ_SettingsButton3000.transform.position;
			break;

		case 3001:
			Time.timeScale = 2f;
			OBJ_SettingsTimeScaleHighlight.transform.position = OBJ_SettingsButton3001.transform.position;
			break;
		case 3002:
			Time.timeScale = 3f;
			OBJ_SettingsTimeScaleHighlight.transform.position = OBJ_SettingsButton3002.transform.position;
			break;
		case 3003:
			Time.timeScale = 4f;
			OBJ_SettingsTimeScaleHighlight.transform.position = OBJ_SettingsButton3003.transform.position;
			break;
		case 3004:
			Time.timeScale = 5f;
			OBJ_SettingsTimeScaleHighlight.transform.position = OBJ_SettingsButton3004.transform.position;
			break;
		case 5000:
			SettingsToLobbyButtonClicked ();
			break;
		case 5001:
			SettingsExitGameButtonClicked ();
			break;
		}
	}

	/// <summary>
	/// Doubles the slider value, so the midpoint 0.5 gives each source its original volume, 1 gives
	/// twice that, and 0 silences it. For example, 0.25 with an original of 0.8 gives 0.4.
	/// </summary>
	public void SetVolumeSFX(float sliderValue){
		float multiplyValue = sliderValue * 2; // 중간값이 1이여야 한다네

		// array clips
		for (int i = 0; i < RO.AS_NormalExplosion.Length; i++) {
			RO.AS_NormalExplosion [i].volume = RO.original_volume_NormalExplosion * multiplyValue;
		}
		for (int i = 0; i < RO.AS_NuclearExplosion.Length; i++) {
			RO.AS_NuclearExplosion [i].volume = RO.original_volume_NuclearExplosion * multiplyValue;
		}

		RO.AS_LaunchingEngine.volume = RO.original_volume_launching_engine * multiplyValue;
		RO.AS_MissileProductionOrder.volume = RO.original_volume_missileProductionOrder * multiplyValue;
		RO.AS_ClickSound.volume = RO.original_volume_clickSound * multiplyValue;
		RO.AS_PartChangeSound.volume = RO.original_volume_PartChangeSound * multiplyValue;
		RO.AS_SlotClickSound.volume = RO.original_volume_SlotClickSound * multiplyValue;
		RO.AS_Sonar.volume = RO.original_volume_Sonar * multiplyValue;
		RO.AS_Warning.volume = RO.original_volume_warning * multiplyValue;
		RO.AS_Warning2.volume = RO.original_volume_warning2 * multiplyValue;
		RO.AS_CloseSound.volume = RO.original_volume_closeSound * multiplyValue;
		RO.AS_RadiationSound.volume = RO.original_volume_radiationSound * multiplyValue;
		RO.AS_MissileInitialDesignSound.volume = RO.original_volume_missileInitialDesignSound * multiplyValue;
		RO.AS_HackingSuccessSound.volume = RO.original_volume_hackingSuccessSound * multiplyValue;
		RO.AS_WinSound.volume = RO.original_volume_winSound * multiplyValue;
		RO.AS_CompleteSound.volume = RO.original_volume_completeSound * multiplyValue;
		RO.AS_ErrorSound.volume = RO.original_volume_errorSound * multiplyValue;
		RO.AS_AlarmSound1.volume = RO.original_volume_alarmSound * multiplyValue;

	}

	/// <summary>
	/// Same scaling for music, except each BGM source has its own original volume in
	/// original_volume_bgm, indexed alongside AS_BGM.
	/// </summary>
	public void SetVolumeBGM(float sliderValue){

		float multiplyValue = sliderValue * 2; // 중간값이 1이여야 한다네

		// array clips
		for (int i = 0; i < RO.AS_BGM.Length; i++) {
			RO.AS_BGM [i].volume = RO.original_volume_bgm[i] * multiplyValue;
		}
	}

	/// <summary>
	/// Endless music loop: after a 1 s scaled wait, it picks a random source and plays it if bgmOn
	/// is set. It then waits the clip length plus 2 s in real time and starts itself again through
	/// PlayAutoBGM. Random.Range with ints excludes the upper bound, so index runs from 0 to Length
	/// - 1, and an empty AS_BGM fails on the index.
	/// </summary>
	private IEnumerator AutoBGM(){

		yield return new WaitForSeconds (1f);

		int index = UnityEngine.Random.Range (0, RO.AS_BGM.Length);

		if (StaticData.sharedSettingsData.bgmOn) {
			RO.AS_BGM[index].Play ();
		}

		// The full clip length is waited even when nothing was played, which keeps the cycle
		// running while music is off.
		yield return new WaitForSecondsRealtime (RO.AS_BGM[index].clip.length);

		yield return new WaitForSecondsRealtime (2f);

		PlayAutoBGM ();
	}

	/// <summary>
	/// Each cycle starts a new coroutine instead of looping inside one, so calling this twice runs
	/// two overlapping cycles.
	/// </summary>
	private void PlayAutoBGM(){

		StartCoroutine (AutoBGM ());

	}

	/// <summary>
	/// Rotates through the AS_NormalExplosion sources so back-to-back explosions use different
	/// sources; with three sources the order is 0, 1, 2, 0. It plays whatever sfxOn is, while the
	/// volume still comes from SetVolumeSFX.
	/// </summary>
	public void PlayNormalExplosionSound() {

		RO.AS_NormalExplosion [normalExplosionSoundIndex].Play ();

		++normalExplosionSoundIndex;

		if (normalExplosionSoundIndex >= RO.AS_NormalExplosion.Length) {
			normalExplosionSoundIndex = 0;
		}
	}

	/// <summary>
	/// Same round robin over the nuclear explosion sources, using its own index.
	/// </summary>
	public void PlayNuclearExplosionSound() {

		RO.AS_NuclearExplosion [nuclearExplosionSoundIndex].Play ();

		++nuclearExplosionSoundIndex;

		if (nuclearExplosionSoundIndex >= RO.AS_NuclearExplosion.Length) {
			nuclearExplosionSoundIndex = 0;
		}
	}

	public void PlayLaunchingEngineSound() {
		if (StaticData.sharedSettingsData.sfxOn) {
			RO.AS_LaunchingEngine.Play ();
		}
	}

	public void PlayMissileProductionOrderSound() {
		if (StaticData.sharedSettingsData.sfxOn) {
			RO.AS_MissileProductionOrder.Play ();
		}
	}

	public void PlayClickSound() {
		if (StaticData.sharedSettingsData.sfxOn) {
			RO.AS_ClickSound.Play ();
		}
	}

	public void PlayPartChangeSound() {
		if (StaticData.sharedSettingsData.sfxOn) {
			RO.AS_PartChangeSound.Play ();
		}
	}

	public void PlaySlotClickSound() {
		if (StaticData.sharedSettingsData.sfxOn) {
			RO.AS_SlotClickSound.Play ();
		}
	}

	public void PlaySonarSound() {
		if (StaticData.sharedSettingsData.sfxOn) {
			RO.AS_Sonar.Play ();
		}
	}

	/// <summary>
	/// Plays the first warning, then the second after 1 s of scaled time. Each part checks sfxOn at
	/// its own moment, so a toggle in between affects only the second sound.
	/// </summary>
	public void PlayWarningSound() {
		StartCoroutine (PlayWarningSoundCo ());
	}

	private IEnumerator PlayWarningSoundCo () {
		if (StaticData.sharedSettingsData.sfxOn) {
			RO.AS_Warning.Play ();
		}
		yield return new WaitForSeconds (1f);
		if (StaticData.sharedSettingsData.sfxOn) {
			RO.AS_Warning2.Play ();
		}
	}

	public void PlayCloseSound() {
		if (StaticData.sharedSettingsData.sfxOn) {
			RO.AS_CloseSound.Play ();
		}
	}

	public void PlayRadiationSound() {
		if (StaticData.sharedSettingsData.sfxOn) {
			RO.AS_RadiationSound.Play ();
		}
	}

	public void PlayInitialDesignSound() {
		if (StaticData.sharedSettingsData.sfxOn) {
			RO.AS_MissileInitialDesignSound.Play ();
		}
	}

	public void PlayHackingSuccessSound() {
		if (StaticData.sharedSettingsData.sfxOn) {
			RO.AS_HackingSuccessSound.Play ();
		}
	}

	public void PlayWinSound() {
		if (StaticData.sharedSettingsData.sfxOn) {
			RO.AS_WinSound.Play ();
		}
	}

	public void PlayCompleteSound() {
		if (StaticData.sharedSettingsData.sfxOn) {
			RO.AS_CompleteSound.Play ();
		}
	}

	public void PlayErrorSound() {
		if (StaticData.sharedSettingsData.sfxOn) {
			RO.AS_ErrorSound.Play ();
		}
	}

	public void PlayAlarmSound1() {
		if (StaticData.sharedSettingsData.sfxOn) {
			RO.AS_AlarmSound1.Play ();
		}
	}

	/// <summary>
	/// Sets a fixed arrangement of country states. Countries 1, 2 and 3 become Merged into the
	/// player's country with status MyCountry. Country 100 becomes Merged and 101 a Colony, both
	/// under 120 with status Normal.
	/// </summary>
	private void Test_Nego(){
		Database.instance.arCountryData [1].myMergeDominant = 0;
		Database.instance.arCountryData [Database.instance.myCountryCode].listMyMergedCountry.Add (1);
		Database.instance.arCountryData [1].countryStatusItself = Database.CountryStatusItself.Merged;
		Database.instance.arCountryData [1].countryStatus = Database.CountryStatus.MyCountry;

		Database.instance.arCountryData [1].myMergeDominant = 0;
		Database.instance.arCountryData [Database.instance.myCountryCode].listMyMergedCountry.Add (2);
		Database.instance.arCountryData [2].countryStatusItself = Database.CountryStatusItself.Merged;
		Database.instance.arCountryData [2].countryStatus = Database.CountryStatus.MyCountry;

		Database.instance.arCountryData [1].myMergeDominant = 0;
		Database.instance.arCountryData [Database.instance.myCountryCode].listMyMergedCountry.Add (3);
		Database.instance.arCountryData [3].countryStatusItself = Database.CountryStatusItself.Merged;
		Database.instance.arCountryData [3].countryStatus = Database.CountryStatus.MyCountry;

		Database.instance.arCountryData [100].myMergeDominant = 120;
		Database.instance.arCountryData [120].listMyMergedCountry.Add (100);
		Database.instance.arCountryData [100].countryStatusItself = Database.CountryStatusItself.Merged;
		Database.instance.arCountryData [100].countryStatus = Database.CountryStatus.Normal;

		Database.instance.arCountryData [101].myColonyDominant = 120;
		Database.instance.arCountryData [120].listMyMergedCountry.Add (101);
		Database.instance.arCountryData [101].countryStatusItself = Database.CountryStatusItself.Colony;
		Database.instance.arCountryData [101].countryStatus = Database.CountryStatus.Normal;
	}
		
	/// <summary>
	/// Finds the tutorial objects by name, fills the color chart labels from LocalizationUI, then
	/// hides the chart and the panel. GameObject.Find skips inactive objects, so this must run
	/// while the tutorial panel is still active; a second call after the panel is hidden would find
	/// nothing.
	/// </summary>
	private void InitTutorialWindow() {

		OBJ_TutorialWindow = GameObject.Find ("TutorialPanel");

		OBJ_TutorialHorizontalBack = GameObject.Find ("TutorialBackHorizontal");
		OBJ_TutorialVerticalBack = GameObject.Find ("TutorialBackVertical");
		L_TutorialInstruction = GameObject.Find ("TutorialText").GetComponent<UILabel>();
		tsTutorialArrow = GameObject.Find ("TutorialArrow").transform;
		
		OBJ_TutorialBlocker = GameObject.Find ("TutorialBlockerGroup");
		OBJ_TutorialClicker = GameObject.Find ("TutorialNextButton");
		OBJ_TutorialWholeBlocker = GameObject.Find ("TutorialWholeBlocker");

		OBJ_TutorialColorChart = GameObject.Find ("TutorialStatusChart");
		GameObject.Find ("TutorialChartTitle").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("TutorialColorChartTitle");
		GameObject.Find ("TutorialChartColorName0").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("TutorialColor0");
		GameObject.Find ("TutorialChartColorName1").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("TutorialColor1");
		GameObject.Find ("TutorialChartColorName2").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("TutorialColor2");
		GameObject.Find ("TutorialChartColorName3").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("TutorialColor3");
		GameObject.Find ("TutorialChartColorName4").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("TutorialColor4");
		GameObject.Find ("TutorialChartColorName5").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("TutorialColor5");
		GameObject.Find ("TutorialChartColorName6").GetComponent<UILabel>().text = GameManager.LocalizationUI.GetItem("TutorialColor6");
		OBJ_TutorialColorChart.SetActive (false);

		OBJ_TutorialWindow.SetActive (false);
	}

	/// <summary>
	/// Reads Data/TutorialInstructions as a grid indexed [column, row] and skips row 0 as a header.
	/// Column 0 holds the integer key and column 1 + gameLanguageCode holds the text, so language
	/// code 0 reads column 1 and code 2 reads column 3.
	/// </summary>
	private void LoadTutorialInstruction () {
		TextAsset textAsset = (TextAsset)Resources.Load ("Data/TutorialInstructions");
		string[,] instructions = CSVReader.SplitCsvGrid (textAsset.text);
		int tmp = 1 + StaticData.gameLanguageCode;

		for (int i = 1; i < instructions.GetLength (1); i++) {
			// Rows with no key cell are skipped; a non-numeric key makes int.Parse throw, and a
			// repeated key makes Dictionary.Add throw.
			if (instructions [0, i] != null) {
				dicTutorialInstruction.Add (int.Parse (instructions [0, i]), instructions [tmp, i]);
			}
		}
	}
}

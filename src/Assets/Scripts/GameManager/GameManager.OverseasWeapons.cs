/*
 * Manages a full-screen window that moves missiles between the player's mainland stock and the
 * overseas attack points of merged countries, colonies and gradually merging countries, and also a
 * missile detail panel. OpenOverseasWeaponsWindow clears gameIsRunning, swaps the main camera and
 * basic UI for the window, and fills three lists: country profiles, up to 20 mainland missiles,
 * and up to 2 overseas missiles. Clicking a profile sets selectedOverseasCountryCode, which every
 * later install and withdraw step targets. The install and withdraw popups keep a pending count in
 * installingMissileCount or removingInstalledMissileCount, clamp it, and on confirm move that many
 * missiles between the two lists. The Init methods cache UI references and must run before the
 * popups, renders or detail panel are used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using CustomExtensions;
using CustomStructure;

public partial class GameManager : MonoBehaviour {


	// 해외 전력 보유 화면 열림
	private void OpenOverseasWeaponsWindow() {
		// OnCloseWindowEvent2 is raised before anything else. gameIsRunning stays false until
		// CloseOverseasWeaponWindow sets it back to true.
		OnCloseWindowEvent2.Invoke ();
		gameIsRunning = false;

		CloseCountryInformationWindow ();

		// The main camera and the basic UI are hidden only while this window is up.
		// CloseOverseasWeaponWindow re-enables both in the same order.
		MCamera.gameObject.SetActive (false);
		OBJ_BasicUI.SetActive (false);

		OBJ_OverseasWeaponWindow.SetActive (true);

		// 해외 전력 보유 국가 리스트
		for (int i = 0; i < OBJ_OverseasWeaponProfileGroup.Length; i++) {
			// Every profile slot is hidden first, so slots filled on an earlier opening do not
			// stay visible when the player now owns fewer countries.
			OBJ_OverseasWeaponProfileGroup [i].SetActive (false);
		}

		// index is shared by the three loops below, so profiles are packed with no gaps: merged
		// countries first, then colonies, then gradually merging countries. For example, 2 merged
		// countries and 1 colony fill slots 0 and 1, then slot 2, and index ends at 3.
		int index = 0;

		// 타국 통합
		for (int j = 0; j < Database.instance.arCountryData [Database.instance.myCountryCode].listMyMergedCountry.Count; j++) {
			// The flag sprite name is the country code as text, so code 12 shows sprite "12". The
			// name label is read from that country's own entry.
			OBJ_OverseasWeaponProfileGroup [index].transform.Find ("InstalledMissileProfileFlag").GetComponent<UISprite> ().spriteName 
			= Database.instance.arCountryData [Database.instance.myCountryCode].listMyMergedCountry [j].ToString ();

			OBJ_OverseasWeaponProfileGroup [index].transform.Find ("InstalledMissileProfileName").GetComponent<UILabel> ().text
			= Database.instance.arCountryData [Database.instance.arCountryData [Database.instance.myCountryCode].listMyMergedCountry [j]].countryName;
		
			// The code stored on the profile component is what OverseasWeaponsProfileClicked reads
			// back later to pick the target country.
			OBJ_OverseasWeaponProfileGroup [index].GetComponent<InstalledMissilesProfileGroup> ().countryCode 
			= Database.instance.arCountryData [Database.instance.myCountryCode].listMyMergedCountry [j];

			OBJ_OverseasWeaponProfileGroup [index].SetActive (true);
			index++;
		}

		// 식민지
		for (int j = 0; j < Database.instance.arCountryData [Database.instance.myCountryCode].listMyColony.Count; j++) {
			OBJ_OverseasWeaponProfileGroup [index].transform.Find ("InstalledMissileProfileFlag").GetComponent<UISprite> ().spriteName 
			= Database.instance.arCountryData [Database.instance.myCountryCode].listMyColony [j].ToString ();

			OBJ_OverseasWeaponProfileGroup [index].transform.Find ("InstalledMissileProfileName").GetComponent<UILabel> ().text
			= Database.instance.arCountryData [Database.instance.arCountryData [Database.instance.myCountryCode].listMyColony [j]].countryName;

			OBJ_OverseasWeaponProfileGroup [index].GetComponent<InstalledMissilesProfileGroup> ().countryCode 
			= Database.instance.arCountryData [Database.instance.myCountryCode].listMyColony [j];

			OBJ_OverseasWeaponProfileGroup [index].SetActive (true);
			index++;
		}

		// 점진적 합병 국가
		for (int j = 0; j < Database.instance.arCountryData [Database.instance.myCountryCode].listMyGradualMergingCountry.Count; j++) {
			OBJ_OverseasWeaponProfileGroup [index].transform.Find ("InstalledMissileProfileFlag").GetComponent<UISprite> ().spriteName 
			= Database.instance.arCountryData [Database.instance.myCountryCode].listMyGradualMergingCountry [j].ToString ();

			OBJ_OverseasWeaponProfileGroup [index].transform.Find ("InstalledMissileProfileName").GetComponent<UILabel> ().text
			= Database.instance.arCountryData [Database.instance.arCountryData [Database.instance.myCountryCode].listMyGradualMergingCountry [j]].countryName;

			OBJ_OverseasWeaponProfileGroup [index].GetComponent<InstalledMissilesProfileGroup> ().countryCode 
			= Database.instance.arCountryData [Database.instance.myCountryCode].listMyGradualMergingCountry [j];

			OBJ_OverseasWeaponProfileGroup [index].SetActive (true);
			index++;
		}

		// 오픈되어 있는 국가 코드 하이라이팅
		for (int j = 0; j < index; j++) {
			// The highlight moves onto the profile whose code equals selectedAttackLocationCode.
			// If no profile matches, the highlight keeps whatever active state and position it
			// already had.
			if (OBJ_OverseasWeaponProfileGroup [j].activeSelf && OBJ_OverseasWeaponProfileGroup [j].GetComponent<InstalledMissilesProfileGroup> ().countryCode == selectedAttackLocationCode) {
				OBJ_OverseasWeaponProfileHighlight.SetActive (true);
				OBJ_OverseasWeaponProfileHighlight.transform.position = OBJ_OverseasWeaponProfileGroup [j].transform.position;
			}
		}

		// 나머지 미사용하는 리스트 비활성화
		for (int j = index; j < OBJ_OverseasWeaponProfileGroup.Length; j++) {
			OBJ_OverseasWeaponProfileGroup [j].SetActive (false);
		}
			
		// 자기 본토 미사일 리스트
		List<CustomStructure.stMissileData> localMissile = Database.instance.arCountryData [Database.instance.myCountryCode].listMyMissiles;

		// Each mainland missile fills the labels of slot i. Stat labels are the localized caption
		// plus " : " and the value, such as "Damage : 50", and slot numbers are shown 1-based.
		int cnt = 0;

		for (int i = 0; i < localMissile.Count; i++) {
			L_MainlandMissileName[i].text = localMissile[i].missileName;
			L_MainlandMissileAttack[i].text = GameManager.LocalizationUI.GetItem ("Damage") + " : " + localMissile[i].GetEachDamage();
			L_MainlandMissileRange[i].text = GameManager.LocalizationUI.GetItem ("Range") + " : " + localMissile[i].GetRange();
			L_MainlandMissileSpeed[i].text = GameManager.LocalizationUI.GetItem ("Speed") + " : " + localMissile[i].GetEachSpeed();
			L_MainlandMissileRadiation[i].text = GameManager.LocalizationUI.GetItem ("Radiation") + " : " + localMissile[i].GetEachRadiation();
			L_MainlandMissileCount[i].text = localMissile[i].count.ToString();
			L_MainlandMissileSlotNum[i].text = (i + 1).ToString();

			OBJ_MainlandMissilesGroup[i].SetActive(true);
			cnt++;
		}

		// Slots cnt through 19 are hidden, so the mainland list holds 20 entries.
		for (int i = cnt; i < 20; i++) {
			OBJ_MainlandMissilesGroup[i].SetActive(false);
		}

		// 해외 공격지 미사일 리스트
		Debug.Log("selectedAttackLocationCode " + selectedAttackLocationCode.ToString());
		// On opening, the overseas list comes from selectedAttackLocationCode.
		// OverseasMissileRendering reads selectedOverseasCountryCode while this window is active,
		// and AttackInstallNewMissileButtonClicked sets the two codes equal before calling this
		// method.
		List<CustomStructure.stMissileData> overseasMissile = Database.instance.arCountryData[selectedAttackLocationCode].overseasAttackPoint.listInstalledMissiles;

		int cnt2 = 0;

		// The overseas list has two slots. OverseasMissileRendering runs once per entry, and each
		// run rebuilds the models for all entries and restarts the camera coroutine.
		for (int i = 0; i < overseasMissile.Count; i++) {
			L_OverseasMissileName[i].text = overseasMissile[i].missileName;
			L_OverseasMissileAttack[i].text = GameManager.LocalizationUI.GetItem ("Damage") + " : " + overseasMissile[i].GetEachDamage();
			L_OverseasMissileRange[i].text = GameManager.LocalizationUI.GetItem ("Range") + " : " + overseasMissile[i].GetRange();
			L_OverseasMissileSpeed[i].text = GameManager.LocalizationUI.GetItem ("Speed") + " : " + overseasMissile[i].GetEachSpeed();
			L_OverseasMissileRadiation[i].text = GameManager.LocalizationUI.GetItem ("Radiation") + " : " + overseasMissile[i].GetEachRadiation();
			L_OverseasMissileCount[i].text = overseasMissile[i].count.ToString();
			L_OverseasMissileSlotNum[i].text = (i + 1).ToString();

			OBJ_OverseasMissileGroup[i].SetActive(true);
			cnt2++;

			// 렌더 카메라 생성
			OverseasMissileRendering ();
		}

		// Only two overseas slots exist, so slots from cnt2 up to 1 are hidden.
		for (int i = cnt2; i < 2; i++) {
			OBJ_OverseasMissileGroup[i].SetActive(false);
		}
	}

	// 해외 전력 국가 프로필 클릭
	public void OverseasWeaponsProfileClicked(GameObject obj) {
		// This code becomes the target of every later install, withdraw and render step until
		// another profile is clicked or the window is reopened from the attack UI.
		selectedOverseasCountryCode = obj.GetComponent<InstalledMissilesProfileGroup> ().countryCode;

		OBJ_OverseasWeaponProfileHighlight.transform.position = obj.transform.position;
		OBJ_OverseasWeaponProfileHighlight.SetActive (true);

		// 해외 배치 미사일 리스트
		List<CustomStructure.stMissileData> overseasMissile = Database.instance.arCountryData[selectedOverseasCountryCode].overseasAttackPoint.listInstalledMissiles;

		int cnt2 = 0;

		// The list is filled the same way as on opening, but from the clicked country's installed
		// missiles.
		for (int i = 0; i < overseasMissile.Count; i++) {
			L_OverseasMissileName[i].text = overseasMissile[i].missileName;
			L_OverseasMissileAttack[i].text = GameManager.LocalizationUI.GetItem ("Damage") + " : " + overseasMissile[i].GetEachDamage();
			L_OverseasMissileRange[i].text = GameManager.LocalizationUI.GetItem ("Range") + " : " + overseasMissile[i].GetRange();
			L_OverseasMissileSpeed[i].text = GameManager.LocalizationUI.GetItem ("Speed") + " : " + overseasMissile[i].GetEachSpeed();
			L_OverseasMissileRadiation[i].text = GameManager.LocalizationUI.GetItem ("Radiation") + " : " + overseasMissile[i].GetEachRadiation();
			L_OverseasMissileCount[i].text = overseasMissile[i].count.ToString();
			L_OverseasMissileSlotNum[i].text = (i + 1).ToString();

			OBJ_OverseasMissileGroup[i].SetActive(true);
			cnt2++;

			// 렌더 카메라 생성
			OverseasMissileRendering ();
		}

		for (int i = cnt2; i < 2; i++) {
			OBJ_OverseasMissileGroup[i].SetActive(false);
		}
	}

	// 해외 전력 보유창 보유 우주 미사일 버튼
	public void InstalledMissileMainlandButtonClicked(GameObject obj) {
		// The index comes from the clicked button's component. A missile with a stock count of 0
		// returns before the popup opens, so an install can only start with at least one missile
		// in stock.
		installingMyMissileIndex = obj.GetComponent<InstalledMissilesMainlandGroupButton> ().index;

		if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles [installingMyMissileIndex].count == 0) {
			return;
		}

		OpenInstallingMissileWindow ();
	}

	// 해외 전력 설치창 미사일 설치 버튼 클릭
	private void OpenInstallingMissileWindow() {
		// The pending count is reset to 0 on every opening, so a value left from an earlier popup
		// never carries over.
		OBJ_InstallingMissileWindow.SetActive (true);

		installingMissileCount = 0;
		Input_InstallingMissileCount.value = installingMissileCount.ToString ();
	}

	// 해외 전력 보유창 닫음
	public void CloseOverseasWeaponWindow() {
		// This undoes OpenOverseasWeaponsWindow: gameIsRunning, the main camera and the basic UI
		// come back, and the window is hidden.
		gameIsRunning = true;

		MCamera.gameObject.SetActive (true);
		OBJ_BasicUI.SetActive (true);

		OBJ_OverseasWeaponWindow.SetActive (false);

		// If the attack window is still open on a foreign target, its overseas slots are reloaded.
		// Range and model rendering run only when at least one missile is installed there. Because
		// the overseas window is now inactive, OverseasMissileRendering reads
		// selectedAttackLocationCode.
		if (OBJ_AttackWindow.activeSelf && selectedAttackLocationCode != Database.instance.myCountryCode) {
			LoadAttackSlot_Overseas ();

			if (Database.instance.arCountryData [selectedAttackLocationCode].overseasAttackPoint.listInstalledMissiles.Count > 0) {
				SetAttackableRange_Overseas ();
				OverseasMissileRendering ();
			}
		}
	}

	// 해외 전력 - 보유중인 해외 미사일 렌더
	private void InitOverseasMissileRendering() {
		// The cameras and render points are found by name with the suffix 0 or 1. This must run
		// before OverseasMissileRendering or AutoOverseasMissileRenderingCamera index these
		// arrays.
		for(int i = 0; i < 2; i++) {
			Cam_OverseasMissileRender [i] = GameObject.Find("OverseasMissileCamera" + i.ToString()).GetComponent<Camera> ();
			OBJ_OverseasMissileRenderPoint [i] = GameObject.Find("OverseasMissileRenderPoint" + i.ToString());
		}
	}

	private void OverseasMissileRendering() {
		// The source country depends on which window is showing. With the overseas window active
		// it is the clicked profile's country; otherwise it is the current attack location.
		List<CustomStructure.stMissileData> m = Database.instance.arCountryData [OBJ_OverseasWeaponWindow.activeSelf ? selectedOverseasCountryCode : selectedAttackLocationCode].overseasAttackPoint.listInstalledMissiles;

		for (int i = 0; i < m.Count; i++) {
			// Any model at render point i is destroyed before the new one is added, so repeated
			// calls do not stack models.
			NGUITools.DestroyChildren (OBJ_OverseasMissileRenderPoint[i].transform);

			GameObject missile;

			// The model is assembled from the head, fuel and engine part prefabs, looked up by
			// their part codes.
			missile = AssemblePartsTest (RO.GetPartPrefabByCode (m [i].PartHead.code), RO.GetPartPrefabByCode(m[i].PartFuel.code), RO.GetPartPrefabByCode(m[i].PartEngine.code));

			missile.transform.parent = OBJ_OverseasMissileRenderPoint [i].transform;
			// The model sits at local position (0, 0, 800) with scale 2000 relative to its render
			// point.
			missile.transform.localPosition = new Vector3 (0, 0, 800);
			missile.transform.localScale = new Vector3 (2000 , 2000 , 2000);
		}

		// Each call starts a new coroutine, which turns both render cameras on for 0.1 seconds and
		// then off again.
		StartCoroutine (AutoOverseasMissileRenderingCamera ());
	}

	private IEnumerator AutoOverseasMissileRenderingCamera() {
		Cam_OverseasMissileRender [0].gameObject.SetActive (true);
		Cam_OverseasMissileRender [1].gameObject.SetActive (true);

		yield return new WaitForSeconds (0.1f);

		Cam_OverseasMissileRender [0].gameObject.SetActive (false);
		Cam_OverseasMissileRender [1].gameObject.SetActive (false);
	}

	////////// 해외 전력 보유 관련 UI //////////

	private void InitInstallingMissileWindow() {
		// GameObject.Find only returns active objects, so the popup is looked up while it is still
		// active and is hidden at the end of this method.
		OBJ_InstallingMissileWindow = GameObject.Find ("InstallingMissileWindow");
		Input_InstallingMissileCount = GameObject.Find ("InstallingMissileCountInput").GetComponent<UIInput>();

		// The title is two localized lines, the prompt and a warning, joined by a newline.
		GameObject.Find ("InstallingMissileTitle").GetComponent<UILabel> ().text = GameManager.LocalizationUI.GetItem("MissileCountToInstallOverseas");
		GameObject.Find ("InstallingMissileTitle").GetComponent<UILabel> ().text += "\n" + GameManager.LocalizationUI.GetItem("MissileCountToInstallOverseasWarning");
		GameObject.Find ("InstallingConfirmButtonLabel").GetComponent<UILabel> ().text = GameManager.LocalizationUI.GetItem("Confirm");
		GameObject.Find ("InstallingCancelButtonLabel").GetComponent<UILabel> ().text = GameManager.LocalizationUI.GetItem("Cancel");

		OBJ_InstallingMissileWindow.SetActive (false);
	}

	// 설치할 미사일 수 증가
	public void InstallingMissileCountUp() {
		// The up and down buttons change the count by one, and the validation step then clamps the
		// result and writes it to the input field.
		installingMissileCount++;
		InstallingMissileCountValidation ();
	}

	// 설치할 미사일 수 감소
	public void InstallingMissileCountDown() {
		installingMissileCount--;
		InstallingMissileCountValidation ();
	}

	// 미사일 수 유효성 검사
	private void InstallingMissileCountValidation() {
		// The count is clamped to the range from 0 to the selected missile's stock. For example,
		// with a stock of 3, a count of 4 becomes 3 and a count of -1 becomes 0; any other value
		// is written back unchanged.
		if (Database.instance.arCountryData [Database.instance.myCountryCode].listMyMissiles [installingMyMissileIndex].count < installingMissileCount) {
			installingMissileCount = Database.instance.arCountryData [Database.instance.myCountryCode].listMyMissiles [installingMyMissileIndex].count;
			Input_InstallingMissileCount.value = installingMissileCount.ToString ();
		} else if (installingMissileCount < 0) {
			installingMissileCount = 0;
			Input_InstallingMissileCount.value = installingMissileCount.ToString ();
		} else {
			Input_InstallingMissileCount.value = installingMissileCount.ToString ();
		}
	}

	// 설치할 미사일 수 유효성 검사 - 스트링 입력값
	public void InstallingMissileCountInputValidation() {
		// Typed text that is not a number, or is negative, becomes 0. Values above the stock are
		// kept here and are rejected later by InstallingMissileConfirm.
		int mssileCount = 0;
		bool isCorrectNum = int.TryParse (Input_InstallingMissileCount.value, out mssileCount);

		if(isCorrectNum) {
			if (mssileCount < 0) {
				installingMissileCount = 0;
				Input_InstallingMissileCount.value = installingMissileCount.ToString ();
			} else {
				installingMissileCount = mssileCount;
				Input_InstallingMissileCount.value = mssileCount.ToString ();
			}
		} else {
			installingMissileCount = 0;
			Input_InstallingMissileCount.value = installingMissileCount.ToString ();
		}
	}

	// 미사일 설치 확인
	public void InstallingMissileConfirm() {
		// The value is parsed from the input text, not taken from installingMissileCount. A count
		// of 0 or less, or one above the stock, returns with nothing changed and the popup left
		// open.
		int ins_m = 0;

		if (!int.TryParse (Input_InstallingMissileCount.value, out ins_m))
			return;

		if (ins_m <= 0 || ins_m > Database.instance.arCountryData [Database.instance.myCountryCode].listMyMissiles [installingMyMissileIndex].count) {
			return;
		}
		// 선택된 미사일
		CustomStructure.stMissileData m = Database.instance.arCountryData [Database.instance.myCountryCode].listMyMissiles [installingMyMissileIndex];

		// The target country can hold at most one entry per missileID, so a matching entry gets
		// its count raised instead of a second entry being added.
		bool isSameDataExist = false;

		// 이미 해외 전력에 배치되어 있는 미사일인지 검사
		for (int i = 0; i < Database.instance.arCountryData [selectedOverseasCountryCode].overseasAttackPoint.listInstalledMissiles.Count; i++) {
			if (Database.instance.arCountryData [selectedOverseasCountryCode].overseasAttackPoint.listInstalledMissiles [i].missileID == m.missileID) {
				isSameDataExist = true;
				break;
			}
		}

		// 이미 해외 전력에 배치되어 있는 미사일일 경우
		if (isSameDataExist) {

			Debug.Log ("index found");

			int index = 0;

			// 해외 전력 미사일 인덱스 찾기
			for (int i = 0; i < Database.instance.arCountryData [selectedOverseasCountryCode].overseasAttackPoint.listInstalledMissiles.Count; i++) {
				if (Database.instance.arCountryData [selectedOverseasCountryCode].overseasAttackPoint.listInstalledMissiles [i].missileID == m.missileID) {
					index = i;
					break;
				}
			}

			// The found entry is cloned, its count is raised, and the clone is stored back at the
			// same index. The mainland entry is then lowered by the same amount and written back.
			// For example, 2 installed and 5 in stock with 3 installed gives 5 overseas and 2 on
			// the mainland.
			CustomStructure.stMissileData selectedInstalledMissile = Database.instance.arCountryData [selectedOverseasCountryCode].overseasAttackPoint.listInstalledMissiles [index].DeepClone ();
			int missileCount = 0;

			bool isCorrectNum = int.TryParse (Input_InstallingMissileCount.value, out missileCount);

			if (!isCorrectNum) {
				return;
			}

			// 해외 전력에 배치되어 있는 미사일 갯수 조정
			selectedInstalledMissile.count += missileCount;

			Database.instance.arCountryData [selectedOverseasCountryCode].overseasAttackPoint.listInstalledMissiles [index] = selectedInstalledMissile;

			// 자기 본토 미사일 갯수 조정
			CustomStructure.stMissileData selectedMainlandMissile = Database.instance.arCountryData [Database.instance.myCountryCode].listMyMissiles [installingMyMissileIndex];
			selectedMainlandMissile.count -= missileCount;
			Database.instance.arCountryData [Database.instance.myCountryCode].listMyMissiles [installingMyMissileIndex] = selectedMainlandMissile;

		} else {
			// 해외 전력에 배치되어 있지 않을 경우

			// 해외 전력 슬롯이 남아있을 경우
			if (Database.instance.arCountryData [selectedOverseasCountryCode].overseasAttackPoint.listInstalledMissiles.Count < 2) {
				CustomStructure.stMissileData selectedInstalledMissile = m.DeepClone (); // 신규로 추가될 해외 전력 미사일
				int missileCount = 0;

				bool isCorrectNum = int.TryParse (Input_InstallingMissileCount.value, out missileCount);

				if (!isCorrectNum) {
					return;
				}

				// 해외 전력에 배치되어 있는 미사일 갯수 조정
				selectedInstalledMissile.count = 0;
				selectedInstalledMissile.count += missileCount;

				Database.instance.arCountryData [selectedOverseasCountryCode].overseasAttackPoint.listInstalledMissiles.Add (selectedInstalledMissile);

				// 자기 본토 미사일 갯수 조정
				CustomStructure.stMissileData selectedMainlandMissile = Database.instance.arCountryData [Database.instance.myCountryCode].listMyMissiles [installingMyMissileIndex];
				selectedMainlandMissile.count -= missileCount;
				Database.instance.arCountryData [Database.instance.myCountryCode].listMyMissiles [installingMyMissileIndex] = selectedMainlandMissile;
			}
		}

		// 미사일 버튼 리프레시
		List < CustomStructure.stMissileData > localMissile = Database.instance.arCountryData [Database.instance.myCountryCode].listMyMissiles;

		// The mainland slots are redrawn with the updated counts, in the same way as on opening.
		int cnt = 0;

		for (int i = 0; i < localMissile.Count; i++) {
			L_MainlandMissileName[i].text = localMissile[i].missileName;
			L_MainlandMissileAttack[i].text = GameManager.LocalizationUI.GetItem ("Damage") + " : " + localMissile[i].GetEachDamage();
			L_MainlandMissileRange[i].text = GameManager.LocalizationUI.GetItem ("Range") + " : " + localMissile[i].GetRange();
			L_MainlandMissileSpeed[i].text = GameManager.LocalizationUI.GetItem ("Speed") + " : " + localMissile[i].GetEachSpeed();
			L_MainlandMissileRadiation[i].text = GameManager.LocalizationUI.GetItem ("Radiation") + " : " + localMissile[i].GetEachRadiation();
			L_MainlandMissileCount[i].text = localMissile[i].count.ToString();
			L_MainlandMissileSlotNum[i].text = (i + 1).ToString();

			OBJ_MainlandMissilesGroup[i].SetActive(true);
			cnt++;
		}

		for (int i = cnt; i < 20; i++) {
			OBJ_MainlandMissilesGroup[i].SetActive(false);
		}

		// 해외 배치 미사일 리스트
		List<CustomStructure.stMissileData> overseasMissile = Database.instance.arCountryData[selectedOverseasCountryCode].overseasAttackPoint.listInstalledMissiles;

		int cnt2 = 0;

		for (int i = 0; i < overseasMissile.Count; i++) {
			L_OverseasMissileName[i].text = overseasMissile[i].missileName;
			L_OverseasMissileAttack[i].text = GameManager.LocalizationUI.GetItem ("Damage") + " : " + overseasMissile[i].GetEachDamage();
			L_OverseasMissileRange[i].text = GameManager.LocalizationUI.GetItem ("Range") + " : " + overseasMissile[i].GetRange();
			L_OverseasMissileSpeed[i].text = GameManager.LocalizationUI.GetItem ("Speed") + " : " + overseasMissile[i].GetEachSpeed();
			L_OverseasMissileRadiation[i].text = GameManager.LocalizationUI.GetItem ("Radiation") + " : " + overseasMissile[i].GetEachRadiation();
			L_OverseasMissileCount[i].text = overseasMissile[i].count.ToString();
			L_OverseasMissileSlotNum[i].text = (i + 1).ToString();

			OBJ_OverseasMissileGroup[i].SetActive(true);
			cnt2++;

			// 렌더 카메라 생성
			OverseasMissileRendering ();
		}

		for (int i = cnt2; i < 2; i++) {
			OBJ_OverseasMissileGroup[i].SetActive(false);
		}

		// The popup closes only after both lists are redrawn. Earlier returns leave it open.
		OBJ_InstallingMissileWindow.SetActive (false);
	}

	// 미사일 설치 취소
	public void InstallingMissileCancel() {
		OBJ_InstallingMissileWindow.SetActive (false);
	}

	/////// 타격 UI에서 해외 전력 보유창 넘어가는 버튼 클릭 ///////

	public void AttackInstallNewMissileButtonClicked() {
		// Copying the attack location into selectedOverseasCountryCode makes install, withdraw and
		// rendering target the country being attacked.
		selectedOverseasCountryCode = selectedAttackLocationCode;
		OpenOverseasWeaponsWindow ();
	}

	/////// 미사일 철수 팝업 ///////

	private void InitInstallingBackWindow() {
		// As with the install popup, the objects are found while the popup is active, and then it
		// is hidden.
		OBJ_InstallingBackWindow = GameObject.Find ("InstallingBackMissileWindow");
		Input_InstallingBackCount = GameObject.Find ("InstallingBackMissileCountInput").GetComponent<UIInput>();

		GameObject.Find ("InstallingBackConfirmButtonLabel").GetComponent<UILabel> ().text = GameManager.LocalizationUI.GetItem("Confirm");
		GameObject.Find ("InstallingBackCancelButtonLabel").GetComponent<UILabel> ().text = GameManager.LocalizationUI.GetItem("No");

		OBJ_InstallingBackWindow.SetActive (false);
	}

	// 미사일 철수 팝업 열림
	public void OpenInstallingBackWindow() {
		OBJ_InstallingBackWindow.SetActive (true);

		// The withdraw count starts at 0 on each opening.
		removingInstalledMissileCount = 0;
		Input_InstallingBackCount.value = removingInstalledMissileCount.ToString ();
	}

	// 해외 배치 미사일 철수 버튼 클릭
	public void InstalledMissileRemoveButtonClicked(GameObject obj) {
		// The index is a position in the selected country's listInstalledMissiles, matching the
		// overseas slot order.
		removingInstalledMissileIndex = obj.GetComponent<InstalledMissilesOverseasGroupButton> ().index;
		OpenInstallingBackWindow ();
	}

	// 철수할 미사일 수 증가
	public void InstallingBackMissileCountUp() {
		removingInstalledMissileCount++;
		InstallingBackMissileCountValidation ();
	}

	// 철수할 미사일 수 감소
	public void InstallingBackMissileCountDown() {
		removingInstalledMissileCount--;
		InstallingBackMissileCountValidation ();
	}

	// 철수할 미사일 수 유효성 검사
	private void InstallingBackMissileCountValidation() {
		// The count is clamped to the range from 0 to the installed count of the chosen overseas
		// entry.
		if (Database.instance.arCountryData [selectedOverseasCountryCode].overseasAttackPoint.listInstalledMissiles [removingInstalledMissileIndex].count < removingInstalledMissileCount) {
			removingInstalledMissileCount = Database.instance.arCountryData [selectedOverseasCountryCode].overseasAttackPoint.listInstalledMissiles [removingInstalledMissileIndex].count;
			Input_InstallingBackCount.value = removingInstalledMissileCount.ToString ();
		} else if (removingInstalledMissileCount < 0) {
			removingInstalledMissileCount = 0;
			Input_InstallingBackCount.value = removingInstalledMissileCount.ToString ();
		} else {
			Input_InstallingBackCount.value = removingInstalledMissileCount.ToString ();
		}
	}

	// 미사일 철수 확인
	public void InstallingBackConfirmButtonClicked() {
		// The popup is hidden first, so it is closed on every exit, including rejected input.
		OBJ_InstallingBackWindow.SetActive (false);

		CustomStructure.stMissileData selectedMissileData = Database.instance.arCountryData [selectedOverseasCountryCode].overseasAttackPoint.listInstalledMissiles [removingInstalledMissileIndex];
		int missileCount = 0;

		bool isCorrectNum = int.TryParse (Input_InstallingBackCount.value, out missileCount);

		// Any value from 0 to the installed count is accepted, and 0 changes nothing. An entry
		// brought down to 0 stays in the list with a count of 0.
		if (isCorrectNum && missileCount >= 0 && missileCount <= selectedMissileData.count) {
			selectedMissileData.count -= missileCount;
			Database.instance.arCountryData [selectedOverseasCountryCode].overseasAttackPoint.listInstalledMissiles [removingInstalledMissileIndex] = selectedMissileData;

			// 자기 본토 미사일 갯수 조정
			for (int i = 0; i < Database.instance.arCountryData [Database.instance.myCountryCode].listMyMissiles.Count; i++) {
				if (Database.instance.arCountryData [Database.instance.myCountryCode].listMyMissiles [i].missileID == selectedMissileData.missileID) {
					CustomStructure.stMissileData selectedMainlandMissile = Database.instance.arCountryData [Database.instance.myCountryCode].listMyMissiles [i];
					selectedMainlandMissile.count += missileCount;
					Database.instance.arCountryData [Database.instance.myCountryCode].listMyMissiles [i] = selectedMainlandMissile;
				}
			}
		} else {
			return;
		}

		// 배치 미사일 리스트
		List<CustomStructure.stMissileData> installedMissile = Database.instance.arCountryData[selectedOverseasCountryCode].overseasAttackPoint.listInstalledMissiles;

		int cnt2 = 0;

		for (int i = 0; i < installedMissile.Count; i++) {
			L_OverseasMissileName[i].text = installedMissile[i].missileName;
			L_OverseasMissileAttack[i].text = GameManager.LocalizationUI.GetItem ("Damage") + " : " + installedMissile[i].GetEachDamage();
			L_OverseasMissileRange[i].text = GameManager.LocalizationUI.GetItem ("Range") + " : " + installedMissile[i].GetRange();
			L_OverseasMissileSpeed[i].text = GameManager.LocalizationUI.GetItem ("Speed") + " : " + installedMissile[i].GetEachSpeed();
			L_OverseasMissileRadiation[i].text = GameManager.LocalizationUI.GetItem ("Radiation") + " : " + installedMissile[i].GetEachRadiation();
			L_OverseasMissileCount[i].text = installedMissile[i].count.ToString();
			L_OverseasMissileSlotNum[i].text = (i + 1).ToString();

			OBJ_OverseasMissileGroup[i].SetActive(true);
			cnt2++;

			// 기존 미사일 파괴 후 재생성
			OverseasMissileGroupScript[i].DestroyStartPositionChildren();
			OverseasMissileGroupScript [i].SetCamera (AssemblePartsTest (RO.GetPartPrefabByCode (installedMissile [i].PartHead.code), RO.GetPartPrefabByCode (installedMissile [i].PartFuel.code), RO.GetPartPrefabByCode (installedMissile [i].PartEngine.code)));
		}

		for (int i = cnt2; i < 2; i++) {
			OBJ_OverseasMissileGroup[i].SetActive(false);
		}

		OBJ_InstallingBackWindow.SetActive (false);
	}

	// 미사일 철수 취소
	public void InstallingBackCancel() {
		OBJ_InstallingBackWindow.SetActive (false);
	}


	////////// 보유 군사력 - 미사일 상세정보 UI //////////

	private void InitMilitaryMissileDetailPanel() {
		// These references are used only by MilitaryMissileDetailButtonClicked. The panel is
		// hidden after the lookups, so GameObject.Find can still see it.
		OBJ_MilitaryMissileDetailPanel = GameObject.Find ("MilitaryMissileDetailPanel");
		L_MilitaryMissileDetailName = GameObject.Find ("MMissileDetailName").GetComponent<UILabel> ();
		L_MilitaryMissileDetailText = GameObject.Find ("MilitaryMissileDetailText").GetComponent<UILabel> ();
		T_MilitaryMissileDeatilRender = GameObject.Find ("MilitaryMissileDetailRender").GetComponent<UITexture> ();

		OBJ_MilitaryMissileDetailPanel.SetActive (false);
	}

	// 보유 군사력 - 미사일 상세정보 (B) 버튼 클릭
	public void MilitaryMissileDetailButtonClicked() {
		// selectedMilitaryMissileDetailIndex picks both the stock entry and the render texture,
		// loaded from Resources as "RenderTex/MM/MissileRen" plus the index.
		CustomStructure.stMissileData m = Database.instance.arCountryData [Database.instance.myCountryCode].listMyMissiles [selectedMilitaryMissileDetailIndex];

		L_MilitaryMissileDetailName.text = m.missileName;
		T_MilitaryMissileDeatilRender.mainTexture = Resources.Load ("RenderTex/MM/MissileRen" + selectedMilitaryMissileDetailIndex.ToString()) as RenderTexture;

		// Production time is multiplied by 1 − 0.01 × the effect of tech 103 at the player's
		// level. StaticData gives tech 103 an effect of 5 per level, so at level 4 the factor is
		// 0.8 and 50 hours shows as "40". Cost uses tech 104 in the same way. Maintenance starts
		// from 0.1 with tech 102, so at level 2 it shows "0.09".
		L_MilitaryMissileDetailText.text = GameManager.LocalizationUI.GetItem ("Damage") + " : " + m.GetEachDamage ()
		+ "\n" + GameManager.LocalizationUI.GetItem ("Range") + " : " + m.GetRange () + " km"
		+ "\n" + GameManager.LocalizationUI.GetItem ("Thrust") + " : " + m.GetThrust ()
		+ "\n" + GameManager.LocalizationUI.GetItem ("Weight") + " : " + m.GetEachWeight () + " t"
		+ "\n" + GameManager.LocalizationUI.GetItem ("Speed") + " : " + m.GetEachSpeed ()
		+ "\n" + GameManager.LocalizationUI.GetItem ("Radiation") + " : " + m.GetEachRadiation ()
		+ "\n" + GameManager.LocalizationUI.GetItem ("MissileProductionTime") + " : " + (m.GetProductionTime () * (1 - 0.01f * StaticData.dicTechTable [103].listTechEffectByLevel [Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [103].currentTechLevel])).ToString ("N0") + " " + GameManager.LocalizationUI.GetItem("Hour")
		+ "\n" + GameManager.LocalizationUI.GetItem ("MissileProductionCost") + " : $ " + (m.GetProductionCost () * (1 - 0.01f * StaticData.dicTechTable [104].listTechEffectByLevel [Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [104].currentTechLevel])).ToString ("N2")
		+ "\n" + GameManager.LocalizationUI.GetItem ("MissileMaintenanceCost") + " : $ " + (0.1f * (1 - 0.01f * StaticData.dicTechTable [102].listTechEffectByLevel [Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [102].currentTechLevel])).ToString ("N2");

		// The panel is shown only after all of its text has been set.
		OBJ_MilitaryMissileDetailPanel.SetActive (true);
	}

	// 보유 군사력 - 미사일 상세정보 닫기
	public void CloseMilitaryMissileDetailPanel() {
		OBJ_MilitaryMissileDetailPanel.SetActive (false);
	}
}

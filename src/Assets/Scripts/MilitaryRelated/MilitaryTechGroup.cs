/*
 * Drives one military tech row: a ten-segment level bar, a development progress gauge, level and
 * cost labels, and a pair of activation icons. UpArrow and DownArrow stage a pending level
 * increase in diff_level and diff_techPoints without touching the Database. Staged bars flicker
 * through coroutines, and the previewed effect is pushed to GameManager.UpdateTechDetail. Apply
 * commits the staged levels and their cost into the country's tech data, and RemoveChanges
 * discards them. A shared generation counter, flickerIndicator, lets each redraw stop the
 * coroutines that earlier redraws started.
 */
using System;
using System.Collections;
using UnityEngine;

public class MilitaryTechGroup : MonoBehaviour
{
	/// <summary>
	/// Shared by every MilitaryTechGroup instance; each Awake assigns it again from the object
	/// tagged GameManager.
	/// </summary>
	static GameManager GM;

	public int techCode;

	/// <summary>
	/// Number of levels staged above the committed level; zero means nothing is pending. Apply and
	/// RemoveChanges reset it.
	/// </summary>
	int diff_level;
	/// <summary>
	/// Total points the staged levels would cost, summed from listRequiredPointsByLevel as UpArrow
	/// adds each level; it is subtracted from availableTechPoint only in Apply.
	/// </summary>
	int diff_techPoints;

	/// <summary>
	/// Awake fills both arrays from child indices 0 to 9, so the level-parts and gauge-parts
	/// objects each need at least ten children.
	/// </summary>
	UISprite[] S_LevelBar = new UISprite[10];
	UISprite[] S_DevelopBar = new UISprite[10];

	UILabel L_TempLevel;
	UILabel L_TempReq;
	UILabel L_TechTitle;

	GameObject OBJ_DevelopProgressGuageGroup;
	GameObject OBJ_DevelopProgressGroup;

	GameObject OBJ_TechLevelGroup;
	GameObject OBJ_ActivatedIcon;
	GameObject OBJ_DeactivatedIcon;

	/// <summary>
	/// Generation counter: each AutoFlicker coroutine records the value when it starts and quits
	/// once the value changes, so incrementing it stops every running flicker.
	/// </summary>
	int flickerIndicator = 0;

	void Awake ()
	{
		GM = GameObject.FindWithTag ("GameManager").GetComponent<GameManager> ();

		Transform tempTransform = transform.Find ("MTechLevelGroup");
		L_TempLevel = tempTransform.Find ("MTechLevelTitle").GetComponent<UILabel> ();
		L_TempReq = transform.Find ("MTechReqPointLabel").GetComponent<UILabel> ();

		L_TechTitle = transform.Find ("MTechTitle").GetComponent<UILabel> ();

		OBJ_DevelopProgressGroup = transform.Find ("MTechProgressGroup").gameObject;
		OBJ_DevelopProgressGuageGroup = OBJ_DevelopProgressGroup.transform.Find ("MTechProgressParts").gameObject;

		for (int i = 0; i < S_LevelBar.Length; i++) {
			S_LevelBar [i] = tempTransform.Find ("MTechLevelParts").GetChild (i).GetComponent<UISprite> ();
		}

		for (int i = 0; i < S_LevelBar.Length; i++) {
			S_DevelopBar [i] = OBJ_DevelopProgressGuageGroup.transform.GetChild (i).GetComponent<UISprite> ();
		}

		// This parent is OBJ_DevelopProgressGroup, so the gauge starts hidden until SetStatus or
		// SetDevelopProgress shows it.
		OBJ_DevelopProgressGuageGroup.transform.parent.gameObject.SetActive (false);

		OBJ_TechLevelGroup = transform.Find ("MTechLevelGroup").gameObject;
		OBJ_ActivatedIcon = transform.Find ("MTechActivatedIcon").gameObject;
		OBJ_DeactivatedIcon = transform.Find ("MTechDeactivatedIcon").gameObject;
		// Neither icon shows until SetActivate or SetDeactivate picks one.
		OBJ_DeactivatedIcon.SetActive (false);
		OBJ_ActivatedIcon.SetActive (false);
	}
	// 기술 개발 진행도에 대한 게이지 바 세팅 메서드
	public void SetDevelopProgress (float rate)
	{
		for (int i = 0; i < OBJ_DevelopProgressGuageGroup.transform.childCount; i++) {
			OBJ_DevelopProgressGuageGroup.transform.GetChild (i).gameObject.SetActive (true);
		}
		OBJ_DevelopProgressGroup.SetActive (true);

		// Each bar stands for ten percent, truncated: a rate of 47 fills 4 bars and 100 fills all
		// 10. The rate is expected to stay within 0 to 100 so the index stays inside the ten
		// slots.
		int unitFilleds = (int)(rate / 10);

		for (int i = 0; i < unitFilleds; i++) {
			S_DevelopBar [i].color = new Color32 (255, 120, 0, 255);
		}

		// The remaining bars get the dark unfilled colour; the level bar uses the same two
		// colours.
		for (int i = unitFilleds; i < OBJ_DevelopProgressGuageGroup.transform.childCount; i++) {
			S_DevelopBar [i].color = new Color32 (79, 62, 51, 255);
		}
	}

	// 기술 레벨과 노드잇기 출력
	public void SetStatus ()
	{
		ShowLevelBar (Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel);

		// While a development is running, the progress gauge replaces the required-points label.
		if (Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].isUnderDevelopment) {
			OBJ_DevelopProgressGroup.SetActive (true);
			L_TempReq.gameObject.SetActive (false);
			SetDevelopProgress (Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].developmentProgressRate);
		} else {
			OBJ_DevelopProgressGroup.SetActive (false);
			L_TempReq.gameObject.SetActive (true);
		}
		L_TempLevel.text = "LEVEL " + Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel.ToString ();

		// At max level there is no next cost. Otherwise the list is indexed by the current level,
		// so entry L is the cost of going from level L to L+1.
		if (Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel == StaticData.dicTechTable [techCode].maxLevel) {
			L_TempReq.text = GameManager.LocalizationUI.GetItem ("RequiredTechPoint").ToUpper () + " : - ";
		} else {
			L_TempReq.text = GameManager.LocalizationUI.GetItem ("RequiredTechPoint").ToUpper () + " : " + StaticData.dicTechTable [techCode].listRequiredPointsByLevel [Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel];
		}
	}
	// 노드 잇기 생성
	public void ShowLevelBar (int level)
	{
		// Bumping the counter ends any flicker coroutines, so they cannot repaint bars after this
		// redraw.
		flickerIndicator++;

		int unitFillers = level;

		for (int i = 0; i < unitFillers; i++) {
			S_LevelBar [i].color = new Color32 (255, 120, 0, 255);
		}

		// The loop is bounded by the progress gauge's child count, not S_LevelBar.Length, so both
		// groups are expected to hold the same number of bars.
		for (int i = unitFillers; i < OBJ_DevelopProgressGuageGroup.transform.childCount; i++) {
			S_LevelBar [i].color = new Color32 (79, 62, 51, 255);
		}

	}

	public void ShowLevelBarFlicker (int tempLevel)
	{
		// The counter is incremented before the new coroutines start, so they capture the new
		// value while older ones see a mismatch and exit.
		flickerIndicator++;

		int unitFillers = Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel;
		for (int i = 0; i < unitFillers; i++) {
			S_LevelBar [i].color = new Color32 (255, 120, 0, 255);
		}
		// Example: committed level 3 and tempLevel 5 leave bars 0 to 2 orange, make bars 3 and 4
		// flicker, and darken the rest.
		for (int i = unitFillers; i < tempLevel; i++) {
			StartCoroutine (AutoFlicker(S_LevelBar[i]));
		}
		for (int i = tempLevel; i < OBJ_DevelopProgressGuageGroup.transform.childCount; i++) {
			S_LevelBar [i].color = new Color32 (79, 62, 51, 255);
		}
	}

	IEnumerator AutoFlicker (UISprite sprite)
	{
		// Each half-cycle is 20 steps of 0.025 seconds, so one full cycle lasts about a second.
		// The generation is checked after every wait, so a stopped flicker never writes a colour
		// after a redraw. Green and blue rise from the filled orange (about 0.47 and 0) toward 1
		// and peak at 0.95 when i is 19.
		int savedNum = flickerIndicator;
		while (true) {
			for (int i = 0; i < 20; i++) {
				yield return new WaitForSeconds (0.025f);
				if (savedNum != flickerIndicator) {
					yield break;
				}
				sprite.color = new Color (1, Mathf.Lerp (0.47f, 1f, 0.05f * i), Mathf.Lerp (0f, 1f, 0.05f * i));
			}
			for (int i = 0; i < 20; i++) {
				yield return new WaitForSeconds (0.025f);
				if (savedNum != flickerIndicator) {
					yield break;
				}
				sprite.color = new Color (1, Mathf.Lerp (1, 0.47f, 0.05f * i), Mathf.Lerp (1, 0f, 0.05f * i));
			}
		}
	}

	public void UpArrow ()
	{
		// Staging never goes past maxLevel: with committed level 8, diff_level 2 and maxLevel 10,
		// the arrow does nothing.
		if (diff_level + Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel == StaticData.dicTechTable [techCode].maxLevel) {
			return;
		}

		// Refuses a level the points cannot cover: with 10 available, 4 already staged and a next
		// cost of 7, the total of 11 exceeds 10 and nothing changes. The cost is indexed by the
		// level being left.
		if (diff_techPoints + StaticData.dicTechTable [techCode].listRequiredPointsByLevel [Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel + diff_level] > Database.instance.arCountryData [Database.instance.myCountryCode].tech.availableTechPoint) {
			return;
		}
		diff_techPoints += StaticData.dicTechTable [techCode].listRequiredPointsByLevel [Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel + diff_level];
		diff_level++;
		// The [FF7800FF]...[-] pair is NGUI colour markup that tints the staged count.
		L_TempLevel.text = "LEVEL " + Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel.ToString () + " + [FF7800FF]" + diff_level.ToString () + "[-]";
		if (diff_level + Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel == StaticData.dicTechTable [techCode].maxLevel) {
			L_TempReq.text = GameManager.LocalizationUI.GetItem ("RequiredTechPoint").ToUpper () + " : -";
		} else {
			// Below max, the cost shown stays the one indexed by the committed level, not by the
			// staged level.
			L_TempReq.text = GameManager.LocalizationUI.GetItem ("RequiredTechPoint").ToUpper () + " : " + StaticData.dicTechTable [techCode].listRequiredPointsByLevel [Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel];
		}

		int tempLevel = Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel + diff_level;

		// The detail view previews the effect of the staged level.
		GM.UpdateTechDetail (techCode, StaticData.dicTechTable [techCode].listTechEffectByLevel [tempLevel]);

		ShowLevelBarFlicker (Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel + diff_level);
	}

	public void DownArrow ()
	{
		// With nothing staged, this only redraws the bars, which also stops any flicker.
		if (diff_level == 0) {
			ShowLevelBar (Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel);
			return;
		} else if (diff_level == 1) {

			// Undoing the last staged level restores the committed level's effect. RecoverLabels
			// stops flicker without recolouring, so the bars are redrawn afterwards.
			int tempLevel = Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel;

			GM.UpdateTechDetail (techCode, StaticData.dicTechTable [techCode].listTechEffectByLevel [tempLevel]);

			RemoveChanges ();
			ShowLevelBar (Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel);

			return;
		} else {
			// Decrementing first makes the subtracted cost use the same index that UpArrow added
			// for this step. For example, staging from level 2 to 4 added the costs at indexes 2
			// and 3, and stepping back removes index 3.
			diff_level--;
			diff_techPoints -= StaticData.dicTechTable [techCode].listRequiredPointsByLevel [Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel + diff_level];
			L_TempLevel.text = "LEVEL " + Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[techCode].currentTechLevel.ToString()+ " + [FF7800FF]" + diff_level.ToString () + "[-]";
			L_TempReq.text = GameManager.LocalizationUI.GetItem ("RequiredTechPoint").ToUpper () + " : " + StaticData.dicTechTable [techCode].listRequiredPointsByLevel [Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel];

			int tempLevel = Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel + diff_level;

			GM.UpdateTechDetail (techCode, StaticData.dicTechTable [techCode].listTechEffectByLevel [tempLevel]);
			ShowLevelBarFlicker (Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel + diff_level);
		}
	}

	public void Apply ()
	{
		if (diff_level == 0) {
			return;
		}
		// The entry is changed and then written back into the dictionary, which stores the change
		// even if TechData is a value type.
		Database.TechData tempCountryTechDataList = Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode];
		tempCountryTechDataList.currentTechLevel = tempCountryTechDataList.currentTechLevel + diff_level;
		Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode] =
			tempCountryTechDataList;
		Database.instance.arCountryData [Database.instance.myCountryCode].tech.availableTechPoint -= diff_techPoints;

		// Keeps the first digit of techCode and appends 00, so 402 becomes 400, and asks
		// GameManager to refresh that group.
		int tempTech = int.Parse(techCode.ToString().Substring(0,1)+"00");

		GM.UpdateMilitaryTechGroups(tempTech);

		// Staging is cleared after the refresh. The labels, the point total and the bars are then
		// redrawn from committed data, and ShowLevelBar also stops the flicker.
		diff_level = 0;
		diff_techPoints = 0;

		L_TempLevel.text = "LEVEL [FF7800FF]" + Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel.ToString() + "[-]";
		GM.UpdateMilitaryManagementAvailableTechPoint();
		ShowLevelBar (Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel);
	}

	void RecoverLabels ()
	{
		L_TempLevel.text = "LEVEL [FF7800FF]" + Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel.ToString () + "[-]";
		if (Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel == StaticData.dicTechTable [techCode].maxLevel) {
			L_TempReq.text = GameManager.LocalizationUI.GetItem ("RequiredTechPoint").ToUpper () + " : -";
		} else {
			L_TempReq.text = GameManager.LocalizationUI.GetItem ("RequiredTechPoint").ToUpper () + " : " + StaticData.dicTechTable [techCode].listRequiredPointsByLevel [Database.instance.arCountryData [Database.instance.myCountryCode].tech.dicCountryTechData [techCode].currentTechLevel];
		}

		// Stops flicker coroutines but leaves the bar colours as they are; callers that need
		// correct bars call ShowLevelBar afterwards.
		flickerIndicator++;
	}


	void OnClick ()
	{
		// Only techs 401 and 402 toggle on click, and other rows ignore it. The flag in
		// GM.dicTechActivation is flipped before the icons and the title change.
		if (techCode == 401 || techCode == 402) {
			if (GM.dicTechActivation [techCode]) {
				GM.dicTechActivation [techCode] = false;

				SetDeactivate ();
			}  else {
				GM.dicTechActivation [techCode] = true;

				SetActivate ();
			}
		}
	}

	/// <summary>
	/// Discards the staged levels and points without touching the Database, then restores the
	/// labels from committed data.
	/// </summary>
	public void RemoveChanges(){
		diff_level = 0;
		diff_techPoints = 0;

		RecoverLabels ();
	}

	/// <summary>
	/// Shows exactly one of the two icons and appends the localized activated text in parentheses
	/// to the tech name.
	/// </summary>
	public void SetActivate(){
		OBJ_DeactivatedIcon.SetActive (false);
		OBJ_ActivatedIcon.SetActive (true);

		L_TechTitle.text = GameManager.LocalizationUI.dicTechName [techCode] + "(" + GameManager.LocalizationUI.GetItem("TechActivated") + ")";
	}

	/// <summary>
	/// Mirrors SetActivate with the deactivated icon and text.
	/// </summary>
	public void SetDeactivate(){
		OBJ_DeactivatedIcon.SetActive (true);
		OBJ_ActivatedIcon.SetActive (false);

		L_TechTitle.text = GameManager.LocalizationUI.dicTechName [techCode] + "(" + GameManager.LocalizationUI.GetItem("TechDeactivated") + ")";
	}
}

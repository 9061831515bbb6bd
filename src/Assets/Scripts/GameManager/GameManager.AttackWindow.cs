/*
 * Runs the attack window and launches missile volleys: it picks target points, takes the launched
 * count from stock, spawns each missile on a pivot object, and fills the home and overseas slot
 * panels. Two looping coroutines count down the home attack cooldown and a list of per-country
 * overseas cooldowns. selectedAttackLocationCode decides whether the home view or the overseas
 * view is active, and most methods branch on it. Database.instance.selectedMissileSlotNumber is a
 * position among the player's activated missiles, not an index into listMyMissiles.
 * InitAttackWindow and InitRGB1 cache the UI references that every other method here uses, so they
 * have to run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Launches a volley from attackerCode at targetCountryCode. It chooses up to five target
	/// points, trims them to launchingCount, and takes launchingCount from the stock that
	/// overseasAttack and the attacker's identity select. It then spawns one missile per remaining
	/// point. Stock is reduced by launchingCount before any missile spawns, while the number
	/// spawned is the size of the trimmed point list.
	/// </summary>
	private void SetMissileMultipleTutorial(int targetCountryCode, int launchingCount, int attackerCode, bool overseasAttack)
	{
		List<int> listMissilePointsNumbers = new List<int>();
		List<int> listAttackPointNumbersSelected = new List<int>();
		List<int> listAttackPointNumbersAll = new List<int>();
		int childCount = tsCountryOnEarth[attackerCode].GetChild(0).childCount;
		for (int i = 0; i < childCount; i++)
		{
			listMissilePointsNumbers.Add(i);
		}
		int targetPointCount = tsCountryOnEarth[targetCountryCode].GetChild(0).childCount;
		// Angle between the two countries' point containers, measured from the world origin. It is
		// the cutoff for candidate points below, and it is also handed to every missile.
		float distanceInAngle = Vector3.Angle(tsCountryOnEarth[targetCountryCode].transform.GetChild(0).position, tsCountryOnEarth[attackerCode].transform.GetChild(0).position);
		if (attackerCode == Database.instance.myCountryCode)
		{
			float convertedRange = Database.instance.arCountryData[attackerCode].listMyMissiles[Database.instance.selectedMissileSlotNumber].GetConvertedRange();
		}
		else
		{
			float convertedRange2 = Database.instance.arCountryData[attackerCode].listMyMissiles[0].GetConvertedRange();
		}
		for (int j = 0; j < targetPointCount; j++)
		{
			// A target point qualifies only if its angle from the attacker's root transform is
			// below the cutoff. The cutoff was measured from the attacker's container, while this
			// test uses the root transform.
			if (Vector3.Angle(tsCountryOnEarth[targetCountryCode].GetChild(0).GetChild(j).position, tsCountryOnEarth[attackerCode].position) < distanceInAngle)
			{
				listAttackPointNumbersAll.Add(j);
			}
		}
		Debug.Log("listAttackPointNumbersAll " + listAttackPointNumbersAll.Count.ToString());
		// With fewer than five qualifying points, the code falls back to the five target points
		// nearest the attacker by straight-line distance, chosen from all of the target's points.
		if (listAttackPointNumbersAll.Count < 5)
		{
			List<int> allTargetPoints = new List<int>();
			for (int k = 0; k < targetPointCount; k++)
			{
				allTargetPoints.Add(k);
			}
			// Pads the list to five entries by cycling. For example, a target with 2 points gives
			// [0,1,0,1,0], so the same point can be chosen more than once.
			if (allTargetPoints.Count < 5)
			{
				for (int l = allTargetPoints.Count; l < 5; l++)
				{
					allTargetPoints.Add(l % targetPointCount);
				}
			}
			int closestIndex = allTargetPoints[0];
			float closestDistance = Vector3.Distance(tsCountryOnEarth[attackerCode].position, tsCountryOnEarth[targetCountryCode].GetChild(0).GetChild(allTargetPoints[0]).position);
			// Five rounds of minimum search. Each round removes the nearest remaining entry, so
			// the selection ends up ordered nearest first. For example, entries at distances
			// [4,2,9,3,7] are picked at list positions 1, 3, 0, 4, 2 in turn.
			for (int m = 0; m < 5; m++)
			{
				// Each round restarts from the first remaining entry. closestIndex is a position
				// in allTargetPoints, not a point number, so it can be passed straight to
				// RemoveAt.
				closestDistance = Vector3.Distance(tsCountryOnEarth[attackerCode].position, tsCountryOnEarth[targetCountryCode].GetChild(0).GetChild(allTargetPoints[0]).position);
				closestIndex = 0;
				for (int n = 0; n < allTargetPoints.Count; n++)
				{
					if (Vector3.Distance(tsCountryOnEarth[attackerCode].position, tsCountryOnEarth[targetCountryCode].GetChild(0).GetChild(allTargetPoints[n]).position) < closestDistance)
					{
						closestDistance = Vector3.Distance(tsCountryOnEarth[attackerCode].position, tsCountryOnEarth[targetCountryCode].GetChild(0).GetChild(allTargetPoints[n]).position);
						closestIndex = n;
					}
				}
				listAttackPointNumbersSelected.Add(allTargetPoints[closestIndex]);
				allTargetPoints.RemoveAt(closestIndex);
			}
		}
		else
		{
			// Otherwise five distinct qualifying points are drawn at random without replacement.
			// The int form of Random.Range excludes its upper bound, so every index stays valid as
			// the list shrinks.
			for (int pick = 0; pick < 5; pick++)
			{
				int randomIndex = UnityEngine.Random.Range(0, listAttackPointNumbersAll.Count);
				listAttackPointNumbersSelected.Add(listAttackPointNumbersAll[randomIndex]);
				listAttackPointNumbersAll.RemoveAt(randomIndex);
			}
		}
		// Indices of the player's activated missiles.
		// listIndexMyMissilesActivated[selectedMissileSlotNumber] maps the selected slot to its
		// real index in listMyMissiles. The list is built even when another country attacks, but
		// it is read only in the player-attacker paths.
		List<int> listIndexMyMissilesActivated = new List<int>();
		for (int missileIndex = 0; missileIndex < Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles.Count; missileIndex++)
		{
			if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[missileIndex].isActivated)
			{
				listIndexMyMissilesActivated.Add(missileIndex);
			}
		}
		// Trims from the front. In the nearest-first fallback this drops the closest picks: with
		// launchingCount 3, the 3rd, 4th and 5th nearest points remain. A launchingCount of 5 or
		// more keeps all five.
		while (listAttackPointNumbersSelected.Count > launchingCount)
		{
			listAttackPointNumbersSelected.RemoveAt(0);
		}
		// The stock source is the overseas base's selected slot, the player's selected activated
		// missile, or the first missile of a non-player attacker. Each entry is read, reduced and
		// stored back into its list, and then the matching slot panel is redrawn.
		if (overseasAttack)
		{
			int selectedSlotIndex = Database.instance.arCountryData[attackerCode].overseasAttackPoint.selectedSlotIndex;
			CustomStructure.stMissileData overseasSelectedMissileData = Database.instance.arCountryData[attackerCode].overseasAttackPoint.listInstalledMissiles[selectedSlotIndex];
			overseasSelectedMissileData.count -= launchingCount;
			Database.instance.arCountryData[attackerCode].overseasAttackPoint.listInstalledMissiles[selectedSlotIndex] = overseasSelectedMissileData;
			LoadAttackSlot_Overseas();
		}
		else if (attackerCode == Database.instance.myCountryCode)
		{
			// If the slot holds fewer than launchingCount, the method returns before any missile
			// spawns and nothing is taken.
			if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[listIndexMyMissilesActivated[Database.instance.selectedMissileSlotNumber]].count < launchingCount)
			{
				return;
			}
			CustomStructure.stMissileData selectedMissileData = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[listIndexMyMissilesActivated[Database.instance.selectedMissileSlotNumber]];
			selectedMissileData.count -= launchingCount;
			Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[listIndexMyMissilesActivated[Database.instance.selectedMissileSlotNumber]] = selectedMissileData;
			LoadAttackSlot();
		}
		else
		{
			if (Database.instance.arCountryData[attackerCode].listMyMissiles[0].count < launchingCount)
			{
				return;
			}
			CustomStructure.stMissileData firstMissileData = Database.instance.arCountryData[attackerCode].listMyMissiles[0];
			firstMissileData.count -= launchingCount;
			Database.instance.arCountryData[attackerCode].listMyMissiles[0] = firstMissileData;
		}
		for (int pointIndex = 0; pointIndex < listAttackPointNumbersSelected.Count; pointIndex++)
		{
			int collisionID = UnityEngine.Random.Range(0, 2100000000);
			// Reads the same entry that was just reduced, so missileData.count already reflects
			// this volley.
			CustomStructure.stMissileData missileData = (overseasAttack ? Database.instance.arCountryData[attackerCode].overseasAttackPoint.listInstalledMissiles[Database.instance.arCountryData[attackerCode].overseasAttackPoint.selectedSlotIndex] : ((attackerCode != Database.instance.myCountryCode) ? Database.instance.arCountryData[attackerCode].listMyMissiles[0] : Database.instance.arCountryData[attackerCode].listMyMissiles[listIndexMyMissilesActivated[Database.instance.selectedMissileSlotNumber]]));
			// Builds the missile body from the head, fuel and engine prefabs named by the missile
			// data's part codes.
			trMissile = AssemblePartsTest(RO.GetPartPrefabByCode(missileData.PartHead.code), RO.GetPartPrefabByCode(missileData.PartFuel.code), RO.GetPartPrefabByCode(missileData.PartEngine.code)).transform;
			// Each missile starts at an independently random point of the attacker, so several
			// missiles can share a launch point.
			trMissile.position = tsCountryOnEarth[attackerCode].transform.GetChild(0).GetChild(UnityEngine.Random.Range(0, tsCountryOnEarth[attackerCode].transform.GetChild(0).childCount)).position;
			// Adds an Animation component at runtime to the MissileParts child and plays
			// Animation_MissileScale under the name MissileStartScale.
			Animation scaleAnimation = trMissile.Find("MissileParts").gameObject.AddComponent<Animation>();
			scaleAnimation.clip = Animation_MissileScale;
			scaleAnimation.AddClip(Animation_MissileScale, "MissileStartScale");
			scaleAnimation.Play("MissileStartScale");
			int targetPointNumber = listAttackPointNumbersSelected[pointIndex];
			trTarget = tsCountryOnEarth[targetCountryCode].GetChild(0).GetChild(targetPointNumber);
			Missile missile = trMissile.GetComponent<Missile>();
			missile.targetPosition = trTarget.position;
			missile.targetCountryCode = targetCountryCode;
			missile.thisMissileData = missileData;
			missile.attackerCountryCode = attackerCode;
			missile.distanceInAngle = distanceInAngle;
			missile.collisionID = collisionID;
			missile.overseasAttack = overseasAttack;
			if (overseasAttack)
			{
				// An overseas launch records a master code: the attacker's merge dominant if the
				// attacker is Merged, otherwise its colony dominant.
				if (Database.instance.arCountryData[attackerCode].countryStatusItself == Database.CountryStatusItself.Merged)
				{
					missile.masterCode = Database.instance.arCountryData[attackerCode].myMergeDominant;
				}
				else
				{
					missile.masterCode = Database.instance.arCountryData[attackerCode].myColonyDominant;
				}
			}
			// A new OBJCenter pivot carries the missile. The Circulate component on the pivot gets
			// a rate, and the pivot is placed and turned before the missile is parented to it.
			GameObject centerObject = new GameObject();
			centerObject.name = "OBJCenter";
			Circulate circulate = centerObject.AddComponent<Circulate>();
			// Rate = 3 × per-missile speed ÷ straight-line launch-to-target distance. For example,
			// speed 10 over a distance of 6 gives 5, and doubling the distance halves the rate.
			circulate.ChangeSpeed(3f * missileData.GetEachSpeed() / Vector3.Distance(trMissile.position, trTarget.position));
			centerObject.transform.position = trMissile.position;
			// The orientation is set while the pivot still sits at the missile. Forward points at
			// the target, and up is the cross product of both position vectors, which is
			// perpendicular to the plane through the world origin, the missile and the target. The
			// move to the midpoint on the next line keeps this rotation.
			centerObject.transform.LookAt(trTarget.position, Vector3.Cross(trMissile.position, trTarget.position));
			centerObject.transform.position = new Vector3((trMissile.position.x + trTarget.position.x) * 0.5f, (trMissile.position.y + trTarget.position.y) * 0.5f, (trMissile.position.z + trTarget.position.z) * 0.5f);
			// Parenting happens only after the pivot is placed, so the missile keeps its world
			// position and ends up offset half the chord from the pivot.
			trMissile.parent = centerObject.transform;
			missile.Set2(first: true);
			missile.ClearTrail();
			missile.SetTrailStatus(StaticData.sharedSettingsData.graphicsSetting[1]);
			missile.InitMissile(this);
			// The AutoFalse coroutine receives the pivot. The launch effect is shown at the
			// missile's start position.
			StartCoroutine(AutoFalse(centerObject));
			ShowGoEffect(trMissile.position);
		}
	}

	/// <summary>
	/// Fires at the selected country and does nothing when the selection is the player's own
	/// country.
	/// </summary>
	private void FastSetMissileOne()
	{
		if (Database.instance.selectedCountryCode != Database.instance.myCountryCode)
		{
			SetMissile(Database.instance.selectedCountryCode);
		}
	}

	private void FastSetMissileTwo()
	{
		if (Database.instance.selectedCountryCode != Database.instance.myCountryCode)
		{
			SetMissile(Database.instance.selectedCountryCode);
		}
	}

	/// <summary>
	/// Caches the right-side button groups. GameObject.Find returns only active objects, so both
	/// EMP objects are looked up before they are deactivated here.
	/// </summary>
	private void InitRGB1()
	{
		OBJ_AttackButtonEmp = GameObject.Find("RB_AttackEmp");
		OBJ_RB_Emp = GameObject.Find("RB_EMP");
		OBJ_RGB_MyCountry = GameObject.Find("RB_MyCountry");
		OBJ_RGB_Military = GameObject.Find("RB_Military");
		OBJ_RGB_Diplomacy = GameObject.Find("RB_Diplomacy");
		OBJ_RGB_Politics = GameObject.Find("RB_Politics");
		OBJ_RB_Emp.SetActive(false);
		OBJ_AttackButtonEmp.SetActive(false);
	}

	/// <summary>
	/// Moves the EMP button onto obj's position and shows it.
	/// </summary>
	public void SetRGB1Emp(GameObject obj)
	{
		OBJ_RB_Emp.transform.position = obj.transform.position;
		OBJ_RB_Emp.SetActive(true);
	}

	public void CloseRBG1Emp()
	{
		OBJ_RB_Emp.SetActive(false);
	}

	/// <summary>
	/// Caches every attack window widget: five home slots and two overseas slots. A mySlotNum of -1
	/// marks a slot as empty. Deactivating the window comes last because Find cannot reach objects
	/// under an inactive parent, and InitChangeAttackLocationWindow also looks things up before
	/// that point.
	/// </summary>
	private void InitAttackWindow()
	{
		OBJ_AttackWindow = GameObject.Find("AttackWindow");
		GameObject.Find("ATChangeLocationButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("ChangeAttackBase");
		OBJ_SlotLeftGroup = GameObject.Find("AttackWindowLeft");
		OBJ_SlotLeftGroupOverseas = GameObject.Find("AttackWindowLeftOverseas");
		OBJ_AttackCooltimeGroup = GameObject.Find("ATCooltimeGroup");
		L_AttackCooldownTimer = GameObject.Find("RBCooltimer").GetComponent<UILabel>();
		L_AttackCooldownTimerOverseas = GameObject.Find("RBCooltimerOverseas").GetComponent<UILabel>();
		L_AttackCooldownTimerOverseas.gameObject.SetActive(false);
		INPUT_AttackCount = GameObject.Find("ATLaunchingCountInput").GetComponent<UIInput>();
		INPUT_AttackCount.defaultText = "0";
		GameObject.Find("ATLaunchButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("LaunchMissilesButton");
		L_ATSlotPageCounter = GameObject.Find("ATSlotPageCounter").GetComponent<UILabel>();
		for (int i = 0; i < 5; i++)
		{
			T_ATSlotImage[i] = GameObject.Find("ATSlotMissileImage" + i.ToString()).GetComponent<UITexture>();
			L_ATSlotNumber[i] = GameObject.Find("ATSlotNum" + i.ToString()).GetComponent<UILabel>();
			L_ATSlotMissileName[i] = GameObject.Find("ATSlotName" + i.ToString()).GetComponent<UILabel>();
			L_ATSlotAttackNum[i] = GameObject.Find("ATSlotAtt" + i.ToString()).GetComponent<UILabel>();
			L_ATSlotRangeNum[i] = GameObject.Find("ATSlotRan" + i.ToString()).GetComponent<UILabel>();
			L_ATSlotSpeedNum[i] = GameObject.Find("ATSlotSpd" + i.ToString()).GetComponent<UILabel>();
			L_ATSlotCount[i] = GameObject.Find("ATSlotCount" + i.ToString()).GetComponent<UILabel>();
			OBJ_ATSlotRadIcon[i] = GameObject.Find("ATSlotGroup" + i.ToString()).transform.Find("ATSlotRadIcon").gameObject;
			AttackSlotScript[i] = GameObject.Find("ATSlotGroup" + i.ToString()).GetComponent<ATSlot>();
			AttackSlotScript[i].mySlotNum = -1;
		}
		L_ATSlotPageCounterOverseas = GameObject.Find("ATSlotPageCounterOv").GetComponent<UILabel>();
		L_ATSlotPageCounterOverseas.text = "1 / 1";
		for (int j = 0; j < 2; j++)
		{
			T_ATSlotImageOverseas[j] = GameObject.Find("ATSlotMissileImageOverseas" + j.ToString()).GetComponent<UITexture>();
			L_ATSlotNumberOverseas[j] = GameObject.Find("ATSlotNumOverseas" + j.ToString()).GetComponent<UILabel>();
			L_ATSlotMissileNameOverseas[j] = GameObject.Find("ATSlotNameOverseas" + j.ToString()).GetComponent<UILabel>();
			L_ATSlotAttackNumOverseas[j] = GameObject.Find("ATSlotAttOverseas" + j.ToString()).GetComponent<UILabel>();
			L_ATSlotRangeNumOverseas[j] = GameObject.Find("ATSlotRanOverseas" + j.ToString()).GetComponent<UILabel>();
			L_ATSlotSpeedNumOverseas[j] = GameObject.Find("ATSlotSpdOverseas" + j.ToString()).GetComponent<UILabel>();
			L_ATSlotCountOverseas[j] = GameObject.Find("ATSlotCountOverseas" + j.ToString()).GetComponent<UILabel>();
			OBJ_ATSlotRadIconOverseas[j] = GameObject.Find("ATSlotGroupOverseas" + j.ToString()).transform.Find("ATSlotRadIcon").gameObject;
			AttackSlotScriptOverseas[j] = GameObject.Find("ATSlotGroupOverseas" + j.ToString()).GetComponent<ATSlotOverseas>();
			AttackSlotScriptOverseas[j].mySlotNum = -1;
		}
		OBJ_ATSlotSelected = GameObject.Find("ATSlotSelected");
		OBJ_ATSlotSelectedOverseas = GameObject.Find("ATSlotSelectedOverseas");
		L_ATBaseCurrentLocation = GameObject.Find("ATBaseCurrentLocationLabel").GetComponent<UILabel>();
		GameObject.Find("ATBaseNewInstallButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("InstallMissilesInThisRegionButton");
		GameObject.Find("ATBaseRestoreButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("RestoreAttackBaseButton");
		OBJ_SerialAttackCancelButton = GameObject.Find("ATLaunchCancelButton");
		GameObject.Find("ATLaunchCancelButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("CancelSerialAttackButton");
		OBJ_SerialAttackOverseasCancelButton = GameObject.Find("ATLaunchOverseasCancelButton");
		GameObject.Find("ATLaunchOverseasCancelButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("CancelSerialAttackButton");
		OBJ_SerialAttackCancelButton.SetActive(false);
		OBJ_AttackTargetBottomGroup = GameObject.Find("ATTargetShow");
		L_AttackTargetName = GameObject.Find("ATTargetShowLabel").GetComponent<UILabel>();
		S_AttackTargetFlag = GameObject.Find("ATTargetFlag").GetComponent<UISprite>();
		InitChangeAttackLocationWindow();
		OBJ_AttackWindow.SetActive(false);
	}

	private void OpenAttackWindow()
	{
		CloseChangeAttackLocation();
		// Home base: the home range and home slots are shown, the cooldown is refreshed, and the
		// current target appears in the bottom bar.
		if (selectedAttackLocationCode == Database.instance.myCountryCode)
		{
			CloseRBG2();
			OBJ_AttackWindow.SetActive(true);
			OBJ_AttackButtonEmp.SetActive(true);
			SetAttackableRange();
			LoadAttackSlot();
			CloseCountryInformationWindow();
			SetAttackButtonCooldownTime();
			ShowBottomTarget();
			return;
		}
		L_ATBaseCurrentLocation.text = LocalizationUI.GetItem("AttackBase") + "\n" + Database.instance.arCountryData[selectedAttackLocationCode].countryName;
		// An overseas base with installed missiles gets the full overseas view. A base with none
		// opens the window with empty overseas slots and an error message, without the EMP button
		// or the range display.
		if (Database.instance.arCountryData[selectedAttackLocationCode].overseasAttackPoint.listInstalledMissiles != null && Database.instance.arCountryData[selectedAttackLocationCode].overseasAttackPoint.listInstalledMissiles.Count > 0)
		{
			CloseRBG2();
			OBJ_AttackWindow.SetActive(true);
			OBJ_AttackButtonEmp.SetActive(true);
			SetAttackableRange_Overseas();
			LoadAttackSlot_Overseas();
			CloseCountryInformationWindow();
			OverseasMissileRendering();
			SetAttackButtonCooldownTime();
		}
		else
		{
			CloseRBG2();
			OBJ_AttackWindow.SetActive(true);
			LoadAttackSlot_Overseas();
			CloseCountryInformationWindow();
			OpenWrongWindow(LocalizationUI.GetItem("NoInstalledMissiles"));
		}
	}

	private void ShowBottomTarget()
	{
		// A negative selectedCountryCode means no target is selected, so the bottom bar is hidden.
		if (Database.instance.selectedCountryCode < 0)
		{
			OBJ_AttackTargetBottomGroup.SetActive(false);
			return;
		}
		UpdateBottomTargetCountryName(Database.instance.selectedCountryCode);
		OBJ_AttackTargetBottomGroup.SetActive(true);
	}

	private void CloseRightButtonsForAttackWindow()
	{
		OBJ_RGB_MyCountry.SetActive(false);
		OBJ_RGB_Military.SetActive(false);
		OBJ_RGB_Diplomacy.SetActive(false);
		OBJ_RGB_Politics.SetActive(false);
	}

	private void OpenRightButtonsForClosingAttackWindow()
	{
		OBJ_RGB_MyCountry.SetActive(true);
		OBJ_RGB_Military.SetActive(true);
		OBJ_RGB_Diplomacy.SetActive(true);
		OBJ_RGB_Politics.SetActive(true);
	}

	/// <summary>
	/// Ticks the home attack cooldown every 0.1 s. The WaitUntil holds the decrement while
	/// gameIsRunning is false. The timer keeps falling past zero, which SetAttackButtonCooldownTime
	/// treats as ready.
	/// </summary>
	private IEnumerator AutoAttackCooldownTimer()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.1f);
			yield return new WaitUntil(() => gameIsRunning);
			attackCooldownTimer -= 0.1f;
			// The home timer UI is refreshed only when the home base is selected. Otherwise the
			// home label and cancel button are hidden so they do not show over the overseas view.
			if (selectedAttackLocationCode == Database.instance.myCountryCode)
			{
				SetAttackButtonCooldownTime();
				L_AttackCooldownTimerOverseas.gameObject.SetActive(value: false);
				OBJ_SerialAttackOverseasCancelButton.SetActive(false);
			}
			else
			{
				L_AttackCooldownTimer.gameObject.SetActive(value: false);
				OBJ_SerialAttackCancelButton.SetActive(false);
			}
		}
	}

	/// <summary>
	/// At or below zero, the cooldown group is shown and the timer is hidden. Above zero, the group
	/// is hidden and the label shows one decimal, so 4 becomes "4.0s".
	/// </summary>
	private void SetAttackButtonCooldownTime()
	{
		if (attackCooldownTimer <= 0f)
		{
			L_AttackCooldownTimer.gameObject.SetActive(value: false);
			OBJ_AttackCooltimeGroup.SetActive(value: true);
			OBJ_SerialAttackCancelButton.SetActive(false);
			return;
		}
		L_AttackCooldownTimer.gameObject.SetActive(value: true);
		L_AttackCooldownTimer.text = attackCooldownTimer.ToString("0.0") + "s";
		OBJ_AttackCooltimeGroup.SetActive(value: false);
	}

	/// <summary>
	/// Every 0.25 s while the game runs, each overseas cooldown entry loses 0.25. The entry for the
	/// currently selected overseas base also drives the overseas timer label, the cooldown group
	/// and the cancel button. An entry whose country is both the selected base and the player's own
	/// country is left untouched.
	/// </summary>
	private IEnumerator OverseasCooltimer()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.25f);
			yield return new WaitUntil(() => gameIsRunning);
			for (int i = 0; i < listOverseasCooltime.Count; i++)
			{
				if (listOverseasCooltime[i].countryCode == selectedAttackLocationCode)
				{
					if (listOverseasCooltime[i].countryCode != Database.instance.myCountryCode)
					{
						// The entry is read, changed and stored back, so the new timeLeft persists
						// in the list.
						Database.OverseasCooltimeStructure selectedCooltime = listOverseasCooltime[i];
						selectedCooltime.timeLeft -= 0.25f;
						if (selectedCooltime.timeLeft <= 0f)
						{
							OBJ_AttackCooltimeGroup.SetActive(value: true);
							OBJ_SerialAttackOverseasCancelButton.SetActive(false);
							L_AttackCooldownTimerOverseas.gameObject.SetActive(value: false);
							listOverseasCooltime.RemoveAt(i);
							continue;
						}
						OBJ_AttackCooltimeGroup.SetActive(value: false);
						L_AttackCooldownTimerOverseas.gameObject.SetActive(value: true);
						L_AttackCooldownTimerOverseas.text = selectedCooltime.timeLeft.ToString("0.0") + "s";
						OBJ_SerialAttackOverseasCancelButton.SetActive(true);
						listOverseasCooltime[i] = selectedCooltime;
					}
					continue;
				}
				// Entries for bases that are not selected keep counting down silently and are
				// removed once they reach zero.
				Database.OverseasCooltimeStructure otherCooltime = listOverseasCooltime[i];
				otherCooltime.timeLeft -= 0.25f;
				if (otherCooltime.timeLeft <= 0f)
				{
					listOverseasCooltime.RemoveAt(i);
					continue;
				}
				listOverseasCooltime[i] = otherCooltime;
			}
		}
	}

	/// <summary>
	/// Reverses the window opening: it hides the window and the EMP button, clears the range
	/// display, reopens the info window and the right button group, and hides the path.
	/// </summary>
	private void CloseAttackWindow()
	{
		OBJ_AttackWindow.SetActive(false);
		OBJ_AttackButtonEmp.SetActive(false);
		DismissAttackableRange();
		OpenCountryInformationWindow();
		OpenRBG2();
		OBJ_PathBezier.SetActive(false);
	}

	/// <summary>
	/// Acts only for an overseas base. Slot i shows installed missile i with the texture
	/// MissileRenOverseas{i}, and any remaining slots up to two are blanked with mySlotNum -1.
	/// </summary>
	private void LoadAttackSlot_Overseas()
	{
		if (selectedAttackLocationCode != Database.instance.myCountryCode)
		{
			OBJ_SlotLeftGroup.SetActive(false);
			OBJ_SlotLeftGroupOverseas.SetActive(true);
			List<CustomStructure.stMissileData> listInstalledMissiles = Database.instance.arCountryData[selectedAttackLocationCode].overseasAttackPoint.listInstalledMissiles;
			int slotCount = 0;
			for (int i = 0; i < listInstalledMissiles.Count; i++)
			{
				T_ATSlotImageOverseas[i].mainTexture = (RenderTexture)Resources.Load("RenderTex/MM/MissileRenOverseas" + i.ToString());
				L_ATSlotNumberOverseas[i].text = (i + 1).ToString();
				L_ATSlotMissileNameOverseas[i].text = listInstalledMissiles[i].missileName;
				L_ATSlotAttackNumOverseas[i].text = LocalizationUI.GetItem("Damage") + " : " + listInstalledMissiles[i].GetEachDamage().ToString("N0");
				L_ATSlotRangeNumOverseas[i].text = LocalizationUI.GetItem("Range") + " : " + listInstalledMissiles[i].GetRange().ToString("N0") + "km";
				L_ATSlotSpeedNumOverseas[i].text = LocalizationUI.GetItem("Speed") + " : " + listInstalledMissiles[i].GetEachSpeed().ToString("N0");
				L_ATSlotCountOverseas[i].text = listInstalledMissiles[i].count.ToString("N0");
				if (listInstalledMissiles[i].PartHead.nuclear)
				{
					OBJ_ATSlotRadIconOverseas[i].SetActive(true);
				}
				else
				{
					OBJ_ATSlotRadIconOverseas[i].SetActive(false);
				}
				AttackSlotScriptOverseas[i].mySlotNum = i;
				slotCount++;
			}
			for (int j = slotCount; j < 2; j++)
			{
				T_ATSlotImageOverseas[j].mainTexture = null;
				L_ATSlotNumberOverseas[j].text = "-";
				L_ATSlotMissileNameOverseas[j].text = LocalizationUI.GetItem("None");
				L_ATSlotAttackNumOverseas[j].text = LocalizationUI.GetItem("Damage") + " : -";
				L_ATSlotRangeNumOverseas[j].text = LocalizationUI.GetItem("Range") + " : -";
				L_ATSlotSpeedNumOverseas[j].text = LocalizationUI.GetItem("Speed") + " : -";
				L_ATSlotCountOverseas[j].text = "-";
				OBJ_ATSlotRadIconOverseas[j].SetActive(false);
				AttackSlotScriptOverseas[j].mySlotNum = -1;
				slotCount++;
			}
			// The highlight moves to the slot whose mySlotNum equals the base's selectedSlotIndex.
			// If no slot matches, the highlight keeps its previous state.
			for (int k = 0; k < 2; k++)
			{
				if (AttackSlotScriptOverseas[k].mySlotNum == Database.instance.arCountryData[selectedAttackLocationCode].overseasAttackPoint.selectedSlotIndex)
				{
					OBJ_ATSlotSelectedOverseas.transform.localPosition = new Vector3(-178f, AttackSlotScriptOverseas[k].gameObject.transform.localPosition.y, 0f);
					OBJ_ATSlotSelectedOverseas.SetActive(true);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Switches back to the home base. The steps match the home branch of OpenAttackWindow, minus
	/// closing the change-location window and updating the bottom target.
	/// </summary>
	public void AttackBaseRestoreButtonClicked()
	{
		selectedAttackLocationCode = Database.instance.myCountryCode;
		CloseRBG2();
		OBJ_AttackWindow.SetActive(true);
		OBJ_AttackButtonEmp.SetActive(true);
		SetAttackableRange();
		LoadAttackSlot();
		CloseCountryInformationWindow();
		SetAttackButtonCooldownTime();
	}

	/// <summary>
	/// Draws the home slots as pages of five, with the page derived from selectedMissileSlotNumber.
	/// It does nothing while an overseas base is selected.
	/// </summary>
	private void LoadAttackSlot()
	{
		if (selectedAttackLocationCode != Database.instance.myCountryCode)
		{
			return;
		}
		OBJ_SlotLeftGroup.SetActive(true);
		OBJ_SlotLeftGroupOverseas.SetActive(false);
		List<int> activatedMissileList = GetActivatedMissileList();
		// With no activated missiles, all five slots are blanked and the highlight is hidden.
		if (activatedMissileList.Count < 1)
		{
			for (int i = 0; i < 5; i++)
			{
				T_ATSlotImage[i].mainTexture = null;
				L_ATSlotNumber[i].text = "-";
				L_ATSlotMissileName[i].text = LocalizationUI.GetItem("None");
				L_ATSlotAttackNum[i].text = LocalizationUI.GetItem("Damage") + " : -";
				L_ATSlotRangeNum[i].text = LocalizationUI.GetItem("Range") + " : -";
				L_ATSlotSpeedNum[i].text = LocalizationUI.GetItem("Speed") + " : -";
				L_ATSlotCount[i].text = "-";
				OBJ_ATSlotRadIcon[i].SetActive(false);
				AttackSlotScript[i].mySlotNum = -1;
			}
			OBJ_ATSlotSelected.SetActive(value: false);
			return;
		}
		List<CustomStructure.stMissileData> listMyMissiles = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles;
		// For example, selected slot 7 gives page 7/5+1 = 2, first index 5, so activated entries 5
		// to 9 are shown. The page total in the label is fixed at 4.
		int slotPage = Database.instance.selectedMissileSlotNumber / 5 + 1;
		L_ATSlotPageCounter.text = slotPage.ToString() + " / 4";
		viewingSlotPage = slotPage;
		int firstActivatedIndex = slotPage * 5 - 5;
		int slotIndex = 0;
		for (int activatedIndex = firstActivatedIndex; activatedIndex < firstActivatedIndex + 5; activatedIndex++)
		{
			if (activatedIndex < activatedMissileList.Count)
			{
				// The texture is named by the real listMyMissiles index, while the slot number
				// label shows the 1-based activated position.
				T_ATSlotImage[slotIndex].mainTexture = (RenderTexture)Resources.Load("RenderTex/MM/MissileRen" + activatedMissileList[activatedIndex].ToString());
				L_ATSlotNumber[slotIndex].text = (activatedIndex + 1).ToString();
				L_ATSlotMissileName[slotIndex].text = listMyMissiles[activatedMissileList[activatedIndex]].missileName;
				L_ATSlotAttackNum[slotIndex].text = LocalizationUI.GetItem("Damage") + " : " + listMyMissiles[activatedMissileList[activatedIndex]].GetEachDamage().ToString("N0");
				L_ATSlotRangeNum[slotIndex].text = LocalizationUI.GetItem("Range") + " : " + listMyMissiles[activatedMissileList[activatedIndex]].GetRange().ToString("N0") + "km";
				L_ATSlotSpeedNum[slotIndex].text = LocalizationUI.GetItem("Speed") + " : " + listMyMissiles[activatedMissileList[activatedIndex]].GetEachSpeed().ToString("N0");
				L_ATSlotCount[slotIndex].text = listMyMissiles[activatedMissileList[activatedIndex]].count.ToString("N0");
				if (listMyMissiles[activatedMissileList[activatedIndex]].PartHead.nuclear)
				{
					OBJ_ATSlotRadIcon[slotIndex].SetActive(true);
				}
				else
				{
					OBJ_ATSlotRadIcon[slotIndex].SetActive(false);
				}
				AttackSlotScript[slotIndex].mySlotNum = activatedIndex;
			}
			else
			{
				T_ATSlotImage[slotIndex].mainTexture = null;
				L_ATSlotNumber[slotIndex].text = "-";
				L_ATSlotMissileName[slotIndex].text = LocalizationUI.GetItem("None");
				L_ATSlotAttackNum[slotIndex].text = LocalizationUI.GetItem("Damage") + " : -";
				L_ATSlotRangeNum[slotIndex].text = LocalizationUI.GetItem("Range") + " : -";
				L_ATSlotSpeedNum[slotIndex].text = LocalizationUI.GetItem("Speed") + " : -";
				L_ATSlotCount[slotIndex].text = "-";
				OBJ_ATSlotRadIcon[slotIndex].SetActive(false);
				AttackSlotScript[slotIndex].mySlotNum = -1;
			}
			slotIndex++;
		}
		// C# integer division truncates toward zero. A selected slot of -1 gives page 1, fails the
		// lower bound, is reset to 0, and the method redraws once to highlight the first slot.
		if (Database.instance.selectedMissileSlotNumber <= slotPage * 5 && Database.instance.selectedMissileSlotNumber >= slotPage * 5 - 5)
		{
			for (int k = 0; k < 5; k++)
			{
				if (AttackSlotScript[k].mySlotNum == Database.instance.selectedMissileSlotNumber)
				{
					OBJ_ATSlotSelected.transform.localPosition = new Vector3(-178f, AttackSlotScript[k].gameObject.transform.localPosition.y, 0f);
					OBJ_ATSlotSelected.SetActive(true);
					break;
				}
			}
		}
		else if (Database.instance.selectedMissileSlotNumber < 0)
		{
			Database.instance.selectedMissileSlotNumber = 0;
			LoadAttackSlot();
		}
		else
		{
			OBJ_ATSlotSelected.SetActive(false);
		}
	}
}

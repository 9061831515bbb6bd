/*
 * Drives two paged missile-slot panels, one for the player's own activated missiles and one for
 * missiles installed at an overseas attack point, and recolors each country mesh on the globe by
 * its status. Each arrow handler moves a page number, rebuilds all five visible rows from Database
 * data, and then places or hides the selection marker. Slot clicks store the chosen slot in
 * Database, cancel pending serial attacks when the slot changes, and then recompute the attackable
 * range. The color methods map country status values to shared materials, with the selected
 * country and the player's country overriding. MakeRuinedCountry wipes a country's statistics and
 * removes it from treaties and enemy lists.
 */
using System.Collections.Generic;
using UnityEngine;
using CustomStructure;

public partial class GameManager : MonoBehaviour
{
	//////////////////////////////// Attack Slot Section
	public void AttackSlotDownArrowClicked()
	{
		// Holds indices into listMyMissiles for entries whose isActivated is set, in list order,
		// so display position and missile index differ once any missile is inactive.
		List<int> listActiveMissileIndex = GetActivatedMissileList ();

		// Five or fewer activated missiles fit on page 1, so paging down does nothing.
		if (listActiveMissileIndex.Count < 6)
			return;

		// count / 5f is the page count as a fraction. With 12 activated missiles it is 2.4, so
		// pages 1 and 2 may advance and page 3 returns. With 10 it is 2.0, so page 2 is the last.
		if (viewingSlotPage >= (listActiveMissileIndex.Count / 5f))
			return;

		// Also caps the page at 6, whatever the missile count.
		if (viewingSlotPage <= 5)
			viewingSlotPage += 1;

		List<stMissileData> list = Database.instance.arCountryData [Database.instance.myCountryCode].listMyMissiles;

		// The denominator is fixed text and is not derived from the missile count.
		L_ATSlotPageCounter.text = viewingSlotPage.ToString() + " / 4";

		// Page p covers activated-list positions 5p-5 through 5p-1. For example, page 2 shows
		// positions 5 to 9.
		int minIndex = viewingSlotPage * 5 - 5;
		int counter = 0;
		// i walks positions in the activated list, while counter is the UI row, 0 to 4.
		for (int i=minIndex; i<minIndex+5; i++)
		{

			if (i < listActiveMissileIndex.Count)
			{
				// The render texture is keyed by the missile's index in listMyMissiles, so it
				// follows the missile. The number label shows the 1-based position in the
				// activated list instead.
				T_ATSlotImage[counter].mainTexture = (RenderTexture)Resources.Load("RenderTex/MM/MissileRen" + listActiveMissileIndex[i]);
				L_ATSlotNumber[counter].text       = ( i+ 1).ToString();
				L_ATSlotMissileName[counter].text  = list[listActiveMissileIndex[i]].missileName;
				L_ATSlotAttackNum[counter].text    = GameManager.LocalizationUI.GetItem ("Damage") + " : " +list[listActiveMissileIndex[i]].GetEachDamage().ToString("N0");
				L_ATSlotRangeNum[counter].text     = GameManager.LocalizationUI.GetItem ("Range") + " : " + list[listActiveMissileIndex[i]].GetRange().ToString("N0") + "km";
				L_ATSlotSpeedNum[counter].text     = GameManager.LocalizationUI.GetItem ("Speed") + " : " +list[listActiveMissileIndex[i]].GetEachSpeed().ToString("N0");
				L_ATSlotCount[counter].text        = list[listActiveMissileIndex[i]].count.ToString("N0");

				// The radiation icon is shown only for missiles whose warhead part is nuclear.
				if(list[listActiveMissileIndex[i]].PartHead.nuclear)
				{
					OBJ_ATSlotRadIcon[counter].SetActive(true);
				}
				else
				{
					OBJ_ATSlotRadIcon[counter].SetActive(false);
				}
			}	
			else
			{
				// Rows past the end of the list are blanked so values from the previously shown
				// page do not remain.
				T_ATSlotImage[counter].mainTexture = null;
				L_ATSlotNumber[counter].text       = "-";
				L_ATSlotMissileName[counter].text  = GameManager.LocalizationUI.GetItem ("None");
				L_ATSlotAttackNum[counter].text    = GameManager.LocalizationUI.GetItem ("Damage") + " : " + "-";
				L_ATSlotRangeNum[counter].text     = GameManager.LocalizationUI.GetItem ("Range") + " : " + "-";
				L_ATSlotSpeedNum[counter].text     = GameManager.LocalizationUI.GetItem ("Speed") + " : " + "-";
				L_ATSlotCount[counter].text        = "-";
				OBJ_ATSlotRadIcon[counter].SetActive(false);
			}
			counter ++;
		}
			
		// The marker is moved only when a row's mySlotNum equals the stored slot number. If the
		// number is in range but no row matches, the marker keeps whatever active state it had.
		if (Database.instance.selectedMissileSlotNumber <= viewingSlotPage * 5 && Database.instance.selectedMissileSlotNumber >= viewingSlotPage * 5 - 5) 
		{
			for (int i = 0; i < 5; i++) 
			{
				if (AttackSlotScript [i].mySlotNum == Database.instance.selectedMissileSlotNumber) 
				{
					// The x position of -178 is the marker column, and y is copied from the
					// matching row so the marker lines up with it.
					OBJ_ATSlotSelected.transform.localPosition = new Vector3 (-178, AttackSlotScript [i].gameObject.transform.localPosition.y, 0);
					OBJ_ATSlotSelected.SetActive (true);
					break;
				}
			}
		} 
		else 
		{
			OBJ_ATSlotSelected.SetActive (false);
		}
	}

	public void AttackSlotUpArrowClicked()
	{
		// The page never drops below 1. No count check is needed going up, so clicking on page 1
		// just redraws it.
		if (viewingSlotPage > 1)
			viewingSlotPage -= 1;

		List<stMissileData> list = Database.instance.arCountryData [Database.instance.myCountryCode].listMyMissiles;
		// Fetched after the page change. Unlike the down arrow, there is no early return here.
		List<int> listActiveMissileIndex = GetActivatedMissileList ();

		L_ATSlotPageCounter.text = viewingSlotPage.ToString() + " / 4";

		int minIndex = viewingSlotPage * 5 - 5;
		int counter = 0;
		for (int i=minIndex; i<minIndex+5; i++)
		{
			if (i < listActiveMissileIndex.Count)
			{
				T_ATSlotImage[counter].mainTexture = (RenderTexture)Resources.Load("RenderTex/MM/MissileRen" + listActiveMissileIndex[i]);
				L_ATSlotNumber[counter].text       = ( i+ 1).ToString();
				L_ATSlotMissileName[counter].text  = list[listActiveMissileIndex[i]].missileName;
				L_ATSlotAttackNum[counter].text    = GameManager.LocalizationUI.GetItem ("Damage") + " : " +list[listActiveMissileIndex[i]].GetEachDamage().ToString("N0");
				L_ATSlotRangeNum[counter].text     = GameManager.LocalizationUI.GetItem ("Range") + " : " + list[listActiveMissileIndex[i]].GetRange().ToString("N0") + "km";
				L_ATSlotSpeedNum[counter].text     = GameManager.LocalizationUI.GetItem ("Speed") + " : " +list[listActiveMissileIndex[i]].GetEachSpeed().ToString("N0");
				L_ATSlotCount[counter].text        = list[listActiveMissileIndex[i]].count.ToString("N0");

				if(list[listActiveMissileIndex[i]].PartHead.nuclear)
				{
					OBJ_ATSlotRadIcon[counter].SetActive(true);
				}
				else
				{
					OBJ_ATSlotRadIcon[counter].SetActive(false);
				}
			}	
			else
			{
				T_ATSlotImage[counter].mainTexture = null;
				L_ATSlotNumber[counter].text       = "-";
				L_ATSlotMissileName[counter].text  = GameManager.LocalizationUI.GetItem ("None");
				L_ATSlotAttackNum[counter].text    = GameManager.LocalizationUI.GetItem ("Damage") + " : " + "-";
				L_ATSlotRangeNum[counter].text     = GameManager.LocalizationUI.GetItem ("Range") + " : " + "-";
				L_ATSlotSpeedNum[counter].text     = GameManager.LocalizationUI.GetItem ("Speed") + " : " + "-";
				L_ATSlotCount[counter].text        = "-";
				OBJ_ATSlotRadIcon[counter].SetActive(false);
			}
			counter ++;
		}

		if (Database.instance.selectedMissileSlotNumber <= viewingSlotPage * 5 && Database.instance.selectedMissileSlotNumber >= viewingSlotPage * 5 - 5) 
		{
			for (int i = 0; i < 5; i++) 
			{
				if (AttackSlotScript [i].mySlotNum == Database.instance.selectedMissileSlotNumber) 
				{
					OBJ_ATSlotSelected.transform.localPosition = new Vector3 (-178, AttackSlotScript [i].gameObject.transform.localPosition.y, 0);
					OBJ_ATSlotSelected.SetActive (true);
					break;
				}
			}
		} 
		else 
		{
			OBJ_ATSlotSelected.SetActive (false);
		}
	}
	//////////////////////////////// Attack Slot Section

	//////////////////////////////// Overseas Attack Slot Section
	public void AttackSlotDownArrowOverseasClicked()
	{
		// Unlike the home panel, there is no check against the installed-missile count, only the
		// cap at 6. Pages past the list therefore show all rows blanked.
		if (viewingSlotPageOverseas <= 5)
			viewingSlotPageOverseas += 1;

		// Rows come from the player's own overseas attack point.
		List<stMissileData> list = Database.instance.arCountryData [Database.instance.myCountryCode].overseasAttackPoint.listInstalledMissiles;


		L_ATSlotPageCounterOverseas.text = viewingSlotPageOverseas.ToString() + " / 4";

		int minIndex = viewingSlotPageOverseas * 5 - 5;
		int counter = 0;
		for (int i=minIndex; i<minIndex+5; i++)
		{

			if (i < list.Count)
			{
				// Here i is the index into the installed list itself, and it also keys the render
				// texture.
				T_ATSlotImageOverseas[counter].mainTexture = (RenderTexture)Resources.Load("RenderTex/MM/MissileRen" + i);
				L_ATSlotNumberOverseas[counter].text       = ( i+ 1).ToString();
				L_ATSlotMissileNameOverseas[counter].text  = list[i].missileName;
				L_ATSlotAttackNumOverseas[counter].text    = GameManager.LocalizationUI.GetItem ("Damage") + " : " +list[i].GetEachDamage().ToString("N0");
				L_ATSlotRangeNumOverseas[counter].text     = GameManager.LocalizationUI.GetItem ("Range") + " : " + list[i].GetRange().ToString("N0") + "km";
				L_ATSlotSpeedNumOverseas[counter].text     = GameManager.LocalizationUI.GetItem ("Speed") + " : " +list[i].GetEachSpeed().ToString("N0");
				L_ATSlotCountOverseas[counter].text        = list[i].count.ToString("N0");

				if(list[i].PartHead.nuclear)
				{
					OBJ_ATSlotRadIconOverseas[counter].SetActive(true);
				}
				else
				{
					OBJ_ATSlotRadIconOverseas[counter].SetActive(false);
				}
			}	
			else
			{
				T_ATSlotImageOverseas[counter].mainTexture = null;
				L_ATSlotNumberOverseas[counter].text       = "-";
				L_ATSlotMissileNameOverseas[counter].text  = GameManager.LocalizationUI.GetItem ("None");
				L_ATSlotAttackNumOverseas[counter].text    = GameManager.LocalizationUI.GetItem ("Damage") + " : " + "-";
				L_ATSlotRangeNumOverseas[counter].text     = GameManager.LocalizationUI.GetItem ("Range") + " : " + "-";
				L_ATSlotSpeedNumOverseas[counter].text     = GameManager.LocalizationUI.GetItem ("Speed") + " : " + "-";
				L_ATSlotCountOverseas[counter].text        = "-";
				OBJ_ATSlotRadIconOverseas[counter].SetActive(false);
			}
			counter ++;
		}


		// Marker placement reads selectedSlotIndex from the overseas attack point of
		// selectedAttackLocationCode.
		if (Database.instance.arCountryData [selectedAttackLocationCode].overseasAttackPoint.selectedSlotIndex <= viewingSlotPageOverseas * 5 && Database.instance.arCountryData [selectedAttackLocationCode].overseasAttackPoint.selectedSlotIndex >= viewingSlotPageOverseas * 5 - 5) 
		{
			for (int i = 0; i < 5; i++) 
			{
				if (AttackSlotScriptOverseas [i].mySlotNum == Database.instance.arCountryData [selectedAttackLocationCode].overseasAttackPoint.selectedSlotIndex) 
				{
					OBJ_ATSlotSelectedOverseas.transform.localPosition = new Vector3 (-178, AttackSlotScriptOverseas [i].gameObject.transform.localPosition.y, 0);
					OBJ_ATSlotSelectedOverseas.SetActive (true);
					break;
				}
			}
		} 
		else 
		{
			OBJ_ATSlotSelectedOverseas.SetActive (false);
		}
	}

	public void AttackSlotUpArrowOverseasClicked()
	{
		// Same lower bound of 1 as the home panel.
		if (viewingSlotPageOverseas > 1)
			viewingSlotPageOverseas -= 1;

		List<stMissileData> list = Database.instance.arCountryData [Database.instance.myCountryCode].overseasAttackPoint.listInstalledMissiles;

		L_ATSlotPageCounterOverseas.text = viewingSlotPageOverseas.ToString() + " / 4";

		int minIndex = viewingSlotPageOverseas * 5 - 5;
		int counter = 0;
		for (int i=minIndex; i<minIndex+5; i++)
		{
			if (i < list.Count)
			{
				T_ATSlotImageOverseas[counter].mainTexture = (RenderTexture)Resources.Load("RenderTex/MM/MissileRen" + i);
				L_ATSlotNumberOverseas[counter].text       = ( i+ 1).ToString();
				L_ATSlotMissileNameOverseas[counter].text  = list[i].missileName;
				L_ATSlotAttackNumOverseas[counter].text    = GameManager.LocalizationUI.GetItem ("Damage") + " : " +list[i].GetEachDamage().ToString("N0");
				L_ATSlotRangeNumOverseas[counter].text     = GameManager.LocalizationUI.GetItem ("Range") + " : " + list[i].GetRange().ToString("N0") + "km";
				L_ATSlotSpeedNumOverseas[counter].text     = GameManager.LocalizationUI.GetItem ("Speed") + " : " +list[i].GetEachSpeed().ToString("N0");
				L_ATSlotCountOverseas[counter].text        = list[i].count.ToString("N0");

				if(list[i].PartHead.nuclear)
				{
					OBJ_ATSlotRadIconOverseas[counter].SetActive(true);
				}
				else
				{
					OBJ_ATSlotRadIconOverseas[counter].SetActive(false);
				}
			}	
			else
			{
				T_ATSlotImageOverseas[counter].mainTexture = null;
				L_ATSlotNumberOverseas[counter].text       = "-";
				L_ATSlotMissileNameOverseas[counter].text  = GameManager.LocalizationUI.GetItem ("None");
				L_ATSlotAttackNumOverseas[counter].text    = GameManager.LocalizationUI.GetItem ("Damage") + " : " + "-";
				L_ATSlotRangeNumOverseas[counter].text     = GameManager.LocalizationUI.GetItem ("Range") + " : " + "-";
				L_ATSlotSpeedNumOverseas[counter].text     = GameManager.LocalizationUI.GetItem ("Speed") + " : " + "-";
				L_ATSlotCountOverseas[counter].text        = "-";
				OBJ_ATSlotRadIconOverseas[counter].SetActive(false);
			}
			counter ++;
		}

		if (Database.instance.arCountryData [selectedAttackLocationCode].overseasAttackPoint.selectedSlotIndex <= viewingSlotPageOverseas * 5 && Database.instance.arCountryData [selectedAttackLocationCode].overseasAttackPoint.selectedSlotIndex >= viewingSlotPageOverseas * 5 - 5) 
		{
			for (int i = 0; i < 5; i++) 
			{
				if (AttackSlotScriptOverseas [i].mySlotNum == Database.instance.arCountryData [selectedAttackLocationCode].overseasAttackPoint.selectedSlotIndex) 
				{
					OBJ_ATSlotSelectedOverseas.transform.localPosition = new Vector3 (-178, AttackSlotScriptOverseas [i].gameObject.transform.localPosition.y, 0);
					OBJ_ATSlotSelectedOverseas.SetActive (true);
					break;
				}
			}
		} 
		else 
		{
			OBJ_ATSlotSelectedOverseas.SetActive (false);
		}
	}
	//////////////////////////////// Overseas Attack Slot Section

	public void AttackSlotClicked(int selectedActivatedSlotNum, GameObject obj_slot)
	{
		// Debug log of the clicked slot.
		print ("num " + selectedActivatedSlotNum.ToString ());

		// Cancelling applies only when the click changes the selection and the last attack was
		// launched from the player's home base. It counts queued serial attacks whose attacker is
		// the player.
		if (selectedActivatedSlotNum != Database.instance.selectedMissileSlotNumber && lastAttackBaseCode == Database.instance.myCountryCode) 
		{
			int cancelCount = 0;
			for(int i=0; i<listSerialAttackData.Count; i++)
			{
				if (listSerialAttackData [i].attackerCode == Database.instance.myCountryCode) 
				{
					cancelCount++;
				}
			}
			if (cancelCount > 0) 
			{
				// Any such attack cancels the whole queue handled by SerialAttackCancel, and the
				// player is told why.
				SerialAttackCancel ();
				OpenWrongWindow (GameManager.LocalizationUI.GetItem ("SerialAttackCancelledBySlotChange"));
			}
		}

		// selectedActivatedSlotNum is a position in the activated list. A click on a blank row
		// fails the check below and changes nothing further, although the cancel above has already
		// run.
		List<int> listActivatedMissile = GetActivatedMissileList ();

		if (selectedActivatedSlotNum < listActivatedMissile.Count)
		{
			// Only then is the selection stored and the marker moved. SetAttackableRange still
			// runs for any in-range click.
			if (Database.instance.arCountryData [Database.instance.myCountryCode].listMyMissiles [listActivatedMissile [selectedActivatedSlotNum]].isActivated) 
			{
				Database.instance.selectedMissileSlotNumber = selectedActivatedSlotNum;
				// The x value of -178.4 differs slightly from the -178 used by the paging methods.
				OBJ_ATSlotSelected.gameObject.transform.localPosition = new Vector3 (-178.4f, obj_slot.transform.localPosition.y, 0);
			}
			SetAttackableRange ();
		}
	}

	public void AttackSlotClickedOverseas(int selectedSlotNum, GameObject obj_slot)
	{
		print ("num " + selectedSlotNum.ToString () + "overseas");

		// Only a changed slot resets state; clicking the current slot skips straight to the range
		// update.
		if (selectedSlotNum != Database.instance.arCountryData [selectedAttackLocationCode].overseasAttackPoint.selectedSlotIndex) 
		{
			// The index is stored before the cancel runs and again after it.
			Database.instance.arCountryData [selectedAttackLocationCode].overseasAttackPoint.selectedSlotIndex = selectedSlotNum;

			bool isCancelNeeded = false;
			// Any cooldown entry for this overseas location makes a cancel necessary.
			for (int i = 0; i < listOverseasCooltime.Count; i++) 
			{
				if (listOverseasCooltime [i].countryCode == selectedAttackLocationCode) {
					isCancelNeeded = true;
				}
			}
				if (isCancelNeeded) {
					SerialAttackCancel_Overseas ();
					OpenWrongWindow (GameManager.LocalizationUI.GetItem ("SerialAttackCancelledBySlotChange"));
				}
			Database.instance.arCountryData [selectedAttackLocationCode].overseasAttackPoint.selectedSlotIndex = selectedSlotNum;
			OBJ_ATSlotSelectedOverseas.gameObject.transform.localPosition = new Vector3 (-178.4f, obj_slot.transform.localPosition.y, 0);
		}
		// Runs on every click, even when the slot did not change.
		SetAttackableRange_Overseas ();
	}

	public void CloseAttackConfirmWindow()
	{
	}

	public void AttackConfirmYes()
	{
		int retCount = 0;
		// A non-numeric count or zero returns with the window still open. Negative values are not
		// rejected here.
		bool canCount = int.TryParse (INPUT_AttackCount.value, out retCount);
		if (!canCount || retCount == 0)
			return;

		// The window-blocking coroutine starts before the missiles are dispatched.
		StartCoroutine (BlockAttackConfirmWindow ());
		// The target is the selected country and the attacker is the player's country, sending
		// retCount missiles.
		SetMissileMultiple(Database.instance.selectedCountryCode, retCount, Database.instance.myCountryCode, false);
	}

	public void AttackConfirmNo()
	{
		// Declining only runs the same blocking coroutine; no attack state is touched.
		StartCoroutine (BlockAttackConfirmWindow());
	}

	/// <summary>
	/// Indices come out ascending, and an empty list is returned when no missile is activated.
	/// </summary>
	private List<int> GetActivatedMissileList()
	{
		List<int> list = new List<int> ();
		int count 	= Database.instance.arCountryData [Database.instance.myCountryCode].listMyMissiles.Count;

		for (int i = 0; i < count; i++) 
		{
			if (Database.instance.arCountryData [Database.instance.myCountryCode].listMyMissiles [i].isActivated) 
			{
				list.Add (i);
			}
		}

		return list;
	}

	private void BackCountryColor(List<int> list)
	{
		// Changes the caller's list in place: negative country codes are removed before they are
		// used as indices.
		list.RemoveAll (val => val < 0);
		
		for (int i=0; i<list.Count; i++)
		{
			// Countries other than the selected one get the material for their countryStatus. A
			// status not covered by the switch leaves the current material in place.
			if (list[i] != Database.instance.selectedCountryCode)
			{
				switch(Database.instance.arCountryData[list[i]].countryStatus)
				{
				case Database.CountryStatus.Normal :
					tsCountryOnEarth[list[i]].GetComponent<MeshRenderer>().material = Mat_Nation_Normal;
					break;
				case Database.CountryStatus.Ally :
					tsCountryOnEarth[list[i]].GetComponent<MeshRenderer>().material = Mat_Nation_Ally;
					break;
				case Database.CountryStatus.Colony :
					tsCountryOnEarth[list[i]].GetComponent<MeshRenderer>().material = Mat_Nation_Colony;
					break;
				case Database.CountryStatus.Dead :
					tsCountryOnEarth[list[i]].GetComponent<MeshRenderer>().material = Mat_Nation_Dead;
					break;
				case Database.CountryStatus.Enemy :
					tsCountryOnEarth[list[i]].GetComponent<MeshRenderer>().material = Mat_Nation_Enemy;
					break;
				case Database.CountryStatus.MyCountry :
					tsCountryOnEarth[list[i]].GetComponent<MeshRenderer>().material = Mat_Nation_MyCountry;
					break;
				case Database.CountryStatus.Puppet :
					tsCountryOnEarth[list[i]].GetComponent<MeshRenderer>().material = Mat_Nation_Puppet;
					break;
				case Database.CountryStatus.NotUsed :
					tsCountryOnEarth[list[i]].GetComponent<MeshRenderer>().material = Mat_Nation_None;
					break;
				}
				// Debug log of the status that was applied.
				print("this country status color " + Database.instance.arCountryData[list[i]].countryStatus);
			}
			else
			{
				// The selected country is shown as attackable while the attack window is open, and
				// as plainly selected otherwise.
				if (OBJ_AttackWindow.activeSelf) 
				{
					tsCountryOnEarth [Database.instance.selectedCountryCode].GetComponent<MeshRenderer> ().material = Mat_Nation_Selection_Attackable;
				}
				else 
				{
					tsCountryOnEarth [Database.instance.selectedCountryCode].GetComponent<MeshRenderer> ().material = Mat_Nation_Selected;
				}
			}
		}
		// The player's country is repainted last, so it wins even if it was in the list or is the
		// selected country.
		tsCountryOnEarth[Database.instance.myCountryCode].GetComponent<MeshRenderer>().material = Mat_Nation_MyCountry;
	}

	public void BackCountryColor_All()
	{
		// Finds which entry of treaty category 3 contains the player. If the player is in several,
		// the last match is used.
		int myTreatyIndex = 0;
		bool canFindTreaty = false;
		for (int i = 0; i < Database.instance.listWorldTreaty[3].Count; i++)
        {
			if (Database.instance.listWorldTreaty [3] [i].listTreatyMembers.Contains (Database.instance.myCountryCode))
            {
				canFindTreaty = true;
				myTreatyIndex = i;
            }
        }


        // Visits country codes 0 to 122, so tsCountryOnEarth and arCountryData need at least 123
        // entries.
        for (int i = 0; i < 123; i++)
        {
			if (i == Database.instance.myCountryCode)
            {
				tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_MyCountry;
            }
            else if(Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Independent)
			{
				if (i != Database.instance.selectedCountryCode) 
				{

					if(canFindTreaty)
					{
						// This writes Ally status into Database for the player's fellow members of
						// that treaty, so recoloring also changes game state. It applies only to
						// independent countries that are not selected.
						if( Database.instance.listWorldTreaty[3][ myTreatyIndex ].listTreatyMembers.Contains(i) && i != Database.instance.myCountryCode)
						{
							Database.instance.arCountryData [i].countryStatus = Database.CountryStatus.Ally;
						}
					}

					switch(Database.instance.arCountryData[i].countryStatus)
					{
					case Database.CountryStatus.Normal :
						tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Normal;
						break;
					case Database.CountryStatus.Ally :
						tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Ally;
						break;
					case Database.CountryStatus.Colony :
						tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Colony;
						break;
					case Database.CountryStatus.Dead :
						tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Dead;
						break;
					case Database.CountryStatus.Enemy :
						tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Enemy;
						break;
					case Database.CountryStatus.MyCountry :
						tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_MyCountry;
						break;
					case Database.CountryStatus.Puppet :
						tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Puppet;
						break;
					case Database.CountryStatus.NotUsed :
						tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_None;
						break;
					}
				}
				else
				{
					// Same selection override as in BackCountryColor.
					if (OBJ_AttackWindow.activeSelf) 
					{
						tsCountryOnEarth [Database.instance.selectedCountryCode].GetComponent<MeshRenderer> ().material = Mat_Nation_Selection_Attackable;
					}
					else 
					{
						tsCountryOnEarth [Database.instance.selectedCountryCode].GetComponent<MeshRenderer> ().material = Mat_Nation_Selected;
					}
				}
			
			}
			else if (Database.instance.arCountryData [i].countryStatusItself == Database.CountryStatusItself.Dead)
			{
				// Dead countries use the dead material whatever their countryStatus is.
				tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Dead;
			}
			else if (Database.instance.arCountryData [i].countryStatusItself == Database.CountryStatusItself.Merged) 
			{
				// A merged country takes its look from its dominant country. If the player is
				// dominant, it shows the player's own color; if the dominant's status is Enemy or
				// Ally, it uses that material; otherwise it shows Normal.
				int mergeDominant = Database.instance.arCountryData [i].myMergeDominant;

				if (mergeDominant == Database.instance.myCountryCode) 
                {
					tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_MyCountry;
                }
                else if (Database.instance.arCountryData[mergeDominant].countryStatus == Database.CountryStatus.Enemy)
                {
                    tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Enemy;
                }
                else if (Database.instance.arCountryData[mergeDominant].countryStatus == Database.CountryStatus.Ally)
                {
                    tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Ally;
                }
                else
                {
                    tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Normal;
                }
			}
			else if (Database.instance.arCountryData [i].countryStatusItself == Database.CountryStatusItself.Colony) 
			{
				// Colonies follow the same rule as merged countries, except that a colony held by
				// the player shows the colony material.
				int colonyDominant = Database.instance.arCountryData [i].myColonyDominant;

				if (colonyDominant == Database.instance.myCountryCode) 
                {
					tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Colony;
                }
                else if (Database.instance.arCountryData[colonyDominant].countryStatus == Database.CountryStatus.Enemy)
                {
                    tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Enemy;
                }
                else if (Database.instance.arCountryData[colonyDominant].countryStatus == Database.CountryStatus.Ally)
                {
                    tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Ally;
                }
                else
                {
                    tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_Normal;
                }
			}
			else if (Database.instance.arCountryData [i].countryStatusItself == Database.CountryStatusItself.GradualMergence) 
			{
				// Gradual mergence is always drawn in the player's color.
				tsCountryOnEarth[i].GetComponent<MeshRenderer>().material = Mat_Nation_MyCountry;
			}
		}

		// A final override so the player's own mesh always ends in the MyCountry material.
		tsCountryOnEarth[Database.instance.myCountryCode].GetComponent<MeshRenderer>().material = Mat_Nation_MyCountry;
	}

	public void MakeCountrySelected(int cCode)
	{
		// cCode is used as an index with no bounds check.
		tsCountryOnEarth[cCode].GetComponent<MeshRenderer>().material = Mat_Nation_Selected;
	}

	private void MakeCountryStatus(List<int> list, Database.CountryStatus status_wanted)
	{
		for (int i=0; i<list.Count; i++)
		{
			// Overwrites the stored status for each code. Duplicate codes simply write twice.
			Database.instance.arCountryData[list[i]].countryStatus = status_wanted;
		}
	}

	private Material GetMaterialByCountryStatusWithCode(int countryCode)
	{
		// The default case sends any status not listed to the None material, the same as NotUsed.
		switch (Database.instance.arCountryData [countryCode].countryStatus) 
		{
		case Database.CountryStatus.Normal:
			return Mat_Nation_Normal;
		case Database.CountryStatus.Ally:
			return Mat_Nation_Ally;
		case Database.CountryStatus.Colony:
			return Mat_Nation_Colony;
		case Database.CountryStatus.Dead:
			return Mat_Nation_Dead;
		case Database.CountryStatus.Enemy:
			return Mat_Nation_Enemy;
		case Database.CountryStatus.MyCountry:
			return Mat_Nation_MyCountry;
		case Database.CountryStatus.Puppet:
			return Mat_Nation_Puppet;
		case Database.CountryStatus.NotUsed:
			return Mat_Nation_None;
		default:
			return Mat_Nation_None;
		}
	}

	public void MakeRuinedCountry(int countryCode)
	{
		// Economic and military values are zeroed, but population and GDPPC are set to 1 and
		// pollution to 100.
		Database.instance.arCountryData [countryCode].availableMilitaryBudget = 0;
		Database.instance.arCountryData [countryCode].countryPopulation = 1;
		Database.instance.arCountryData [countryCode].countryStability = 0;
		Database.instance.arCountryData [countryCode].dictatorshipPoint = 0;
		Database.instance.arCountryData [countryCode].GDPPC = 1;
		Database.instance.arCountryData [countryCode].GDPPCGrowthRate = 0;
		Database.instance.arCountryData [countryCode].mdMissileCount = 0;
		Database.instance.arCountryData [countryCode].nobelPrizeCount = 0;
		Database.instance.arCountryData [countryCode].pollution = 100;
		Database.instance.arCountryData [countryCode].populationGrowthRate = 0;
		Database.instance.arCountryData [countryCode].radiationStatus = 0;
		Database.instance.arCountryData [countryCode].scienceLevel = 0;
		Database.instance.arCountryData [countryCode].nuclearProgram.developmentStatus = Database.NuclearDevelopmentStatus.NotDeveloping;

		// Removes the country from every treaty in every category. A treaty left with fewer than
		// two members is deleted, and j-- keeps the loop on the entry that shifts into slot j.
		for (int i = 0; i < Database.instance.listWorldTreaty.Length; i++) 
		{
			for (int j = 0; j < Database.instance.listWorldTreaty[i].Count; j++) 
			{
				Database.instance.listWorldTreaty [i] [j].listTreatyMembers.Remove (countryCode);
				if (Database.instance.listWorldTreaty [i] [j].listTreatyMembers.Count < 2) 
				{
					Database.instance.listWorldTreaty [i].RemoveAt (j);
					j--;
				}
			}
		}

		// Removes every enemy entry naming this country from each of the 123 countries' lists. j--
		// again compensates for the shift after RemoveAt.
		for (int i = 0; i < 123; i++) 
		{
			for (int j = 0; j < Database.instance.arCountryData [i].listEnemyData.Count; j++) 
			{
				if (Database.instance.arCountryData [i].listEnemyData [j].enemyCode == countryCode) 
				{
					Database.instance.arCountryData [i].listEnemyData.RemoveAt (j);
					j--;
				}
			}
		}
	}
}

/*
 * Sets up the starting state of a game session, runs the pooled visual effects and runs the
 * attack-location picker. InitialCountrySetting fills all 123 entries of
 * Database.instance.arCountryData with randomized politics, budgets, tech and missiles. At its end
 * it uses tsCountryOnEarth, which LoadCountryOnEarth fills by matching CountryCollider codes.
 * InitEffects pre-creates inactive effect objects into lists; the Show methods take from the front
 * of these lists, and AutoEffectFalse or AutoEffectFalseCrater add them back after a delay. The
 * attack-location window reuses 123 prebuilt rows: opening it fills rows for the player's own
 * country and its dependent countries, a row click stores a pending code, and ChangeAttackLocation
 * commits that code and refreshes the attack window.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Random = UnityEngine.Random;
using System.Runtime.InteropServices;
using UnityEngine.UI;
using LitJson;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Builds the attack-location list once, with one row per country slot (123). Each row's flag,
	/// name, status and missile icon references go into five parallel arrays at the same index, so
	/// row n's parts are always found at index n. Rows and the window start hidden, and
	/// OpenChangeAttackLocationWindow shows only the rows it fills.
	/// </summary>
	void InitChangeAttackLocationWindow()
	{

		// The window's parts are found by scene object name. GameObject.Find does not return
		// inactive objects, so these objects must be active when this runs; the window itself is
		// hidden only at the end.
		OBJ_ChangeAttackLocationWindow = GameObject.Find("ATLocationWindow");
		
		L_ChangeAttackLocationTitle = GameObject.Find("ATLTitle").GetComponent<UILabel>();
		
		OBJ_ChangeAttackLocationView = GameObject.Find("ATLView");
		OBJ_ChangeAttackLocationEmp = GameObject.Find("ATLEmp");
		
		GameObject.Find("ATLYesButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Select");
		GameObject.Find("ATLCancelButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("Cancel");

		Array.Resize(ref OBJ_ChangeAttackLocationGroup, 123);
		Array.Resize(ref L_ChangeAttackLocationStatus, 123);
		Array.Resize(ref S_ChangeAttackLocationFlag, 123);
		Array.Resize(ref L_ChangeAttackLocationName, 123);
		Array.Resize(ref OBJ_ChangeAttackLocationMissileIcon, 123);
			         
		for(int i=0; i<OBJ_ChangeAttackLocationGroup.Length; i++)
		{
			OBJ_ChangeAttackLocationGroup[i] = Instantiate(PREF_ChangeAttackLocationGroup, Vector3.zero, Quaternion.Euler(0f,0f,0f)) as GameObject;
			
			// Assigning parent keeps the world scale, so the local scale is set back to one
			// afterwards to give each row the prefab's own size inside the view.
			OBJ_ChangeAttackLocationGroup[i].transform.parent = OBJ_ChangeAttackLocationView.transform;
			
			OBJ_ChangeAttackLocationGroup[i].transform.localScale = Vector3.one;
			
			S_ChangeAttackLocationFlag[i] = OBJ_ChangeAttackLocationGroup[i].transform.Find("ATLFlag").GetComponent<UISprite>();
			
			L_ChangeAttackLocationName[i] = OBJ_ChangeAttackLocationGroup[i].transform.Find("ATLName").GetComponent<UILabel>();
			
			L_ChangeAttackLocationStatus[i] = OBJ_ChangeAttackLocationGroup[i].transform.Find("ATLStatus").GetComponent<UILabel>();
			
			OBJ_ChangeAttackLocationMissileIcon[i] = OBJ_ChangeAttackLocationGroup[i].transform.Find("ATLMissile").gameObject;
			
			OBJ_ChangeAttackLocationGroup[i].SetActive(false);
		}

		OBJ_ChangeAttackLocationWindow.SetActive(false);
		
		
		
	}
	
	//airstrike point window
	public void OpenChangeAttackLocationWindow()
	{
		
		// The window opens only when the player's country has at least one colony, merged country
		// or gradually merging country in its own lists; otherwise nothing on screen changes. The
		// rows below are chosen from each country's status and dominant fields, not from these
		// lists.
		if(Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Count == 0 
		    && Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Count == 0
		    && Database.instance.arCountryData[Database.instance.myCountryCode].listMyGradualMergingCountry.Count == 0)
			return;
		
		// Hides the selection highlight left from an earlier opening; it reappears only after
		// SelectedLocationToChange.
		OBJ_ChangeAttackLocationEmp.SetActive(false);
		OBJ_ChangeAttackLocationWindow.SetActive(true);
		

		
		// Every row is hidden first, so rows filled during an earlier opening do not stay visible
		// when fewer countries qualify now.
		for(int i=0; i<123; i++)
		{
			OBJ_ChangeAttackLocationGroup[i].SetActive(false); 

		}
		
		// n is both the next free row and the running count. Rows stack downward 65 units apart
		// starting at y = 120: row 0 sits at 120, row 1 at 55, row 2 at -10. Row 0 is always the
		// player's own country, and its flag sprite is named by the country code as text.
		int n =0;
		OBJ_ChangeAttackLocationGroup[n].transform.localPosition = new Vector3(-24f,120f-(65f*n), 0f);	
		OBJ_ChangeAttackLocationGroup[n].GetComponent<AttackLocationListGroup>().countryCode = Database.instance.myCountryCode;
		L_ChangeAttackLocationName[n].text = Database.instance.arCountryData[Database.instance.myCountryCode].countryName;
		L_ChangeAttackLocationStatus[n].text = LocalizationUI.GetItem("StatusMine");
		S_ChangeAttackLocationFlag[n].spriteName = Database.instance.myCountryCode.ToString();
		OBJ_ChangeAttackLocationGroup[n].SetActive(true);
		n++;
		
		// Scans every country code. Each of the three blocks tests a different countryStatusItself
		// value, so a country matches at most one of them, and each match takes row n and advances
		// it.
		for(int i=0; i<123; i++)
		{
			
			// Colonies whose myColonyDominant is the player. The status text uses the same
			// "StatusMerged" key as the merged block below.
			if(Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Colony
			   && Database.instance.arCountryData[i].myColonyDominant == Database.instance.myCountryCode)
			{
				OBJ_ChangeAttackLocationGroup[n].transform.localPosition = new Vector3(-24f,120f-(65f*n), 0f);	
				OBJ_ChangeAttackLocationGroup[n].GetComponent<AttackLocationListGroup>().countryCode = i;
				L_ChangeAttackLocationName[n].text = Database.instance.arCountryData[i].countryName;
				L_ChangeAttackLocationStatus[n].text = LocalizationUI.GetItem("StatusMerged");
				S_ChangeAttackLocationFlag[n].spriteName = i.ToString();	
				// The missile icon shows when any entry in the country's installed-missile list
				// has a count above zero; an empty list or all-zero counts hide it. The icon is
				// set both ways because rows are reused between openings.
				bool installed = false;
				for(int k = 0; k<Database.instance.arCountryData[i].overseasAttackPoint.listInstalledMissiles.Count;k++)
				{
					if(Database.instance.arCountryData[i].overseasAttackPoint.listInstalledMissiles[k].count > 0)
					{
						installed = true;
						break;
					}
				}
				
				if(installed == true)
				{
					OBJ_ChangeAttackLocationMissileIcon[n].SetActive(true);
				}
				else
				{
					OBJ_ChangeAttackLocationMissileIcon[n].SetActive(false);
				}
				
				
				OBJ_ChangeAttackLocationGroup[n].SetActive(true);
				
				n++;
			}
			
			// Countries merged into the player, matched on myMergeDominant.
			if(Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Merged
			   && Database.instance.arCountryData[i].myMergeDominant == Database.instance.myCountryCode)
			{
				OBJ_ChangeAttackLocationGroup[n].transform.localPosition = new Vector3(-24f,120f-(65f*n), 0f);	
				OBJ_ChangeAttackLocationGroup[n].GetComponent<AttackLocationListGroup>().countryCode = i;
				L_ChangeAttackLocationName[n].text = Database.instance.arCountryData[i].countryName;
				L_ChangeAttackLocationStatus[n].text = LocalizationUI.GetItem("StatusMerged");
				S_ChangeAttackLocationFlag[n].spriteName = i.ToString();	
				bool installed = false;
				for(int k = 0; k<Database.instance.arCountryData[i].overseasAttackPoint.listInstalledMissiles.Count;k++)
				{
					if(Database.instance.arCountryData[i].overseasAttackPoint.listInstalledMissiles[k].count > 0)
					{
						installed = true;
						break;
					}
				}
				
				if(installed == true)
				{
					OBJ_ChangeAttackLocationMissileIcon[n].SetActive(true);
				}
				else
				{
					OBJ_ChangeAttackLocationMissileIcon[n].SetActive(false);
				}
				
				
				OBJ_ChangeAttackLocationGroup[n].SetActive(true);
				
				n++;
			}
			
			// Countries being gradually merged by the player, matched on myGradualDominant and
			// labeled with "StatusOccupying".
			if(Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.GradualMergence
			   && Database.instance.arCountryData[i].myGradualDominant == Database.instance.myCountryCode)
			{
				OBJ_ChangeAttackLocationGroup[n].transform.localPosition = new Vector3(-24f,120f-(65f*n), 0f);	
				OBJ_ChangeAttackLocationGroup[n].GetComponent<AttackLocationListGroup>().countryCode = i;
				L_ChangeAttackLocationName[n].text = Database.instance.arCountryData[i].countryName;
				L_ChangeAttackLocationStatus[n].text = LocalizationUI.GetItem("StatusOccupying");
				S_ChangeAttackLocationFlag[n].spriteName = i.ToString();	
				bool installed = false;
				for(int k = 0; k<Database.instance.arCountryData[i].overseasAttackPoint.listInstalledMissiles.Count;k++)
				{
					if(Database.instance.arCountryData[i].overseasAttackPoint.listInstalledMissiles[k].count > 0)
					{
						installed = true;
						break;
					}
				}
				
				if(installed == true)
				{
					OBJ_ChangeAttackLocationMissileIcon[n].SetActive(true);
				}
				else
				{
					OBJ_ChangeAttackLocationMissileIcon[n].SetActive(false);
				}
				
				
				OBJ_ChangeAttackLocationGroup[n].SetActive(true);
				
				n++;
			}
			
		}
		
		// The count in the title includes the player's own row: for example, the own country plus
		// two colonies gives "(3)".
		L_ChangeAttackLocationTitle.text = LocalizationUI.GetItem("ChangeAttackLocationTitle") + "("+n.ToString()+")";
		
	}
	
	public void CloseChangeAttackLocation()
	{
		OBJ_ChangeAttackLocationWindow.SetActive(false);
		
	}
	
	/// <summary>
	/// Commits the code picked by the last row click. An overseas code moves the camera to that
	/// country's globe transform, closes the picker and switches the attack inputs to overseas. The
	/// player's own code switches them to mainland and does not close the picker. In both cases the
	/// attack window is closed and reopened so it redraws for the new location. If no row was
	/// clicked since opening, the pending code keeps whatever was stored last.
	/// </summary>
	public void ChangeAttackLocation()
	{
		selectedAttackLocationCode = tempSelectedAttackLocationCode;
		if(selectedAttackLocationCode != Database.instance.myCountryCode)
		{
			camPivotScript.StartAutoMove(tsCountryOnEarth[selectedAttackLocationCode].position);
			CloseChangeAttackLocation();
			UpdateAttackInput_Oversease();
		}
		else
		{
			UpdateAttackInput_Mainland();
		}
		
		CloseAttackWindow();
		OpenAttackWindow();
		
	}

	/// <summary>
	/// Receives a row's country code and its GameObject. It only stores the choice as pending and
	/// moves the highlight onto that row, so nothing takes effect until ChangeAttackLocation.
	/// </summary>
	public void SelectedLocationToChange(int countryCode,GameObject obj)
	{
		tempSelectedAttackLocationCode = countryCode;
		OBJ_ChangeAttackLocationEmp.transform.position = obj.transform.position;
		OBJ_ChangeAttackLocationEmp.SetActive(true);
	}
	
	/// <summary>
	/// Bypasses the list and takes the country currently selected in Database as the attack
	/// location. It then closes the picker and opens the attack window directly, without the
	/// close-and-reopen used by ChangeAttackLocation.
	/// </summary>
	public void UseCurrentlySelectedAttackLocaltionButtonClicked()
	{
		selectedAttackLocationCode = Database.instance.selectedCountryCode;
		CloseChangeAttackLocation();
		PlayClickSound();
		OpenAttackWindow();		
	}
	
	/// <summary>
	/// Fills the effect pools once. It creates 100 each of the go, missile explosion, crater,
	/// nuclear explosion and MD explosion effects, plus 123 occupation effects, all parented under
	/// EffectFolder and left inactive. Pool sizes cap how many of each effect can play at once,
	/// because the Show methods do nothing when their list is empty.
	/// </summary>
	void InitEffects()
	{
		
		GameObject EFFECT_FOLDER = GameObject.Find("EffectFolder");
		GameObject tempEffect;
		for(int i=0; i<100; i++)
		{
			tempEffect = Instantiate(PREF_EffectGo, Vector3.zero, Quaternion.Euler(0f,0f,0f)) as GameObject;
			tempEffect.name = "EffectGo_" + i.ToString();
			tempEffect.transform.parent = EFFECT_FOLDER.transform;
			listEffectGo.Add(tempEffect);
			tempEffect.SetActive(false);
		}		
		for(int i=0; i<100; i++)
		{
			tempEffect = Instantiate(PREF_Explosion_Missile, Vector3.zero, Quaternion.Euler(0f,0f,0f)) as GameObject;
			tempEffect.name = "ExplosionMissileEffect_" + i.ToString();
			tempEffect.transform.parent = EFFECT_FOLDER.transform;
			listExplosionMissile.Add(tempEffect);
			tempEffect.SetActive(false);
		}
		for(int i=0; i<100; i++)
		{
			tempEffect = Instantiate(PREF_Crater, Vector3.zero, Quaternion.Euler(0f,0f,0f)) as GameObject;
			tempEffect.name = "EffectCrater_" + i.ToString();
			tempEffect.transform.parent = EFFECT_FOLDER.transform;
			listCrater.Add(tempEffect);
			tempEffect.SetActive(false);
		}
		for(int i=0; i<100; i++)
		{
			tempEffect = Instantiate(PREF_NuclearExplosion, Vector3.zero, Quaternion.Euler(0f,0f,0f)) as GameObject;
			// These last three kinds keep the instance's own name and only append the index,
			// unlike the fixed prefixes used above.
			tempEffect.name = tempEffect.name + "_" + i.ToString();
			tempEffect.transform.parent = EFFECT_FOLDER.transform;
			listNuclearExplosion.Add(tempEffect);
			tempEffect.SetActive(false);
		}
		for(int i=0; i<100; i++)
		{
			tempEffect = Instantiate(PREF_MDExplosion, Vector3.zero, Quaternion.Euler(0f,0f,0f)) as GameObject;
			tempEffect.name += i.ToString();
			tempEffect.transform.parent = EFFECT_FOLDER.transform;
			listMDExplosion.Add(tempEffect);
			tempEffect.SetActive(false);
		}
		
		for(int i=0; i<123; i++)
		{
			tempEffect = Instantiate(PREF_OccupationEffect, Vector3.zero, Quaternion.Euler(0f,0f,0f)) as GameObject;
			tempEffect.name += i.ToString();
			tempEffect.transform.parent = EFFECT_FOLDER.transform;
			listOccupationEffect.Add(tempEffect);
			tempEffect.SetActive(false);
		}
		
	}
	 
	/// <summary>
	/// Resets every country to a fresh randomized start. Globe children that have a CountryCollider
	/// get the normal material and Normal status, and the others get the none material. Then, for
	/// each code from 0 to 122, it loads the static initial data and sets lists, budget, tech and
	/// satellites, plus missile stock for non-player countries. At the end the player's country
	/// mesh gets the my-country material, which needs tsCountryOnEarth already filled by
	/// LoadCountryOnEarth.
	/// </summary>
	protected void InitialCountrySetting()
	{
		GameObject observerWallParents = GameObject.Find("Earth_Optimize");
		for(int i=0; i<observerWallParents.transform.childCount; i++)
		{
		
			if(observerWallParents.transform.GetChild(i).GetComponent<CountryCollider>() != null)
			{
				observerWallParents.transform.GetChild(i).GetComponent<MeshRenderer>().material = Mat_Nation_Normal;
				Database.instance.arCountryData[observerWallParents.transform.GetChild(i).GetComponent<CountryCollider>().code].countryStatus = Database.CountryStatus.Normal;
			}
			else
			{
				observerWallParents.transform.GetChild(i).GetComponent<MeshRenderer>().material = Mat_Nation_None;
			}
		}
	
		for(int i=0; i<123; i++)
		{
			Database.instance.arCountryData[i] = StaticData.dicInitialCountryData[i];
			// The loop below adds one empty damage list per possible enemy code, so
			// dicDamageByEnemy holds keys 0 to 122 and a lookup by any country code finds a list.
			Database.instance.arCountryData[i].dicDamageByEnemy = new Dictionary<int, List<Database.DamageData>>();
			
			for(int k=0; k<123; k++)
			{
				// Integer Random.Range excludes its upper bound, so friendship starts between -10
				// and 9. The same value is written in both directions of the pair, and the
				// friendship array of either side is created on first use.
				int _friendship = UnityEngine.Random.Range(-10,10);
				if(Database.instance.arCountryData[i].friendship == null)
				{
					Database.instance.arCountryData[i].friendship = new int[123];
				}
				if(Database.instance.arCountryData[k].friendship == null)
				{
					Database.instance.arCountryData[k].friendship = new int[123];
				}
				Database.instance.arCountryData[i].friendship[k] = _friendship;
				Database.instance.arCountryData[k].friendship[i] = _friendship;
				
				List<Database.DamageData> listDamage = new List<Database.DamageData>();
				Database.instance.arCountryData[i].dicDamageByEnemy.Add(k, listDamage);
				
			}
			
			Database.instance.arCountryData[i].countryCode = i;
			Database.instance.arCountryData[i].countryStability = UnityEngine.Random.Range(30f,70f);
			Database.instance.arCountryData[i].countryStatus = Database.CountryStatus.Normal;
			Database.instance.arCountryData[i].pollution = UnityEngine.Random.Range(3,30);
			Database.instance.arCountryData[i].radiationStatus = UnityEngine.Random.Range(2.4f,3.5f);
			Database.instance.arCountryData[i].scienceLevel = GetInitialScienceLevelRandom(i);


			Database.instance.arCountryData[i].scienceLevelPointStacked = 0f;
			Database.instance.arCountryData[i].listMyMissiles = new List<CustomStructure.stMissileData>();
			Database.instance.arCountryData[i].mdMissileCount = 0;
			Database.instance.arCountryData[i].mdScheduledCount = 0;
			Database.instance.arCountryData[i].tech = new Database.Tech();
			Database.instance.arCountryData[i].countryStatus = Database.CountryStatus.Normal;
			Database.instance.arCountryData[i].countryStatusItself = Database.CountryStatusItself.Normal;
			Database.instance.arCountryData[i].dictatorshipPoint = UnityEngine.Random.Range(5,15);
			Database.instance.arCountryData[i].listEnemyData = new List<Database.EnemyData>();
			Database.instance.arCountryData[i].listSpy = new List<Database.SpyData>();
			Database.instance.arCountryData[i].listAssistingCountry = new List<Database.AssistanceData>();
			Database.instance.arCountryData[i].tech.availableTechPoint = UnityEngine.Random.Range(2,4);
			Database.instance.arCountryData[i].maxSatelliteSlotCount = 1;

			// A draw between 0.03 and 0.07, scaled by 5, gives a tax rate between 0.15 and 0.35.
			Database.instance.arCountryData[i].taxRate =  UnityEngine.Random.Range(0.03f, 0.07f) * 5f;

			Database.instance.arCountryData[i].listMyMergedCountry = new List<int>();
	    	Database.instance.arCountryData[i].listMyGradualMergingCountry = new List<int>();
			Database.instance.arCountryData[i].listMyColony = new List<int>();
			Database.instance.arCountryData[i].listGradualMergenceCategory = new List<Database.GradualMergenceCategory>();
			// Each country gets the first six gradual-mergence categories from the static table,
			// keys 0 to 5.
			for(int k=0; k<6; k++)
			{
				Database.instance.arCountryData[i].listGradualMergenceCategory.Add(StaticData.dicGradualMergenceData[k]);
			}
			
			Database.instance.arCountryData[i].nuclearProgram.developerCode = i;
			
			// Creates seven budget categories whose codes equal their index. The starting shares
			// 0.23 + 0.15 + 0.15 + 0.2 + 0.05 + 0.2 + 0.02 add up to 1.0, and none is held.
			Database.instance.arCountryData[i].arBudget = new Database.BudgetCategory[7];

			
			Database.instance.arCountryData[i].arBudget[0] = new Database.BudgetCategory();
			Database.instance.arCountryData[i].arBudget[0].budgetCode = 0;
			Database.instance.arCountryData[i].arBudget[0].budgetShare = 0.23f;
			Database.instance.arCountryData[i].arBudget[0].hold = false;
			Database.instance.arCountryData[i].arBudget[1] = new Database.BudgetCategory();
			Database.instance.arCountryData[i].arBudget[1].budgetCode = 1;
			Database.instance.arCountryData[i].arBudget[1].budgetShare = 0.15f;
			Database.instance.arCountryData[i].arBudget[1].hold = false;
			Database.instance.arCountryData[i].arBudget[2] = new Database.BudgetCategory();
			Database.instance.arCountryData[i].arBudget[2].budgetCode = 2;
			Database.instance.arCountryData[i].arBudget[2].budgetShare = 0.15f;
			Database.instance.arCountryData[i].arBudget[2].hold = false;			
			Database.instance.arCountryData[i].arBudget[3] = new Database.BudgetCategory();
			Database.instance.arCountryData[i].arBudget[3].budgetCode = 3;
			Database.instance.arCountryData[i].arBudget[3].budgetShare = 0.2f;
			Database.instance.arCountryData[i].arBudget[3].hold = false;
			Database.instance.arCountryData[i].arBudget[4] = new Database.BudgetCategory();
			Database.instance.arCountryData[i].arBudget[4].budgetCode = 4;
			Database.instance.arCountryData[i].arBudget[4].budgetShare = 0.05f;
			Database.instance.arCountryData[i].arBudget[4].hold = false;
			Database.instance.arCountryData[i].arBudget[5] = new Database.BudgetCategory();
			Database.instance.arCountryData[i].arBudget[5].budgetCode = 5;
			Database.instance.arCountryData[i].arBudget[5].budgetShare = 0.2f;
			Database.instance.arCountryData[i].arBudget[5].hold = false;

			Database.instance.arCountryData[i].arBudget[6] = new Database.BudgetCategory();
			Database.instance.arCountryData[i].arBudget[6].budgetCode = 6;
			Database.instance.arCountryData[i].arBudget[6].budgetShare = 0.02f;
			Database.instance.arCountryData[i].arBudget[6].hold = false;

			InitialTechSetting(i);

			Database.instance.arCountryData[i].listArtificialSatellite = new List<Database.ArtificialSatellite>();

			// Only large or rich countries can start with a satellite, and then only on a coin
			// flip, when Random.Range(0, 1) is below 0.5.
			if(Database.instance.arCountryData[i].countryPopulation > 40000000 || Database.instance.arCountryData[i].GDPPC > 8000f )// 인구 4000만 이상 or 1인당 GDP 8000불 이상
			{
				if (UnityEngine.Random.Range (0.0f, 1.0f) < 0.5f)
					AddNewSatelliteWithData (i);
			}

			
			// This block gives the player's country no starting missiles, and it does not reset
			// the player's overseas installed-missile list.
			if(i != Database.instance.myCountryCode)
			{
				// The starting missile count grows with population tier. Integer bounds are
				// exclusive, so the ranges are 0 to 9, 0 to 14, 0 to 29 and 0 to 99, and 100 to
				// 499 for populations of 100 million or more. For example, a population of
				// 7,000,000 falls in the third tier and draws 0 to 29.
				int missileAmount = 0;
				if( Database.instance.arCountryData[i].countryPopulation < 1500000 		)//150만 미만
				{
					missileAmount = UnityEngine.Random.Range(0,10);

				}
				else 	if( Database.instance.arCountryData[i].countryPopulation < 5000000 		)//500만 미만
				{
					missileAmount = UnityEngine.Random.Range(0,15);

				}
				else if( Database.instance.arCountryData[i].countryPopulation < 10000000 		)//1000만 미만
				{
					missileAmount = UnityEngine.Random.Range(0,30);
				}
				else if(Database.instance.arCountryData[i].countryPopulation < 100000000 		)//1억 미만
				{
					missileAmount = UnityEngine.Random.Range(0,100);
				}
				else
				{
					missileAmount = UnityEngine.Random.Range(100,500);
				}
				// Adds one conventional missile type with random parts. The head, fuel and engine
				// keys in LocalizationUI.dicPartData are 1001 to 1004, 2001 to 2004 and 3001 to
				// 3004.
				CustomStructure.stMissileData _temp = new CustomStructure.stMissileData();
				_temp.PartHead = LocalizationUI.dicPartData[1000 + UnityEngine.Random.Range(1,5)];
				_temp.PartFuel = LocalizationUI.dicPartData[2000 + UnityEngine.Random.Range(1,5)];
				_temp.PartEngine = LocalizationUI.dicPartData[3000 + UnityEngine.Random.Range(1,5)];
				_temp.count = missileAmount;
				Database.instance.arCountryData[i].listMyMissiles.Add(_temp);
				
				
				
				
				// A country whose nuclear program status is Hold also gets a second missile type.
				// It uses head key 1009, fuel keys 2001 to 2008 and engine keys 3001 to 3008, and
				// its count comes from initialNuclearMissiles in the static data.
				if(Database.instance.arCountryData[i].nuclearProgram.developmentStatus == Database.NuclearDevelopmentStatus.Hold)
				{
					CustomStructure.stMissileData __temp = new CustomStructure.stMissileData();
					__temp.PartHead = LocalizationUI.dicPartData[1009];
					__temp.PartFuel = LocalizationUI.dicPartData[2000 + UnityEngine.Random.Range(1,9)];
					__temp.PartEngine = LocalizationUI.dicPartData[3000 + UnityEngine.Random.Range(1,9)];
					__temp.count = StaticData.dicInitialCountryData[i].initialNuclearMissiles;
					Database.instance.arCountryData[i].listMyMissiles.Add(__temp);
				}
				
				
				Database.instance.arCountryData[i].overseasAttackPoint.listInstalledMissiles = new List<CustomStructure.stMissileData>();
			}
			
			
		}
		

		((MeshRenderer)tsCountryOnEarth[Database.instance.myCountryCode].GetComponent<MeshRenderer>()).material = Mat_Nation_MyCountry;
	}


	/// <summary>
	/// Builds tsCountryOnEarth, indexed by country code, from the CountryCollider objects under
	/// Earth_Optimize. Every code from 0 to 122 needs a matching collider, because Find returns
	/// null when none matches and reading .transform on null throws. If several colliders share a
	/// code, the first one in hierarchy order is used.
	/// </summary>
	void LoadCountryOnEarth()
	{
		
		Transform tsCountriesOnEarth = GameObject.Find("Earth_Optimize").transform;
		
		Array.Resize(ref tsCountryOnEarth, 123);
		for(int i=0; i<tsCountryOnEarth.Length; i++)
		{
			// The child collider list is gathered again on every pass of the loop, and the result
			// is the same each time.
			List<CountryCollider> _list = tsCountriesOnEarth.GetComponentsInChildren<CountryCollider>().ToList();
			tsCountryOnEarth[i] = _list.Find(
			(cc) =>
			{
				if( cc.code == i)
				{
					return true;
				}
				return false;
			}).transform;	
		}
		
		
	}
	
	/// <summary>
	/// Orients an object using its position relative to the world origin. The yaw is the angle of
	/// the horizontal projection measured from +X. Because Vector3.Angle only returns 0 to 180, a
	/// positive z mirrors it to 360 minus the angle; for example, a position at (0, 0, 5) gives 90,
	/// then 270. The tilt is 90 minus the elevation angle above the horizontal plane, or 90 plus it
	/// below; for example, 30 degrees above gives 60.
	/// </summary>
	public static void SetNormalOnSurface(Transform transform_obj)
	{
		
		//y axis
		
		Vector3 ZeroDegreeOnSurfaceY = new Vector3(1f,0f,0f);
		Vector3 targetY = new Vector3(transform_obj.position.x,0f,transform_obj.position.z) ;
		float y = 0f; 
		y = Vector3.Angle(ZeroDegreeOnSurfaceY,targetY);
		
		if(targetY.z > 0f)
		{
			y = 360f - y;
		}
		
		
		//z axis
		Vector3 originZDirectionOpposite = new Vector3(0f,0f,1f);
		
		Vector3 targetAberrationZ = new Vector3(transform_obj.position.x,0f,transform_obj.position.z) ;
		float z = 0f;
		z = Vector3.Angle(targetAberrationZ,transform_obj.position);
		
		if(transform_obj.position.y < 0f)
		{
			z = 90f+z;
		}
		else
		{
			z = 90f - z;
		}
		
		// The yaw is first applied as the world rotation. The next line reads that yaw back in
		// local terms, adds 90, and sets the tilt as the local X angle.
		transform_obj.rotation = Quaternion.Euler(0f,y,0f);
		transform_obj.localRotation = Quaternion.Euler(z,transform_obj.localRotation.eulerAngles.y+90f, transform_obj.localRotation.eulerAngles.z);
		
	}
	
	
	/// <summary>
	/// Effects are taken from the front of their pool and removed while they play, and
	/// AutoEffectFalse adds them back at the end. The coroutine only starts its wait here, so the
	/// removal below still happens before the object is added back. With an empty pool, or with
	/// graphicsSetting[10] equal to 0, no effect appears.
	/// </summary>
	public void ShowGoEffect(Vector3 pos)
	{
		if(listEffectGo.Count < 1)
			return;
		
		
		if( StaticData.sharedSettingsData.graphicsSetting[10] == 0)
			return;
		
		GameObject effectGo = listEffectGo[0];
		effectGo.SetActive(true);
		effectGo.transform.position = pos;
		
		SetNormalOnSurface(effectGo.transform);
		
		StartCoroutine(AutoEffectFalse(2.5f,effectGo,listEffectGo));
		listEffectGo.RemoveAt(0);
	}
	
	/// <summary>
	/// Uses the same take-and-return pattern as ShowGoEffect, with a 4 second lifetime and no
	/// graphics setting check.
	/// </summary>
	public void ShowExplosionMissileEffect(Vector3 pos)
	{
		if(listExplosionMissile.Count < 1)
			return;
		
		GameObject effectGo = listExplosionMissile[0];
		effectGo.SetActive(true);
		effectGo.transform.position = pos;
		SetNormalOnSurface(effectGo.transform);
		StartCoroutine(AutoEffectFalse(4f,effectGo,listExplosionMissile));
		listExplosionMissile.RemoveAt(0);
	}
	
	/// <summary>
	/// Nuclear explosions also last 4 seconds before returning to their pool.
	/// </summary>
	public void ShowNuclearExplosionEffect(Vector3 pos)
	{
		if(listNuclearExplosion.Count < 1)
			return;
		
		GameObject effectGo = listNuclearExplosion[0];
		effectGo.SetActive(true);
		effectGo.transform.position = pos;
		SetNormalOnSurface(effectGo.transform);
		StartCoroutine(AutoEffectFalse(4f,effectGo,listNuclearExplosion));
		listNuclearExplosion.RemoveAt(0);
	}
	
	/// <summary>
	/// Craters get their first child's material alpha set back to 1, because the fade in
	/// AutoEffectFalseCrater leaves it at about 0 when the crater returns to the pool.
	/// </summary>
	public void ShowCraterEffect(Vector3 pos)
	{
		if(listCrater.Count < 1)
			return;
		
		GameObject effectGo = listCrater[0];
		effectGo.SetActive(true);
		effectGo.transform.position = pos;
		effectGo.transform.localRotation = Quaternion.Euler(0f,UnityEngine.Random.Range(0f,360f),0f);
		SetNormalOnSurface(effectGo.transform);
		
		Color _col = effectGo.transform.GetChild(0).GetComponent<MeshRenderer>().material.color;
		_col.a = 1f;
		effectGo.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = _col;
		
		StartCoroutine(AutoEffectFalseCrater(5f,effectGo,listCrater));
		listCrater.RemoveAt(0);
	}
	
	/// <summary>
	/// MD explosions are placed at the position without the surface alignment the other effects
	/// get.
	/// </summary>
	public void ShowMDExplosionEffect(Vector3 pos)
	{
		if(listMDExplosion.Count < 1)
			return;
		
		GameObject effectGo = listMDExplosion[0];
		effectGo.SetActive(true);
		effectGo.transform.position = pos;	
		StartCoroutine(AutoEffectFalse(4f,effectGo,listMDExplosion));
		listMDExplosion.RemoveAt(0);
	}
	
	/// <summary>
	/// Occupation effects stay for 8 seconds and are turned to face OBJ_Earth after they are
	/// placed.
	/// </summary>
	public void ShowOccupationEffect(Vector3 pos)
	{
		if(listOccupationEffect.Count < 1)
			return;
		
		GameObject effectGo = listOccupationEffect[0];
		effectGo.SetActive(true);
		effectGo.transform.position = pos;	
		StartCoroutine(AutoEffectFalse(8f,effectGo,listOccupationEffect));
		listOccupationEffect.RemoveAt(0);
		effectGo.transform.LookAt (OBJ_Earth.transform);
	}
	
	/// <summary>
	/// Waits t seconds, hides the effect and appends it to the end of its pool. The pool therefore
	/// behaves as a queue, and the effect that was returned earliest is reused first.
	/// </summary>
	IEnumerator AutoEffectFalse(float t,GameObject obj,List<GameObject> list)
	{
		yield return new WaitForSeconds( t );
		obj.SetActive(false);
		
		list.Add(obj);
	}
	
	/// <summary>
	/// Fades a crater out: after t - 1.2 seconds (3.8 for the 5 second craters), 40 steps of 0.03
	/// seconds each lower alpha by 0.025. That takes about 1.2 seconds to bring alpha from 1 to 0,
	/// after which the crater is hidden and returned. The material is fetched once up front, so
	/// every step changes the same material.
	/// </summary>
	IEnumerator AutoEffectFalseCrater(float t,GameObject obj,List<GameObject> list)
	{
		Material mat = obj.transform.GetChild(0).GetComponent<MeshRenderer>().material;
		
		
		yield return new WaitForSeconds( t -1.2f);
		
		for(int i=0; i<40; i++)
		{
			yield return new WaitForSeconds(0.03f);
			Color col = mat.color;
			col.a -= 0.025f;
			mat.color = col;  
		}
		obj.SetActive(false);
		
		list.Add(obj);
	}
	
	/// <summary>
	/// Camera shake only plays when graphicsSetting[7] equals 1.
	/// </summary>
	public void PlayCameraShake()
	{
		if(StaticData.sharedSettingsData.graphicsSetting[7] == 1)
		{
			camPivotScript.PlayCameraShake();		
		}

	}
	
	/// <summary>
	/// Shows the player's country name and flag; as in the attack-location rows, the flag sprite is
	/// named by the country code as text.
	/// </summary>
	void InitLeftTop()
	{
		L_MainMyCountryName.text = Database.instance.arCountryData[Database.instance.myCountryCode].countryName;
		S_MainMyCountryFlag.spriteName = Database.instance.myCountryCode.ToString();
	}
	
	void InitCenterGroup()
	{
		
		
		
	}

}

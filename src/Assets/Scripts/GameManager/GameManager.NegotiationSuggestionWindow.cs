/*
 * Builds, fills and closes the negotiation suggestion window. SuggestNegotiation works out the two
 * sides: the player alone, or the player's whole treaty group if the player hosts it, against the
 * selected country alone or its whole treaty group. It packs them into a new NegotiationData and
 * passes it to OpenNegotiationSuggestionWindow. That method pauses the game, clears earlier rows,
 * keeps the data in tempNegoData and draws the opponent profiles. It then creates one selectable
 * offer row per possible term for each side, each row carrying a NegotiationOfferData with an
 * offerCode and a random SHA-256 UID. CloseNegotiationSuggestionWindow hides the window and sets
 * gameIsRunning back to true.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{

	/// <summary>
	/// Needs at least one entry in negoData.listOpponentCode, since index 0 is read for the flag,
	/// names, war check and tab titles, and every code in both lists must be a valid index into
	/// Database.instance.arCountryData. Opponent rows go into OBJ_NegAddingViewOpponentOffer and
	/// player-side rows into OBJ_NegAddingViewMyOffer, each column stacked downward from y = 212.
	/// </summary>
	public void OpenNegotiationSuggestionWindow(Database.NegotiationData negoData, bool isPlayerSuggestion)
	{
		CloseRBG1();
		CloseRBG2();

		// gameIsRunning stays false until CloseNegotiationSuggestionWindow sets it true again.
		gameIsRunning = false;
		countryClickBlock = true; 

		OBJ_NegotiationPopupPanel.SetActive(false);

		// All four containers are emptied so rows from an earlier opening of the window do not
		// pile up under the new ones.
		NGUITools.DestroyChildren(OBJ_NegAddingViewMyOffer.transform);
		NGUITools.DestroyChildren(OBJ_NegAddingViewOpponentOffer.transform);
		NGUITools.DestroyChildren(OBJ_NegotiationSuggestionAddedViewLeft.transform);
		NGUITools.DestroyChildren(OBJ_NegotiationSuggestionAddedViewRight.transform);


		// The data is kept on the instance so it is still available after this method returns.
		tempNegoData = negoData;

		OBJ_NegotiationSuggestionWindow.SetActive(true);
		NGUITools.DestroyChildren(OBJ_NegSugProfileView.transform);
		// Resets the scroll view's position now that its old children have been removed.
		OBJ_NegSugProfileView.GetComponent<UIScrollView>().ResetPosition();
		// Flag sprites are looked up by the country code's decimal text, so country code 12
		// selects the sprite named "12".
		S_NegOpponentFlagTab.spriteName = negoData.listOpponentCode[0].ToString();
		S_NegMyFlagTab.spriteName = Database.instance.myCountryCode.ToString();

		L_NegOpponentNameTab.text = Database.instance.arCountryData[negoData.listOpponentCode[0]].countryName;
		l_NegMyCountryNameTab.text = Database.instance.arCountryData[Database.instance.myCountryCode].countryName;


		// Both center pools start empty for the new negotiation.
		listNegoPlayerSideCenterPool.Clear();
        listNegoOpponentSideCenterPool.Clear();

		//앞줄 셀렉션 되어있는거
		OBJ_NegotiationSuggestionCentralTabHighlight.transform.localPosition = new Vector3(-137.5f, 311.5f, 0);

		// Logs the two list sizes, which decide which layout branch below runs.
		Debug.Log("negoData rec oppo " + negoData.listReceiverCode.Count + " " + negoData.listOpponentCode.Count);

		// The four branches differ only in whether the union label is shown and where the profile
		// list starts. With one opponent the label is hidden and rows start at 315. With several
		// opponents the label shows Name_3 and rows start lower, at 230. The receiver count
		// selects a branch but does not change the result, except that a count of 0 matches no
		// branch and draws no profiles.
		if(negoData.listReceiverCode.Count > 1 && negoData.listOpponentCode.Count == 1)
        {
			L_NegSugprofileOpponentUnionName.gameObject.SetActive(false);

			// Each profile sits 95 units below the previous one, so a single opponent is placed at
			// 315, and in the group layouts three opponents land at 230, 135 and 40.
			float yPoint = 315.0f;

			for (int i = 0; i < negoData.listOpponentCode.Count; i++)
			{
				// The prefab must have children named NegSugFlag and NegSugCountryName, because
				// Find is used on them and its result is dereferenced directly.
				GameObject OBJ_adding = (GameObject)Instantiate(PREF_NegotiationSuggestionOpponentProfile, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
				OBJ_adding.transform.parent = OBJ_NegSugProfileView.transform;
				OBJ_adding.transform.localPosition = new Vector3(0, yPoint, 0);
				OBJ_adding.transform.localScale = Vector3.one;
				OBJ_adding.transform.Find("NegSugFlag").GetComponent<UISprite>().spriteName = negoData.listOpponentCode[i].ToString();
				OBJ_adding.transform.Find("NegSugCountryName").GetComponent<UILabel>().text = Database.instance.arCountryData[negoData.listOpponentCode[i]].countryName;

				yPoint -= 95.0f;
			}
		}
		else if (negoData.listReceiverCode.Count > 1 && negoData.listOpponentCode.Count > 1)
		{
			L_NegSugprofileOpponentUnionName.gameObject.SetActive(true);
			L_NegSugprofileOpponentUnionName.text = LocalizationUI.dicTreatyData["Name_3"];

			float yPoint = 230.0f;

			for (int i = 0; i < negoData.listOpponentCode.Count; i++)
			{
				GameObject OBJ_adding = (GameObject)Instantiate(PREF_NegotiationSuggestionOpponentProfile, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
				OBJ_adding.transform.parent = OBJ_NegSugProfileView.transform;
				OBJ_adding.transform.localPosition = new Vector3(0, yPoint, 0);
				OBJ_adding.transform.localScale = Vector3.one;
				OBJ_adding.transform.Find("NegSugFlag").GetComponent<UISprite>().spriteName = negoData.listOpponentCode[i].ToString();
				OBJ_adding.transform.Find("NegSugCountryName").GetComponent<UILabel>().text = Database.instance.arCountryData[negoData.listOpponentCode[i]].countryName;

				yPoint -= 95.0f;
			}
		}
		else if (negoData.listReceiverCode.Count == 1 && negoData.listOpponentCode.Count > 1)
		{
			L_NegSugprofileOpponentUnionName.gameObject.SetActive(true);
			L_NegSugprofileOpponentUnionName.text = LocalizationUI.dicTreatyData["Name_3"];

			float yPoint = 230.0f;

			for (int i = 0; i < negoData.listOpponentCode.Count; i++)
			{
				GameObject OBJ_adding = (GameObject)Instantiate(PREF_NegotiationSuggestionOpponentProfile, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
				OBJ_adding.transform.parent = OBJ_NegSugProfileView.transform;
				OBJ_adding.transform.localPosition = new Vector3(0, yPoint, 0);
				OBJ_adding.transform.localScale = Vector3.one;
				OBJ_adding.transform.Find("NegSugFlag").GetComponent<UISprite>().spriteName = negoData.listOpponentCode[i].ToString();
				OBJ_adding.transform.Find("NegSugCountryName").GetComponent<UILabel>().text = Database.instance.arCountryData[negoData.listOpponentCode[i]].countryName;

				yPoint -= 95.0f;
			}
		}
		else if (negoData.listReceiverCode.Count == 1 && negoData.listOpponentCode.Count == 1)
		{
			L_NegSugprofileOpponentUnionName.gameObject.SetActive(false);

			float yPoint = 315.0f;

			for (int i = 0; i < negoData.listOpponentCode.Count; i++)
			{
				GameObject OBJ_adding = (GameObject)Instantiate(PREF_NegotiationSuggestionOpponentProfile, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
				OBJ_adding.transform.parent = OBJ_NegSugProfileView.transform;
				OBJ_adding.transform.localPosition = new Vector3(0, yPoint, 0);
				OBJ_adding.transform.localScale = Vector3.one;
				OBJ_adding.transform.Find("NegSugFlag").GetComponent<UISprite>().spriteName = negoData.listOpponentCode[i].ToString();
				OBJ_adding.transform.Find("NegSugCountryName").GetComponent<UILabel>().text = Database.instance.arCountryData[negoData.listOpponentCode[i]].countryName;

				yPoint -= 95.0f;
			}
		}
		



		//EnemyTreatyImmediateBreakup
		bool hasWarData = false;
		// Only the first opponent's enemy list is checked for the player's code, and the result
		// decides whether an offerCode 0 row is added to both columns.
		List<Database.EnemyData> tempListEnemyData = Database.instance.arCountryData[negoData.listOpponentCode[0]].listEnemyData;
		for (int i = 0; i < tempListEnemyData.Count; i++)
		{
			if (tempListEnemyData[i].enemyCode == Database.instance.myCountryCode)
			{
				hasWarData = true;
				break;
			}
		}

		
		// Rows in a column are 91 units apart. With war data the opponent column gets code 0 at
		// 212, code 1 at 121 and its first merged-country row at 30. Without war data code 1 takes
		// 212.
		float yAxis = 212;

		if (hasWarData)
		{
			// Code 0 row, added only when hasWarData is true.
			GameObject OBJ_neg1 = (GameObject)Instantiate(PREF_NegotiationSuggestionAddingObject, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
			OBJ_neg1.transform.parent = OBJ_NegAddingViewOpponentOffer.transform;
			OBJ_neg1.transform.localPosition = new Vector3(0, yAxis, 0);
			OBJ_neg1.transform.localScale = Vector3.one;

			yAxis -= 91;

			OBJ_neg1.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.dicNegotiationName[0];
			Database.NegotiationOfferData tempNeg = new Database.NegotiationOfferData();
			tempNeg.offerCode = 0;
			// The UID is the SHA-256 of the text of a random float between 0 and 1, giving each
			// row its own identifier.
			tempNeg.offerUID = StaticData.SHA.GenerateSHA256String(Random.Range(0.0f, 1.0f).ToString());

			OBJ_neg1.GetComponent<NegotiationSuggestionAddingObject>().offer = tempNeg;
		}

		//EnemyTreatyReparation
		GameObject OBJ_neg2 = (GameObject)Instantiate(PREF_NegotiationSuggestionAddingObject, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
		OBJ_neg2.transform.parent = OBJ_NegAddingViewOpponentOffer.transform;
		OBJ_neg2.transform.localPosition = new Vector3(0, yAxis, 0);
		OBJ_neg2.transform.localScale = Vector3.one;

		yAxis -= 91;

		OBJ_neg2.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.dicNegotiationName[1];
		Database.NegotiationOfferData tempNeg2 = new Database.NegotiationOfferData();
		tempNeg2.offerCode = 1;
		tempNeg2.reparationRate = 0.0f;
		tempNeg2.offerUID = StaticData.SHA.GenerateSHA256String(Random.Range(0.0f, 1.0f).ToString());

		OBJ_neg2.GetComponent<NegotiationSuggestionAddingObject>().offer = tempNeg2;
		


		// One code 2 row for each merged country of each opponent. masterCode holds the owning
		// opponent and countryCode the merged country; in the NegotiationObjectMessage2 text, @1
		// becomes the owner's name and @2 the merged country's name.
		for (int i = 0; i < negoData.listOpponentCode.Count; i++)
        {
			//NegotiationColonyMergerObject
			for (int j = 0; j < Database.instance.arCountryData[negoData.listOpponentCode[i]].listMyMergedCountry.Count; j++)
			{
				GameObject OBJ_neg3 = (GameObject)Instantiate(PREF_NegotiationSuggestionAddingObject, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
				OBJ_neg3.transform.parent = OBJ_NegAddingViewOpponentOffer.transform;
				OBJ_neg3.transform.localPosition = new Vector3(0, yAxis, 0);
				OBJ_neg3.transform.localScale = Vector3.one;

				int tempCode = Database.instance.arCountryData[negoData.listOpponentCode[i]].listMyMergedCountry[j];

				OBJ_neg3.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.GetItem("NegotiationObjectMessage2").Replace("@1", Database.instance.arCountryData[negoData.listOpponentCode[i]].countryName).Replace("@2", Database.instance.arCountryData[tempCode].countryName);
				Database.NegotiationOfferData tempNeg3 = new Database.NegotiationOfferData();
				tempNeg3.offerCode = 2;
				tempNeg3.masterCode = negoData.listOpponentCode[i];
				tempNeg3.offerUID = StaticData.SHA.GenerateSHA256String(Random.Range(0.0f, 1.0f).ToString());
				tempNeg3.countryCode = Database.instance.arCountryData[negoData.listOpponentCode[i]].listMyMergedCountry[j];

				OBJ_neg3.GetComponent<NegotiationSuggestionAddingObject>().offer = tempNeg3;

				yAxis -= 91;
			}
		}
		

		
		// One code 3 row for each colony of each opponent, with masterCode as the owner and
		// countryCode as the colony.
		for (int i = 0; i < negoData.listOpponentCode.Count; i++)
		{
			//NegotiationColonyIndependenceObject
			for (int j = 0; j < Database.instance.arCountryData[negoData.listOpponentCode[i]].listMyColony.Count; j++)
			{
				GameObject OBJ_neg4 = (GameObject)Instantiate(PREF_NegotiationSuggestionAddingObject, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
				OBJ_neg4.transform.parent = OBJ_NegAddingViewOpponentOffer.transform;
				OBJ_neg4.transform.localPosition = new Vector3(0, yAxis, 0);
				OBJ_neg4.transform.localScale = Vector3.one;
				OBJ_neg4.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.dicNegotiationName[3] + $"({Database.instance.arCountryData[Database.instance.arCountryData[negoData.listOpponentCode[i]].listMyColony[j]].countryName})";

				int tempCode = Database.instance.arCountryData[negoData.listOpponentCode[i]].listMyColony[j];

				// This text replaces the one set two lines above, so the label shows
				// NegotiationObjectMessage3 with the owner's name for @1 and the colony's name for
				// @2.
				OBJ_neg4.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.GetItem("NegotiationObjectMessage3").Replace("@1", Database.instance.arCountryData[negoData.listOpponentCode[i]].countryName).Replace("@2", Database.instance.arCountryData[tempCode].countryName);

				Database.NegotiationOfferData tempNeg4 = new Database.NegotiationOfferData();
				tempNeg4.offerCode = 3;
				tempNeg4.masterCode = negoData.listOpponentCode[i];
				tempNeg4.offerUID = StaticData.SHA.GenerateSHA256String(Random.Range(0.0f, 1.0f).ToString());
				tempNeg4.countryCode = Database.instance.arCountryData[negoData.listOpponentCode[i]].listMyColony[j];

				OBJ_neg4.GetComponent<NegotiationSuggestionAddingObject>().offer = tempNeg4;

				yAxis -= 91;
			}
		}


		// At most one code 4 row per opponent, added when that opponent has any artificial
		// satellite. countryCode and masterCode are both set to that opponent.
		for (int i = 0; i < negoData.listOpponentCode.Count; i++)
		{
			if (Database.instance.arCountryData[negoData.listOpponentCode[i]].listArtificialSatellite.Count > 0)
			{
				//NegotiationSatelliteObject
				GameObject OBJ_neg7 = (GameObject)Instantiate(PREF_NegotiationSuggestionAddingObject, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
				OBJ_neg7.transform.parent = OBJ_NegAddingViewOpponentOffer.transform;
				OBJ_neg7.transform.localPosition = new Vector3(0, yAxis, 0);
				OBJ_neg7.transform.localScale = Vector3.one;
				OBJ_neg7.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.dicNegotiationName[4] + $"({Database.instance.arCountryData[negoData.listOpponentCode[i]].countryName})";
				Database.NegotiationOfferData tempNeg7 = new Database.NegotiationOfferData();
				tempNeg7.offerCode = 4;
				tempNeg7.countryCode = negoData.listOpponentCode[i];
				tempNeg7.masterCode = negoData.listOpponentCode[i];
				tempNeg7.offerUID = StaticData.SHA.GenerateSHA256String(Random.Range(0.0f, 1.0f).ToString());

				OBJ_neg7.GetComponent<NegotiationSuggestionAddingObject>().offer = tempNeg7;

				yAxis -= 91;
			}
		}

		
		// A code 7 row for each opponent whose nuclear program is Developed, with
		// denuclearizationTarget set to that opponent.
		for (int i = 0; i < negoData.listOpponentCode.Count; i++)
		{
			//NegotiationNuclearAbolishment
			if (Database.instance.arCountryData[negoData.listOpponentCode[i]].nuclearProgram.developmentStatus == Database.NuclearDevelopmentStatus.Developed)
			{
				GameObject OBJ_neg10 = (GameObject)Instantiate(PREF_NegotiationSuggestionAddingObject, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
				OBJ_neg10.transform.parent = OBJ_NegAddingViewOpponentOffer.transform;
				OBJ_neg10.transform.localPosition = new Vector3(0, yAxis, 0);
				OBJ_neg10.transform.localScale = Vector3.one;
				OBJ_neg10.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.dicNegotiationName[7] + $"({Database.instance.arCountryData[negoData.listOpponentCode[i]].countryName})";
				Database.NegotiationOfferData tempNeg10 = new Database.NegotiationOfferData();
				tempNeg10.offerCode = 7;
				tempNeg10.masterCode = negoData.listOpponentCode[i];
				tempNeg10.offerUID = StaticData.SHA.GenerateSHA256String(Random.Range(0.0f, 1.0f).ToString());
				tempNeg10.denuclearizationTarget = negoData.listOpponentCode[i];

				OBJ_neg10.GetComponent<NegotiationSuggestionAddingObject>().offer = tempNeg10;

				yAxis -= 91;
			}
		}
		


		//my country
		yAxis = 212;

		// The player-side column restarts at y = 212 and repeats the opponent column's order: code
		// 0 when at war, code 1, merged countries, colonies, satellites, nuclear. It walks
		// listReceiverCode instead of listOpponentCode.
		if (hasWarData)
		{
			GameObject OBJ_neg5 = (GameObject)Instantiate(PREF_NegotiationSuggestionAddingObject, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
			OBJ_neg5.transform.parent = OBJ_NegAddingViewMyOffer.transform;
			OBJ_neg5.transform.localPosition = new Vector3(0, yAxis, 0);
			OBJ_neg5.transform.localScale = Vector3.one;

			yAxis -= 91;

			OBJ_neg5.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.dicNegotiationName[0];
			Database.NegotiationOfferData tempNeg5 = new Database.NegotiationOfferData();
			tempNeg5.offerCode = 0;
			tempNeg5.reparationRate = 0.0f;
			tempNeg5.offerUID = StaticData.SHA.GenerateSHA256String(Random.Range(0.0f, 1.0f).ToString());

			OBJ_neg5.GetComponent<NegotiationSuggestionAddingObject>().offer = tempNeg5;
		}


		// Code 1 row for the player side, always present, with reparationRate 0.
		GameObject OBJ_neg6 = (GameObject)Instantiate(PREF_NegotiationSuggestionAddingObject, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
		OBJ_neg6.transform.parent = OBJ_NegAddingViewMyOffer.transform;
		OBJ_neg6.transform.localPosition = new Vector3(0, yAxis, 0);
		OBJ_neg6.transform.localScale = Vector3.one;

		yAxis -= 91;

		OBJ_neg6.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.dicNegotiationName[1];
		Database.NegotiationOfferData tempNeg6 = new Database.NegotiationOfferData();
		tempNeg6.offerCode = 1;
		tempNeg6.reparationRate = 0.0f;
		tempNeg6.offerUID = StaticData.SHA.GenerateSHA256String(Random.Range(0.0f, 1.0f).ToString());

		OBJ_neg6.GetComponent<NegotiationSuggestionAddingObject>().offer = tempNeg6;

		// Code 2 rows for each merged country of each receiver, labelled with the same
		// NegotiationObjectMessage2 template as on the opponent side.
		for (int i = 0; i < negoData.listReceiverCode.Count; i++)
        {
			for (int j = 0; j < Database.instance.arCountryData[negoData.listReceiverCode[i]].listMyMergedCountry.Count; j++)
			{
				GameObject OBJ_neg8 = (GameObject)Instantiate(PREF_NegotiationSuggestionAddingObject, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
				OBJ_neg8.transform.parent = OBJ_NegAddingViewMyOffer.transform;
				OBJ_neg8.transform.localPosition = new Vector3(0, yAxis, 0);
				OBJ_neg8.transform.localScale = Vector3.one;

				int tempCode = Database.instance.arCountryData[negoData.listReceiverCode[i]].listMyMergedCountry[j];

				OBJ_neg8.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.GetItem("NegotiationObjectMessage2").Replace("@1", Database.instance.arCountryData[negoData.listReceiverCode[i]].countryName).Replace("@2", Database.instance.arCountryData[tempCode].countryName);
				Database.NegotiationOfferData tempNeg8 = new Database.NegotiationOfferData();
				tempNeg8.offerCode = 2;
				tempNeg8.masterCode = negoData.listReceiverCode[i];
				tempNeg8.countryCode = Database.instance.arCountryData[negoData.listReceiverCode[i]].listMyMergedCountry[j];
				tempNeg8.offerUID = StaticData.SHA.GenerateSHA256String(Random.Range(0.0f, 1.0f).ToString());

				OBJ_neg8.GetComponent<NegotiationSuggestionAddingObject>().offer = tempNeg8;

				yAxis -= 91;
			}
		}

		// Code 3 rows for each colony of each receiver.
		for (int i = 0; i < negoData.listReceiverCode.Count; i++)
        {
			for (int j = 0; j < Database.instance.arCountryData[negoData.listReceiverCode[i]].listMyColony.Count; j++)
			{
				GameObject OBJ_neg9 = (GameObject)Instantiate(PREF_NegotiationSuggestionAddingObject, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
				OBJ_neg9.transform.parent = OBJ_NegAddingViewMyOffer.transform;
				OBJ_neg9.transform.localPosition = new Vector3(0, yAxis, 0);
				OBJ_neg9.transform.localScale = Vector3.one;

				int tempCode = Database.instance.arCountryData[negoData.listReceiverCode[i]].listMyColony[j];

				OBJ_neg9.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.GetItem("NegotiationObjectMessage3").Replace("@1", Database.instance.arCountryData[negoData.listReceiverCode[i]].countryName).Replace("@2", Database.instance.arCountryData[tempCode].countryName);
				Database.NegotiationOfferData tempNeg9 = new Database.NegotiationOfferData();
				tempNeg9.offerCode = 3;
				tempNeg9.masterCode = negoData.listReceiverCode[i];
				tempNeg9.countryCode = Database.instance.arCountryData[negoData.listReceiverCode[i]].listMyColony[j];
				tempNeg9.offerUID = StaticData.SHA.GenerateSHA256String(Random.Range(0.0f, 1.0f).ToString());

				OBJ_neg9.GetComponent<NegotiationSuggestionAddingObject>().offer = tempNeg9;

				

				yAxis -= 91;
			}
		}

		// One code 4 row per receiver that owns at least one artificial satellite.
		for (int i = 0; i < negoData.listReceiverCode.Count; i++)
		{	
			if (Database.instance.arCountryData[negoData.listReceiverCode[i]].listArtificialSatellite.Count > 0)
			{
				GameObject OBJ_neg12 = (GameObject)Instantiate(PREF_NegotiationSuggestionAddingObject, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
				OBJ_neg12.transform.parent = OBJ_NegAddingViewMyOffer.transform;
				OBJ_neg12.transform.localPosition = new Vector3(0, yAxis, 0);
				OBJ_neg12.transform.localScale = Vector3.one;
				OBJ_neg12.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.dicNegotiationName[4] + $"({Database.instance.arCountryData[negoData.listReceiverCode[i]].countryName})";
				Database.NegotiationOfferData tempNeg12 = new Database.NegotiationOfferData();
				tempNeg12.offerCode = 4;
				tempNeg12.countryCode = negoData.listReceiverCode[i];
				tempNeg12.masterCode = negoData.listReceiverCode[i];
				tempNeg12.offerUID = StaticData.SHA.GenerateSHA256String(Random.Range(0.0f, 1.0f).ToString());

				OBJ_neg12.GetComponent<NegotiationSuggestionAddingObject>().offer = tempNeg12;

				yAxis -= 91;
			}
		}

		// Code 7 rows for receivers whose nuclear program is Developed.
		for (int i = 0; i < negoData.listReceiverCode.Count; i++)
		{
			//NegotiationNuclearAbolishment
			if (Database.instance.arCountryData[negoData.listReceiverCode[i]].nuclearProgram.developmentStatus == Database.NuclearDevelopmentStatus.Developed)
			{
				GameObject OBJ_neg13 = (GameObject)Instantiate(PREF_NegotiationSuggestionAddingObject, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
				OBJ_neg13.transform.parent = OBJ_NegAddingViewMyOffer.transform;
				OBJ_neg13.transform.localPosition = new Vector3(0, yAxis, 0);
				OBJ_neg13.transform.localScale = Vector3.one;
				OBJ_neg13.transform.GetChild(0).GetComponent<UILabel>().text = LocalizationUI.dicNegotiationName[7] + $"({Database.instance.arCountryData[negoData.listReceiverCode[i]].countryName})";
				Database.NegotiationOfferData tempNeg13 = new Database.NegotiationOfferData();
				tempNeg13.offerCode = 7;
				tempNeg13.masterCode = negoData.listReceiverCode[i];
				tempNeg13.offerUID = StaticData.SHA.GenerateSHA256String(Random.Range(0.0f, 1.0f).ToString());
				tempNeg13.denuclearizationTarget = negoData.listReceiverCode[i];

				OBJ_neg13.GetComponent<NegotiationSuggestionAddingObject>().offer = tempNeg13;

				yAxis -= 91;
			}
		}


		

		// The lists of already added offers start empty each time the window opens.
		NGUITools.DestroyChildren(OBJ_NegotiationSuggestionAddedViewLeft.transform);
		NGUITools.DestroyChildren(OBJ_NegotiationSuggestionAddedViewRight.transform);

		// The window opens on the opponent's offers. The player's list is hidden until the view is
		// switched, which matches the tab highlight placed on the first tab earlier.
		OBJ_NegAddingViewOpponentOffer.SetActive(true);
		OBJ_NegAddingViewMyOffer.SetActive(false);

		// Each tab title is the country name followed by the localized
		// NegotiationSuggestionRightTab suffix; the opponent tab uses the first opponent.
		L_NegSugAddedListTabTitleOpponent.text =
			Database.instance.arCountryData[negoData.listOpponentCode[0]].countryName + GameManager.LocalizationUI.GetItem("NegotiationSuggestionRightTab");
		L_NegSugAddedListTabTitleMyCountry.text =
			Database.instance.arCountryData[Database.instance.myCountryCode].countryName + GameManager.LocalizationUI.GetItem("NegotiationSuggestionRightTab");
	}

	/// <summary>
	/// Undoes the pause set by OpenNegotiationSuggestionWindow and reactivates MCamera and
	/// OBJ_BasicUI.
	/// </summary>
	public void CloseNegotiationSuggestionWindow()
	{
		OBJ_NegotiationSuggestionWindow.SetActive(false);

		gameIsRunning = true;

		MCamera.gameObject.SetActive(true);
		OBJ_BasicUI.SetActive(true);
    }



	/// <summary>
	/// The fourth treaty list, Database.instance.listWorldTreaty[3], is used for both sides. A
	/// player in a treaty there may suggest only as its host, and then speaks for every member.
	/// </summary>
	private void SuggestNegotiation()
    {
		Database.NegotiationData negoData = new Database.NegotiationData();

		negoData.isMySuggestion = true;
		List<int> listOpponent = new List<int>();
		List<int> listReceiver = new List<int>();

		int hostTreatyIndex = 0;
		bool isInHostTreatyMember = false;

		// This loop has no break, so if the player appears in more than one treaty, the last one
		// in the list is used.
		for (int i = 0; i < Database.instance.listWorldTreaty[3].Count; i++)
		{
			if (Database.instance.listWorldTreaty[3][i].listTreatyMembers.Contains(Database.instance.myCountryCode))
			{
				hostTreatyIndex = i;
				isInHostTreatyMember = true;
			}
		}

		if (isInHostTreatyMember)
		{
			// A member that is not the host gets the CantSuggestNegotiationHostReason message, and
			// no window is opened.
			if(Database.instance.listWorldTreaty[3][hostTreatyIndex].hostCode != Database.instance.myCountryCode)
            {
				OpenWrongWindow(LocalizationUI.GetItem("CantSuggestNegotiationHostReason"));

				return;
            }

			// Copying the member list means later edits to negoData's list do not change the
			// treaty's own list.
			listReceiver = new List<int>(Database.instance.listWorldTreaty[3][hostTreatyIndex].listTreatyMembers);
		}
		else
        {
			listReceiver.Add(Database.instance.myCountryCode);
		}



		int enemyTreatyIndex = 0;
		bool isInEnemyTreatyMember = false;

		// This loop stops at the first treaty containing the selected country.
		for (int i = 0; i < Database.instance.listWorldTreaty[3].Count; i++)
		{
			if (Database.instance.listWorldTreaty[3][i].listTreatyMembers.Contains(Database.instance.selectedCountryCode))
			{
				enemyTreatyIndex = i;
				isInEnemyTreatyMember = true;

				break;
			}
		}

		if (isInEnemyTreatyMember)
		{
			// With a treaty, the opponent side is all of its members in list order; otherwise it
			// is only the selected country.
			listOpponent = new List<int>(Database.instance.listWorldTreaty[3][enemyTreatyIndex].listTreatyMembers);
		}
		else
        {
			listOpponent.Add(Database.instance.selectedCountryCode);
        }



		negoData.listOpponentCode = listOpponent;
		negoData.listReceiverCode = listReceiver;

		// The ID hashes a random value between 0 and Time.time, the seconds elapsed since startup.
		negoData.negotiationID = StaticData.SHA.GenerateSHA256String(Random.Range(0.0f, Time.time).ToString());

		// The group host is taken as the first opponent in the list: the first treaty member in
		// list order, which need not equal the treaty's hostCode, or the selected country.
		negoData.groupOpponentHostCode = listOpponent[0];

		// Passes true for isPlayerSuggestion because this path always starts from the player's own
		// suggestion.
		OpenNegotiationSuggestionWindow(negoData, true);
	}

	/// <summary>
	/// Marked Obsolete, so the compiler warns wherever it is called. Rows here are only created and
	/// positioned from the player's own country data, starting at y = 305 and moving 90 units down
	/// per row.
	/// </summary>
	[System.Obsolete]
	private void LoadNegotiationSelectableOffers(int negOptionCode)
	{
		
		// addCount gives the row index, so rows fall at 305, 215, 125, and so on.
		int addCount = 0;

		//전쟁 배상금 제안
		GameObject OBJ_adding = (GameObject)Instantiate(PREF_NegotiationSuggestionAddingObject, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
		// The reparation row takes slot 0.
		OBJ_adding.transform.localPosition = new Vector3(0, 305 + (addCount * -90), 0);
		addCount++;
		
		


		//식민지 병합
		for (int i = 0, iMax = Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Count;
			i < iMax; i++)
		{
			// One row for each of the player's colonies.
			GameObject OBJ_adding22 = (GameObject)Instantiate(PREF_NegotiationSuggestionAddingObject, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));

			NegotiationSuggestionAddingObject tempNegOffer = OBJ_adding22.GetComponent<NegotiationSuggestionAddingObject>();

			// Writes the code into the offer object that the prefab's component already holds, and
			// then reuses it as the key into StaticData.dicNegotiationData for the label.
			tempNegOffer.offer.offerCode = 3;
			
			// The label is the colony's country name followed by the offer's name in parentheses.
			OBJ_adding22.transform.GetChild(0).GetComponent<UILabel>().text =
				$"{Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony[i]].countryName}({StaticData.dicNegotiationData[tempNegOffer.offer.offerCode]})";
			OBJ_adding22.transform.localPosition = new Vector3(0, 305 + (addCount * -90), 0);
			addCount++;
		}


		//도시 병합
		for (int i = 0, iMax = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Count;
			i < iMax; i++)
		{	
			// One row for each country merged into the player's country.
			GameObject OBJ_adding22 = (GameObject)Instantiate(PREF_NegotiationSuggestionAddingObject, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));

			NegotiationSuggestionAddingObject tempNegOffer = OBJ_adding22.GetComponent<NegotiationSuggestionAddingObject>();

			// Merged countries use code 2, the same as in OpenNegotiationSuggestionWindow.
			tempNegOffer.offer.offerCode = 2;
			
			OBJ_adding22.transform.GetChild(0).GetComponent<UILabel>().text =
				$"{Database.instance.arCountryData[Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry[i]].countryName}({StaticData.dicNegotiationData[tempNegOffer.offer.offerCode]})";
			OBJ_adding22.transform.localPosition = new Vector3(0, 305 + (addCount * -90), 0);
			addCount++;
		}

		


		//인공위성 파괴
		if (Database.instance.arCountryData[Database.instance.myCountryCode].listArtificialSatellite.Count > 0)
		{
			// A single satellite row, added only when the player's country has at least one
			// artificial satellite.
			GameObject OBJ_adding23 = (GameObject)Instantiate(PREF_NegotiationSuggestionAddingObject, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
			OBJ_adding23.transform.localPosition = new Vector3(0, 305 + (addCount * -90), 0);
			addCount++;
		}
    }

}

/*
 * Sets up and runs the space and negotiation parts of GameManager's interface. Each Init method
 * finds scene objects by name, caches them in fields, fills fixed labels from LocalizationUI and
 * then hides its window; the Open and Close methods later only swap text and toggle visibility.
 * Satellites use one pivot per country code 0..122, each with a launch ("start") child and an
 * orbit ("loop") child. AddLaunchSatellite queues launches, the AutoLaunchSatellite coroutine
 * plays them one at a time, StartSatelliteLoop swaps launch for orbit, and AutoSatelliteLifetime
 * expires old satellites. Incoming negotiations pause the game through gameIsRunning, which the
 * coroutines here wait on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GameManager : MonoBehaviour {

	//Space
	#region Space Part
	private void	InitMissileProgressStatusGroup()	{
		// GameObject.Find only returns active objects, so the five entries are cached while the
		// group is still shown and only hidden at the end. OBJ_MPS, L_MPSName and SL_MPS need at
		// least five slots or the loop throws.
		OBJ_MissileProgressStatusGroup	=	GameObject.Find("MissileProgressStatusGroup");
		for (int i=0;i<5;i++){
			OBJ_MPS[i]		=	GameObject.Find("MissileProgressStatus"+i.ToString());
			// The label and the slider are both read from the same "MPSBar" child.
			L_MPSName[i]	=	OBJ_MPS[i].transform.Find("MPSBar").GetComponent<UILabel>();
			SL_MPS[i]		=	OBJ_MPS[i].transform.Find("MPSBar").GetComponent<UISlider>();
		}
		OBJ_MissileProgressStatusGroup.SetActive(false);
	}

	private	void	InitSpaceLeaderGroup()	{
		OBJ_SpaceLeaderGroup	=	GameObject.Find("SpaceLeaderBoardGroup");
		for (int i=0;i<5;i++){
			// Entries are found by index suffix, "SpaceLeader0" to "SpaceLeader4", so the scene
			// must keep that naming.
			OBJ_SLG[i]						=	GameObject.Find("SpaceLeader"+i.ToString());
			L_SpaceLeaderName[i]			=	OBJ_SLG[i].transform.Find("SpaceLeaderName").GetComponent<UILabel>();
			SL_SpaceLeader[i]				=	OBJ_SLG[i].transform.Find("SpaceLeaderBar").GetComponent<UISlider>();
		}
		OBJ_SpaceLeaderGroup.SetActive(false);
	}

	private	void	InitVictoryWindow(){
		OBJ_VictoryWindow	=	GameObject.Find("VictoryWindow");
		L_VictoryText		=	GameObject.Find("VictoryLabel").GetComponent<UILabel>();
		// Button captions are set once here, so a language change after init does not reach them.
		GameObject.Find("VictoryContinueButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("VictoryContinueButton");
		GameObject.Find("VictoryLobbyButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("VictoryToLobbyButton");
		OBJ_VictoryWindow.SetActive(false);
	}

	private	void	OpenVictoryWindow(string reason){
		// The reason text is written before the window is shown, so it never appears with stale
		// text.
		L_VictoryText.text				=	reason;
		OBJ_VictoryWindow.SetActive(true);
	}

	private	void	CloseVictoryWindow(){
		OBJ_VictoryWindow.SetActive(false);

	}

	private	void	InitLoseWindow(){
		OBJ_LoseWindow		=	GameObject.Find("LoseWindow");
		L_LoseText			=	GameObject.Find("LoseLabel").GetComponent<UILabel>();
		GameObject.Find("LoseLobbyButtonLabel").GetComponent<UILabel>().text	=	LocalizationUI.GetItem("LoseToLobbyButton");
		OBJ_LoseWindow.SetActive(false);
	}

	private	void	OpenLoseWindow(string reason)	{
		L_LoseText.text				=	reason;
		OBJ_LoseWindow.SetActive(true);
	}

	private	void	CloseLoseWindow()	{
		OBJ_LoseWindow.SetActive(false);
	}

	private	void	InitPhaseOutWindow(){
		OBJ_PhaseOutWindow	=	GameObject.Find("PhaseOutWindow");
		OBJ_PhaeOutBack		=	GameObject.Find("PhaseOutBack");
		OBJ_PhaseOutWindow.SetActive(false);
	}

	private	void	PhaseOut(float t){
		// The zero-duration call snaps the back object to fully transparent, so the fade to alpha
		// 1 over t seconds always starts from 0.
		TweenAlpha.Begin(OBJ_PhaeOutBack, 0f, 0f, 0f);
		TweenAlpha.Begin(OBJ_PhaeOutBack, t, 1f, 0f);
	}

	private	void	PhaseIn(float t){
		// Both calls aim at alpha 0, so the back object fades out over t seconds.
		TweenAlpha.Begin(OBJ_PhaeOutBack, 1f, 0f, 0f);
		TweenAlpha.Begin(OBJ_PhaeOutBack, t, 0f, 0f);
	}

	private void	InitSatellites(){
		GameObject	folderSatellite	=	GameObject.Find("SatelliteFolder");
		// Each array gets one slot per country code, 0 to 122; tsCountryOnEarth must also hold 123
		// entries for the loop below.
		System.Array.Resize<GameObject>(ref OBJ_SatellitePivot, 123);
		System.Array.Resize<GameObject>(ref OBJ_SatelliteStart, 123);
		System.Array.Resize<GameObject>(ref OBJ_SatelliteLoop, 123);
		System.Array.Resize<SatelliteScript>(ref satelliteScript, 123);

		for (int i=0;i<123;i++){
			OBJ_SatellitePivot[i]	=	new GameObject();
			OBJ_SatellitePivot[i].name	=	"SatellitePivot"+i.ToString();
			// The pivot is the country's visibility switch: hiding it hides both the launch and
			// orbit children at once.
			OBJ_SatellitePivot[i].AddComponent<SatelliteScript>();
			OBJ_SatellitePivot[i].transform.parent	=	folderSatellite.transform;
			OBJ_SatellitePivot[i].transform.localScale	=	Vector3.one;
			OBJ_SatellitePivot[i].transform.localPosition	=	Vector3.zero;
			satelliteScript[i]		=	OBJ_SatellitePivot[i].GetComponent<SatelliteScript>();
			OBJ_SatelliteStart[i]	=	Instantiate(PREF_SatelliteStart, Vector3.zero, Quaternion.Euler(Vector3.zero));
			OBJ_SatelliteStart[i].transform.parent	=	OBJ_SatellitePivot[i].transform;
			// The launch object carries its own country code so its script can identify which
			// satellite it belongs to.
			OBJ_SatelliteStart[i].GetComponent<SatelliteStartScript>().countryCode	=	i;
			OBJ_SatelliteLoop[i]	=	Instantiate(PREF_SatelliteLoop, Vector3.zero, Quaternion.Euler(Vector3.zero));
			OBJ_SatelliteLoop[i].transform.parent	=	OBJ_SatellitePivot[i].transform;
			OBJ_SatelliteLoop[i].SetActive(false);

			OBJ_SatelliteStart[i].transform.LookAt(tsCountryOnEarth[i].position);
			// The start object is placed 6.388 units along the pivot's local forward axis.
			// Rotating the pivot toward the country afterwards carries it to that point on the
			// line toward the country.
			OBJ_SatelliteStart[i].transform.localPosition	=	new Vector3(0f, 0f, 6.388f);
			OBJ_SatelliteStart[i].transform.localRotation	=	Quaternion.Euler(90f, 0f, 0f);
			OBJ_SatellitePivot[i].transform.LookAt(tsCountryOnEarth[i].position);
			// This must follow the pivot's LookAt, because the orbit object copies the start
			// object's world position after the rotation has moved it.
			OBJ_SatelliteLoop[i].transform.position			=	OBJ_SatelliteStart[i].transform.position;
			OBJ_SatelliteLoop[i].transform.localRotation	=	Quaternion.Euler(90f, 0f, 0f);
			OBJ_SatelliteStart[i].SetActive(false);
			OBJ_SatelliteLoop[i].SetActive(true);
			// Every satellite begins hidden; ShowSatelliteSpace or a launch turns a pivot on.
			OBJ_SatellitePivot[i].SetActive(false);
		}
	}

	private	void AddLaunchSatellite(int countryCode, Database.ArtificialSatellite satelliteData){
		// The news item is filed under the player's country. The launch itself is later driven by
		// the queued entry's ownerCode.
		AddNews(Database.instance.myCountryCode, LocalizationUI.GetItem("SatelliteLaunchNews"));
		listArtificialSatellitePlan.Add(satelliteData);
	}

	/// <summary>
	/// The queue is consumed first in, first out, one entry per pass. Each pass waits 1.5 s, then
	/// for the game to run, then another 1.5 s, so launches are at least 3 s apart.
	/// </summary>
	private	IEnumerator AutoLaunchSatellite(){
		WaitForSeconds waitBit	=	new WaitForSeconds(1.5f);
		while (true){
			yield return waitBit;
			yield return new WaitUntil(()=>gameIsRunning == true);
			yield return waitBit;
			if (listArtificialSatellitePlan.Count > 0){
				// The launch is animated only while the player's own country is the one being
				// viewed. Otherwise the entry is still dropped below without any visual.
				if (Database.instance.selectedCountryCode == Database.instance.myCountryCode){
					PlayLaunchingEngineSound();
					OBJ_SatelliteLoop[listArtificialSatellitePlan[0].ownerCode].SetActive(false);
					// The launch aims at the first child of the country's "CenterGroup" rather
					// than at the country transform used during init.
					var newPos = tsCountryOnEarth[listArtificialSatellitePlan[0].ownerCode].transform.Find("CenterGroup").GetChild(0).position;
					OBJ_SatellitePivot[listArtificialSatellitePlan[0].ownerCode].transform.LookAt(newPos);
					OBJ_SatelliteStart[listArtificialSatellitePlan[0].ownerCode].transform.LookAt(newPos);
					// The pivot is already aimed, so this local offset puts the launch object
					// 6.388 units toward newPos, the same placement as in InitSatellites.
					OBJ_SatelliteStart[listArtificialSatellitePlan[0].ownerCode].transform.localPosition	=	new Vector3(0f, 0f, 6.388f);
					OBJ_SatelliteStart[listArtificialSatellitePlan[0].ownerCode].transform.localRotation	=	Quaternion.Euler(90f, 0f, 0f);
					OBJ_SatelliteStart[listArtificialSatellitePlan[0].ownerCode].SetActive(true);
					OBJ_SatellitePivot[listArtificialSatellitePlan[0].ownerCode].GetComponent<SatelliteScript>().isLaunching	=	true;
					OBJ_SatellitePivot[listArtificialSatellitePlan[0].ownerCode].SetActive(true);
				}
				listArtificialSatellitePlan.RemoveAt(0);
			}
		}
	}

	/// <summary>
	/// For the player's country, the orbit object takes the launch object's final pose, so the
	/// orbit continues from where the launch ended. For other countries, the whole pivot is hidden.
	/// </summary>
	public	void	StartSatelliteLoop(int countryCode){
		OBJ_SatelliteStart[countryCode].SetActive(false);
		if (countryCode == Database.instance.myCountryCode){
			OBJ_SatelliteLoop[countryCode].transform.position	=	OBJ_SatelliteStart[countryCode].transform.position;
			OBJ_SatelliteLoop[countryCode].transform.localRotation	=	OBJ_SatelliteStart[countryCode].transform.localRotation;
			OBJ_SatelliteLoop[countryCode].SetActive(true);
		}
		else{
			OBJ_SatelliteStart[countryCode].SetActive(false);
			OBJ_SatelliteLoop[countryCode].SetActive(true);
			OBJ_SatellitePivot[countryCode].SetActive(false);
		}
	}

	public	void	ShowSatelliteSpace(int countryCode){
		// Every pivot is hidden first, so at most one country's satellite is visible after the
		// call.
		for (int i=0;i<OBJ_SatellitePivot.Length;i++)
			OBJ_SatellitePivot[i].SetActive(false);
		if (countryCode == Database.instance.myCountryCode)	{
			if (Database.instance.arCountryData[Database.instance.myCountryCode].listArtificialSatellite.Count > 0){
				// Both branches show the orbit object and its pivot; a launch object still showing
				// is hidden so only the orbit remains.
				if (OBJ_SatelliteStart[countryCode].activeSelf){
					OBJ_SatelliteLoop[countryCode].SetActive(true);
					OBJ_SatellitePivot[countryCode].SetActive(true);
					OBJ_SatelliteStart[countryCode].SetActive(false);
				}
				else{
					OBJ_SatelliteLoop[countryCode].SetActive(true);
					OBJ_SatellitePivot[countryCode].SetActive(true);
				}
			}
		}
		else{
			if (Database.instance.arCountryData[countryCode].listArtificialSatellite.Count > 0){
				// Merged and colony countries never show a satellite, even if their list is not
				// empty.
				if (Database.instance.arCountryData[countryCode].countryStatusItself == Database.CountryStatusItself.Merged
					|| Database.instance.arCountryData[countryCode].countryStatusItself == Database.CountryStatusItself.Colony){
					return;
				}
				else{
					OBJ_SatellitePivot[countryCode].SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// One country is checked per step of at least 0.02 s, plus any paused time, so a full sweep of
	/// all 123 codes takes at least about 2.46 s before starting again at 0.
	/// </summary>
	private	IEnumerator AutoSatelliteLifetime(){
		WaitForSeconds waitBit1	=	new WaitForSeconds(0.02f);


		while (true){
			int	countryCode	=	0;
			while (countryCode < 123){
				yield return waitBit1;
				yield return new WaitUntil(()=>gameIsRunning == true);
				if (Database.instance.arCountryData[countryCode].listArtificialSatellite.Count > 0){
					for (int i=0;i<Database.instance.arCountryData[countryCode].listArtificialSatellite.Count;i++){
						Database.ArtificialSatellite	ad	=	Database.instance.arCountryData[countryCode].listArtificialSatellite[i];
						// A satellite expires once its launch day plus lifetime is below
						// daySinceStart. For example, launched on day 10 with a 30-day lifetime,
						// it is removed from day 41.
						if (ad.theDayLaunched + ad.lifetime_days < daySinceStart){
							Database.instance.arCountryData[countryCode].listArtificialSatellite.RemoveAt(i);
							OBJ_SatellitePivot[countryCode].SetActive(false);
							// "@1" in the localized message is replaced with the owning country's
							// name.
							AddNews(countryCode, LocalizationUI.GetItem("SatelliteDisposedMessage").Replace("@1", Database.instance.arCountryData[countryCode].countryName));
						}
					}
				}
				countryCode ++;
			}
		}
	}
	#endregion

	
	//Negotiation

	private	void	InitReceivingNegotiationWindow()	{
		OBJ_ReceivingNegotiationWindow	=	GameObject.Find("ReceivingNegotiationWindow");
		S_RNegFlag						=	GameObject.Find("NegFlag").GetComponent<UISprite>();
		L_RNegText						=	GameObject.Find("NegText").GetComponent<UILabel>();
		OBJ_RNegOppositorOfferView		=	GameObject.Find("NOOView");
		OBJ_RNegMyOfferView				=	GameObject.Find("NMOView");
		OBJ_ReceivingNegotiationWindow.SetActive(false);
	}

	public	void	OpenReceivingNegotitationWindow(Database.NegotiationData data){
		// Firing OnCloseWindowEvent2 first closes windows that subscribed to it, such as the
		// negotiation popup.
		OnCloseWindowEvent2();
		// Clearing gameIsRunning holds every coroutine here at its WaitUntil until play resumes.
		gameIsRunning	=	false;
		CloseCountryInformationWindow();
		MCamera.gameObject.SetActive(false);
		OBJ_BasicUI.SetActive(false);
		OBJ_ReceivingNegotiationWindow.SetActive(true);
		OBJ_ReceivingNegotiationWindow.GetComponent<NegotiationPopupPanel>().thisNegotiationData = data;
		// Only the first opponent in listOpponentCode is shown, and its code doubles as the flag
		// sprite name.
		S_RNegFlag.spriteName			=	data.listOpponentCode[0].ToString();
		string	tmp	=	string.Empty;
		tmp	+=	LocalizationUI.GetItem("NegotiationTitle") + "\n";
		tmp	+=	LocalizationUI.GetItem("NegotiationOpponentCountry")+" : "+Database.instance.arCountryData[data.listOpponentCode[0]].countryName + "\n";
		// The friendship figure is the sum of both directions. For example, 20 from the opponent
		// and -5 from the player shows 15.
		tmp	+=	LocalizationUI.GetItem("CurrentFriendship") + " : " + (Database.instance.arCountryData[data.listOpponentCode[0]].friendship[Database.instance.myCountryCode] + Database.instance.arCountryData[Database.instance.myCountryCode].friendship[data.listOpponentCode[0]]).ToString() + "\n";
		tmp	+=	LocalizationUI.GetItem("NegotiationLeaderMessage") + "\n";
		L_RNegText.text					=	tmp;

		// Rows from the previous negotiation are destroyed before the new ones are built.
		NGUITools.DestroyChildren(OBJ_RNegMyOfferView.transform);
		NGUITools.DestroyChildren(OBJ_RNegOppositorOfferView.transform);
		for (int i=0;i<data.listReceiverOffers.Count;i++){
			GameObject	labelTemp	=	Instantiate(PREF_RNegLabel, Vector3.zero, Quaternion.Euler(Vector3.zero));
			labelTemp.transform.parent		=	OBJ_RNegMyOfferView.transform;
			// Offers the receiver gives go in the player's view, looked up by offerCode; a code
			// missing from dicNegotiationData throws.
			labelTemp.GetComponent<UILabel>().text	=	StaticData.dicNegotiationData[data.listReceiverOffers[i].offerCode];
			labelTemp.transform.localScale	=	Vector3.one;
			// Rows stack 65 units apart from y = 150: 150, 85, 20 and so on.
			labelTemp.transform.localPosition	=	new Vector3(0f, 150f-65f*i, 0f);
		}
		for (int i=0;i<data.listRequesterOffers.Count;i++){
			GameObject	labelTemp	=	Instantiate(PREF_RNegLabel, Vector3.zero, Quaternion.Euler(Vector3.zero));
			labelTemp.transform.parent		=	OBJ_RNegOppositorOfferView.transform;
			labelTemp.GetComponent<UILabel>().text	=	StaticData.dicNegotiationData[data.listRequesterOffers[i].offerCode];
			labelTemp.transform.localScale	=	Vector3.one;
			labelTemp.transform.localPosition	=	new Vector3(0f, 150f-65f*i, 0f);
		}
	}

	public	void	CloseReceivingNegotiationWindow(Database.NegotiationData data){
		OBJ_ReceivingNegotiationWindow.SetActive(false);
		// Refusing costs 10 friendship in each direction, so the combined figure shown in the
		// window drops by 20.
		Database.instance.arCountryData[data.listOpponentCode[0]].friendship[Database.instance.myCountryCode]	-=	10;
		Database.instance.arCountryData[Database.instance.myCountryCode].friendship[data.listOpponentCode[0]]	-=	10;
		AddNews(data.listOpponentCode[0], LocalizationUI.GetItem("NegotiationRefuseMessage").Replace("@1", Database.instance.arCountryData[data.listOpponentCode[0]].countryName));
	}

	private void	InitNegotiationPopupPanel(){
		OBJ_NegotiationPopupPanel	=	GameObject.Find("NegotiationPopupPanel");
		L_NegPopCountryName			=	GameObject.Find("NPName").GetComponent<UILabel>();
		L_NegPopText				=	GameObject.Find("NPText").GetComponent<UILabel>();
		S_NegPopFlag				=	GameObject.Find("NPFlag").GetComponent<UISprite>();
		OBJ_NegotiationPopupPanel.SetActive(false);
	}

	private void OpenNegotiationPopupPanel(Database.NegotiationData nd){
		// The subscription lets OpenReceivingNegotitationWindow close this popup through
		// OnCloseWindowEvent2.
		OnCloseWindowEvent2	+=	CloseNegotiationPopupPanel;
		OBJ_NegotiationPopupPanel.SetActive(true);
		OBJ_NegotiationPopupPanel.transform.localPosition	=	new Vector3(0f, 0f, 0f);
		Debug.Log("opponent0 : "+ nd.listOpponentCode[0].ToString());
		L_NegPopCountryName.text									=	Database.instance.arCountryData[nd.listOpponentCode[0]].countryName;
		S_NegPopFlag.spriteName										=	nd.listOpponentCode[0].ToString();
		// The countdown runs as a coroutine that stops on its own when time runs out or the panel
		// is hidden.
		StartCoroutine(AutoNegPop(nd));
	}

	public	void	CloseNegotiationPopupPanel(){
		OBJ_NegotiationPopupPanel.SetActive(false);
	}

	/// <summary>
	/// Each tick shows the remaining count, then decrements it, then waits five 0.2 s steps, each
	/// gated on gameIsRunning, so one unit is about one second of running time. Starting at 3, it
	/// shows 3, 2 and 1, and times out after the third wait.
	/// </summary>
	private	IEnumerator AutoNegPop(Database.NegotiationData nd){
		WaitForSeconds waitPointTwo	=	new WaitForSeconds(0.2f);
		while (nd.remainningTime > 0 && OBJ_NegotiationPopupPanel.activeSelf){
			// The static negData is refreshed every tick, so the popup button acts on this
			// negotiation.
			NegotiationPopupButton.negData	=	nd;
			L_NegPopText.text	=	LocalizationUI.GetItem("NegotiatitonPopupText").Replace("@1", nd.remainningTime.ToString());
			nd.remainningTime	--;
			for (int i=0;i<5;i++){
				yield return waitPointTwo;
				yield return new WaitUntil(()=>gameIsRunning == true);				
			}
			if (nd.remainningTime <= 0){
				// If the suggestion window is already open, the expired negotiation is only
				// dropped from listNegotiations. Otherwise, the suggestion window is opened for it
				// first, with false, and then it is dropped.
				if (OBJ_NegotiationSuggestionWindow.activeSelf){
					for (int i=0;i<listNegotiations.Count;i++){
						if (listNegotiations[i].negotiationID == nd.negotiationID){
							listNegotiations.RemoveAt(i);
						}
					}
					yield break;
				}
				else{
					OpenNegotiationSuggestionWindow(nd, false);
					for (int i=0;i<listNegotiations.Count;i++){
						if (listNegotiations[i].negotiationID == nd.negotiationID){
							listNegotiations.RemoveAt(i);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Every object is looked up before the window and the reparation popup are hidden, because
	/// Find cannot reach inactive objects.
	/// </summary>
	private	void	InitNegotiationSuggestionWindow(){
		OBJ_NegotiationSuggestionWindow					=	GameObject.Find("NegotiationSuggestionWindow");
		GameObject.Find("NegotiationSuggestionTitle").GetComponent<UILabel>().text	=	LocalizationUI.GetItem("NegotiationTitle");
		GameObject.Find("NegSugProfileTopTitle").GetComponent<UILabel>().text		=	LocalizationUI.GetItem("NegotiationOpponentCountry");
		GameObject.Find("NegSugAddTopTitle").GetComponent<UILabel>().text			=	LocalizationUI.GetItem("NegotiationAvailableOffersTop");
		// Both offer list titles use the same localization key.
		GameObject.Find("NegSugOpponentOfferTitle").GetComponent<UILabel>().text	=	LocalizationUI.GetItem("NegotiationAvailableOffersTop");
		GameObject.Find("NegSuggestResetButtonLabel").GetComponent<UILabel>().text	=	LocalizationUI.GetItem("Reset");
		GameObject.Find("NegSuggestButtoLabel").GetComponent<UILabel>().text		=	LocalizationUI.GetItem("Suggest");
		GameObject.Find("NegSuggestCancelButtonLabel").GetComponent<UILabel>().text	=	LocalizationUI.GetItem("Cancel");
		L_NegSuccessRate							=	GameObject.Find("NegSucSuccessRateLabel").GetComponent<UILabel>();
		// The success rate starts at "0 %" and the reparation value starts empty until a
		// negotiation fills them in.
		L_NegSuccessRate.text						=	"0 %";
		GameObject.Find("NegSucSuccessRateTitleLabel").GetComponent<UILabel>().text	=	LocalizationUI.GetItem("CommonSuccessRate");
		OBJ_NegSugProfileView							=	GameObject.Find("NegSugProfileView");
		L_NegSugprofileOpponentUnionName				=	GameObject.Find("NegSugProfileUnionName").GetComponent<UILabel>();
		S_NegOpponentFlagTab							=	GameObject.Find("NegSugTabOpponentFlag").GetComponent<UISprite>();
		S_NegMyFlagTab									=	GameObject.Find("NegSugTabMyCountryFlag").GetComponent<UISprite>();
		L_NegOpponentNameTab							=	GameObject.Find("NegSugTabOpponentName").GetComponent<UILabel>();
		l_NegMyCountryNameTab							=	GameObject.Find("NegSugTabMyCountryName").GetComponent<UILabel>();
		OBJ_NegAddingViewOpponentOffer					=	GameObject.Find("NegSugSelectableViewOpponent");
		OBJ_NegAddingViewMyOffer						=	GameObject.Find("NegSugSelectableViewPlayer");
		OBJ_NegotiationSuggestionCentralTabHighlight	=	GameObject.Find("NegSugTabHighlight");
		L_NegSugAddedListTabTitleOpponent				=	GameObject.Find("NegSugAddedListTabTitleOpponent").GetComponent<UILabel>();
		L_NegSugAddedListTabTitleMyCountry				=	GameObject.Find("NegSugAddedListTabTitleMyCountry").GetComponent<UILabel>();
		OBJ_NegotiationSuggestionAddedViewLeft			=	GameObject.Find("NegSugAddedOpponentOfferView");
		OBJ_NegotiationSuggestionAddedViewRight			=	GameObject.Find("NegSugAddedPlayerOfferView");

		GameObject.Find("ReparationDoneLabel").GetComponent<UILabel>().text	=	LocalizationUI.GetItem("CommonDone");
		GameObject.Find("ReparationCancelLabel").GetComponent<UILabel>().text	=	LocalizationUI.GetItem("Cancel");
		OBJ_NegSugReparationWindow	=	GameObject.Find("NegReparationPopupTool");
		L_NegSugReparationSettingValue	=	GameObject.Find("NegReparationRateLabel").GetComponent<UILabel>();
		L_NegSugReparationSettingValue.text	=	string.Empty;
		OBJ_NegSugReparationWindow.SetActive(false);
		OBJ_NegotiationSuggestionWindow.SetActive(false);
	}
}

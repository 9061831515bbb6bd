/*
 * Handles the missile launch count and the launch button for attacks from the player's mainland or
 * from an overseas base, inside the GameManager partial class that also declares many UI and
 * game-state fields. launchingCount is the shared state: the input-field handlers and arrow
 * buttons adjust it, and LaunchButtonClicked checks it against the chosen target and the available
 * stock before firing. Launches of up to five fire at once; larger counts fire five and queue the
 * rest as SerialAttackData entries, which the cancel methods remove while trimming the cooldown to
 * its current cycle. selectedAttackLocationCode picks the branch: the player's own code means
 * mainland stock and attackCooldownTimer, any other code means that country's overseas base and
 * its listOverseasCooltime entry. A mainland nuclear launch also turns every country whose status
 * is neither Colony nor None into an enemy, and triggers retaliation from nuclear powers that are
 * in range.
 */
using System.Collections;
using System.Collections.Generic;
using CustomStructure;
using static Database;
using UnityEngine;


public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Shared by the input handlers, the arrow buttons and LaunchButtonClicked. Most paths keep it
    /// at 1 or more, but AttackInputChanged and the overseas arrow clamp can leave it at 0, and the
    /// launch button refuses any value below 1.
    /// </summary>
    int launchingCount = 1; // 발사 수량
    /// <summary>
    /// Written only when a launch of six or more starts a serial attack, and holds
    /// selectedAttackLocationCode at that moment.
    /// </summary>
    int lastAttackBaseCode = -1;    // UI 갱신 등을 위하여 마지막에 선택했던 기지의 코드
    // 진행 중인 연사 데이터 리스트
    List<SerialAttackData> listSerialAttackData = new List<SerialAttackData>();
    // 미사일 발사 날짜 별 주가 변동 (상승)
    List<StockPriceDirection> listStockMarketUpwards = new List<StockPriceDirection>();
    // 미사일 발사 날짜  별 주가 변동 (하락)
    List<StockPriceDirection> listStockMarketDownwards = new List<StockPriceDirection>();
    List<Vector3[]> listCountryVertices_ByCode = new List<Vector3[]>();
    public List<GameObject> listEffectGo = new List<GameObject>();
    public List<GameObject> listExplosionMissile = new List<GameObject>();
    public List<GameObject> listCrater = new List<GameObject>();
    public List<GameObject> listNuclearExplosion = new List<GameObject>();
    public List<GameObject> listMDExplosion = new List<GameObject>();
    public List<GameObject> listOccupationEffect = new List<GameObject>();
    public bool gameIsRunning = true;
    /// <summary>
    /// Arrays of five widgets for the mainland attack slots; the Overseas arrays below hold two
    /// each.
    /// </summary>
    UITexture[] T_ATSlotImage = new UITexture[5];
    UILabel[] L_ATSlotNumber = new UILabel[5];
    UILabel[] L_ATSlotMissileName = new UILabel[5];
    UILabel[] L_ATSlotAttackNum = new UILabel[5];
    UILabel[] L_ATSlotRangeNum = new UILabel[5];
    UILabel[] L_ATSlotSpeedNum = new UILabel[5];
    UILabel[] L_ATSlotCount = new UILabel[5];
    UISprite[] S_ATSlotMissile = new UISprite[5];
    GameObject[] OBJ_ATSlotRadIcon = new GameObject[5];
    UITexture[] T_ATSlotImageOverseas = new UITexture[2];
    UILabel[] L_ATSlotNumberOverseas = new UILabel[2];
    UILabel[] L_ATSlotMissileNameOverseas = new UILabel[2];
    UILabel[] L_ATSlotAttackNumOverseas = new UILabel[2];
    UILabel[] L_ATSlotRangeNumOverseas = new UILabel[2];
    UILabel[] L_ATSlotSpeedNumOverseas = new UILabel[2];
    UILabel[] L_ATSlotCountOverseas = new UILabel[2];
    UISprite[] S_ATSlotMissileOverseas = new UISprite[2];
    GameObject[] OBJ_ATSlotRadIconOverseas = new GameObject[2];
    ATSlot[] AttackSlotScript = new ATSlot[5];
    ATSlotOverseas[] AttackSlotScriptOverseas = new ATSlotOverseas[2];
    /// <summary>
    /// Holds one cooldown entry per overseas base, matched by countryCode. LaunchButtonClicked adds
    /// an entry when a base fires six or more, and SerialAttackCancel_Overseas trims its time.
    /// </summary>
    List<OverseasCooltimeStructure> listOverseasCooltime = new List<OverseasCooltimeStructure>();
    int viewingSlotPage = 1;
    int viewingSlotPageOverseas = 1;
    List<int> listCountryCodeColorBack = new List<int>();
    /// <summary>
    /// Holds the source of the launch. The player's own country code selects the mainland branch,
    /// and any other code names the country hosting the overseas base. Both cancel methods and the
    /// launch code branch on it.
    /// </summary>
    int selectedAttackLocationCode = -1;
    int tempSelectedAttackLocationCode = -1;
    int militaryOrderChage_SelectedOrderNumber = -1;
    Queue<NewsData> queueNewsLog = new Queue<NewsData>();
    Queue<NewsData> queueNewsStandby = new Queue<NewsData>();
    List<NewsData> listWorldNewsLogForSummary = new List<NewsData>();
    List<NewsData> listDomesticNewsLogForSummary = new List<NewsData>();
    List<ReparationPaymentData> listReparationData = new List<ReparationPaymentData>();
    List<IntelligenceData> listIntelligenceData = new List<IntelligenceData>();
    List<IntelligenceStabilityRecovery> listIntelligenceStabilityRecovery = new List<IntelligenceStabilityRecovery>();
    List<IntelligenceColonySeller> listIntelligenceColonySeller = new List<IntelligenceColonySeller>();
    int currentIntelligenceDataIndex = -1;
    List<bool> listNegotiationRecords = new List<bool>();
    /// <summary>
    /// Sized 123, the same count of country codes that the loops in LaunchButtonClicked walk.
    /// </summary>
    bool[] nuclearAttacker = new bool[123];
    public GameObject[] OBJ_MissileManagementObject = new GameObject[20];
    public GameObject[] OBJ_MissileManagementObjectClosed = new GameObject[20];
    public GameObject[] OBJ_MMHighlight_Frame = new GameObject[20];
    public GameObject[] OBJ_MMHighlight_Left = new GameObject[20];
    public GameObject[] OBJ_MMHighlight_Right = new GameObject[20];
    GameObject[] OBJ_DesignGroupObject = new GameObject[20];
    GameObject[] OBJ_DesignGroupObjectNew = new GameObject[20];
    GameObject[] OBJ_DesignGroupObjectClosed = new GameObject[20];
    GameObject[] OBJ_DesignGroupObjectHighlight = new GameObject[20];
    GameObject[] OBJ_DesignGroupObjectEmpty = new GameObject[20];
    public int designSelectedOrderIndex = -1;
    public string designSelectedOrderUiqueID = string.Empty;
    public int temporarySelectedPartCode = -1;
    int selectedTabCode = 100;
    public Dictionary<int, bool> dicTechActivation = new Dictionary<int, bool>();
    string tempDisposingSatelliteUID = string.Empty;
    List<GameObject> listLangUseGroup = new List<GameObject>();
    DomesticLawGroup[] DomesticLawGroupScript = new DomesticLawGroup[32];
    Color32 FontColorAutoLawRed = new Color32(255, 0, 0, 255);
    Color32 FontColorAutoLawBlue = new Color32(37, 135, 208, 255);
    CountryDetailBudgetGroup[] CDBG = new CountryDetailBudgetGroup[7];
    UISlider[] SL_ShareSlider = new UISlider[7];
    UILabel[] L_BudgetShare = new UILabel[7];
    UILabel[] L_BudgetLegendShare = new UILabel[7];
    UILabel[] L_CountryDetailCountryName = new UILabel[123];
    UILabel[] L_CountryDetailDetail = new UILabel[20];
    Color32 FontColorCountryDetailDeactivated = new Color32(63, 63, 63, 255);
    GameObject[] OBJ_CountryDetailCountryGroupC = new GameObject[123];
    GameObject[] OBJ_TreatyConcludedGroup = new GameObject[123];
    UILabel[] L_TreatyConcludedName = new UILabel[123];
    UILabel[] L_TreatyJoinedCountryGroup = new UILabel[123];
    GameObject[] OBJ_TreatyJoinedCountryGroup = new GameObject[123];
    UISprite[] S_TreatyJoinedCountryFlag = new UISprite[123];
    UILabel[] L_TreatyJoinedCountryName = new UILabel[123];
    GameObject[] OBJ_TreatySuggestGroup = new GameObject[123];
    UISprite[] S_TreatySuggestFlag = new UISprite[123];
    UILabel[] L_TreatySuggestName = new UILabel[123];
    GameObject[] OBJ_TreatyExitConcludedGroup = new GameObject[123];
    UILabel[] L_TreatyExitConName = new UILabel[123];
    UILabel[] L_TreatyExitConNum = new UILabel[123];
    GameObject[] OBJ_TreatyExitCountryGroup = new GameObject[123];
    UISprite[] S_TreatyExitCountryFlag = new UISprite[123];
    UILabel[] L_TreatyExitCountyName = new UILabel[123];
    GameObject[] OBJ_TreatyCategoryButton = new GameObject[7];
    UILabel[] L_TreatyCateStatus = new UILabel[7];
    List<int> listTreatySelectedMembers = new List<int>();
    int selectedConcludedGroupIndex = -1;
    int selectedExitConcludedGroupIndex = -1;
    UILabel[] L_FriendshipValueLeft = new UILabel[123];
    UILabel[] L_FriendshipValueRight = new UILabel[123];
    UILabel[] L_FriendshipNameLeft = new UILabel[123];
    UILabel[] L_FriendshipNameRight = new UILabel[123];
    UISprite[] S_FriendshipFlagLeft = new UISprite[123];
    UISprite[] S_FriendshipFlagRight = new UISprite[123];
    GameObject[] OBJ_FriendshipGroupLeft = new GameObject[123];
    GameObject[] OBJ_FriendshipGroupRight = new GameObject[123];
    GameObject[] OBJ_SpyPicture = new GameObject[5];
    UISprite[] S_SpyPicture = new UISprite[5];
    UILabel[] L_SpyPictureName = new UILabel[5];
    GameObject[] OBJ_SpyNonePicture = new GameObject[5];
    List<GameObject> listSpyMissionTargetedCountry = new List<GameObject>();
    public int spyMissionTargetCountryCountLimit = 1;
    public int selectedMissionCode = -1;
    double spyCostEach = 10000000;
    public int selectedSpyIndex = -1;
    int assistanceLeftSelectedCountryCode = -1;
    GameObject[] OBJ_InvestmentCountryGorup = new GameObject[123];
    UISprite[] S_InvestmentCountryFlag = new UISprite[123];
    UILabel[] L_InvestmentCountryName = new UILabel[123];
    UILabel[] L_InvestmentFunded = new UILabel[123];
    UILabel[] L_InvestmentPrice = new UILabel[4];
    UILabel[] L_InvestmentDate = new UILabel[5];
    GameObject[] OBJ_InvestmentChartPoint = new GameObject[5];
    GameObject[] OBJ_InvestmentChartLine = new GameObject[4];
    GameObject[] OBJ_InvestmentChartForward = new GameObject[4];
    int selectedStockMarket = -1;
    public List<object> listPopupParameter = new List<object>();
    GameObject[] OBJ_RankingGroup = new GameObject[123];
    UILabel[] L_RankingRank = new UILabel[123];
    UILabel[] L_RankingName = new UILabel[123];
    UISprite[] S_RankingFlag = new UISprite[123];
    UILabel[] L_RankingValue = new UILabel[123];
    public bool showDamageNews = true;
    List<int> listOccupiedCountryByPlayer = new List<int>();
    UILabel[] L_OccupationDescriptionButtonLabel = new UILabel[6];
    GameObject[] OBJ_MPS = new GameObject[5];
    UILabel[] L_MPSName = new UILabel[5];
    UISlider[] SL_MPS = new UISlider[5];
    GameObject[] OBJ_SLG = new GameObject[5];
    UILabel[] L_SpaceLeaderName = new UILabel[5];
    UISlider[] SL_SpaceLeader = new UISlider[5];
    public List<ArtificialSatellite> listArtificialSatellitePlan = new List<ArtificialSatellite>();
    UILabel[] L_RNegSelection = new UILabel[4];
    List<GameObject> listNegAddingOpponentOfferObject = new List<GameObject>();
    List<GameObject> listNegAddingPlayerOfferObject = new List<GameObject>();
    public int selectedNegMyOfferCode = -1;
    public int selectedNegOpponentOfferCode = -1;
    bool negIsPlayersSuggestion = true;
    public int reparationPaymentDaysDefaultValue = 360;
    public List<string> listNegoPlayerSideCenterPool = new List<string>();
    public List<string> listNegoOpponentSideCenterPool = new List<string>();
    public List<string> tempNegoPlayerSideAddedObjectUID = new List<string>();
    public List<string> tempNegoOpponentSideAddedObjectUID = new List<string>();
    Color32 ColorBeigeFont = new Color32(167, 148, 114, 255);
    Color32 ColorGrayFont = new Color32(63, 63, 63, 255);
    float tempNegoReparationRate = 0.1f;
    UILabel[] L_NegotiationProvisionMissileName = new UILabel[20];
    UILabel[] L_NegotiationProvisionMissileSpecs = new UILabel[20];
    UIInput[] L_NegotiationProvidingMissileCount = new UIInput[20];
    int negoMissileProviderCode = -1;
    int[] negoProvidingMissileCount = new int[20];
    UILabel[] L_SaveSlotNum = new UILabel[100];
    UITexture[] S_SaveSlotFlag = new UITexture[100];
    UILabel[] L_SaveSlotCountryName = new UILabel[100];
    UILabel[] L_SaveSlotTag = new UILabel[100];
    UILabel[] L_SaveSlotGameTime = new UILabel[100];
    UILabel[] L_SaveSlotRealTime = new UILabel[100];
    GameObject[] OBJ_SettingsButtonHighlight = new GameObject[2];
    GameObject[] OBJ_OverseasWeaponProfileGroup = new GameObject[123];
    GameObject[] OBJ_MainlandMissilesGroup = new GameObject[20];
    UILabel[] L_MainlandMissileName = new UILabel[20];
    UILabel[] L_MainlandMissileAttack = new UILabel[20];
    UILabel[] L_MainlandMissileRange = new UILabel[20];
    UILabel[] L_MainlandMissileSpeed = new UILabel[20];
    UILabel[] L_MainlandMissileRadiation = new UILabel[20];
    UILabel[] L_MainlandMissileCount = new UILabel[20];
    UILabel[] L_MainlandMissileSlotNum = new UILabel[20];
    GameObject[] OBJ_OverseasMissileGroup = new GameObject[2];
    UILabel[] L_OverseasMissileName = new UILabel[2];
    UILabel[] L_OverseasMissileAttack = new UILabel[2];
    UILabel[] L_OverseasMissileRange = new UILabel[2];
    UILabel[] L_OverseasMissileSpeed = new UILabel[2];
    UILabel[] L_OverseasMissileRadiation = new UILabel[2];
    UILabel[] L_OverseasMissileCount = new UILabel[2];
    UILabel[] L_OverseasMissileSlotNum = new UILabel[2];
    InstalledMissilesOverseasGroupScript[] OverseasMissileGroupScript = new InstalledMissilesOverseasGroupScript[2];
    public int selectedOverseasCountryCode = -1;
    int installingMyMissileIndex = -1;
    Camera[] Cam_OverseasMissileRender = new Camera[2];
    GameObject[] OBJ_OverseasMissileRenderPoint = new GameObject[2];
    public int selectedMilitaryMissileDetailIndex = -1;
    double mdMissileOriginalCost = 10000000;
    List<NegotiationData> listNegotiations = new List<NegotiationData>();
    float gameSpeed = 1f;
    Dictionary<int, string> dicTutorialInstruction = new Dictionary<int, string>();
    public int tutorialOccupiedCountryCode = -1;
    int touchedCountryCode = -1;

    // 256 미사일 프로필 -> 버튼 그리드 -> 첫 번째 버튼 클릭 시 스크립트에서 호출됨(시작할 때 호출하면 버튼 비활성화이므로)
    public void AttackInputClicked()
    {
        // Formats with digit grouping, so 12345 shows as 12,345. A count of 0 shows as an empty
        // field, because # digits drop insignificant zeros.
        INPUT_AttackCount.value = launchingCount.ToString("##,#");
    }
    // 256 미사일 프로필 -> 버튼 그리드 -> 수량 수정 시 호출됨
    public void AttackInputChanged()
    {
        int tempInt = 0;
        // Commas are stripped so the grouped text this method writes back can be parsed again.
        // Text that cannot be parsed leaves launchingCount unchanged.
        if (int.TryParse(INPUT_AttackCount.value.Replace(",", string.Empty), out tempInt))
        {
            // Negative input becomes 0 here, not 1, so the field can be cleared while editing.
            // AttackInputCompleted raises it to 1 when editing ends.
            if (tempInt < 0)
            {
                tempInt = 0;
            }
            launchingCount = tempInt;
        }
        // Also runs after a failed parse. For example, typing "abc" over 7 puts "7" back in the
        // field.
        INPUT_AttackCount.value = launchingCount.ToString("##,#");
    }
    // 256 미사일 프로필 -> 버튼 그리드 -> End Edit 시 호출됨
    public void AttackInputCompleted()
    {
        int tempInt = 1;
        // If the parse fails, nothing changes: neither the count nor the text in the field.
        if (int.TryParse(INPUT_AttackCount.value.Replace(",", string.Empty), out tempInt))
        {
            // A floor of 1 applies at the end of editing, so a typed 0 or -3 becomes 1 and the
            // field shows "1".
            if (tempInt < 1)
            {
                tempInt = 1;
            }
            launchingCount = tempInt;
            INPUT_AttackCount.value = launchingCount.ToString("##,#");
        }
    }
    // 발사 수량을 해외거점의 수량 오버라이딩 제한 기능을 고려하여 강제로 변경
    public void UpdateAttackInput_Oversease()
    {
        // Resets to 1 whatever the previous value was, so a count chosen against a different stock
        // does not carry over.
        launchingCount = 1;
        INPUT_AttackCount.value = launchingCount.ToString("##,#");
    }
    // 발사 수량을 내 국가의 수량 오버라이딩 제한 기능을 고려하여 강제로 변경
    public void UpdateAttackInput_Mainland()
    {
        // Resets to 1 in the same way as the overseas version.
        launchingCount = 1;
        INPUT_AttackCount.value = launchingCount.ToString("##,#");
    }
    // 하단에 공격 대상의 이름과 국기 표시
    public void ShowAttackTargetBottom(int countryCode)
    {
        // Takes the name from Database by country code. The flag sprite is looked up by the code's
        // decimal string, so the atlas must name each flag by its country code.
        L_AttackTargetName.text = Database.instance.arCountryData[countryCode].countryName;
        S_AttackTargetFlag.spriteName = countryCode.ToString();
    }
    // 256 미사일 프로필 -> 버튼 그리드 -> 좌우 화살표 버튼
    public void ATPadArrowButtonClicked(int value)
    {
        // In the mainland branch, the count is bounded by the stock in the player's selected
        // missile slot.
        if (selectedAttackLocationCode == Database.instance.myCountryCode)
        {
            launchingCount += value;
            // selectedMissileSlotNumber indexes the activated-missile list, and the value found
            // there is the index into listMyMissiles.
            int activatedSlot = GetActivatedMissileList()[Database.instance.selectedMissileSlotNumber];
            // The stock cap is applied before the floor, so with 0 in stock the count ends at 1.
            // For example, with a stock of 3, a count of 3 and a value of +1, the count becomes 4
            // and is then clamped back to 3.
            if (launchingCount > Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[activatedSlot].count)
            {
                launchingCount = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[activatedSlot].count;
            }
            if (launchingCount < 1)
            {
                launchingCount = 1;
            }
            INPUT_AttackCount.value = launchingCount.ToString("##,#");
        }
        else
        {
            launchingCount += value;
            // The overseas branch applies the floor first and the stock cap second. With nothing
            // installed, the count ends at 0, which LaunchButtonClicked then refuses.
            if (launchingCount < 1)
            {
                launchingCount = 1;
            }
            // The base's own selectedSlotIndex indexes listInstalledMissiles directly, with no
            // mapping through an activated list.
            int tempLoc = Database.instance.arCountryData[selectedAttackLocationCode].overseasAttackPoint.selectedSlotIndex;
            if (launchingCount > Database.instance.arCountryData[selectedAttackLocationCode].overseasAttackPoint.listInstalledMissiles[tempLoc].count)
            {
                launchingCount = Database.instance.arCountryData[selectedAttackLocationCode].overseasAttackPoint.listInstalledMissiles[tempLoc].count;
            }
            INPUT_AttackCount.value = launchingCount.ToString("##,#");
        }
    }

    // 슬롯 숫자 바꾸기 -> 연사 중지 -> 연사 중지 안내
    public void MilitaryManagementSerialAttackCancelBySlotChange()
    {
        bool cancelled = false;
        // Only mainland serial attacks match here, because they are stored under the player's
        // code; overseas ones are stored under the host country's code.
        for(int ii = 0; ii < listSerialAttackData.Count; ii++)
        {
            if(listSerialAttackData[ii].attackerCode == Database.instance.myCountryCode)
            {
                cancelled = true;
            }
        }
        if (cancelled)
        {
            // The notice is shown only when at least one entry was actually found.
            SerialAttackCancel();
            OpenWrongWindowUI(LocalizationUI.GetItem("SerialAttackCancelledBySlotChange"));
        }
    }
    // 256 미사일 프로필 -> 발사 버튼 하단 -> 연사 중지 버튼 클릭
    public void SerialAttackCancel()
    {
        // Hides only the mainland cancel button; the overseas base has its own button.
        OBJ_SerialAttackCancelButton.SetActive(false);
        // 연사 기능을 끌 때 시간이 초기화 되는 것을 방지
        float cooltime = 4.5f - StaticData.dicTechTable[100].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[100].currentTechLevel];
        float now = attackCooldownTimer / cooltime;
        // Keeps only the fractional part of the cycles left, which drops the whole cycles booked
        // for queued volleys. For example, a cooltime of 4 and a timer of 10 give now = 2.5 and a
        // new timer of 2.
        attackCooldownTimer = cooltime * (now - (int)now);
        // 저장된 연사 정보 삭제
        for (int ii = 0; ii < listSerialAttackData.Count; ii++)
        {
            if (listSerialAttackData[ii].attackerCode == Database.instance.myCountryCode)
            {
                // Removes entries while walking forward. The ii-- rechecks the index the next
                // entry slides into, so two matches in a row are not skipped.
                listSerialAttackData.RemoveAt(ii);
                ii--;
            }
        }
    }
    // 256 미사일 프로필 -> 발사 버튼 하단 -> 해외 거점의 연사 중지 버튼 클릭
    public void SerialAttackCancel_Overseas()
    {
        OBJ_SerialAttackOverseasCancelButton.SetActive(false);
        // 해외거점 쿨타임 변수 찾기
        int tempLoc = 0;
        // Finds the cooldown entry for the selected base. If several entries match, the last one
        // wins; if none match, index 0 is used.
        for (int ii = 0; ii < listOverseasCooltime.Count; ii++)
        {
            if (listOverseasCooltime[ii].countryCode == selectedAttackLocationCode)
            {
                tempLoc = ii;
            }
        }
        float cooltime = 4.5f - StaticData.dicTechTable[100].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[100].currentTechLevel];
        float now = listOverseasCooltime[tempLoc].timeLeft / cooltime;
        // Applies the same fractional trim as the mainland cancel. For example, a cooltime of 4
        // and 6 left give 1.5 cycles, which is cut to 2.
        float left = cooltime * (now - (int)now);
        // The entry is read, changed and written back so that the stored list element gets the new
        // time.
        OverseasCooltimeStructure temp = listOverseasCooltime[tempLoc];
        temp.timeLeft = left;
        listOverseasCooltime[tempLoc] = temp;
        // 저장된 연사 정보 삭제
        for (int ii = 0; ii < listSerialAttackData.Count; ii++)
        {
            // Overseas serial attacks are stored under the host country's code, so only the
            // selected base's queue is removed; mainland entries stay.
            if (listSerialAttackData[ii].attackerCode == selectedAttackLocationCode)
            {
                listSerialAttackData.RemoveAt(ii);
                ii--;
            }
        }
    }
    // 256 미사일 프로필 -> 발사 버튼 하단 -> 미사일 발사 버튼 클릭
    public void LaunchButtonClicked()
    {
        // 발사 갯수 1 이상
        if (launchingCount < 1)
        {
            // A count of 0, from typing or from the overseas arrow clamp, stops here.
            return;
        }
        // 공격 대상을 지정했는지?
        if (selectedAttackLocationCode == Database.instance.myCountryCode)
        {
            // Both branches require a target country; without one, the click does nothing.
            if (Database.instance.selectedCountryCode == -1)
            {
                return;
            }
        }
        else
        {
            if (Database.instance.selectedCountryCode == -1)
            {
                return;
            }
        }
        // 수량 제한
        List<int> activatedMissiles = GetActivatedMissileList();
        if (selectedAttackLocationCode == Database.instance.myCountryCode)
        {
            // If the request exceeds the stock, the count is lowered to the stock (at least 1),
            // the field is refreshed, and the method returns without firing, so a second click is
            // needed. For example, a stock of 3 with a count of 7 leaves 3 in the field and
            // launches nothing.
            if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[activatedMissiles[Database.instance.selectedMissileSlotNumber]].count < launchingCount)
            {
                launchingCount = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[activatedMissiles[Database.instance.selectedMissileSlotNumber]].count;
                if (launchingCount < 1)
                {
                    launchingCount = 1;
                }
                INPUT_AttackCount.value = launchingCount.ToString("##,#");
                return;
            }
        }
        else
        {
            int tempLoc = Database.instance.arCountryData[selectedAttackLocationCode].overseasAttackPoint.selectedSlotIndex;
            // Runs the same check against the base's selected installed slot.
            if (Database.instance.arCountryData[selectedAttackLocationCode].overseasAttackPoint.listInstalledMissiles[tempLoc].count < launchingCount)
            {
                launchingCount = Database.instance.arCountryData[selectedAttackLocationCode].overseasAttackPoint.listInstalledMissiles[tempLoc].count;
                if (launchingCount < 1)
                {
                    launchingCount = 1;
                }
                INPUT_AttackCount.value = launchingCount.ToString("##,#");
                return;
            }
        }
        // Everything below commits the launch, starting with hiding the path preview.
        OBJ_PathBezier.SetActive(false);

        // 플레이어의 개입에 의해 공격이 시작됨을 표시
        if(selectedAttackLocationCode != Database.instance.myCountryCode)
        {
            // Set only for launches from an overseas base.
            thisAttackIsPlayerAttack = true;
        }
        // 기술이 적용된 쿨타임
        float cooltime = 4.5f - StaticData.dicTechTable[100].listTechEffectByLevel[Database.instance.arCountryData[Database.instance.myCountryCode].tech.dicCountryTechData[100].currentTechLevel];
        // 핵 미사일 발사 시 경고음과 뉴스
        bool launchedNuclear = selectedAttackLocationCode == Database.instance.myCountryCode
            ? Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[activatedMissiles[Database.instance.selectedMissileSlotNumber]].PartHead.nuclear
            : Database.instance.arCountryData[selectedAttackLocationCode].overseasAttackPoint.listInstalledMissiles[Database.instance.arCountryData[selectedAttackLocationCode].overseasAttackPoint.selectedSlotIndex].PartHead.nuclear;
        // The warning and the news depend on the head part of whichever missile is being fired:
        // the mainland slot's missile or the base's selected installed missile.
        if (launchedNuclear)
        {
            PlayWarningSound();
            AddNews(Database.instance.myCountryCode, LocalizationUI.GetItem("NuclearLaunched").Replace("@1", Database.instance.arCountryData[Database.instance.myCountryCode].countryName));
        }

        // Counted once per committed click, whatever the launch count.
        ++playerAttackClickCount;

        // 한 번에 최대 5발, 나머지는 연사
        if (selectedAttackLocationCode == Database.instance.myCountryCode)
        {
            // Uses whole cycles only: (4 + n) / 4.5 is truncated and then multiplied by cooltime.
            // So n = 1 gives 1 cycle, n = 5 gives 2, n = 6 gives 2 and n = 10 gives 3 (14 / 4.5 ≈
            // 3.11).
            attackCooldownTimer = (int)((4 + launchingCount) / 4.5f) * cooltime;
            
            // Copy of the selected missile entry, read here only for its head's nuclear flag.
            stMissileData tempMissiles = Database.instance.arCountryData[Database.instance.myCountryCode].listMyMissiles[activatedMissiles[Database.instance.selectedMissileSlotNumber]];
            // 본토에서 핵 미사일을 발사하는 코드
            if (tempMissiles.PartHead.nuclear)
            {
                // 모든 국가를 적용시키도록 for문
                for (int ii = 0; ii < 123; ii++)
                {
                    // 식민지는 제외
                    if (Database.instance.arCountryData[ii].countryStatus != CountryStatus.Colony && Database.instance.arCountryData[ii].countryStatus != CountryStatus.None)
                    {
                        // 핵미사일 발사에 대한 반응
                        Database.instance.arCountryData[ii].friendship[Database.instance.myCountryCode] = -45;
                        // For each country whose status is neither Colony nor None, friendship is
                        // set to -45 in both directions and the country's status becomes Enemy.
                        Database.instance.arCountryData[Database.instance.myCountryCode].friendship[ii] = -45;
                        Database.instance.arCountryData[ii].countryStatus = CountryStatus.Enemy;
                        // 적 수십일 증가
                        EnemyData temp;
                        // A new EnemyData that names the player gets 30 added to daysLeft. A
                        // mirror entry naming that country is then appended to the player's own
                        // list.
                        temp = new EnemyData();
                        temp.enemyCode = Database.instance.myCountryCode;
                        temp.daysLeft += 30;
                        Database.instance.arCountryData[ii].listEnemyData.Add(temp);
                        EnemyData temp2;
                        temp2 = new EnemyData();
                        temp2.enemyCode = ii;
                        temp2.daysLeft += 30;
                        Database.instance.arCountryData[Database.instance.myCountryCode].listEnemyData.Add(temp2);
                    }
                }
                AddNews(Database.instance.myCountryCode, LocalizationUI.GetItem("NuclearLaunched").Replace("@1", Database.instance.arCountryData[Database.instance.myCountryCode].countryName));
                // 핵미사일을 보유한 국가들의 보복 핵 공격
                List<int> nuclearAttacked = new List<int>();
                // Retaliation candidates are Independence or Puppet countries whose nuclear
                // program is in Hold status and that have stock in listMyMissiles slot 1,
                // excluding the player.
                for (int ii = 0; ii < 123; ii++)
                {
                    if (Database.instance.arCountryData[ii].countryStatusItself == CountryStatusItself.Independence ||
                        Database.instance.arCountryData[ii].countryStatusItself == CountryStatusItself.Puppet)
                    {
                        if (Database.instance.arCountryData[ii].nuclearProgram.developmentStatus == NuclearDevelopmentStatus.Hold)
                        {
                            // 핵미사일 보유 중이고, 내가 아닌 경우
                            if (Database.instance.arCountryData[ii].listMyMissiles[1].count > 0 && ii != Database.instance.myCountryCode)
                            {
                                nuclearAttacked.Add(ii);
                            }
                        }
                    }
                }
                // 사거리 조건에 따라 대상에서 제외
                for (int ii = 0; ii < nuclearAttacked.Count; ii++)
                {
                    // Vector3.Angle gives the angle in degrees between the two countries' position
                    // vectors. Countries whose slot-1 converted range is smaller than that angle
                    // are dropped.
                    if (Vector3.Angle(tsCountryOnEarth[Database.instance.myCountryCode].position, tsCountryOnEarth[nuclearAttacked[ii]].position) > Database.instance.arCountryData[nuclearAttacked[ii]].listMyMissiles[1].GetConvertedRange())
                    {
                        // Removing by value here removes the element at ii, because each code was
                        // added only once. The ii-- then rechecks the element that shifted into
                        // that index.
                        nuclearAttacked.Remove(nuclearAttacked[ii]);
                        ii--;
                    }
                }
                for (int ii = 0; ii < nuclearAttacked.Count; ii++)
                {
                    // The integer Random.Range excludes its upper bound, so this picks a number
                    // from 1 up to the full slot-1 stock; a stock of 4 gives 1 to 4. The two
                    // clamps below keep the result within that range.
                    int random = UnityEngine.Random.Range(1, Database.instance.arCountryData[nuclearAttacked[ii]].listMyMissiles[1].count + 1);
                    if (random == 0)
                    {
                        random = 1;
                    }
                    if (random > Database.instance.arCountryData[nuclearAttacked[ii]].listMyMissiles[1].count)
                    {
                        random = Database.instance.arCountryData[nuclearAttacked[ii]].listMyMissiles[1].count;
                    }
                    // Passes the player's country as the first argument, the position where
                    // SetMissileMultiple takes the target, and the retaliating country in the
                    // attacker position.
                    SetMissileMultipleNuclear(Database.instance.myCountryCode, random, nuclearAttacked[ii]);
                    AddNews(nuclearAttacked[ii], LocalizationUI.GetItem("NuclearLaunched").Replace("@1", Database.instance.arCountryData[nuclearAttacked[ii]].countryName));
                }
            }


            if (launchingCount < 6)
            {
                // Up to five fire at once. Each case passes a number equal to launchingCount,
                // which is between 1 and 5 here.
                switch (launchingCount)
                {
                    case 1:
                        {
                            SetMissileMultiple(Database.instance.selectedCountryCode, 1, Database.instance.myCountryCode);
                        }
                        break;
                    case 2:
                        {
                            SetMissileMultiple(Database.instance.selectedCountryCode, 2, Database.instance.myCountryCode);
                        }
                        break;
                    case 3:
                        {
                            SetMissileMultiple(Database.instance.selectedCountryCode, 3, Database.instance.myCountryCode);
                        }
                        break;
                    case 4:
                        {
                            SetMissileMultiple(Database.instance.selectedCountryCode, 4, Database.instance.myCountryCode);
                        }
                        break;
                    case 5:
                        {
                            SetMissileMultiple(Database.instance.selectedCountryCode, 5, Database.instance.myCountryCode);
                        }
                        break;
                }
            }
            else // 6개 이상이면 5개 발사 후 연사
            {
                // Recorded only for launches that start a serial attack.
                lastAttackBaseCode = selectedAttackLocationCode;
                // Fires five now. For example, a count of 12 fires 5 and queues the remaining 7.
                SetMissileMultiple(Database.instance.selectedCountryCode, 5, Database.instance.myCountryCode);
                // 연사기능이 작동 중임을 표시
                OBJ_SerialAttackCancelButton.SetActive(true);
                SerialAttackData tempData;
                tempData = new SerialAttackData();
                tempData.attackerCode = Database.instance.myCountryCode;
                tempData.elapsedInterval = 0f;
                tempData.interval = cooltime;
                tempData.isOverseasAttack = false;
                // Queued under the player's code, with the same cooltime as its interval and
                // elapsedInterval starting at 0.
                tempData.remainingCount = launchingCount - 5;
                tempData.targetCode = Database.instance.selectedCountryCode;
                listSerialAttackData.Add(tempData);
            }
            // The mainland slot UI is reloaded after every mainland launch, whether single or
            // serial.
            LoadAttackSlot();
        }
        else
        {
            if (launchingCount < 6)
            {
                switch (launchingCount)
                {
                    case 1:
                        {
                            // Overseas launches pass true as the fourth argument and the base's
                            // country as the attacker.
                            SetMissileMultiple(Database.instance.selectedCountryCode, 1, selectedAttackLocationCode, true);
                        }
                        break;
                    case 2:
                        {
                            SetMissileMultiple(Database.instance.selectedCountryCode, 2, selectedAttackLocationCode, true);
                        }
                        break;
                    case 3:
                        {
                            SetMissileMultiple(Database.instance.selectedCountryCode, 3, selectedAttackLocationCode, true);
                        }
                        break;
                    case 4:
                        {
                            SetMissileMultiple(Database.instance.selectedCountryCode, 4, selectedAttackLocationCode, true);
                        }
                        break;
                    case 5:
                        {
                            SetMissileMultiple(Database.instance.selectedCountryCode, 5, selectedAttackLocationCode, true);
                        }
                        break;
                }
            }
            else
            {
                // 발사 쿨타임 생성
                lastAttackBaseCode = selectedAttackLocationCode;
                OverseasCooltimeStructure tempCooltime;
                tempCooltime = new OverseasCooltimeStructure();
                tempCooltime.countryCode = selectedAttackLocationCode;
                // A base cooldown is added only for serial launches. Unlike the mainland timer, (4
                // + n) / 4.5 is not truncated, so n = 10 gives about 3.11 cycles of cooltime.
                tempCooltime.timeLeft = (4 + launchingCount) / 4.5f * cooltime;
                listOverseasCooltime.Add(tempCooltime);
                SetMissileMultiple(Database.instance.selectedCountryCode, 5, selectedAttackLocationCode, true);
                OBJ_SerialAttackOverseasCancelButton.SetActive(true);
                SerialAttackData tempData;
                tempData = new SerialAttackData();
                // Keyed by the host country, which is the code SerialAttackCancel_Overseas matches
                // against.
                tempData.attackerCode = selectedAttackLocationCode;
                tempData.elapsedInterval = 0f;
                tempData.interval = cooltime;
                tempData.isOverseasAttack = true;
                tempData.remainingCount = launchingCount - 5;
                tempData.targetCode = Database.instance.selectedCountryCode;
                listSerialAttackData.Add(tempData);
            }
            // Reloads the overseas slot UI after every overseas launch.
            LoadAttackSlot_Overseas();
        }
    }
}

/*
 * Declares the state of the GameManager MonoBehaviour: references to UI widgets, panels and
 * windows, prefabs, materials and textures, and plain counters, flags and selections. None of the
 * fields has an initializer. Public fields are serialized by Unity, so prefabs, materials, the
 * animation clip and the few public widget references come from whatever the Inspector holds for
 * the scene. Every private field starts at its C# default (null, 0, false) until code assigns it.
 * The fields are grouped by screen with regions, such as attack, military, technology, satellites,
 * diplomacy, overview, negotiation, settings, weapon profile, missile defence, intelligence and
 * tutorial.
 */
using UnityEngine;

public partial class GameManager : MonoBehaviour {

    private UILabel L_AttackTargetName;
    private UISprite S_AttackTargetFlag;
    private GameObject OBJ_AttackTargetBottomGroup;
    /// <summary>
    /// HideInInspector hides the next public bool from the Inspector, but Unity still serializes
    /// it. A value stored with the scene is loaded at start even though nobody can edit it there.
    /// </summary>
    [HideInInspector]
    public bool thisAttackIsPlayerAttackProp;

    private int currentFriendshipSearchingForWar;

    private int autoBattleCurrently;

    private Database.DifficultyLevel gameDiffiulty;



    ///////////////////////RIGHT GROUP

    private GameObject OBJ_RightButtonGroup;
    private GameObject OBJ_RightButtonGroup2;
    private GameObject OBJ_RightButton_Independence;
    private UILabel L_MainCalendar;


    /// <summary>
    /// Private and not serialized, so until code assigns it this holds default(DateTime), which is
    /// DateTime.MinValue. Adding days to it or formatting it before then works from that earliest
    /// representable date.
    /// </summary>
    System.DateTime currentDateTime;

    //계산을 위한 숫자 (시간이 아닌, 웹상에서 한 주차를 찾고, 시간 표시 등을 위해 사용됨)
    public int daySinceStart;










    /// <summary>
    /// Public, so whatever the Inspector holds is saved with the scene and loaded on start. If
    /// nothing was set there, it is false.
    /// </summary>
    public bool isDebug;

    /// <summary>
    /// The PREF_ fields are public prefab references filled in the Inspector. A slot left empty is
    /// null at runtime, and passing a null prefab to Object.Instantiate throws an ArgumentException
    /// instead of creating anything.
    /// </summary>
    public GameObject PREF_StaticData;

    public GameObject PREF_Missile;
    public GameObject OBJ_Missile;
    public GameObject PREF_MDMissile;

    /// <summary>
    /// Holds only a reference to a clip asset set in the Inspector. Storing it here does not play
    /// it or attach it to any object.
    /// </summary>
    public AnimationClip Animation_MissileScale;

    ResourceObject RO;
    
    //0 is 선택 대기 1 is 공격 대기

    public int gameMode; //0 is 선택 return 1 is 공격 return 2 is 파괴 return 3 is 
    
    //0 is 미국
    //1 is 중국
    //2 is 러시아
    //3 is 영국
    //4 is 프랑스
    //5 is 이샌국가
    
    private UILabel L_MainGDP;
    private UILabel L_MainGDPPC;
    private UILabel L_MainPop;
    private UILabel L_MainMyCountryName;
    private UISprite S_MainMyCountryFlag;

    private UILabel L_MainNews;
    private UISprite S_MainNewsFlag;


    private Transform trMissile;
    /// <summary>
    /// trTarget is public, so a target Transform can be set in the Inspector and saved with the
    /// scene. trMissile, declared just above, is private and stays null until code sets it.
    /// </summary>
    public Transform trTarget;
    
    
    /// <summary>
    /// A private array with no initializer, so it is null rather than empty until code allocates or
    /// fills it. Reading its Length before then throws a NullReferenceException.
    /// </summary>
    private Transform[] tsCountryOnEarth;




    /// <summary>
    /// Of this group of four, only the globe object can be set from the Inspector. The pivot script
    /// and both cameras are private and have to be looked up or assigned by code.
    /// </summary>
    public GameObject OBJ_Earth;
    private CamPivotScript camPivotScript;
    private Camera MCamera;
    private Camera UCamera;
    
    /// <summary>
    /// A UIAtlas groups sprites that UISprite widgets pick by name. This public atlas and the
    /// Texture2D after it are Inspector references with no value given in code.
    /// </summary>
    public UIAtlas atlas_flags_using;
    
    public Texture2D tex_flags_using;
    /// <summary>
    /// Ten public Material references in all, from Colony down to Selection_Attackable. Each is
    /// assigned in the Inspector, and none gets a fallback in code, so any slot left empty stays
    /// null.
    /// </summary>
    public Material Mat_Nation_Colony;
    public Material Mat_Nation_Dead;
    public Material Mat_Nation_Enemy;
    public Material Mat_Nation_Ally;
    public Material Mat_Nation_MyCountry;
    public Material Mat_Nation_Normal;
    public Material Mat_Nation_Puppet;
    public Material Mat_Nation_Selected;
    public Material Mat_Nation_None;
    public Material Mat_Nation_Selection_Attackable;

    public GameObject PREF_EffectGo;
    public GameObject PREF_Explosion_Missile;
    public GameObject PREF_Crater;
    public GameObject PREF_MissileTrail;
    public GameObject PREF_NuclearExplosion;
    public GameObject PREF_MDExplosion;

    public GameObject PREF_SatelliteStart;
    public GameObject PREF_SatelliteLoop;
    public GameObject PREF_OccupationEffect;

	/// <summary>
	/// Both flags are public, so any component holding this GameManager can set them directly.
	/// Unity also saves whatever value the Inspector shows, and both are false unless set there.
	/// </summary>
	public bool countryClickBlock;
	public bool scrollBlocked;	



    private bool attackSelectionLock;
    private bool gameIsEnded;
    /// <summary>
    /// Public int, so it is serialized. A nonzero value left in the scene is loaded as the starting
    /// count instead of 0.
    /// </summary>
    public int playerAttackClickCount;

    /// <summary>
    /// Public double, loaded from the scene and 0 by default. A division by it before code stores a
    /// real figure does not throw; as a double it gives infinity, or NaN for 0/0.
    /// </summary>
    public double worldAverageGDPPC;

    private GameObject OBJ_AttackButtonEmp;

    private bool blockAttackConfirmWindow;

    #region LEFT GROUP


    private GameObject OBJ_RB_Emp;

    private GameObject OBJ_RGB_MyCountry;
    private GameObject OBJ_RGB_Military;
    private GameObject OBJ_RGB_Diplomacy;
    private GameObject OBJ_RGB_Politics;


    #endregion

    #region ATTACK WINDOW


    /// <summary>
    /// Declared as pairs, one plain and one with an Overseas suffix: slot group, page counter,
    /// selected slot and, further down, the cooldown label and the cancel button. The two members
    /// of a pair are independent fields with no shared state.
    /// </summary>
    private GameObject OBJ_SlotLeftGroup;
    private GameObject OBJ_SlotLeftGroupOverseas;


    private UILabel L_ATSlotPageCounter;
    private GameObject OBJ_ATSlotSelected;
    private UILabel L_ATSlotPageCounterOverseas;
    private GameObject OBJ_ATSlotSelectedOverseas;


    private UILabel L_ATBaseCurrentLocation;


    private GameObject OBJ_AttackWindow;


    private GameObject OBJ_AttackCooltimeGroup;
    private UILabel L_AttackCooldownTimer;
    private UILabel L_AttackCooldownTimerOverseas;


    private UILabel L_AttackTargetCountryName;
    
    /// <summary>
    /// Private float with no initializer, so it reads 0.0 when the component starts. Its two labels
    /// show nothing until code writes text into them.
    /// </summary>
    private float attackCooldownTimer;

    /// <summary>
    /// UIInput keeps its content as a string. A count typed here has to be parsed to a number, and
    /// the parse must cope with empty or non-numeric text.
    /// </summary>
    private UIInput INPUT_AttackCount;

    private GameObject OBJ_SerialAttackCancelButton;
    private GameObject OBJ_SerialAttackOverseasCancelButton;

    #region CHANGE ATTACK LOCAION

    private GameObject OBJ_ChangeAttackLocationWindow;


    public GameObject PREF_ChangeAttackLocationGroup;
    //0 : United States
    //1 : United States Pacific
    //2 : United Kingdom
    //3 : French Territory
    //4 : Denmark
    //5 : Norway
    //6 : Turkey
    //7 : France
    //8 : Hungary
    //9 : Romania
    //10: Russia
    //11: China
    //12: North Korea
    //13: South Korea
    //14: Japan
    //15: Philippine
    public GameObject[] OBJ_ChangeAttackLocationGroup;
    /// <summary>
    /// These four private arrays are not serialized, so they start null and must be allocated by
    /// code. That differs from the public OBJ_ChangeAttackLocationGroup array above, which the
    /// Inspector can fill. Nothing in the declarations makes their lengths match that array or the
    /// sixteen indices listed above it.
    /// </summary>
    private UISprite[] S_ChangeAttackLocationFlag;
    private UILabel[] L_ChangeAttackLocationStatus;
    private UILabel[] L_ChangeAttackLocationName;
    private GameObject[] OBJ_ChangeAttackLocationMissileIcon;

    private UILabel L_ChangeAttackLocationTitle;

    private GameObject OBJ_ChangeAttackLocationView;

    private GameObject OBJ_ChangeAttackLocationEmp;

    #endregion

    /// <summary>
    /// Public bool, serialized with the scene and false by default. The int after it is private and
    /// starts at 0.
    /// </summary>
    public bool militaryOrderChangeMode;
    private int savedCurrentRadiationExposureOrder;









    #endregion

    #region PATH BEZIER

    /// <summary>
    /// Only the prefab is an Inspector reference. The spawned object, the four endpoint Transforms
    /// and the Bezier script are private and null until code assigns them.
    /// </summary>
    public GameObject PREF_PathBezier;
    private GameObject OBJ_PathBezier;
    private Transform tsBezierStartPositon;
    private Transform tsBezierEndPosition;
    private Transform tsBezierStartPosition2;
    private Transform tsBezierEndPosition2;

    private Bezier pathBezierScript;

    #endregion



    #region Game Mode 7 : Negotiation



    private Database.NegotiationBlockingData negoBlockingData;

    #endregion



    private GameObject OBJ_BasicUI;
    #region RIGHT BUTTON 1 : 군사 



    #region 군사 윈도우 메인

    private GameObject OBJ_MilitaryWindow;
    private GameObject OBJ_MilitaryTabSelectedEmp;

    private UILabel L_MMilitaryBudget;
    private UILabel L_MMilitaryScienceLevel;
    private UILabel L_MMilitaryTechPoint;


    private GameObject OBJ_TechPointShower;
    private UILabel L_TechPointShower;
    private GameObject OBJ_ScienceLevelShowerMilitary;
    private UILabel L_ScienceLevelShowerMilitary;
    #endregion


    #region 미사일 관리 패널 : 미사일 관리:

    public GameObject PREF_MissileManageObject;
    public GameObject PREF_MissileManageObjectClosed;
    public GameObject PREF_MissileRenderBackgroundGroup;

    private GameObject OBJ_MilitaryManagementPanel;
    private GameObject OBJ_MilitaryManagementListView;

    #endregion

    #region 미사일 설계 패널 : 미사일 설계:



    private GameObject OBJ_MilitaryDesignPanel;
    private GameObject OBJ_MilitaryDesignListView;
    public GameObject PREF_DesignGroupObject;
    public GameObject PREF_DesignGroupObjectNew;
    public GameObject PREF_DesignGroupObjectClosed;
    public GameObject PREF_DesignGroupObjectEmpty;
    public GameObject PREF_DesignMissileBackground;
    //0: closed
    //1: produce
    //2: install
    //3: disposed
    private GameObject OBJ_DesignStageGroup;
    private GameObject OBJ_DesignStagePosition;
    private GameObject OBJ_StageMissileTemp;


    private UILabel L_DesignSelectedMissileStats;
    private UILabel L_DesignSelectedMissileWarheadPartName;
    private UILabel L_DesignSelectedMissileFuelPartName;
    private UILabel L_DesignSelectedMissileEnginePartName;

    /// <summary>
    /// UITexture draws a whole Texture, not a named sprite from an atlas. These three part images
    /// are given textures directly rather than sprite names.
    /// </summary>
    private UITexture S_DesignSelectedPartWarheadImage;
    private UITexture S_DesignSelectedPartFuelImage;
    private UITexture S_DesignSelectedPartEngineImage;

    private UILabel L_DesignSelectedMissileWarheadStats;
    private UILabel L_DesignSelectedMissileFuelStats;
    private UILabel L_DesignSelectedMissileEngineStats;

    private UIInput Input_MissileNameChanger;


    #endregion


    #region 미사일 폐기 패널 : 미사일 폐기:




    private GameObject OBJ_MissileDisposePanel;
    private UILabel L_MissileDisposeNum;

    /// <summary>
    /// The typed text and missileDisposalCount are separate fields. The int reflects the input only
    /// after code parses the text and copies the result into it.
    /// </summary>
    private UIInput INPUT_MissileDispose;
    private int missileDisposalCount;
    #endregion



    #region 미사일 생산 패널 : 미사일 생산: 



    private GameObject OBJ_MissileProductionWindow;
    /// <summary>
    /// Starts at 0. Like the disposal count, it is held apart from the direct-input field below and
    /// does not follow that field's text by itself.
    /// </summary>
    private int countToProduce;
    private UILabel L_MissileProduceName;
    private UILabel L_MissileProductionButton;
    private UILabel L_MPInfo;
    private UILabel L_MPEstimatedMBudget;
    private UILabel L_MPLeftStats;
    private UILabel L_MPMilitaryBudget;
    private UILabel L_MPScienceLevel;
    /// <summary>
    /// Typed UIInput, an editable text field, although it carries the L_ prefix that most UILabel
    /// fields here use.
    /// </summary>
    private UIInput L_MPDirectInput;

    //0 is produce 1 is install
    private GameObject OBJ_MilitaryProduceRenderStagePosition;
    private GameObject OBJ_ProduceMissileTemp;
    private GameObject OBJ_MissileProductionMessagePanel;






    #region 파트 선택 윈도우 : 파트 선택 윈도우



    private GameObject OBJ_ProdWarningWindow;
    private UILabel L_ProdWarningText;




    public GameObject PREF_PartWindowSelectionGroup;
    private GameObject OBJ_PartWindow;
    private GameObject OBJ_PartWindow_WarheadView;
    private GameObject OBJ_PartWindow_FuelView;
    private GameObject OBJ_PartWindow_EngineView;


    private UILabel L_PartWindowRightMissileStats;
    //0 : accuracy
    //1 : power
    //2 : radiation
    //3 : melt
    //4 : cost
    //5 : production difficulty

    private GameObject[] OBJ_PartHighlight_Warhead;
    /// <summary>
    /// Three private highlight arrays, one for each of the warhead, fuel and engine views above,
    /// together with the Warhead one before them. All are null until code allocates them, and
    /// nothing here fixes their lengths.
    /// </summary>
    private GameObject[] OBJ_PartHighlight_Fuel;
    private GameObject[] OBJ_PartHighlight_Engine;

    private GameObject OBJ_AssembledPartTemp;
    private GameObject OBJ_PartStageGroupPosition;

    //0 : Warhead
    //1 : Fuel
    //2 : Guidance
    //3 : Body
    //4 : Engine
    //5: if this attacks are special attack - which reduces specs when you install this to a country. 

    private int partWindowMode;



    private GameObject OBJ_PartChangeAskPanel;
    

    private GameObject OBJ_PartsChangeCompleteButtonCover;


    private GameObject OBJ_PartDeatilPanel;

    private UILabel L_PartDetailPartName;
    private UILabel L_PartDetailShort;
    private UILabel L_PartDetailSpecs;

    private GameObject OBJ_PartDetailSelectButton;
    private GameObject OBJ_PartDetailDisabled;




    #endregion




    #endregion
    #region 인공위성 관련 : 인공위성: 


    #endregion
    #region 기술 관련 : 기술: 








    /// <summary>
    /// Five tabs and five views are separate numbered fields rather than arrays. Choosing one by
    /// index therefore needs an explicit case for each of the five.
    /// </summary>
    private GameObject OBJ_TechPanel;


    private GameObject OBJ_TechInnerTab0;
    private GameObject OBJ_TechInnerTab1;
    private GameObject OBJ_TechInnerTab2;
    private GameObject OBJ_TechInnerTab3;
    private GameObject OBJ_TechInnerTab4;

    private GameObject OBJ_TechView0;
    private GameObject OBJ_TechView1;
    private GameObject OBJ_TechView2;
    private GameObject OBJ_TechView3;
    private GameObject OBJ_TechView4;

    private GameObject OBJ_TechInnerTabHighlight;





    public GameObject PREF_TechGroup;


    /// <summary>
    /// Twelve private label arrays in three groups (detail, requirement, level), each group with
    /// suffixes 100 to 400. None is allocated in its declaration.
    /// </summary>
    private UILabel[] L_TechDetail100;
    private UILabel[] L_TechDetail200;
    private UILabel[] L_TechDetail300;
    private UILabel[] L_TechDetail400;


    private UILabel[] L_TechReq100;
    private UILabel[] L_TechReq200;
    private UILabel[] L_TechReq300;
    private UILabel[] L_TechReq400;

    private UILabel[] L_TechLevel100;
    private UILabel[] L_TechLevel200;
    private UILabel[] L_TechLevel300;
    private UILabel[] L_TechLevel400;



    //temporary
    private MilitaryTechGroup techGroupScript106;



    private GameObject OBJ_TechNuclearProgramAskPanel;



    private UILabel L_TechNuclearTitle;
    private UILabel L_TechNuclearText;
    private UILabel L_TechNuclearRequiredTechPoint;
    private UILabel L_TechNuclearDevelopmentCost;
    private UILabel L_TechNuclearProgressTitle;
    private UILabel L_TechNuclearRemainingTime;

    /// <summary>
    /// UISlider.value runs from 0 to 1, so a progress percentage must be scaled into that range
    /// before it is written here. For example, 45 percent becomes 0.45, while the label below can
    /// show the 45 as text.
    /// </summary>
    private UISlider SL_TechNuclearProgress;
    private UILabel L_TechNuclearProgressPercent;

    private GameObject OBJ_TechNuclearResearchButton;
    private GameObject OBJ_TechNuclearCancelButton;

    private GameObject OBJ_TechNuclearDenuclearizationButton;



    #endregion

    private GameObject OBJ_ArtificialSatellitePanel;
    private GameObject OBJ_MilitarySatelliteView;



    #region 인공위성 페널





    private GameObject OBJ_SatelliteDisposeAskPanel;

    private GameObject OBJ_SatelliteLaunchAskPanel;


    public GameObject PREF_SatelliteGroup;

    #endregion













    #endregion

    #region RIGHT BUTTON 2 : 외교 정보



    #region 외교 윈도우 메인


    private GameObject OBJ_CountryInfoWindow;

    private GameObject OBJ_CountryInfoSlider;




    /// <summary>
    /// Uses the same 0 to 1 slider range, so any friendship figure has to be mapped into that
    /// interval before it is assigned.
    /// </summary>
    private UISlider SL_CountryFriendship;

    private UILabel L_CIText;

    private UILabel L_CIName;
    private UILabel L_CIMergenceText;


    private UISprite S_CINameBack;
    private UISprite S_CIFlag;






    #endregion
    #region 외교 윈도우의 정치 패널





    private GameObject OBJ_PoliticsWindow;
    private GameObject OBJ_PoliticalSystemPanel;
    private GameObject OBJ_LangSelectionPanel;
    private GameObject OBJ_DomesticLawPanel;
    private GameObject OBJ_PoliticsTabSelectedEmp;

    private UILabel L_PolMine;
    private UILabel L_PolMineEffect;
    private GameObject OBJ_ScienceLevelShowerPolitics;
    private UILabel L_ScienceLevelShowerPolitics;









    public GameObject PREF_PoliticalSystemGroup;
    private GameObject OBJ_PoliticalSystemView;



    public GameObject PREF_LangGroup;
    public GameObject PREF_LangUseGroup;



    private GameObject OBJ_LangView;
    private GameObject OBJ_LangUserView;



    private UILabel L_LangUseCountryTop;
    private UILabel L_LangSelectionLeftTitle;
    private UILabel L_LangSelectionBottomTitle;
    private UILabel L_LangSelectionBottomEffect;

    /// <summary>
    /// Starts at 0. Because 0 is also a usable index, the value alone does not show whether a
    /// language has been chosen yet.
    /// </summary>
    private int selectedLanguageToChange;




    public GameObject PREF_LawGroup;

    private GameObject OBJ_DomesticLawView;

    private UILabel L_PolMilitaryBudget;
    private UILabel L_PolScienceLevel;
    private GameObject OBJ_AutoLawNoticePanel;

    private UILabel L_AutoLawButton;
    private GameObject OBJ_AutoLawButtonHighlight;



    private UILabel L_DomesticLawTotalPointTitle;
    private UILabel L_DomesticLawTotalPointTax;
    private UILabel L_DomesticLawTotalPointSatbility;
    private UILabel L_DomesticLawTotalPointPopulation;
    private UILabel L_DomesticLawTotalPointDictatorship;

    private GameObject OBJ_AutoLawBlocker;
    /// <summary>
    /// Private and false at start. It is held apart from the auto-law button label and highlight
    /// above, which change only when code updates them.
    /// </summary>
    private bool autoLawOn;






    #endregion
    #region 외교 윈도우의 국가 세부사항



    public GameObject PREF_CountryDetailBudgetGroup;
    private GameObject OBJ_CountryDetailWindow;
    private GameObject OBJ_CountryDetailBudgetView;

    private GameObject OBJ_CountryDetailTabEmp;


    #region CountryDetailPanel


    private GameObject OBJ_CountryDetailPanel;


    //0 : 외교
    //1 : 예산
    //2 : 군사력
    //3 : 우리나라와의 관계
    //4 : 교역
    //5 : 국경 분쟁
    //7 : 통합 국가
    private GameObject OBJ_BudgetPanel;
    /// <summary>
    /// Public int, serialized with the scene and 0 by default, so the Inspector can preset which
    /// budget entry is selected.
    /// </summary>
    public int selectedBudgetCode;

    /// <summary>
    /// Two private arrays that start null. Their lengths are not tied to each other or to any count
    /// in this class.
    /// </summary>
    private GameObject[] OBJ_ShareGraph;
    private GameObject[] OBJ_BudgetShareHoldButton;


    private UILabel L_BudgetTaxRate;
    private UILabel L_BudgetGDP;
    private UILabel L_BudgetTaxAmount;

    private UILabel L_BudgetAmountAndShare1;
    private UILabel L_BudgetAmountAndShare2;
    private UILabel L_CountryDetail_MilitaryBudget;
    private UILabel L_CountryDetail_ScienceLevel;


    public GameObject PREF_CoutnryDetailCountryGroup;
    public GameObject PREF_CountryDetailDetailGroup;
    private GameObject OBJ_CountryDetailCountryListView;
    private GameObject OBJ_CountryDetailDetailView;
    private UISprite S_CountryDetailDetailFlag;
    private GameObject OBJ_CountryDetailCountryGroupHighlgiht;
    /// <summary>
    /// Private int starting at 0, like the search and assistance selections further down.
    /// </summary>
    private int selectedCountryDetailCountry;


    #region CountryDetailPanelC


    public GameObject PREF_CountryDetailCountryGroupC;

    private GameObject OBJ_CountryDetailGroup_TerritoryMerged;
    private GameObject OBJ_CountryDetailGroup_TerritoryColonized;
    private UILabel L_CountryDetailGroup_TerritoryMerged;
    private UILabel L_CountryDetailGroup_TerritoryColonized;

    private UILabel L_CountryDetailGroup_TerritoryMergedButtonLabel;
    private UILabel L_CountryDetailGroup_TerritoryColonyButtonLabel;
    #endregion


    #region BudgetDetailPanel

    private GameObject OBJ_BudgetDetailPanel;

    private UILabel L_BudgetDetailText;
    private UILabel L_BudgeDetailIncomeExpenditureText;
    private UILabel L_BudgetDetailBankruptcyText;


    private GameObject OBJ_ScienceLevelShowerCountryDetail;
    private UILabel L_ScienceLevelShowerCountryDetail;
    #endregion


    #endregion

    /// <summary>
    /// Both territory flags start false and are stored apart from the merged and colonized labels
    /// and button labels above.
    /// </summary>
    private bool countryDetailTerritoryMergedOpen;

    private bool countryDetailTerritoryColonizedOpen;
    #endregion
    #region 외교 윈도우  외교 패널


    private GameObject OBJ_DiplomaticWindow;
    private GameObject OBJ_DiplomaticTabEmp;

    private GameObject OBJ_IntlTreatyPanel;

    public GameObject PREF_TreatyConcludedGroup;
    public GameObject PREF_TreatyJoinedCountryGroup;
    public GameObject PREF_TreatySuggestGroup;


    private GameObject OBJ_TreatyConcludedSet;
    private GameObject OBJ_TreatyJoinedCountrySet;
    private GameObject OBJ_TreatySuggestSet;


    private GameObject OBJ_TreatyExitSet;
    private GameObject OBJ_TreatyJoinButton; //Multi Defence Treaty
    private GameObject OBJ_TreatyNewTreatyButton;
    private GameObject OBJ_TreatyConcludedView;
    private GameObject OBJ_TreatyJoinedCountryView;
    private GameObject OBJ_TreatySuggestView;

	private GameObject OBJ_TreatyExitConView;
	private GameObject OBJ_TreatyExitCountryView;

    private UILabel L_TreatyJoinedCountryTitle;




        /// <summary>
        /// Public prefab reference set in the Inspector, unlike the exit view objects and labels
        /// around it, which are private.
        /// </summary>
        public GameObject PREF_TreatyExitConcludedGroup;
    private UILabel L_TreatyExitSubTitle2;

    private GameObject OBJ_TreatCreateButtonHighlight;
    private GameObject OBJ_TreatyConJoinButtonHighlight;


    private UILabel L_TreatyConcludedTitle;
    private UILabel L_TreatyExitConclucedTitle;

    private UILabel L_TreatyName;
    private UILabel L_TreatyText;
    private UILabel L_TreatyStatus;
    private UILabel L_TreatyEffect;
    private UILabel L_TreatyReq;

    private UILabel L_TreatySuggestTitle;
    private UILabel L_TreatySuggestTitle2;




    private GameObject OBJ_DiplomaticHelpPanel;

    private UILabel L_DiplomaticHelpText;

    /// <summary>
    /// Public int, loaded from the scene and 0 by default.
    /// </summary>
    public int selectedTreaty;

    private GameObject OBJ_TreatyExitAskPanel;
    private UILabel L_TreatyExitAskText;







    #endregion



    #region 외교 윈도우  우방도


    private GameObject OBJ_FriendshipPanel;


    private GameObject OBJ_FriendshipMyView;
    private GameObject OBJ_FriendshipOtherView;


    private GameObject OBJ_FriendshipHighlight1;
    private GameObject OBJ_FriendshipHighlight2;


    public GameObject PREF_FriendshipGroup;


    private GameObject OBJ_FriendshipRightSet;



    private UILabel L_FriendshipTitle2;





    //0 : 국가명
    //1 : 국가 플래그
    //2 : 우호도
    //3 : 어떤 국가와의 우호도를 보고 있는가에 대한 텍스트. 

    #endregion

    #region 외교 윈도우  정보



    private GameObject OBJ_IntelligentPanel;

    private GameObject OBJ_SpyPictureView;
    private GameObject OBJ_SpyMissionSet;
    private GameObject OBJ_SpyTargetCountrySet;


    public GameObject PREF_SpyPicture;
    private GameObject OBJ_SpyPictureGroup;
    
    private UILabel L_SpyProfile;
    public GameObject PREF_SpyNonePicture;


    /// <summary>
    /// Same 0 to 1 range as the other sliders, so a completion rate kept as a percentage must be
    /// divided by 100 first.
    /// </summary>
    private UISlider SL_SpyCompleteRate;

    public GameObject PREF_SpyAchievementGroup;
    private GameObject OBJ_SpyAchievementView;








    private UILabel L_SpyAchievementDetailLabel;
    private UILabel L_SpyMissionSuccessRate;




    private GameObject OBJ_SpyTargetCountryView;

    //0 : Assasination
    //1 : Destruction of missile
    //2 : Rebellion
    //3 : Friendly Relationship Improvement
    //4 : Radiation Sensor
    public GameObject OBJ_SpyHighlight_Assassination;
    /// <summary>
    /// These four, together with the assassination one just above, are public and so are set in the
    /// Inspector. Every other field here whose name contains Highlight is private.
    /// </summary>
    public GameObject OBJ_SpyHighlight_Friendship;
    public GameObject OBJ_SpyHighlight_MissileDestruction;
    public GameObject OBJ_SpyHighlight_Rebellion;
    public GameObject OBJ_SpyHighlight_Radiation;


    public GameObject PREF_SpyTargetGroup;
    /// <summary>
    /// Three private arrays for target objects, flags and names. They start null, and nothing here
    /// makes their lengths match.
    /// </summary>
    private GameObject[] OBJ_SpyTargetCountryObject;
    private UISprite[] S_SpyTargetCountryFlag;
    private UILabel[] L_SpyTargetCountryName;
    private UILabel L_SpyTargetCountryTitle;

    /// <summary>
    /// Public bool, serialized and false unless set in the Inspector or by code.
    /// </summary>
    public bool spyAdditionalSupportOn;

    private GameObject OBJ_HireSpyAskPanel;



    #endregion

    #region 외교 윈도우  원조



    private GameObject OBJ_AssistancePanel;


    public GameObject PREF_AssistanceLeftGroup;
    public GameObject PREF_AssistanceRightGroup;


    private GameObject OBJ_AssistanceLeftView;
    private GameObject OBJ_AssistanceRightView;


    private GameObject OBJ_AssistanceLeftHighlight;


    /// <summary>
    /// Private arrays for the left and right assistance groups. Both are null until allocated.
    /// </summary>
    private GameObject[] OBJ_AssistanceLeftGroup;
    private GameObject[] OBJ_AssistanceRightGroup;





    #endregion






    #region 외교 윈도우  투자


    public GameObject PREF_InvestmentCountryGroup;

    private GameObject OBJ_InvestmentPanel;

    private UILabel L_InvestmentMarketName;
    private UILabel L_InvestmentCurrentIndex;
    private UILabel L_InvestmentChanges;
    private UILabel L_InvestmentTradingAmount;
    private UILabel L_InvestmentBalance;
    private UILabel L_InvestmentRealProfit;
    
    
    private UILabel L_InvestmentAverageBuyPrice;
    private UILabel L_InvestmentCurrentPrice;





    /// <summary>
    /// Another string-valued UIInput, so the contract count must be parsed from its text before it
    /// is used as a number.
    /// </summary>
    private UIInput Input_InvestmentContractCount;

    //0: 국기
    //1: 국가 이름
    //2: 간단한 설명
    //3: 계약당 가격

    private GameObject OBJ_InvestmentCountryHighlight;


    private GameObject OBJ_InvestmentRightGroup;

    private GameObject OBJ_InvestmentMarketBlocker;

    /// <summary>
    /// Stored as a float, which carries about seven significant digits. The world GDP figure and
    /// the budget baselines further down are doubles.
    /// </summary>
    private float investingAmount;




    private GameObject OBJ_InvestmentBuyAskPanel;
    private UILabel L_InvestmentBuyAskText;

    private GameObject OBJ_InvestmentSellAskPanel;
    private UILabel L_InvestmentSellAskText;

    #endregion











    #endregion

    #region UNIVERSAL POPUP WINDOW

    private GameObject OBJ_UniversalPopupWindow;
    private UILabel L_UnivPopText;

    #endregion

    #region GO TO / SEARCH
    private GameObject OBJ_SearchWindow;
    private GameObject OBJ_SearchWindowCountryListView;

    public GameObject PREF_SearchCountryGroup;

    //0: 국기
    //1: 국가명
    //2: 우호도 바
    //3: 우호도
    //4: 상대 국가 이름
    private GameObject[] OBJ_SearchCountryGroup;
    /// <summary>
    /// Three private arrays for flag, name and friendship. They start null, and their lengths are
    /// not bound to OBJ_SearchCountryGroup above.
    /// </summary>
    private UISprite[] S_SearchGroupFlag;
    private UILabel[] L_SearchGroupCountryName;
    private UILabel[] L_SearchGroupFriendship;
    private GameObject OBJ_SearchGroupHighlight;



    /// <summary>
    /// Starts at 0, which is also a valid first index, so no separate "nothing selected" value
    /// exists here.
    /// </summary>
    private int searchSelectedCountryCode;

    //0: 설명
    private UILabel L_SearchWindowLeftDetail;

    /// <summary>
    /// Another 0 to 1 slider, so friendship shown on it has to be mapped into that interval.
    /// </summary>
    private UISlider SL_SearchWindowLeftFriendshipBar;
    private UISprite S_SearchWindowSelectedCountryFlag;
    private UILabel L_SearchWindowSelectedCountryName;
    private UISprite S_SearchWindowLeftNameBack;

    #endregion

    #region OVERVIEW
    private GameObject OBJ_OverviewWindow;

    //0: 세계 뉴스 패널
    private GameObject OBJ_OVWorldNewsPanel;

    //1: 국내 뉴스 패널
    private GameObject OBJ_OVDomesticNewsPanel;

    //2: 이번주 요약
    private GameObject OBJ_OVWorldSummaryPanel;

    //3: 노벨상 후보
    private GameObject OBJ_OVNobelPrizePanel;

    //4: 순위
    private GameObject OBJ_OVRankingPanel;

    /// <summary>
    /// Five view objects, matching by name the five panels listed above, all private and null until
    /// assigned.
    /// </summary>
    private GameObject OBJ_OVWorldNewsView;
    private GameObject OBJ_OVDomesticNewsView;
    private GameObject OBJ_OVWorldSummaryView;
    private GameObject OBJ_OVNobelPrizeView;
    private GameObject OBJ_OVRankingView;
    private GameObject OBJ_OverviewTabEmp;

    private UILabel L_OVWorldNewsText;
    private UILabel L_OVDomesticNewsText;
    private UILabel L_OVNobelPrizeText;
    private UILabel L_OVWorldSummaryText;


    //0 is nothing changed
    //1 is international
    //2 is domestic

    public GameObject PREF_RankingGroup;
    /// <summary>
    /// Labels and a flag sprite for the player's own ranking row, separate from any instances made
    /// from PREF_RankingGroup.
    /// </summary>
    private UILabel L_RankingMyRank;
    private UILabel L_RankingMyCountryName;
    private UILabel L_RankingMyValue;
    private UISprite S_RankingMyCountryFlag;

    private GameObject OBJ_RankingTabEmp;

    #endregion

    #region OCCUPATION SELECTION
    private GameObject OBJ_OccupationSelectWindow;

    private UILabel L_OccText;
    private UILabel L_OccName;
    private UISprite S_Occflag;

    private GameObject OBJ_OccupationDescriptionWindow;
    private UILabel L_OccupationDescriptionText;
    #endregion


    private GameObject OBJ_MissileProgressStatusGroup;
    private GameObject OBJ_SpaceLeaderGroup;
    













    #region END OF GAME

    //END OF GAME
    private GameObject OBJ_VictoryWindow;
    private UILabel L_VictoryText;

    private GameObject OBJ_LoseWindow;
    private UILabel L_LoseText;





    #endregion





    #region PHASE OUT

    private GameObject OBJ_PhaseOutWindow;
    private GameObject OBJ_PhaeOutBack;


    #endregion




    /// <summary>
    /// Four private arrays for the satellite pivot, start and loop objects and their
    /// SatelliteScript components. All start null, and nothing here ties their lengths together.
    /// </summary>
    private GameObject[] OBJ_SatellitePivot;
    private GameObject[] OBJ_SatelliteStart;
    private GameObject[] OBJ_SatelliteLoop;
    private SatelliteScript[] satelliteScript;







    #region RECEIVING NOGOTIATION

    private GameObject OBJ_ReceivingNegotiationWindow;
    private UISprite S_RNegFlag;
    private UILabel L_RNegText;
    /// <summary>
    /// Despite the PREF_ prefix, this field is private. Unity therefore does not serialize it, it
    /// cannot be set in the Inspector, and it stays null unless code assigns it.
    /// </summary>
    private GameObject PREF_RNegLabel;
    private GameObject OBJ_RNegOppositorOfferView;
    private GameObject OBJ_RNegMyOfferView;
    #endregion








    #region NEGOTIATION POPUP
    private GameObject OBJ_NegotiationPopupPanel;
    private UILabel L_NegPopCountryName;
    private UILabel L_NegPopText;
    private UISprite S_NegPopFlag;


    #endregion





    #region NEGOTIATION SUGGESTION WLINDOW


    public GameObject PREF_NegotiationSuggestionOpponentProfile;
    public GameObject PREF_NegotiationSuggestionAddingObject;

    public GameObject PREF_NegotiationSuggestAddedOfferObject;
    public GameObject PREF_NegotiationSuggestionAddedOfferProbabilityLabelObject;
    private GameObject OBJ_NegSugProfileView;

    private UILabel L_NegSugprofileOpponentUnionName;

    private GameObject OBJ_NegAddingViewOpponentOffer;
    private GameObject OBJ_NegAddingViewMyOffer;
    private GameObject OBJ_NegotiationSuggestionWindow;
    private GameObject OBJ_NegAddingMyOfferHighlight;
    private GameObject OBJ_NegAddingOpponentfferHighlight;

    private GameObject OBJ_NegMyOfferHighlight;
    private GameObject OBJ_NegOpponentOfferHighlight;

    private UISprite S_NegOpponentFlagTab;
    private UISprite S_NegMyFlagTab;

    private UILabel L_NegOpponentNameTab;
    private UILabel l_NegMyCountryNameTab;
    private UILabel L_NegSugOpponentProfileText;
    private UILabel L_NegSugCountryName;
    private UISprite S_NegSugCountryFlag;

    private GameObject OBJ_NegotiationSuggestionCentralTabHighlight;
    private UILabel L_NegSugAddedListTabTitleOpponent;
    private UILabel L_NegSugAddedListTabTitleMyCountry;

    private UILabel L_NegSuccessRate;

    /// <summary>
    /// Private float starting at 0, kept apart from the success-rate label above it.
    /// </summary>
    private float negotiationSuccessRateTemp;

    /// <summary>
    /// Public, so whether Unity saves it depends on Database.NegotiationData being serializable,
    /// which this declaration does not show.
    /// </summary>
    public Database.NegotiationData tempNegoData;

    #region REPARATION

    private GameObject OBJ_NegSugReparationWindow;
    private UILabel L_NegSugReparationSettingValue;

    #endregion

    private GameObject OBJ_NegotiationSuggestionAddedViewLeft;
    private GameObject OBJ_NegotiationSuggestionAddedViewRight;

    public GameObject PREF_NegotiationMissileSelectionGroup;
    private GameObject OBJ_NegotiationMissileSelectionPanel;

    private UILabel L_NegotiationProvisionTotalCount;
    private GameObject OBJ_NegotiationProvisionMissileView;




    #endregion




























    #region GLOBAL INFO

    /// <summary>
    /// Two parallel sets, one with a UI suffix, each holding a window, a label and an int counter.
    /// The counters start at 0 and do not affect each other.
    /// </summary>
    private GameObject OBJ_WrongWindow;
    private UILabel L_WrongWindowLabel;
    private int wrongWindowCounter;
    private GameObject OBJ_WrongWindowUI;
    private UILabel L_WrongWindowLabelUI;
    private int wrongWindowCounterUI;
    #endregion




    #region SETTINGS






    private GameObject OBJ_SettingsToLobbyAskWindow;

    private GameObject OBJ_SettingsExitGameAskWindow;



    public GameObject PREF_SaveLoadObject;
    private GameObject OBJ_SaveLoadWindow;
    private GameObject OBJ_SaveHighlight;
    private GameObject OBJ_SettingsTabButtonHighlight;


    private GameObject OBJ_SavePanel;
    private GameObject OBJ_SaveView;


    private GameObject OBJ_LoadPanel;
    private GameObject OBJ_LoadView;

    private GameObject OBJ_OptionPanel;

    /// <summary>
    /// The save tag is read as text from this UIInput. The slot numbers below are separate ints
    /// that start at 0.
    /// </summary>
    private UIInput Input_SaveTag;
    private int selectedSaveSlotNum;
    private int selectedLoadSlotNum;




    /// <summary>
    /// One highlight object and five separately named buttons. Moving the highlight between them
    /// needs a case per button, since they are not in an array.
    /// </summary>
    private GameObject OBJ_SettingsTimeScaleHighlight;
    private GameObject OBJ_SettingsButton3000;
    private GameObject OBJ_SettingsButton3001;
    private GameObject OBJ_SettingsButton3002;
    private GameObject OBJ_SettingsButton3003;
    private GameObject OBJ_SettingsButton3004;


    /// <summary>
    /// The two volume sliders are private and null until code assigns them. The touch-speed slider
    /// is public and can be wired in the Inspector.
    /// </summary>
    private UISlider SL_BGMVolume;
    private UISlider SL_SFXVolume;
    public UISlider SL_TouchSpeed;

    #endregion






    #region WEAPON PROFILE

    public GameObject PREF_OverseasWeaponProfileGroup;
    public GameObject PREF_MainlandMissileGroup;
    public GameObject PREF_OverseasMissileGroup;

    private GameObject OBJ_OverseasWeaponWindow;
    private GameObject OBJ_OverseasWeaponProfileView;
    private GameObject OBJ_MainlandInstalledView;
    private GameObject OBJ_OverseasInstalledView;


    //0 : mainland IRBM
    //1 : mainland MRBM
    //2 : mainland SLSM
    //3 : mainland SSBM
    //4 : mainland Gravity Bomb
    //5 : overseas IRBM
    //6 : overseas MRBM
    //7 : overseas SLSM
    //8 : overseas SSBM
    //9 : overseas Gravity Bomb

    private GameObject OBJ_OverseasWeaponProfileHighlight;


    #region 미사일을 해외에 설치



    private GameObject OBJ_InstallingMissileWindow;


    private UIInput Input_InstallingMissileCount;
    /// <summary>
    /// Private int starting at 0. It matches the UIInput above only after code parses that input's
    /// text into it.
    /// </summary>
    private int installingMissileCount;

    #endregion




    #region 미사일을 해외에서 회수


    private GameObject OBJ_InstallingBackWindow;

    private UIInput Input_InstallingBackCount;
    private int removingInstalledMissileCount;
    /// <summary>
    /// Starts at 0, a valid first index, so its value alone does not mark that no installed entry
    /// has been picked.
    /// </summary>
    private int removingInstalledMissileIndex;

    #endregion




    #endregion



    #region BMD

    private GameObject OBJ_MilitaryMissileDetailPanel;
    private UILabel L_MilitaryMissileDetailName;
    /// <summary>
    /// Another UITexture, showing a whole texture rather than an atlas sprite.
    /// </summary>
    private UITexture T_MilitaryMissileDeatilRender;
    private UILabel L_MilitaryMissileDetailText;
    
    private GameObject OBJ_MilitaryProduceMDMissilePanel;
    private UILabel L_MilitaryProduceMDMissileName;
    private UILabel L_MilitaryMDMissileStats;
    private UILabel L_MilitaryMDProduceInfo;
    private UILabel L_MilitaryMDProduceBudget;
    private UIInput Input_MilitaryMDProduceCount;
    private UILabel L_MilitaryMDMissileProductionButton;
    private UILabel L_MilitaryMDScheduledCount;
    private UILabel L_MilitaryMDInstalledCount;
    private UILabel L_MilitaryMDMaintenanceText;
    /// <summary>
    /// Separate from countToProduce, so the missile-defence production count and the missile
    /// production count never share a value.
    /// </summary>
    private int countToProduce_MD;
    private GameObject OBJ_MilitaryMDProductionCancelPanel;


    private GameObject OBJ_MilitaryMDDiscardPanel;
    private UIInput Input_MilitaryMDDiscardCount;
    /// <summary>
    /// Like the other counts, this int and the discard input above are separate fields, and code
    /// must copy the parsed text into it.
    /// </summary>
    private int tempMDDiscardCount;
    #endregion

    #region INTELLIGENCE

    private GameObject OBJ_IntelligenceNoticePanel;
    private UILabel L_IntelligecenNoticeText;
    private UILabel L_IntelligenceNoticeButton1;
    private UILabel L_IntelligenceNoticeMissionNumber;

    private GameObject OBJ_IntelligenceCheckDetailPanel;
    private UILabel L_IntelligenceCheckDetailText;
    private UILabel L_IntelligenceCheckDetailMissionNumber;

    #endregion



    #region INDEPENDENCE

    private GameObject OBJ_IndependenceAskPanel;
    private UILabel L_IndependenceAskText;

    #endregion


    #region DENUCLEARIZATION

    private GameObject OBJ_DenuclearizationAskPanel;

    #endregion







    //자동으로 조절되는 수치인가?
    //0이 아니라면 자동 조절됨. 
    //0이면 자동 조절 중단된 상태. 

    private int updateLawsCoCurrently;


    //변화를 체크할 때 기반 수치

    private double lastMBTaxRealAmount;
    /// <summary>
    /// Eight double baselines in all, counting the tax amount just above. Each starts at 0 because
    /// none has an initializer.
    /// </summary>
    private double lastMBMissileMaintenanceCost;
    private double lastMBMDMissileMaintenanceCost;
    private double lastMBSatelliteMaintenanceCost;
    private double lastMBOverseasMissileMaintenanceCost;
    private double lastMBInternationalAidCost;
    private double lastMBSpyMaintenanceCost;
    private double lastMBOthers;


    private Database.SaveData saveDat;


    /// <summary>
    /// Public array. Whether Unity lists and saves it depends on
    /// Database.CustomCountryFlagChangeOrNot being serializable.
    /// </summary>
    public Database.CustomCountryFlagChangeOrNot[] arFlagChangedOrNot;

    /// <summary>
    /// Two private ints starting at 0. Nothing here limits them to any range.
    /// </summary>
    private int normalExplosionSoundIndex;
    private int nuclearExplosionSoundIndex;




    #region TUTORIAL


    private GameObject OBJ_TutorialWindow;
    
    private GameObject OBJ_TutorialHorizontalBack;
    private GameObject OBJ_TutorialVerticalBack;

    private UILabel L_TutorialInstruction;

    /// <summary>
    /// Private Transform, null until code assigns it, like the tutorial windows, backgrounds and
    /// blockers around it.
    /// </summary>
    private Transform tsTutorialArrow;

    private GameObject OBJ_TutorialBlocker;

    private GameObject OBJ_TutorialClicker;


    private GameObject OBJ_TutorialWholeBlocker;

    //0: next button
    //1: big flag
    //2: big next text
    //3: previous button
    //4: red rect
    //5: blue rect
    //6: put here
    //7: main tut instruction
    

    private GameObject OBJ_TutorialColorChart;


    /// <summary>
    /// delNext is a delegate type taking no arguments and returning nothing. PlayNextTutorial holds
    /// one method of that shape, or a multicast chain of them.
    /// </summary>
    public delegate void delNext();
    /// <summary>
    /// Unity does not serialize delegate fields, so although this is public it never appears in the
    /// Inspector and is never saved. It is null until code assigns a method, and invoking it while
    /// null throws a NullReferenceException.
    /// </summary>
    public delNext PlayNextTutorial;
    /// <summary>
    /// Public bool, serialized and false by default, next to the delegate above.
    /// </summary>
    public bool tutorialClickBlocked;


    #endregion





    /// <summary>
    /// RaycastHit is a struct, so these hold copies of stored hits rather than references. Before
    /// any assignment, collider is null and point is Vector3.zero.
    /// </summary>
    private RaycastHit touchHit;
    private RaycastHit touchHitMouse;


    #region DEBUG

    private UILabel L_Debug;

    #endregion







    /// <summary>
    /// NonSerialized stops Unity from saving or showing the next public float, so it is 0 every
    /// time the component is created. The public bool after it is serialized and loaded from the
    /// scene.
    /// </summary>
    [System.NonSerialized]
    public float scrollDistance;
    public bool hovering;



    /// <summary>
    /// Private int starting at 0, like the other selection indices in this class.
    /// </summary>
    private int assistanceCurrentCountry;
}

/*
 * Holds the state of one game: 123 country records, one treaty list per treaty type, the codes of
 * nuclear developers and a world summary, all reached through the static instance that Awake sets.
 * InitiateDB rebuilds this state from StaticData.dicInitialCountryData. Its first call also keeps
 * a static snapshot of those records, and every call gives each country fresh copies of its stock
 * price history and installed overseas missiles taken from that snapshot. The nested enums,
 * structs and classes are the records this state is built from; SaveData gathers what a saved game
 * holds, and SaveSummary holds a shorter description of one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Database
{
    /// <summary>
    /// Set by Awake; a later call replaces it, and it stays null until some instance's Awake runs.
    /// </summary>
    public static Database instance;

    /// <summary>
    /// False while InitiateDB rebuilds the state and set true only as its last step, so it stays
    /// false if any step throws.
    /// </summary>
    public bool isDataLoad;
    public int testCall;

    /// <summary>
    /// Indexed by the keys 0..122 that InitiateDB copies from.
    /// </summary>
    public stCountryData[] arCountryData;
    public int myCountryCode;
    /// <summary>
    /// -1 means no country is selected; InitiateDB resets it to that.
    /// </summary>
    public int selectedCountryCode;
    public int selectedMissileSlotNumber;

    /// <summary>
    /// One list per treaty type code, 0..6.
    /// </summary>
    public List<TreatyGroup>[] listWorldTreaty;
    public List<int> listNuclearDeveloperCode;
    public WorldSummary worldSummary;

    // the countries as StaticData first held them: each game starts from copies of their lists
    private static stCountryData[] initialCountryData;

    public void Awake()
    {
        instance = this;
    }

    public void InitiateDB()
    {
        isDataLoad = false;

        // The snapshot is static and taken only once. Every later call therefore copies the two
        // lists from what the first call saw, not from the dictionary entries, which are replaced
        // with copies each time.
        if (initialCountryData == null)
        {
            initialCountryData = new stCountryData[123];
            // The loop reads keys 0..122, so the source must hold all 123 countries.
            for (int i = 0; i < 123; i++)
            {
                initialCountryData[i] = StaticData.dicInitialCountryData[i];
            }
        }

        arCountryData = new stCountryData[123];
        for (int i = 0; i < 123; i++)
        {
            // The dictionary hands out a copy of the struct, so the changed copy must be written
            // back to take effect; the same copy then goes into the array, so the array and the
            // dictionary share the new lists.
            stCountryData country = StaticData.dicInitialCountryData[i];
            // Fresh lists keep a game's changes out of the snapshot: prices added during one game
            // are gone when the next game starts. Other reference fields, such as friendship,
            // listMyColony or tech, are carried over as the same objects.
            country.stockMarket.listLastFourDays = CopyList(initialCountryData[i].stockMarket.listLastFourDays);
            country.overseasAttackPoint.listInstalledMissiles = CopyList(initialCountryData[i].overseasAttackPoint.listInstalledMissiles);
            StaticData.dicInitialCountryData[i] = country;
            arCountryData[i] = country;
        }

        listWorldTreaty = new List<TreatyGroup>[7];
        for (int i = 0; i < listWorldTreaty.Length; i++)
        {
            listWorldTreaty[i] = new List<TreatyGroup>();
        }
        listNuclearDeveloperCode = new List<int>();
        worldSummary = new WorldSummary();
        selectedCountryCode = -1;
        selectedMissileSlotNumber = 0;

        isDataLoad = true;
    }

    static List<T> CopyList<T>(List<T> list)
    {
        // A shallow copy that keeps null as null; the element types used here are structs, so
        // their values are copied too.
        return list == null ? null : new List<T>(list);
    }

    /// <summary>
    /// None is 0, the value a record with no status set holds.
    /// </summary>
    public enum CountryStatus { None, NotUsed, Normal, MyCountry, Ally, Enemy, Colony, Puppet, Dead }

    // Country, Independent, Independence and United are the code's other names for Normal (a sovereign country)
    public enum CountryStatusItself
    {
        /// <summary>
        /// Normal is 0, so a record whose status was never set reads as Normal.
        /// </summary>
        Normal, Puppet, Colony, GradualMergence, OccupationStandby, Merged, Dead,
        /// <summary>
        /// Aliases share the value 0, so comparisons can't tell them apart, a switch can hold only
        /// one of them as a case label, and ToString on the value may return any of the names.
        /// </summary>
        Country = Normal, Independent = Normal, Independence = Normal, United = Normal
    }

    public enum DifficultyLevel { VeryEasy, Easy, Normal, Hard, VeryHard }

    public enum NegotiationCode { PEACE = 0, REPARATION = 1 }

    // Completed = Developed (programme finished); Hold = CompletedAndHave (holds nuclear missiles in listMyMissiles[1])
    public enum NuclearDevelopmentStatus
    {
        NotDeveloping, Developing, Developed, CompletedAndHave,
        /// <summary>
        /// As above, each alias equals the value it names, for example Hold == CompletedAndHave ==
        /// 3.
        /// </summary>
        None = NotDeveloping, Completed = Developed, Hold = CompletedAndHave
    }

    public enum AssistanceLevel { Low, Medium, High }

    public enum ArtificialIntelligenceType { Aggressive, Defenseive, Medium }

    public enum IntelligenceType { ColonySell, LowStabilityCountry }

    public enum WarPattern { Aggressive, Normal, Defensive }

    public enum ETechBranch { MILITARY_1 = 100 }

    /// <summary>
    /// A value type: reading an entry from a List or Dictionary gives a copy, so field changes must
    /// be written back, while an array element can be changed in place. The lists, arrays,
    /// dictionary and Tech fields are references shared by every copy.
    /// </summary>
    public struct stCountryData
    {
        public int countryCode;
        public string countryName;
        public string countryCapitalName;
        public int languageCode;
        public int subContinentCode;
        public int territorySize;
        public int politicalSystemCode;

        public double countryPopulation;
        public float populationGrowthRate;
        public double GDPPC;
        public float GDPPCGrowthRate;
        public float taxRate;
        public double availableMilitaryBudget;
        public BudgetCategory[] arBudget;

        public float countryStability;
        public float dictatorshipPoint;
        public float pollution;
        public float radiationStatus;
        public int scienceLevel;
        public float scienceLevelPointStacked;
        public float sciencePoint;
        public int nobelPrizeCount;

        public CountryStatus countryStatus;
        public CountryStatusItself countryStatusItself;
        public WarPattern warPattern;
        public int[] friendship;
        public stLawData[] lawData;

        public int myColonyDominant;
        public int myMergeDominant;
        public int myGradualDominant;
        public int gradualMergenceStartedDay;
        public List<int> listMyColony;
        public List<int> listMyMergedCountry;
        public List<int> listMyGradualMergingCountry;
        public List<GradualMergenceCategory> listGradualMergenceCategory;

        public List<EnemyData> listEnemyData;
        public Dictionary<int, List<DamageData>> dicDamageByEnemy;
        public List<AssistanceData> listAssistingCountry;
        public List<SpyData> listSpy;

        public List<CustomStructure.stMissileData> listMyMissiles;
        public int initialNuclearMissiles;
        public int mdMissileCount;
        public int mdScheduledCount;
        public float mdCooldownRemainingTime;
        /// <summary>
        /// A struct inside a struct: on an array element, overseasAttackPoint.selectedSlotIndex can
        /// be assigned directly, but on a copy taken from a List or Dictionary the change is lost
        /// unless the copy is stored back.
        /// </summary>
        public OverseasAttackPoint overseasAttackPoint;
        public NuclearProgram nuclearProgram;
        public Tech tech;
        public List<ArtificialSatellite> listArtificialSatellite;
        public int maxSatelliteSlotCount;

        public StockMarket stockMarket;

        public double GetGDP()
        {
            // GDP per person times population, for example 30000 × 50000000 = 1.5e12, kept in
            // double.
            return GDPPC * countryPopulation;
        }
    }

    public struct stLawData
    {
        public bool isLegal;
        public int taxPositive;
        public int taxNegative;
        public int populationPositive;
        public int populationNegative;
        public int stabilityPositive;
        public int stabilityNegative;
        public int dictatorPointPositive;
        public int dictatorPointNegative;
    }

    public struct stSettingsSaveData
    {
        public int languageCode;
        public bool bgmOn;
        public bool sfxOn;
        public float[] soundSettings;
        public int[] graphicsSetting;
    }

    public struct BudgetCategory
    {
        public int budgetCode;
        public float budgetShare;
        public bool hold;
    }

    public struct GradualMergenceCategory
    {
        public int point;
        public bool completed;
    }

    public struct EnemyData
    {
        public int enemyCode;
        public int daysLeft;
    }

    public struct DamageData
    {
        public int attackerCode;
        public int damage;
        public int day;
        /// <summary>
        /// The day number as a float, for example day 12 gives 12.
        /// </summary>
        public float time { get { return day; } }
    }

    public struct AssistanceData
    {
        public int countryCode;
        public AssistanceLevel Importance;
        public int stackedAssistanceAmount;
    }

    public struct MissionData
    {
        public int missionKindCode;
        public List<int> listTargetCountryCode;
    }

    public struct SpyData
    {
        public string spyID;
        public string spyName;
        public int spyPictureCode;
        public bool male;
        public float maintenanceFee;
        public bool hasMission;
        public MissionData currentlyDoingMissionData;
        public int startedDay;
        public int missionPeriod;
        public float missionCompleteRate;
        public float missionSuccessRate;
        public List<MissionData> missionCompleted;
    }

    public struct OverseasAttackPoint
    {
        public List<CustomStructure.stMissileData> listInstalledMissiles;
        public int selectedSlotIndex;
    }

    public struct NuclearProgram
    {
        public NuclearDevelopmentStatus developmentStatus;
        public int developerCode;
        public int startedDateCalendar;
    }

    public class Tech
    {
        public int availableTechPoint;
        /// <summary>
        /// Keyed by tech code; because Tech is a class, every copy of a country record shares the
        /// same dictionary.
        /// </summary>
        public Dictionary<int, TechData> dicCountryTechData = new Dictionary<int, TechData>();

        // missile slots unlocked by the level of tech 105
        public int GetMaxSlotCount()
        {
            int count = 0;
            // Counts the slots whose required level is at most the current level of tech 105:
            // requirements 0, 2 and 5 with level 3 give 2. The dictionary must hold key 105, or
            // the lookup throws KeyNotFoundException.
            foreach (KeyValuePair<int, int> slot in StaticData.dicRequiredTech105BySlotIndex)
            {
                if (slot.Value <= dicCountryTechData[105].currentTechLevel)
                {
                    count++;
                }
            }
            return count;
        }
    }

    public struct TechData
    {
        public int TechCode;
        public int currentTechLevel;
        public int developmentProgressRate;
        public bool isUnderDevelopment;
    }

    public struct ArtificialSatellite
    {
        public string uid;
        public string satelliteName;
        public int ownerCode;
        public int theDayLaunched;
        public int lifetime_days;
        public float preventionRateNaturalDisaster;
        public double maintenanceFee;
    }

    public struct StockMarket
    {
        public bool exist;
        public string marketName;
        public List<PriceWithDay> listLastFourDays;
        public long investmentBalanceContracts;
        public float averageBuyPrice;
    }

    public struct PriceWithDay
    {
        public int daySince;
        public float indexValue;
    }

    public struct StockPriceDirection
    {
        public int countryCode;
        public int remainingDays;
    }

    public struct TreatyGroup
    {
        public string treatyID;
        public int treatyTypeCode;
        public int hostCode;
        public int treatyStartedDay;
        public List<int> listTreatyMembers;

        /// <summary>
        /// This parameterless constructor runs only for new TreatyGroup(); default values and new
        /// array elements keep listTreatyMembers null.
        /// </summary>
        public TreatyGroup()
        {
            listTreatyMembers = new List<int>();
        }
    }

    public struct NegotiationData
    {
        public string negotiationID;
        public bool isMySuggestion;
        public List<int> listOpponentCode;
        public int groupOpponentHostCode;
        public List<int> listReceiverCode;
        public List<NegotiationOfferData> listRequesterOffers;
        public List<NegotiationOfferData> listReceiverOffers;
        public List<NegotiationOfferData> listMustContainingOffers;
        public int remainningTime;
        public int choiceCode0;
        public int choiceCode1;
        public int choiceCode2;
        public int choiceCode3;

        /// <summary>
        /// As with TreatyGroup, the lists exist only after new NegotiationData(); default instances
        /// hold null lists.
        /// </summary>
        public NegotiationData()
        {
            listOpponentCode = new List<int>();
            listReceiverCode = new List<int>();
            listRequesterOffers = new List<NegotiationOfferData>();
            listReceiverOffers = new List<NegotiationOfferData>();
            listMustContainingOffers = new List<NegotiationOfferData>();
        }
    }

    public struct NegotiationOfferData
    {
        public string offerUID;
        public int offerCode;
        public int countryCode;
        public int masterCode;
        public int denuclearizationTarget;
        public int prohibitedCountry;
        public float reparationRate;
    }

    public struct NegotiationBlockingData
    {
        public bool isBlocked;
        public int startedDay;
        public int blockingDay;
    }

    public struct ReparationPaymentData
    {
        public List<int> listPayer;
        public List<int> listReceiver;
        public float paymentRate;
        public int paymentPeriodDays;
        public int daysPassed;
    }

    public struct NewsData
    {
        public int countryCode;
        public string text;
        public int recordedDaySinceStart;
        public bool filter;
    }

    public struct IntelligenceData
    {
        public string uid;
        public string missionCode;
        public Database.IntelligenceType IntelligenceType;
        public int code_weak;
        public int code_colony;
        public int sellingPrice;
        public bool notifyLaterStatus;
        public int startedDayForLater;
    }

    public struct IntelligenceColonySeller { }

    public struct IntelligenceStabilityRecovery { }

    public struct ArtificialIntelligenceData
    {
        public ArtificialIntelligenceType AI_Type;
        public int minWarTerm;
        public int maxWarTerm;
        public float lawChangeRate;
    }

    public struct SerialAttackData
    {
        public int attackerCode;
        public int targetCode;
        public int remainingCount;
        public float interval;
        public float elapsedInterval;
        public bool isOverseasAttack;
    }

    public struct OverseasCooltimeStructure
    {
        public int countryCode;
        public float timeLeft;
    }

    public struct CustomCountryNameSet
    {
        public bool changed;
        public string customName;
    }

    public struct CustomCountryFlagChangeOrNot
    {
        public int countryCode;
        public bool flagChanged;
    }

    /// <summary>
    /// A class, so every holder of the worldSummary reference sees the same count; InitiateDB
    /// replaces it with a new one whose count starts at 0.
    /// </summary>
    public class WorldSummary
    {
        public long deadCount;
    }

    /// <summary>
    /// One missile in flight: the world pose and scale of its pivot and of the missile, the pivot's
    /// speed, and its stMissileData copied by value.
    /// </summary>
    public class SavingMissile
    {
        public Vector3 pivotWorldPosition;
        public Quaternion pivotWorldRotation;
        public Vector3 pivotScale;
        public Vector3 missileWorldPosition;
        public Quaternion missileWorldRotation;
        public Vector3 missileScale;
        public float pivotSpeed;
        public CustomStructure.stMissileData missileData;
        public int targetCode;
        public Vector3 targetPosition;
        public int attackerCountryCode;
        public float distanceInAngle;
        public int collisionID;
        public bool overseasAttack;
    }

    /// <summary>
    /// Like SavingMissile, but with launching and destination country codes and a success flag in
    /// place of the missile data.
    /// </summary>
    public class SavingMDMissile
    {
        public Vector3 pivotWorldPosition;
        public Quaternion pivotWorldRotation;
        public Vector3 pivotScale;
        public Vector3 missileWorldPosition;
        public Quaternion missileWorldRotation;
        public Vector3 missileScale;
        public float pivotSpeed;
        public int launchingCountryCode;
        public int destinationCountryCode;
        public int collisionID;
        public bool success;
    }

    /// <summary>
    /// Holds a saved game's format version, tag, two times, country and difficulty.
    /// </summary>
    public class SaveSummary
    {
        public int saveDataVersion;
        public string tag;
        public DateTime gameTime;
        public DateTime realTime;
        public int countryCode;
        public string countryName;
        public DifficultyLevel currentDifficulty;
    }

    public class SaveData
    {
        public int countryCount;
        /// <summary>
        /// Holds the same struct records as arCountryData, with countryCount alongside.
        /// </summary>
        public stCountryData[] countryData;
        public int myCountryCode;
        public int selectedMissileSlotNumber;
        public int selectedCountryCode;
        public List<TreatyGroup>[] listWorldTreaty;
        public List<int> listNuclearDeveloperCode;
        public List<CustomCountryNameSet> listCountryNames;

        public int gameMode;
        public DifficultyLevel gameDifficulty;
        public bool gameIsEnded;
        public float attackCooldownTimer;
        public DateTime currentDateTime;
        public int daySinceStart;
        public bool[] victoryConditionOn;
        public double worldAverageGDPPC;

        public List<ReparationPaymentData> listReparationDate;
        /// <summary>
        /// Queues keep their order, so news read from them comes out in the order it was put in.
        /// </summary>
        public Queue<NewsData> queueNewsLog;
        public Queue<NewsData> queueNewsStandby;
        public List<NewsData> listWorldNewsLogForSummary;
        public List<NewsData> listDomesticNewsLogForSummary;
        public List<int> listOccupiedCountryByPlayer;
        public List<ArtificialSatellite> listArtificialSatellitePlan;
        public int assistanceCurrentCountry;

        public Dictionary<int, bool> dicTechActivation;
        public int savedCurrentRadiationExposureOrder;
        public int currentFriendshipSearchingForWar;
        public List<IntelligenceData> listIntelligenceData;
        public List<IntelligenceStabilityRecovery> listIntelligenceStabilityRecovery;
        public List<IntelligenceColonySeller> listIntelligenceColonySeller;
        public List<StockPriceDirection> listStockMarketUpwards;
        public List<StockPriceDirection> listStockMarketDownwards;
        public bool autoLawOn;
        public List<bool> listNegotiationRecords;
        public NegotiationBlockingData negoBlockingData;
        public int playerAttackClickCount;
        public bool[] nuclearAttacker;

        /// <summary>
        /// The two kinds of missile in flight, SavingMissile and SavingMDMissile, one entry per
        /// missile.
        /// </summary>
        public List<SavingMissile> listSavingMissile;
        public List<SavingMDMissile> listSavingMDMissile;
    }
}

using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

// Data shared by the scenes: the settings and choices made in the Lobby, and the game's fixed tables.
public static class StaticData
{
	// The Lobby sets the language after this class has loaded its tables: the offers' names are read again in it
	// (the Lobby does the same for the countries' names).
	public static int gameLanguageCode
	{
		get { return languageCode; }
		set { languageCode = value; LoadNegotiationOffers(); }
	}
	static int languageCode;
	public static Database.stSettingsSaveData sharedSettingsData;

	public static bool isTutorial;
	public static int loadingTutorialSceneNumber;
	public static int selectedStartCountryCode;
	public static int selectedLoadingSlot;
	public static bool isLoadedgame;
	// occupation, economy, destruction, peace
	public static bool[] victoryConditionOn = { true, true, true, true };

	public static Dictionary<int, Database.stCountryData> dicInitialCountryData = new Dictionary<int, Database.stCountryData>();
	public static Dictionary<int, TechTable> dicTechTable = new Dictionary<int, TechTable>();
	public static Dictionary<int, int> dicRequiredTech105BySlotIndex = new Dictionary<int, int>();
	public static Dictionary<int, PoliticalSystemEffect> dicPoliticalSystemEffect = new Dictionary<int, PoliticalSystemEffect>();
	public static Dictionary<int, Database.stLawData> dicLawData = new Dictionary<int, Database.stLawData>();
	public static Dictionary<int, Database.GradualMergenceCategory> dicGradualMergenceData = new Dictionary<int, Database.GradualMergenceCategory>();
	public static Dictionary<int, string> dicNegotiationData = new Dictionary<int, string>();
	public static Dictionary<int, string[]> dicNaturalDisasterSeason = new Dictionary<int, string[]>();
	public static int[] listTreatyFriendshipCondition = { 10, 5, 10, 30, 40, 40, 0 };
	// filled by GameManager.LoadAIType
	public static Dictionary<Database.ArtificialIntelligenceType, Database.ArtificialIntelligenceData> dicAIType = new Dictionary<Database.ArtificialIntelligenceType, Database.ArtificialIntelligenceData>();

	public class TechTable
	{
		public int maxLevel;
		public List<int> listRequiredPointsByLevel = new List<int>();
		public List<float> listTechEffectByLevel = new List<float>();
	}

	// [0] economic growth, [1] military upkeep cut, [2] unused, [3] stability loss cut under attack, [4] dictatorship change
	public class PoliticalSystemEffect
	{
		public float[] arEffectValue;
	}

	public static class SHA
	{
		public static string GenerateSHA256String(string inputString)
		{
			byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(inputString));
			StringBuilder text = new StringBuilder();
			foreach (byte b in hash)
				text.Append(b.ToString("x2"));
			return text.ToString();
		}
	}

	static StaticData()
	{
		LoadCountries();
		LoadLaws();
		LoadTechTable();

		float[][] politicalEffects = {
			new float[] { 0.01f, 0f, 0f, 0f, -0.3f },
			new float[] { 0.005f, 0f, 0f, 0f, -0.2f },
			new float[] { 0.005f, 0.05f, 0f, 0f, -0.1f },
			new float[] { 0.008f, 0f, 0f, 0f, 0f },
			new float[] { -0.005f, 0.05f, 0f, 0.1f, 0.1f },
			new float[] { 0f, 0.15f, 0f, 0.2f, 0.3f },
			new float[] { 0f, 0.05f, 0f, 0.3f, 0.2f },
			new float[] { -0.01f, 0.25f, 0f, 0.3f, 0.5f },
			new float[] { 0f, 0.1f, 0f, 0.25f, 0.2f },
		};
		for (int i = 0; i < politicalEffects.Length; i++)
			dicPoliticalSystemEffect.Add(i, new PoliticalSystemEffect { arEffectValue = politicalEffects[i] });

		int[] mergencePoints = { 1, 1, 1, 1, 1, 2 };
		for (int i = 0; i < mergencePoints.Length; i++)
			dicGradualMergenceData.Add(i, new Database.GradualMergenceCategory { point = mergencePoints[i] });

		// spring, summer, autumn, winter for the disasters DisasterName0..13
		string[] seasons = { "yyyy", "nyyn", "yyyn", "yynn", "nyyn", "yyyy", "yyyy", "nynn", "nnny", "nnny", "yynn", "yyyn", "yyyy", "yynn" };
		for (int i = 0; i < seasons.Length; i++)
		{
			string[] season = new string[4];
			for (int s = 0; s < 4; s++)
				season[s] = seasons[i][s].ToString();
			dicNaturalDisasterSeason.Add(i, season);
		}

		LoadNegotiationOffers();
	}

	static void LoadNegotiationOffers()
	{
		dicNegotiationData.Clear();
		string[,] offers = LoadGrid("Data/NegotiationOfferData");
		for (int i = 1; i < offers.GetLength(1); i++)
			dicNegotiationData.Add(i - 1, offers[gameLanguageCode + 1, i]);
	}

	static string[,] LoadGrid(string path)
	{
		return CSVReader.SplitCsvGrid((Resources.Load(path) as TextAsset).text);
	}

	static float F(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// Data/CountryData: one row per country code; names from Data/CountryName (row code + 1)
	static void LoadCountries()
	{
		string[,] data = LoadGrid("Data/CountryData");
		string[,] names = LoadGrid("Data/CountryName");
		for (int i = 1; i < data.GetLength(1); i++)
		{
			int code = int.Parse(data[0, i]);
			double population = double.Parse(data[4, i], CultureInfo.InvariantCulture);
			double gdppc = double.Parse(data[5, i], CultureInfo.InvariantCulture);
			int nuclearMissiles = int.Parse(data[9, i]);

			Database.stCountryData country = new Database.stCountryData
			{
				countryCode = code,
				countryName = names[gameLanguageCode * 2 + 1, code + 1],
				countryCapitalName = names[gameLanguageCode * 2 + 2, code + 1],
				subContinentCode = int.Parse(data[1, i]),
				languageCode = int.Parse(data[2, i]),
				politicalSystemCode = int.Parse(data[3, i]),
				countryPopulation = population,
				GDPPC = gdppc,
				GDPPCGrowthRate = F(data[6, i]),
				populationGrowthRate = F(data[7, i]),
				territorySize = int.Parse(data[8, i]),
				initialNuclearMissiles = nuclearMissiles,
				// starting military funds: 2% of GDP
				availableMilitaryBudget = population * gdppc * 0.02,
				nuclearProgram = new Database.NuclearProgram
				{
					developerCode = code,
					developmentStatus = nuclearMissiles > 0 ? Database.NuclearDevelopmentStatus.CompletedAndHave : Database.NuclearDevelopmentStatus.NotDeveloping
				},
				overseasAttackPoint = new Database.OverseasAttackPoint { listInstalledMissiles = new List<CustomStructure.stMissileData>() },
			};
			if (data[10, i] != "")
			{
				country.stockMarket = new Database.StockMarket
				{
					exist = true,
					marketName = data[10, i],
					listLastFourDays = new List<Database.PriceWithDay> { new Database.PriceWithDay { daySince = 0, indexValue = F(data[11, i]) } }
				};
			}
			dicInitialCountryData.Add(code, country);
		}
	}

	// Data/LawData: the 32 laws' effects while legal (Positive) and while illegal (Negative)
	static void LoadLaws()
	{
		string[,] data = LoadGrid("Data/LawData");
		for (int i = 1; i < data.GetLength(1); i++)
		{
			dicLawData.Add(int.Parse(data[0, i]), new Database.stLawData
			{
				taxPositive = int.Parse(data[1, i]),
				taxNegative = int.Parse(data[2, i]),
				populationPositive = int.Parse(data[3, i]),
				populationNegative = int.Parse(data[4, i]),
				stabilityPositive = int.Parse(data[5, i]),
				stabilityNegative = int.Parse(data[6, i]),
				dictatorPointPositive = int.Parse(data[7, i]),
				dictatorPointNegative = int.Parse(data[8, i]),
			});
		}
	}

	// each tech: max level, effect at level 0 and added per level; level L -> L+1 costs L / 2 + 1 tech points
	static void LoadTechTable()
	{
		float[,] techs = {
			{ 100, 10, 0f, 0.3f },		// launch cooldown -s
			{ 101, 10, 0f, 2f },		// guidance %
			{ 102, 10, 0f, 5f },		// missile upkeep -%
			{ 103, 10, 0f, 5f },		// production speed +%
			{ 104, 10, 0f, 5f },		// production cost -%
			{ 106, 10, 0f, 3f },		// warhead weight -%
			{ 107, 10, 0f, 5f },		// radiation resistance %
			{ 200, 10, 0f, 0.3f },		// MD cooldown -s
			{ 201, 10, 0f, 4f },		// MD interception +%
			{ 202, 10, 0f, 5f },		// MD upkeep -%
			{ 203, 10, 0f, 5f },		// MD production time -%
			{ 204, 10, 0f, 5f },		// MD cost -%
			{ 205, 10, 50f, 50f },		// MD missiles allowed
			{ 300, 5, 0f, 1f },			// science levels revealed
			{ 301, 10, 20f, 5f },		// disasters prevented %
			{ 302, 10, 0f, 10f },		// satellite lifetime +%
			{ 303, 10, 0f, 5f },		// satellite upkeep -%
			{ 304, 10, 0f, 5f },
			{ 305, 10, 0f, 5f },
			{ 306, 10, 0f, 5f },
			{ 400, 10, 0f, 5f },
			{ 401, 10, 0f, 5f },		// enemy hacking fails +%
			{ 402, 10, 0f, 5f },		// hacking chance %
		};
		for (int t = 0; t < techs.GetLength(0); t++)
		{
			TechTable table = new TechTable { maxLevel = (int)techs[t, 1] };
			for (int level = 0; level <= table.maxLevel; level++)
			{
				table.listTechEffectByLevel.Add(techs[t, 2] + techs[t, 3] * level);
				if (level < table.maxLevel)
					table.listRequiredPointsByLevel.Add(level / 2 + 1);
			}
			dicTechTable.Add((int)techs[t, 0], table);
		}

		// tech 105: missile design slots allowed at each level; a slot opens at the first level that allows it
		int[] slots = { 4, 6, 8, 10, 12, 14, 16, 17, 18, 19, 20 };
		TechTable slotTable = new TechTable { maxLevel = slots.Length - 1 };
		for (int level = 0; level < slots.Length; level++)
		{
			slotTable.listTechEffectByLevel.Add(slots[level]);
			if (level < slotTable.maxLevel)
				slotTable.listRequiredPointsByLevel.Add(level / 2 + 1);
			for (int slot = level == 0 ? 0 : slots[level - 1]; slot < slots[level]; slot++)
				dicRequiredTech105BySlotIndex.Add(slot, level);
		}
		dicTechTable.Add(105, slotTable);
	}
}

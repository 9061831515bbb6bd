/*
 * Loads localized game text and missile part statistics from bundled CSV and XML resources into
 * static lookup tables, choosing the language by StaticData.gameLanguageCode. CSV tables use that
 * code to pick a column, and XML files are read from a per-language folder under Data. LoadData
 * fills every table in one pass and must run before GetItem or GetLangByCode, which only index
 * into the tables. Reloading is blocked as soon as the UI table holds entries, so changing the
 * language code after the first load leaves the old text in place.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
	public static partial class LocalizationUI
	{
		/// <summary>
		/// Budget names and descriptions keyed by their XML element name, such as "Military_Name".
		/// The table is private and nothing in this class reads it back.
		/// </summary>
		private static Dictionary<string, string> dicBudgetData = new Dictionary<string, string>();
		/// <summary>
		/// UI strings keyed by the first CSV column. Besides holding the text, its entry count is
		/// the reload guard in LoadData.
		/// </summary>
		private static Dictionary<string, string> dicUI = new Dictionary<string, string>();
		public static Dictionary<int, string> dicLanguageName = new Dictionary<int, string>();
		/// <summary>
		/// Part statistics keyed by the numeric part code in column 0 of PartData. Each entry's
		/// name comes from the matching row of PartName in the current language.
		/// </summary>
		public static Dictionary<int, CustomStructure.stMissilePartData> dicPartData = new Dictionary<int, CustomStructure.stMissilePartData>();
		public static Dictionary<int, string> dicPoliticalSystemName = new Dictionary<int, string>();
		public static Dictionary<int, string> dicLawName = new Dictionary<int, string>();
		public static Dictionary<string, string> dicTreatyData = new Dictionary<string, string>();
		/// <summary>
		/// Keys here come from the row position minus one, not from a cell value.
		/// </summary>
		public static Dictionary<int, string> dicNegotiationName = new Dictionary<int, string>();
		/// <summary>
		/// Spy nicknames keyed from 0 upward by row position, with no rows skipped.
		/// </summary>
		public static Dictionary<int, string> dicSpyNameMale = new Dictionary<int, string>();
		public static Dictionary<int, string> dicSpyNameFemale = new Dictionary<int, string>();


		public static Dictionary<int, string> dicTechDetail = new Dictionary<int, string>();
		public static Dictionary<int, string> dicTechName = new Dictionary<int, string>();


		/// <summary>
		/// Holds both the Treaty0..Treaty6 and Detail0..Detail6 entries, fourteen keys in all.
		/// </summary>
		public static Dictionary<string, string> dicTreatyEffectDescription = new Dictionary<string, string>();
		/// <summary>
		/// Political system descriptions keyed 0 to 8, one per SystemN element of the XML.
		/// </summary>
		public static Dictionary<int, string> dicPoliticalSystemData = new Dictionary<int, string>();
		public static Dictionary<string, string> dicOccupationDescription = new Dictionary<string, string>();

		/// <summary>
		/// Throws KeyNotFoundException for a code missing from LanguageCode.csv, including every
		/// code before LoadData has run.
		/// </summary>
		public static string GetLangByCode(int langCode)
		{
			return dicLanguageName[langCode];
		}

		/// <summary>
		/// Uses a direct indexer rather than TryGetValue, so an unknown key or a call before
		/// LoadData throws KeyNotFoundException instead of returning a fallback.
		/// </summary>
		public static string GetItem(string name)
		{
			return dicUI[name];
		}

		public static void LoadData()
		{
			// Only the UI table is checked, and every other table is filled in the same pass. A
			// second call after a full load returns here instead of hitting Add on keys that
			// already exist, which would throw ArgumentException.
			if (dicUI.Count != 0)
				return;

			// Resources.Load returns null when the asset is missing, so the .text read below would
			// then throw NullReferenceException.
			TextAsset txtUI = Resources.Load("Data/UILOCAL") as TextAsset;
			string[,] grid_ui = CSVReader.SplitCsvGrid(txtUI.text);
			CSVReader.DebugOutputGrid(grid_ui);

			// The grids are indexed [column, row]. Column 0 holds the key, so language code 0
			// reads column 1, code 1 reads column 2, and so on.
			int languageCode = StaticData.gameLanguageCode + 1;

			// This loop starts at row 0, unlike the later tables, so the header row's first cell
			// is added as a key too. Rows whose key cell is null are skipped.
			for (int i = 0; i < grid_ui.GetLength(1); i++)
			{
				if (grid_ui[0, i] != null)
				{
					// Add throws on a duplicate key, so every key in UILOCAL must be unique.
					dicUI.Add(grid_ui[0, i], grid_ui[languageCode, i]);
				}
			}


			TextAsset txtPartData = Resources.Load("Data/PartData") as TextAsset;
			TextAsset txtPartName = Resources.Load("Data/PartName") as TextAsset;

			string[,] grid_data = CSVReader.SplitCsvGrid(txtPartData.text);
			CSVReader.DebugOutputGrid(grid_data);

			string[,] grid_name = CSVReader.SplitCsvGrid(txtPartName.text);
			CSVReader.DebugOutputGrid(grid_name);

			int languageCode2 = StaticData.gameLanguageCode + 1;
			// Row 0 is the header. Both grids are read with the same row index i, so PartName rows
			// must line up one-for-one with PartData rows.
			for (int i = 1; i < grid_data.GetLength(1); i++)
			{
				if (grid_data[0, i] == null)
					continue;

				CustomStructure.stMissilePartData pd = new CustomStructure.stMissilePartData();
				// int.Parse uses the current culture and throws FormatException on non-numeric
				// text. Column 1 of PartData is never read.
				pd.code = int.Parse(grid_data[0, i]);
				pd.name = grid_name[languageCode2, i];
				pd.level = int.Parse(grid_data[2, i]);
				// The floats are parsed with InvariantCulture, so "1.5" reads as one and a half
				// even on devices whose locale uses a comma as the decimal mark.
				pd.damage = float.Parse(grid_data[3, i], CultureInfo.InvariantCulture);
				pd.range = float.Parse(grid_data[4, i], CultureInfo.InvariantCulture);
				pd.thrust = float.Parse(grid_data[5, i], CultureInfo.InvariantCulture);
				pd.weight = float.Parse(grid_data[6, i], CultureInfo.InvariantCulture);
				pd.radiation = float.Parse(grid_data[7, i], CultureInfo.InvariantCulture);
				pd.price = float.Parse(grid_data[8, i], CultureInfo.InvariantCulture);
				// Only the exact value 1 marks a part as nuclear. 0, 2 or any other integer yields
				// false, and non-numeric text throws.
				pd.nuclear = int.Parse(grid_data[9, i]) == 1 ? true : false;
					
				pd.duration = float.Parse(grid_data[10, i], CultureInfo.InvariantCulture);
				pd.maintenance = float.Parse(grid_data[11, i], CultureInfo.InvariantCulture);

				// A repeated part code throws ArgumentException and stops the rest of the load.
				dicPartData.Add(pd.code, pd);
			}
			
			TextAsset txtLanguageCode = Resources.Load("Data/LanguageCode") as TextAsset;
			string[,] grid_languageCode = CSVReader.SplitCsvGrid(txtLanguageCode.text);

						
			for (int i = 1; i < grid_languageCode.GetLength(1); i++)
			{
				if (grid_languageCode[0, i] == null)
					continue;
		
				// Reuses the UI column index. For example, with gameLanguageCode 2, each language
				// name is read from column 3 of LanguageCode.
				dicLanguageName.Add(int.Parse(grid_languageCode[0, i]), grid_languageCode[languageCode, i]);
			}


			TextAsset txtPoliticalSystemData = Resources.Load("Data/PoliticalSystemCode") as TextAsset;
			string[,] grid_PoliticalSystemName = CSVReader.SplitCsvGrid(txtPoliticalSystemData.text);
			int languageCode4 = StaticData.gameLanguageCode + 1;
			for (int i = 1; i < grid_PoliticalSystemName.GetLength(1); i++)
			{
				if (grid_PoliticalSystemName[0, i] == null)
					continue;
		
				// Keys are the integer codes in column 0, and the names come from the current
				// language's column.
				dicPoliticalSystemName.Add(int.Parse(grid_PoliticalSystemName[0, i]), grid_PoliticalSystemName[languageCode4, i]);
			}

			TextAsset txtLaw = Resources.Load("Data/LawCode") as TextAsset;
			string[,] grid_law = CSVReader.SplitCsvGrid(txtLaw.text);
			int languageCode5 = StaticData.gameLanguageCode + 1;
			for (int i = 1; i < grid_law.GetLength(1); i++)
			{
				if (grid_law[0, i] == null)
					continue;
		
				// Uses the same layout as the political system table: key in column 0, one text
				// column per language.
				dicLawName.Add(int.Parse(grid_law[0, i]), grid_law[languageCode5, i]);
			}


			TextAsset txtNego = Resources.Load("Data/NegotiationOfferData") as TextAsset;
			string[,] grid_Nego = CSVReader.SplitCsvGrid(txtNego.text);
			int languageCode6 = StaticData.gameLanguageCode + 1;
			for (int i = 1; i < grid_Nego.GetLength(1); i++)
			{
				if (grid_Nego[0, i] == null)
					continue;
		
				// The key is the row position, not column 0. A null row is skipped but still uses
				// up its index, so if row 2 is empty, row 3 gets key 2 and key 1 never exists.
				dicNegotiationName.Add((i-1), grid_Nego[languageCode6, i]);
			}


			XmlDocument xmlDocBudget = new XmlDocument();
			// Clearing the resolver stops the parser from fetching external DTDs or entities that
			// the document refers to.
			xmlDocBudget.XmlResolver = null;
			// XML text is stored per language in a folder named after the raw code, such as
			// Data/1/BudgetData, with no +1 offset as in the CSV columns.
			TextAsset txtBudget = Resources.Load("Data/" + StaticData.gameLanguageCode.ToString() + "/BudgetData") as TextAsset;
			xmlDocBudget.LoadXml(txtBudget.text);
			// SelectSingleNode returns null for a missing element, so each of these paths must
			// exist or the InnerText reads below throw NullReferenceException.
			XmlNode MilitaryName = xmlDocBudget.SelectSingleNode("Data/Budgets/Military_Name");
			XmlNode MilitaryContent = xmlDocBudget.SelectSingleNode("Data/Budgets/Military_Content");
			XmlNode EducationName = xmlDocBudget.SelectSingleNode("Data/Budgets/Education_Name");
			XmlNode EducationContent = xmlDocBudget.SelectSingleNode("Data/Budgets/Education_Content");
			XmlNode EnvironmentName = xmlDocBudget.SelectSingleNode("Data/Budgets/Environment_Name");
			XmlNode EnvironmentContent = xmlDocBudget.SelectSingleNode("Data/Budgets/Environment_Content");
			XmlNode ScienceName = xmlDocBudget.SelectSingleNode("Data/Budgets/Science_Name");
			XmlNode ScienceContent = xmlDocBudget.SelectSingleNode("Data/Budgets/Science_Content");
			XmlNode AntiCorruptionName = xmlDocBudget.SelectSingleNode("Data/Budgets/AntiCorruption_Name");
			XmlNode AntiCorruptionContent = xmlDocBudget.SelectSingleNode("Data/Budgets/AntiCorruption_Content");
			XmlNode WelfareName = xmlDocBudget.SelectSingleNode("Data/Budgets/Welfare_Name");
			XmlNode WelfareContent = xmlDocBudget.SelectSingleNode("Data/Budgets/Welfare_Content");
			XmlNode InternationalAidName = xmlDocBudget.SelectSingleNode("Data/Budgets/InternationalAid_Name");
			XmlNode InternationalAidContent = xmlDocBudget.SelectSingleNode("Data/Budgets/InternationalAid_Content");
			
			// Keys are copied exactly from the element names, so lookups must use those spellings.
			dicBudgetData.Add("Military_Name", MilitaryName.InnerText);
			dicBudgetData.Add("Military_Content", MilitaryContent.InnerText);
			dicBudgetData.Add("Education_Name", EducationName.InnerText);
			dicBudgetData.Add("Education_Content", EducationContent.InnerText);
			dicBudgetData.Add("Environment_Name", EnvironmentName.InnerText);
			dicBudgetData.Add("Environment_Content", EnvironmentContent.InnerText);
			dicBudgetData.Add("Science_Name", ScienceName.InnerText);
			dicBudgetData.Add("Science_Content", ScienceContent.InnerText);
			dicBudgetData.Add("AntiCorruption_Name", AntiCorruptionName.InnerText);
			dicBudgetData.Add("AntiCorruption_Content", AntiCorruptionContent.InnerText);
			dicBudgetData.Add("Welfare_Name", WelfareName.InnerText);
			dicBudgetData.Add("Welfare_Content", WelfareContent.InnerText);
			dicBudgetData.Add("InternationalAid_Name", InternationalAidName.InnerText);
			dicBudgetData.Add("InternationalAid_Content", InternationalAidContent.InnerText);


			XmlDocument xmlDocTreaty = new XmlDocument();
			xmlDocTreaty.XmlResolver = null;
			TextAsset txtTreaty = Resources.Load("Data/" + StaticData.gameLanguageCode.ToString() + "/TreatyData") as TextAsset;
			xmlDocTreaty.LoadXml(txtTreaty.text);
			// TreatyContentsN holds the Name_N node and TreatyNamesN holds Content_N. The
			// dictionary keys below match the element paths, so each key gets the text of its own
			// element.
			XmlNode TreatyContents0 = xmlDocTreaty.SelectSingleNode("Data/Treaties/Name_0");
			XmlNode TreatyNames0 = xmlDocTreaty.SelectSingleNode("Data/Treaties/Content_0");
			XmlNode TreatyContents1 = xmlDocTreaty.SelectSingleNode("Data/Treaties/Name_1");
			XmlNode TreatyNames1 = xmlDocTreaty.SelectSingleNode("Data/Treaties/Content_1");
			XmlNode TreatyContents2 = xmlDocTreaty.SelectSingleNode("Data/Treaties/Name_2");
			XmlNode TreatyNames2 = xmlDocTreaty.SelectSingleNode("Data/Treaties/Content_2");
			XmlNode TreatyContents3 = xmlDocTreaty.SelectSingleNode("Data/Treaties/Name_3");
			XmlNode TreatyNames3 = xmlDocTreaty.SelectSingleNode("Data/Treaties/Content_3");
			XmlNode TreatyContents4 = xmlDocTreaty.SelectSingleNode("Data/Treaties/Name_4");
			XmlNode TreatyNames4 = xmlDocTreaty.SelectSingleNode("Data/Treaties/Content_4");
			XmlNode TreatyContents5 = xmlDocTreaty.SelectSingleNode("Data/Treaties/Name_5");
			XmlNode TreatyNames5 = xmlDocTreaty.SelectSingleNode("Data/Treaties/Content_5");
			XmlNode TreatyContents6 = xmlDocTreaty.SelectSingleNode("Data/Treaties/Name_6");
			XmlNode TreatyNames6 = xmlDocTreaty.SelectSingleNode("Data/Treaties/Content_6");
			
			// Seven treaties, 0 to 6, with a name and a content entry each, fourteen keys in all.
			dicTreatyData.Add("Name_0", TreatyContents0.InnerText);
			dicTreatyData.Add("Content_0", TreatyNames0.InnerText);
			dicTreatyData.Add("Name_1", TreatyContents1.InnerText);
			dicTreatyData.Add("Content_1", TreatyNames1.InnerText);
			dicTreatyData.Add("Name_2", TreatyContents2.InnerText);
			dicTreatyData.Add("Content_2", TreatyNames2.InnerText);
			dicTreatyData.Add("Name_3", TreatyContents3.InnerText);
			dicTreatyData.Add("Content_3", TreatyNames3.InnerText);
			dicTreatyData.Add("Name_4", TreatyContents4.InnerText);
			dicTreatyData.Add("Content_4", TreatyNames4.InnerText);
			dicTreatyData.Add("Name_5", TreatyContents5.InnerText);
			dicTreatyData.Add("Content_5", TreatyNames5.InnerText);
			dicTreatyData.Add("Name_6", TreatyContents6.InnerText);
			dicTreatyData.Add("Content_6", TreatyNames6.InnerText);


			TextAsset txtNicknameMale = Resources.Load("Data/SpyNicknameMale") as TextAsset;
			string[,] grid_nicknameMale = CSVReader.SplitCsvGrid(txtNicknameMale.text);
			// The nickname files use a different layout with no key column, so the language code
			// picks the column directly: 1 and 2 map to themselves, and 0 or any other code falls
			// back to column 0.
			int languagecode7 = 0;
			if (StaticData.gameLanguageCode == 1)
			{
				languagecode7 = 1;
			}
			else if (StaticData.gameLanguageCode == 2)
			{
				languagecode7 = 2;
			}

			for (int i = 1; i < grid_nicknameMale.GetLength(1); i++)
			{
				// Null cells are not skipped here, so a short or blank row stores a null name
				// under its index.
				dicSpyNameMale.Add((i-1), grid_nicknameMale[languagecode7, i]);
			}

			TextAsset txtNicknameFemale = Resources.Load("Data/SpyNicknameFemale") as TextAsset;
			string[,] grid_nicknameFemale = CSVReader.SplitCsvGrid(txtNicknameFemale.text);
			int languagecode8 = 0;
			if (StaticData.gameLanguageCode == 1)
			{
				languagecode8 = 1;
			}
			else if (StaticData.gameLanguageCode == 2)
			{
				languagecode8 = 2;
			}

			for (int i = 1; i < grid_nicknameFemale.GetLength(1); i++)
			{
				// Same column choice and row-to-key numbering as the male list. The two files can
				// have different lengths.
				dicSpyNameFemale.Add((i-1), grid_nicknameFemale[languagecode8, i]);
			}



			TextAsset txtTechDetail = Resources.Load("Data/TechDetail") as TextAsset;
			string[,] grid_TD = CSVReader.SplitCsvGrid(txtTechDetail.text);
			// TechDetail has one more leading column than the other tables, so the text starts at
			// column 2. For example, gameLanguageCode 1 reads column 3.
			int languageCode_TD = 2 + StaticData.gameLanguageCode;

			for (int i = 1; i < grid_TD.GetLength(1); i++)
			{
				if (grid_TD[0, i] == null)
					continue;

				dicTechDetail.Add(int.Parse(grid_TD[0, i]), grid_TD[languageCode_TD, i]);
			}

			TextAsset txtTechCode = Resources.Load("Data/TechCode") as TextAsset;
			string[,] grid_TC = CSVReader.SplitCsvGrid(txtTechCode.text);
			// TechCode uses the usual single key column, so the offset is 1. The two tech tables
			// must share codes for name and detail lookups to match up.
			int languageCode_TC = 1 + StaticData.gameLanguageCode;

			for (int i = 1; i < grid_TC.GetLength(1); i++)
			{
				if (grid_TC[0, i] == null)
					continue;

				dicTechName.Add(int.Parse(grid_TC[0, i]), grid_TC[languageCode_TC, i]);
			}

			XmlDocument XML_PoliticalSystem = new XmlDocument();
			XML_PoliticalSystem.XmlResolver = null;
			TextAsset txtPoliticalSystem = Resources.Load("Data/" + StaticData.gameLanguageCode.ToString() + "/PoliticalSystemData") as TextAsset;
			XML_PoliticalSystem.LoadXml(txtPoliticalSystem.text);
			// Each system's text sits one level deeper than in the other XML files, under
			// SystemN/SystemN_Content.
			XmlNode politicalsys0 = XML_PoliticalSystem.SelectSingleNode("Data/Systems/System0/System0_Content");
			dicPoliticalSystemData.Add(0, politicalsys0.InnerText);
			XmlNode politicalsys1 = XML_PoliticalSystem.SelectSingleNode("Data/Systems/System1/System1_Content");
			dicPoliticalSystemData.Add(1, politicalsys1.InnerText);
			XmlNode politicalsys2 = XML_PoliticalSystem.SelectSingleNode("Data/Systems/System2/System2_Content");
			dicPoliticalSystemData.Add(2, politicalsys2.InnerText);
			XmlNode politicalsys3 = XML_PoliticalSystem.SelectSingleNode("Data/Systems/System3/System3_Content");
			dicPoliticalSystemData.Add(3, politicalsys3.InnerText);
			XmlNode politicalsys4 = XML_PoliticalSystem.SelectSingleNode("Data/Systems/System4/System4_Content");
			dicPoliticalSystemData.Add(4, politicalsys4.InnerText);
			XmlNode politicalsys5 = XML_PoliticalSystem.SelectSingleNode("Data/Systems/System5/System5_Content");
			dicPoliticalSystemData.Add(5, politicalsys5.InnerText);
			XmlNode politicalsys6 = XML_PoliticalSystem.SelectSingleNode("Data/Systems/System6/System6_Content");
			dicPoliticalSystemData.Add(6, politicalsys6.InnerText);
			XmlNode politicalsys7 = XML_PoliticalSystem.SelectSingleNode("Data/Systems/System7/System7_Content");
			dicPoliticalSystemData.Add(7, politicalsys7.InnerText);
			XmlNode politicalsys8 = XML_PoliticalSystem.SelectSingleNode("Data/Systems/System8/System8_Content");
			dicPoliticalSystemData.Add(8, politicalsys8.InnerText);



			XmlDocument XML_TreatyEffect = new XmlDocument();
			XML_TreatyEffect.XmlResolver = null;
			TextAsset txtTreatyEffect = Resources.Load("Data/" + StaticData.gameLanguageCode.ToString() + "/TreatyEffect") as TextAsset;
			XML_TreatyEffect.LoadXml(txtTreatyEffect.text);
			// All seven TreatyN elements must exist. A missing one makes InnerText throw on a null
			// node.
			XmlNode teffect0 = XML_TreatyEffect.SelectSingleNode("Data/TreatyEffect/Treaty0");
			dicTreatyEffectDescription.Add("Treaty0", teffect0.InnerText);
			XmlNode teffect1 = XML_TreatyEffect.SelectSingleNode("Data/TreatyEffect/Treaty1");
			dicTreatyEffectDescription.Add("Treaty1", teffect1.InnerText);
			XmlNode teffect2 = XML_TreatyEffect.SelectSingleNode("Data/TreatyEffect/Treaty2");
			dicTreatyEffectDescription.Add("Treaty2", teffect2.InnerText);
			XmlNode teffect3 = XML_TreatyEffect.SelectSingleNode("Data/TreatyEffect/Treaty3");
			dicTreatyEffectDescription.Add("Treaty3", teffect3.InnerText);
			XmlNode teffect4 = XML_TreatyEffect.SelectSingleNode("Data/TreatyEffect/Treaty4");
			dicTreatyEffectDescription.Add("Treaty4", teffect4.InnerText);
			XmlNode teffect5 = XML_TreatyEffect.SelectSingleNode("Data/TreatyEffect/Treaty5");
			dicTreatyEffectDescription.Add("Treaty5", teffect5.InnerText);
			XmlNode teffect6 = XML_TreatyEffect.SelectSingleNode("Data/TreatyEffect/Treaty6");
			dicTreatyEffectDescription.Add("Treaty6", teffect6.InnerText);

			// The DetailN entries share a dictionary with the TreatyN entries and are told apart
			// only by the key prefix.
			XmlNode teffectdet0 = XML_TreatyEffect.SelectSingleNode("Data/TreatyEffect/Detail0");
			dicTreatyEffectDescription.Add("Detail0", teffectdet0.InnerText);
			XmlNode teffectdet1 = XML_TreatyEffect.SelectSingleNode("Data/TreatyEffect/Detail1");
			dicTreatyEffectDescription.Add("Detail1", teffectdet1.InnerText);
			XmlNode teffectdet2 = XML_TreatyEffect.SelectSingleNode("Data/TreatyEffect/Detail2");
			dicTreatyEffectDescription.Add("Detail2", teffectdet2.InnerText);
			XmlNode teffectdet3 = XML_TreatyEffect.SelectSingleNode("Data/TreatyEffect/Detail3");
			dicTreatyEffectDescription.Add("Detail3", teffectdet3.InnerText);
			XmlNode teffectdet4 = XML_TreatyEffect.SelectSingleNode("Data/TreatyEffect/Detail4");
			dicTreatyEffectDescription.Add("Detail4", teffectdet4.InnerText);
			XmlNode teffectdet5 = XML_TreatyEffect.SelectSingleNode("Data/TreatyEffect/Detail5");
			dicTreatyEffectDescription.Add("Detail5", teffectdet5.InnerText);
			XmlNode teffectdet6 = XML_TreatyEffect.SelectSingleNode("Data/TreatyEffect/Detail6");
			dicTreatyEffectDescription.Add("Detail6", teffectdet6.InnerText);


			XmlDocument XML_OccupationDetail = new XmlDocument();
			XML_OccupationDetail.XmlResolver = null;
			TextAsset txtOccupationDetail = Resources.Load("Data/" + StaticData.gameLanguageCode.ToString() + "/OccupationDetail") as TextAsset;
			XML_OccupationDetail.LoadXml(txtOccupationDetail.text);
			// Six fixed elements are read by name. Each element name is reused as its dictionary
			// key.
			XmlNode occupationdes0 = XML_OccupationDetail.SelectSingleNode("Data/OccupationDescription/HowToOccupy");
			dicOccupationDescription.Add("HowToOccupy", occupationdes0.InnerText);
			XmlNode occupationdes1 = XML_OccupationDetail.SelectSingleNode("Data/OccupationDescription/DirectMergence");
			dicOccupationDescription.Add("DirectMergence", occupationdes1.InnerText);
			XmlNode occupationdes2 = XML_OccupationDetail.SelectSingleNode("Data/OccupationDescription/GradualMergence");
			dicOccupationDescription.Add("GradualMergence", occupationdes2.InnerText);
			XmlNode occupationdes3 = XML_OccupationDetail.SelectSingleNode("Data/OccupationDescription/Colonization");
			dicOccupationDescription.Add("Colonization", occupationdes3.InnerText);
			XmlNode occupationdes4 = XML_OccupationDetail.SelectSingleNode("Data/OccupationDescription/PuppetState");
			dicOccupationDescription.Add("PuppetState", occupationdes4.InnerText);
			XmlNode occupationdes5 = XML_OccupationDetail.SelectSingleNode("Data/OccupationDescription/RuinedCountry");
			// This is the last table filled. If any earlier step threw, the tables after it stay
			// empty while dicUI is already full, so the guard at the top will not retry.
			dicOccupationDescription.Add("RuinedCountry", occupationdes5.InnerText);
		}
	}
}

/*
 * Runs the game's own classes in this process. Database is built by Awake and then InitiateDB, a
 * save is round-tripped through ES3, a CSV text is split, localisation is loaded, and missile
 * figures are worked out from their parts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CustomStructure;
using Xunit;

namespace Program.Tests
{
	// The rules the jobs rest on, run in this process against the game's own classes and data.
	public class RulesTests
	{
		[Fact]
		public void InitiateDBBuildsTheWorldFromStaticDataAndEachGameStartsAfresh()
		{
			// Awake comes first and sets Database.instance, which the following calls use.
			new Database().Awake();
			Database.instance.InitiateDB();
			Database.stCountryData korea = Database.instance.arCountryData[1];
			Assert.Equal(123, Database.instance.arCountryData.Length);
			Assert.Equal(StaticData.dicInitialCountryData[1].countryPopulation, korea.countryPopulation);
			// GDP is GDP per capita × population, compared to three decimal places.
			Assert.Equal((double)korea.GDPPC * korea.countryPopulation, korea.GetGDP(), 3);
			Assert.Equal(7, Database.instance.listWorldTreaty.Length);

			// The stock history is lengthened by one entry; a second InitiateDB must restore the
			// first length, so the world is rebuilt rather than reused.
			int days = korea.stockMarket.listLastFourDays.Count;
			korea.stockMarket.listLastFourDays.Add(korea.stockMarket.listLastFourDays[0]);
			Database.instance.InitiateDB();
			Assert.Equal(days, Database.instance.arCountryData[1].stockMarket.listLastFourDays.Count);
		}

		[Fact]
		public void ASaveComesBackEqualThroughES3()
		{
			// The data path is set to a new directory under the temp folder, named with a fresh
			// Guid, so that this run's save file is written to an empty place.
			Environment.SetEnvironmentVariable("PROGRAM_DATA_PATH", Path.Combine(Path.GetTempPath(), "program-rules-" + Guid.NewGuid().ToString("N")));
			new Database().Awake();
			Database.instance.InitiateDB();
			var save = new Database.SaveData
			{
				countryData = Database.instance.arCountryData,
				listWorldTreaty = Database.instance.listWorldTreaty,
				currentDateTime = new DateTime(2019, 3, 4),
				queueNewsLog = new Queue<Database.NewsData>(),
			};
			// Adding a treaty with members 1 and 90 checks that nested lists survive the round
			// trip.
			save.listWorldTreaty[3].Add(new Database.TreatyGroup { treatyID = "t1", listTreatyMembers = new List<int> { 1, 90 } });
			ES3.Save("save", save, "Slot1/SaveData1.dat");

			var loaded = ES3.Load<Database.SaveData>("save", "Slot1/SaveData1.dat");
			Assert.Equal(save.countryData[90].countryName, loaded.countryData[90].countryName);
			Assert.Equal(save.countryData[90].GetGDP(), loaded.countryData[90].GetGDP());
			Assert.Equal(new[] { 1, 90 }, loaded.listWorldTreaty[3][0].listTreatyMembers);
			Assert.Equal(save.currentDateTime, loaded.currentDateTime);
		}

		[Fact]
		public void CsvSplitsAsTheParsersIndexIt()
		{
			// The grid is indexed [column, row]. The text holds a header row, a row with a quoted
			// field, a blank line and a row with an empty last field, so there are 4 rows. The
			// quoted field's doubled quotes become single ones.
			string[,] grid = CSVReader.SplitCsvGrid("Key,English\r\nTitle,\"Hello, \"\"world\"\"\"\n\nEmpty,\n");
			Assert.Equal(4, grid.GetLength(1));
			Assert.Equal("Hello, \"world\"", grid[1, 1]);
			// The blank third line has no cells, so its first cell is null.
			Assert.Null(grid[0, 2]);
			// The trailing comma of "Empty," gives an empty string, not null.
			Assert.Equal("", grid[1, 3]);
		}

		[Fact]
		public void LocalisationAndMissileFiguresComeFromTheData()
		{
			GameManager.LocalizationUI.LoadData();
			Assert.Equal("Search", GameManager.LocalizationUI.GetItem("BottomSearchCountryButton"));

			var missile = new stMissileData
			{
				PartHead = new stMissilePartData { damage = 10, range = 500, thrust = 2, weight = 1 },
				PartFuel = new stMissilePartData { range = 600, thrust = 4, weight = 2 },
				PartEngine = new stMissilePartData { range = 100, thrust = 6, weight = 1 },
			};
			// The range is the sum of the part ranges: 500 + 600 + 100 = 1200.
			Assert.Equal(1200, missile.GetRange());
			// The total thrust 2 + 4 + 6 = 12 over the total weight 1 + 2 + 1 = 4 gives 3.
			Assert.Equal(3, missile.GetEachSpeed());
			Assert.InRange(missile.GetConvertedRange(), 10.7f, 10.8f);
		}
	}
}

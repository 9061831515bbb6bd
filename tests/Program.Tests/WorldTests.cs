using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Program.Tests
{
	// The world map of InGame: the start, selecting and searching countries, the attack window, launches and attack bases.
	public class WorldTests
	{
		static string[] Launch(int count) => new[]
		{
			"type ATLaunchingCountInput " + count, "call GameManager.AttackInputChanged", "call GameManager.AttackInputCompleted",
			"call GameManager.LaunchButtonClicked",
		};

		// The output from a command on (to the next command given, if any).
		static string Section(string output, string from, string to = null)
		{
			output = output.Replace("\r", "");
			string s = output.Substring(output.IndexOf("> " + from + "\n", StringComparison.Ordinal));
			return to == null ? s : s.Substring(0, s.IndexOf("> " + to + "\n", 2, StringComparison.Ordinal));
		}

		// The shown (not hidden) texts of the labels of that name.
		static string[] Visible(string output, string label) =>
			Regex.Matches(output.Replace("\r", ""), @"(?:^|/)" + label + @" = (.*)$", RegexOptions.Multiline)
				.Select(m => m.Groups[1].Value).Where(v => !v.EndsWith("[hidden]")).ToArray();

		[Fact]
		public void InGameStartsWithTheTopBarACalendarThatAdvancesAndNews()
		{
			string output = new Game().Play(Game.NewGame(1), "show TopCountryName", "show TopGDPNum", "show TopGDPPCNum", "show TopPopulationNum",
				"show TopCalendarNum", "show BottomWorldNews", "wait 10", "show TopCalendarNum");
			Assert.Contains("TopCountryName = South Korea", output);
			Assert.Matches(@"TopGDPNum = \$ 1,\d{3},\d{3},\d{3},\d{3}\r?\n", output);
			Assert.Matches(@"TopGDPPCNum = \$ 3\d,\d{3}", output);
			Assert.Matches(@"TopPopulationNum = 5\d,\d{3},\d{3}", output);
			// English (language 2) dates read day / month / year.
			Assert.Equal(new[] { "1 / Jan / 2018", "5 / Jan / 2018" }, Visible(output, "TopCalendarNum"));
			Assert.Contains("BottomWorldNews = The game has started. Lead your country well.", output);
		}

		// The calendar follows the language chosen in the Lobby (settings buttons 200 + language code: Korean 0, Japanese 1; the others as English).
		[Theory]
		[InlineData(200, "2018년 1월 1일")]
		[InlineData(201, "2018年 1月 1日")]
		public void TheCalendarIsWrittenInTheChosenLanguage(int languageButton, string firstDay)
		{
			string output = new Game().Play(new[] { "call LobbyManager.OpenLobbySettingsWindow", "wait 1", "call LobbyManager.SettingsTabClicked 2",
				"click LobbySettingsGroupButton buttonCode=" + languageButton, "call LobbyManager.CloseLanguageChangePopupPanel",
				"call LobbyManager.CloseLobbySettingsWindow" }.Concat(Game.NewGame(1)).Append("show TopCalendarNum").ToArray());
			Assert.Equal(new[] { firstDay }, Visible(output, "TopCalendarNum"));
		}

		[Fact]
		public void TouchingACountryOpensItsInformationAndDeselectingClosesIt()
		{
			string output = new Game().Play(Game.NewGame(1), "touch Country12", "show CIName", "show CIText",
				"call GameManager.RightButtonClicked 9", "show CIName",
				// A touch on the globe behind a full-screen window (search) is ignored.
				"click SearchOpenButton", "touch Country12", "click SearchWindowCloseButton", "show CIName");
			Assert.Equal(new[] { "Myanmar" }, Visible(output, "CIName"));
			Assert.Matches(@"CIText = Status : Normal\\nStability : [\d.]+\\nFriendship : -?\d+\\nPopulation : [\d,]+", output);
			Assert.Equal(2, Regex.Matches(output, @"CIName = Myanmar \[hidden\]").Count);
		}

		[Fact]
		public void SearchFindsACountryAndGoesToIt()
		{
			string output = new Game().Play(Game.NewGame(1), "click SearchOpenButton", "show SWCountryName", "click SearchCountryGroup countryCode=0", "show SWCountryDetail",
				"call GameManager.SearchCountryByKeyword Narnia", "show SWRightCountryListView",
				"call GameManager.SearchCountryByKeyword Korea", "show SWRightCountryListView",
				"click SearchCountryGroup countryCode=2", "show SWCountryName", "click SearchTopButton buttonCode=2", "show CIName", "show SWCountryName");
			Assert.Empty(Visible(Section(output, "call GameManager.SearchCountryByKeyword Narnia", "call GameManager.SearchCountryByKeyword Korea"), "SearchCountryName"));
			Assert.Equal(new[] { "South Korea", "North Korea" }, Visible(Section(output, "call GameManager.SearchCountryByKeyword Korea", "click SearchCountryGroup countryCode=2"), "SearchCountryName"));
			Assert.Equal(new[] { "South Korea", "North Korea" }, Visible(output, "SWCountryName"));
			Assert.Contains("SWCountryName = North Korea [hidden]", output);
			Assert.Equal(new[] { "North Korea" }, Visible(output, "CIName"));
			// China's own people only: no country is merged into it yet.
			Assert.Matches(@"\\nPopulation : 1,39\d,\d{3},\d{3}\\n", Visible(output, "SWCountryDetail")[0]);
		}

		[Fact]
		public void TheAttackWindowListsTheMissilesAndKeepsATargetOnlyInRange()
		{
			string output = new Game().Play(Game.NewGame(1), new[] {
				"touch Country2", "call GameManager.RightButtonClicked 4", "show AttackWindow",
				"call GameManager.RightButtonClicked 4", "touch Country50", "call GameManager.RightButtonClicked 4", "show AttackWindow" }
				// Launching with no target does nothing.
				.Concat(Launch(3)).Concat(new[] { "show ATSlotCount0",
				// With its only missile design deactivated the player has no missiles to fire.
				"call GameManager.RightButtonClicked 4", "call GameManager.RightButtonClicked 1", "call MilitaryManageObject.RightButtonClicked",
				"call GameManager.CloseMilitaryWindow", "call GameManager.RightButtonClicked 4", "show ATSlotName0", "show WrongLabel" }).ToArray());
			Assert.Equal(new[] { "New missile 1", "New missile 1", "None" }, Visible(output, "ATSlotName0"));
			Assert.Equal(new[] { "158", "158", "158" }, Visible(output, "ATSlotCount0"));
			// North Korea, selected first, is in range; the UK is not and is dropped.
			Assert.Equal(new[] { "North Korea" }, Visible(output, "ATTargetShowLabel"));
			Assert.Contains("WrongLabel = No missiles are available.", output);
		}

		[Fact]
		public void LaunchedMissilesHitTheTargetWhichBecomesAnEnemyAndASerialAttackCanBeCancelled()
		{
			string output = new Game().Play(Game.NewGame(1), new[] { "touch Country2", "call GameManager.RightButtonClicked 4" }
				.Concat(Launch(0)).Concat(new[] { "show ATSlotCount0" })
				.Concat(Launch(3)).Concat(new[] { "show ATSlotCount0", "wait 3", "show BottomWorldNews", "wait 5" })
				.Concat(Launch(20)).Concat(new[] { "show ATSlotCount0", "wait 6", "show ATSlotCount0", "call GameManager.SerialAttackCancel",
				"wait 20", "show ATSlotCount0", "call GameManager.RightButtonClicked 4", "show CIText" }).ToArray());
			// Count 0 does nothing; 3 fly at once; 20 fire 5 now and 5 a cooldown later until cancelled.
			Assert.Equal(new[] { "158", "155", "150", "145", "145" }, Visible(output, "ATSlotCount0"));
			Assert.Contains("BottomWorldNews = North Korea was hit by missiles. GDP loss: GDP $ 50M Population 100. Attacker : South Korea", output);
			Assert.Matches(@"CIText = Status : Enemy\\n", output);
		}

		// J14 and J15 need a colony: North Korea, conquered with every missile (a serial attack), is taken as a colony and made the attack base.
		static readonly Lazy<string> colonyBase = new Lazy<string>(() => new Game().Play(Game.NewGame(1), new[] {
			"click ChangeAttackLocationOpenButton", "show ATLTitle", "touch Country2", "call GameManager.RightButtonClicked 4" }
			.Concat(Launch(158)).Concat(new[] { "wait 240", "click OccupationSelectButton buttonCode=2", "wait 1",
			"click ChangeAttackLocationOpenButton", "show ATLTitle", "click AttackLocationListGroup countryCode=2",
			"click ChangeAttackLocationButton yes=true", "show ATBaseCurrentLocationLabel", "show WrongLabel",
			// J15: install 0, then 10 missiles there, withdraw 3, launch 2 at China from there.
			"call GameManager.AttackInstallNewMissileButtonClicked", "show InstalledMissilesMainlandView/PREF_MainlandMissileGroup(Clone)/IMCountNum",
			"click InstalledMissilesMainlandGroupButton index=0",
			"type InstallingMissileCountInput 0", "call GameManager.InstallingMissileConfirm", "type InstallingMissileCountInput 9999", "call GameManager.InstallingMissileConfirm",
			"show InstalledMissilesOverseasView",
			"type InstallingMissileCountInput 10", "call GameManager.InstallingMissileCountInputValidation", "call GameManager.InstallingMissileConfirm",
			"show InstalledMissilesMainlandView/PREF_MainlandMissileGroup(Clone)/IMCountNum", "show InstalledMissilesOverseasView",
			"click IMDiscardButton", "type InstallingBackMissileCountInput 99", "call GameManager.InstallingBackConfirmButtonClicked",
			"click IMDiscardButton", "call GameManager.InstallingBackMissileCountUp", "call GameManager.InstallingBackMissileCountUp",
			"call GameManager.InstallingBackMissileCountUp", "call GameManager.InstallingBackConfirmButtonClicked",
			"show InstalledMissilesOverseasView", "call GameManager.CloseOverseasWeaponWindow", "wait 0.5", "show ATSlotCountOverseas0",
			"touch Country0" }).Concat(Launch(2)).Concat(new[] { "show ATSlotCountOverseas0",
			// J14: back to the mainland, then the current choice (Japan, as target) as base.
			"call GameManager.AttackBaseRestoreButtonClicked", "show ATSlotName0", "show ATSlotCount0", "touch Country3",
			"click ChangeAttackLocationOpenButton", "click ChangeAttackLocationUseCurrentButton", "show ATBaseCurrentLocationLabel", "show WrongLabel" }).ToArray()));

		[Fact]
		public void TheAttackBaseMovesToAColonyAndBack()
		{
			string output = colonyBase.Value;
			// With no colony the window does not open; then it lists the mainland and the colony.
			Assert.Equal(new[] { "Attack bases(2)" }, Visible(output, "ATLTitle"));
			Assert.Contains("ATLTitle =  [hidden]", output);
			Assert.Contains(@"ATBaseCurrentLocationLabel = Attack base\nNorth Korea", output);
			Assert.Contains("WrongLabel = No missiles are installed at this base.", Section(output, "show WrongLabel", "call GameManager.AttackInstallNewMissileButtonClicked"));
			Assert.Equal(new[] { "New missile 1" }, Visible(Section(output, "call GameManager.AttackBaseRestoreButtonClicked"), "ATSlotName0"));
			Assert.Contains(@"ATBaseCurrentLocationLabel = Attack base\nJapan", output);
		}

		[Fact]
		public void MissilesAreInstalledAtAnOverseasBaseWithdrawnAndFiredFromThere()
		{
			string output = colonyBase.Value;
			// Installing 0, or more than we have, does nothing; 10 move from the mainland to the base; withdrawing more than that does nothing, 3 go back.
			Assert.Empty(Visible(Section(output, "call GameManager.InstallingMissileConfirm", "type InstallingMissileCountInput 10"), "IMCountNum"));
			int[] counts = Visible(output, "IMCountNum").Select(int.Parse).ToArray();
			Assert.Equal(4, counts.Length);
			Assert.Equal(counts[0] - 10, counts[1]);
			Assert.Equal(new[] { 10, 7 }, counts.Skip(2));
			Assert.Equal(new[] { "7", "5" }, Visible(output, "ATSlotCountOverseas0"));
			Assert.Equal(counts[1] + 3, int.Parse(Visible(Section(output, "call GameManager.AttackBaseRestoreButtonClicked"), "ATSlotCount0")[0]));
		}
	}
}

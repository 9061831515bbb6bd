/*
 * Each test plays scripted sessions through Game.Play and reads the printed output line by line.
 * Shown only matches a label at the start of a line, so the label must be given with its full
 * printed path. Dates parses the English calendar text, and Settings builds the commands that open
 * the settings window and press its buttons. In J41 one Game plays twice, and the second Play
 * reads the saves the first one wrote under the same DataPath.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace Program.Tests
{
	// J2, J40-J45: save and load, in-game settings, leaving, the end of the game, tutorial stepping, keys.
	public class SessionTests
	{
		// The texts a label showed, in the order the `show` commands printed them.
		static string[] Shown(string output, string label) => output.Split('\n')
			.Where(l => l.StartsWith(label + " = ")).Select(l => l.Substring(label.Length + 3).TrimEnd('\r')).ToArray();

		// Each `show TopCalendarNum` as a date (English: "3 / Jan / 2018").
		static DateTime[] Dates(string output) =>
			Shown(output, "TopCalendarNum").Select(d => DateTime.ParseExact(d, "d / MMM / yyyy", CultureInfo.InvariantCulture)).ToArray();

		/// <summary>
		/// The window is opened once, before the clicks: Settings(2000, 2001, 3004) gives four
		/// commands.
		/// </summary>
		static string[] Settings(params int[] codes) =>
			codes.Select(c => "click GameSettingsButton gameSettingsButtonCode=" + c).Prepend("call GameManager.OpenSettingsWindow").ToArray();

		[Fact]
		public void J41_J2_SavedSlotIsListedInTheLobbyAndLoadsBackTheWorld()
		{
			// The Game is kept so that the second Play and the file check use the same DataPath.
			var game = new Game();
			// The first save is made without picking a slot; the second goes to slot 5 with a tag,
			// and then the save view is listed.
			string saved = game.Play(Game.NewGame(90), "wait 7",
				"call GameManager.OpenSaveLoadWindow", "click SettingsTabButton buttonCode=0", "click SaveImplementButton",
				"call GameManager.OpenSaveLoadWindow", "click SettingsTabButton buttonCode=0", "click SaveSlotObject slotNum=5",
				"type SaveTagInput before the war", "click SaveImplementButton", "show WrongWindowUI", "show TopCalendarNum",
				"call GameManager.OpenSaveLoadWindow", "click SettingsTabButton buttonCode=0", "show SaveView", "click SaveLoadCloseButton");
			Assert.Contains("WrongWindowUI/WrongLabelUI = Game saved.", saved);
			// The slot 5 save lands at Slot5/SaveData5.dat under the game's data path.
			Assert.True(File.Exists(Path.Combine(game.DataPath, "Slot5", "SaveData5.dat")));
			// Saving before picking a slot writes slot 0, tagged with the country's name.
			Assert.Equal(new[] { "United States", "-", "-", "-", "-", "before the war", "-" }, Shown(saved, "SaveView/PREF_SaveLoadObject(Clone)/SaveTag").Take(7));

			// A fresh start of the game: back closes the list; an empty slot loads a fresh world; the saved one comes back as it was.
			string loaded = game.Play("call LobbyManager.LoadButtonClicked", "wait 1", "call LobbyManager.LobbyLoadBackButtonClicked", "wait 1",
				"show LoadDataList/PREF_LobbyLoadGroup(Clone)", "call LobbyManager.LoadButtonClicked", "wait 1",
				"click LobbyLoadDataGroup slotNum=7", "call LobbyManager.LobbyLoadButtonClickd", "wait 5.8", "show TopCountryName",
				"call GameManager.OpenSettingsWindow", "click GameSettingsButton gameSettingsButtonCode=5000", "click SettingToLobbyAskYesButton", "wait 2",
				"call LobbyManager.LoadButtonClicked", "wait 1", "show LoadDataList",
				"click LobbyLoadDataGroup slotNum=5", "call LobbyManager.LobbyLoadButtonClickd", "wait 5.8", "show TopCountryName", "show TopCalendarNum");
			// The row prefix of the lobby's load list entries.
			string row = "LoadDataList/PREF_LobbyLoadGroup(Clone)/";
			// The list shown after the back button is hidden; the leading "\n" ties the match to
			// the start of a line.
			Assert.Contains("\nPREF_LobbyLoadGroup(Clone)/LoadDataSlotNum = #0 [hidden]", loaded);
			// Index 5 of the listed rows is slot 5, which holds the tag and the country of the
			// saved game.
			Assert.Equal("before the war", Shown(loaded, row + "LoadDataTagLabel")[5]);
			Assert.Equal("United States", Shown(loaded, row + "LoadDataCountryName")[5]);
			// The game time is listed as "[2018/1/day]", with the day of the calendar read at save
			// time.
			Assert.Equal("[2018/1/" + Dates(saved)[0].Day + "]", Shown(loaded, row + "LoadDataGameTime")[5]);
			// The empty slot 7 starts a world with China, while slot 5 brings back the United
			// States.
			Assert.Equal(new[] { "China", "United States" }, Shown(loaded, "TopCountryName"));
			// Splitting on the text and skipping the first piece counts its occurrences: exactly
			// one.
			Assert.Single(loaded.Split("SaveFile Exist").Skip(1));
			// The calendar after loading is not earlier than the one saved.
			Assert.True(Dates(loaded)[0] >= Dates(saved)[0]);
		}

		[Fact]
		public void J40_SettingsPauseTheGameAndSpeedItUpToFiveTimes()
		{
			// The calendar is read while the settings window is open, after the save/load window
			// is closed, and after Settings(3000) with the window closed.
			string output = new Game().Play(Game.NewGame(1), Settings(2000, 2001, 3004).Concat(new[] {
				"call GameManager.SetVolumeBGM 0.2", "call GameManager.SetVolumeSFX 0.8", "click SettingsTabButton buttonCode=2",
				"show TopCalendarNum", "wait 6", "show TopCalendarNum", "click SaveLoadCloseButton", "wait 6", "show TopCalendarNum" })
				.Concat(Settings(3000)).Concat(new[] { "call GameManager.CloseSettingsWindow", "wait 6", "show TopCalendarNum" }).ToArray());
			DateTime[] d = Dates(output);
			// The clock does not move while the settings window is open.
			Assert.Equal(d[0], d[1]);
			// The run before Settings(3000) covers at least twice as many days as the same 6 s
			// after it; the dates are joined as the failure message.
			Assert.True((d[2] - d[1]).TotalDays >= 2 * (d[3] - d[2]).TotalDays, string.Join(", ", d));
			// The calendar still moves at least one day in the slower run.
			Assert.True((d[3] - d[2]).TotalDays >= 1);
		}

		[Fact]
		public void J42_LeavingAsksFirstThenGoesToTheLobbyOrQuits()
		{
			// Both No answers keep the game running; Yes to the lobby leads into a new game as
			// country 2, whose exit Yes ends the run.
			string output = new Game().Play(Game.NewGame(1), Settings(5000).Concat(new[] {
				"click SettingsToLobbyAskNoButton", "wait 2", "click GameSettingsButton gameSettingsButtonCode=5001", "click SettingsExitGamesAskNoButton",
				"wait 1", "show TopCountryName", "click GameSettingsButton gameSettingsButtonCode=5000", "click SettingToLobbyAskYesButton", "wait 2" })
				.Concat(Game.NewGame(2)).Concat(Settings(5001)).Concat(new[] { "click SettingsExitGameAskYesButton", "show TopCountryName" }).ToArray());
			string[] scenes = output.Split('\n').Where(l => l.StartsWith("[Scene]")).Select(l => l.Trim()).ToArray();
			// The scene lines show two full trips from the lobby through loading into the game.
			Assert.Equal(new[] { "[Scene] Lobby", "[Scene] Loading", "[Scene] InGame", "[Scene] Lobby", "[Scene] Loading", "[Scene] InGame" }, scenes);
			// Only the show between the No answers prints, and it names South Korea, the first
			// game's country.
			Assert.Equal(new[] { "South Korea" }, Shown(output, "TopCountryName"));
			// Nothing after the exit Yes is even echoed, so the exit stops the script.
			Assert.DoesNotContain("> show TopCountryName", output.Substring(output.IndexOf("> click SettingsExitGameAskYesButton")));
		}

		[Fact]
		public void J43_BankruptcyOpensTheLoseWindowThenTheLobby()
		{
			// Each round invests the amount in country 0 on long terms, waits 6 s and reads the
			// lose window.
			string[] Invest(int amount) => new[] { "call GameManager.RightButtonClicked 3", "call GameManager.DiplomaticTabButtonClicked 4",
				"click DiplomaticInvestmentCountryGroup countryCode=0", "type DiInvestmentContractCountInput " + amount, "call GameManager.UpdateInvestmentAmount",
				"call GameManager.InvestmentLongButtonClicked", "call GameManager.InvestmentProccedLong", "call GameManager.CloseDiplomaticWindow", "wait 6", "show LoseWindow" };
			// A small investment first, then 1,000,000, which bankrupts the country; the lobby
			// button follows.
			string output = new Game().Play(Game.NewGame(1), Invest(1000).Concat(Invest(1000000)).Append("call GameManager.LoseLobbyButton").ToArray());
			// The lose label is hidden and empty after the first round and reads bankruptcy after
			// the second.
			Assert.Equal(new[] { " [hidden]", "Your country went bankrupt." }, Shown(output, "LoseWindow/LoseLabel"));
			// The last scene line is the lobby, reached through the lose window's button.
			Assert.EndsWith("[Scene] Lobby", output.Split('\n').Last(l => l.StartsWith("[Scene]")).Trim());
		}

		// Each tutorial to its end ("nextN": N presses of the next button), with the player's actions where a step waits for one;
		// pressing the next button while a step waits for a touch on the globe does nothing.
		[Theory]
		[InlineData(1, "next8;show TutorialText;touch Country30;wait 1;next1;wait 30;next25", "Tap a country within the range of your missiles.")]
		[InlineData(2, "next13", null)]
		[InlineData(3, "next5;show TutorialText;touch Country2;wait 1;next1;wait 30;next11", "Tap the target country.")]
		[InlineData(4, "next12;call GameManager.OpenMissileProductionWindow;next1;click MissileProduceCountButton num=10;"
			+ "call GameManager.ProduceOrderButtonClicked;next1", null)]
		[InlineData(5, "next18;show TutorialText;click DiplomaticSpyPictureGroup;call GameManager.SpyMissionButtonClicked 3;next1;"
			+ "click DiplomaticSpyTargetGroup countryCode=2;call GameManager.SpySuggestionImplementButtonClicked;next11", "Select your spy.")]
		[InlineData(6, "next3;click TreatyCateButton0;next1;call GameManager.TreatyJoinConcludedGroup;next2;"
			+ "call GameManager.TreatyJoinSelectedGroup;next4;touch Country46;wait 1;call GameManager.RightButtonClicked 6;next1;"
			+ "click NegotiationSuggestionAddingObject;next2;call GameManager.NegotiationSuggestButtonClicked;wait 1;next6", null)]
		public void J44_EachTutorialStepsToItsEndAndBackToTheLobby(int tutorial, string steps, string waiting)
		{
			// The tutorial is opened from the lobby and its first text is shown. Each "nextN" step
			// becomes N clicks of the next button ("next8" gives 8) and each other step is passed
			// on as it is. The final `wait 3` gives the tutorial's end time to return to the
			// lobby.
			string output = new Game().Play(new[] { "call LobbyManager.LobbyTutorialSelectionkButtonClicked", "wait 1",
				"call LobbyManager.TutorialGoButtonClicked " + tutorial, "wait 4.8", "show TutorialText" }.Concat(steps.Split(';').SelectMany(s =>
				s.StartsWith("next") ? Enumerable.Repeat("click TutorialNextButton", int.Parse(s.Substring(4))) : new[] { s })).Append("wait 3").ToArray());
			string[] texts = Shown(output, "TutorialText");
			// texts[0] is the opening text; texts[1] comes from the steps' own `show
			// TutorialText`, at the step that waits for an action.
			if (waiting != null) Assert.Equal(waiting, texts[1]);
			Assert.Equal(new[] { "[Scene] Lobby", "[Scene] Loading", "[Scene] InGame", "[Scene] Lobby" },
				output.Split('\n').Where(l => l.StartsWith("[Scene]")).Select(l => l.Trim()));
		}

		[Fact]
		public void J45_KeyPPausesAndResumesKeySTakesAScreenshotOtherKeysDoNothing()
		{
			// The Game is kept to look for the screenshot in its DataPath.
			var game = new Game();
			string output = game.Play(Game.NewGame(1), "key P", "show TopCalendarNum", "wait 6", "show TopCalendarNum",
				"key P", "wait 6", "show TopCalendarNum", "key O", "wait 6", "show TopCalendarNum", "key S");
			DateTime[] d = Dates(output);
			// After the first P the clock stands still.
			Assert.Equal(d[0], d[1]);
			// The second P resumes it, and O leaves it running.
			Assert.True(d[2] > d[1] && d[3] > d[2]);
			// S writes exactly one file named Screen_* in the data path.
			Assert.Single(Directory.GetFiles(game.DataPath, "Screen_*"));
		}
	}
}

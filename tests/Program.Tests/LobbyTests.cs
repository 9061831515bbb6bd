/*
 * Drives the Lobby through Game from a fresh start and checks both the printed labels and the JSON
 * files the host writes into the test's data folder. Tests that reuse one Game share its DataPath,
 * so a second Play starts a new host over the same saves; this is how settings are checked across
 * restarts. The host echoes each command on a line starting with "> ", so searching or splitting
 * on those echoes tells what was printed before or after a step. After \r is stripped, a visible
 * label's line ends in a newline, while a closed panel's line ends in " [hidden]".
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Program.Tests
{
	// J1, J3-J8: the Lobby's jobs, from the game's start.
	public class LobbyTests
	{
		/// <summary>
		/// Reads one top-level property from a JSON save file under the game's DataPath; a missing
		/// file or key throws and fails the test.
		/// </summary>
		static JsonElement Saved(Game game, string file, string key) =>
			JsonDocument.Parse(File.ReadAllText(Path.Combine(game.DataPath, file))).RootElement.GetProperty(key);

		/// <summary>
		/// SelectionComplete with no country chosen keeps the Lobby open. Difficulty, raised three
		/// times, is shown as Very Hard and saved.
		/// </summary>
		[Fact]
		public void J1_NewGameAsTheChosenCountryAfterCompleteWithoutCountryAndDifficultyKeptAtVeryHard()
		{
			var game = new Game();
			string output = game.Play("call LobbyManager.NewGameButtonClicked", "wait 1",
				"call LobbyManager.SelectionComplete", "wait 1",
				"call LobbyManager.DifficultyUp", "call LobbyManager.DifficultyUp", "call LobbyManager.DifficultyUp", "show DifficultyCurrentLevel",
				"call LobbyManager.ContinentTabButtonClicked 3 ContinentTabButton3",
				"call LobbyManager.SubContinentGroupClicked 33 SubContinentTabButton33", "show SCView",
				"click LobbyCountrySelectionGroup coutnryCode=40", "show RightSelectedName",
				"call LobbyManager.SelectionComplete", "wait 4.8", "show TopCountryName");
			Assert.Contains("DifficultyCurrentLevel = Very Hard", output);
			// The saved difficulty number for Very Hard is 4.
			Assert.Equal(4, Saved(game, "DifficultySetting", "difficulty").GetInt32());
			Assert.Contains("SCName = Russia", output);
			Assert.Contains("RightSelectedName = Russia", output);
			// Loading begins only after the country row click, so the first SelectionComplete did
			// not start a game.
			Assert.True(output.IndexOf("[Scene] Loading") > output.IndexOf("> click LobbyCountrySelectionGroup"));
			Assert.Contains("TopCountryName = Russia", output);
		}

		// The start country: tutorial 1 a random one, 2-5 South Korea, 6 the United States (J44 steps each tutorial from here).
		[Theory]
		[InlineData(1, "Welcome to the tutorial.", null)]
		[InlineData(2, "In this tutorial you learn about politics.", "South Korea")]
		[InlineData(6, "In this tutorial you learn about treaties and negotiation.", "United States")]
		public void J3_TutorialStartsInGameAtItsFirstStep(int tutorial, string firstStep, string country)
		{
			// The tutorial number is passed as the call's argument, and wait 4.8 covers the load
			// into InGame, as in Game.NewGame.
			string output = new Game().Play("call LobbyManager.LobbyTutorialSelectionkButtonClicked", "wait 1", "show TutorialSelectionWindow",
				"call LobbyManager.TutorialGoButtonClicked " + tutorial, "wait 4.8", "show TutorialText", "show TopCountryName");
			// Stripping \r lets the trailing \n prove the title printed without the " [hidden]"
			// suffix.
			Assert.Contains("TutorialSelectionWindow/TutorialSelectionTitle = Tutorial\n", output.Replace("\r", ""));
			Assert.Contains("TutorialText = " + firstStep, output);
			if (country != null) Assert.Contains("TopCountryName = " + country, output);
		}

		[Fact]
		public void J4_RenamedCountryKeepsItsNameInTheNewGameAfterResets()
		{
			string output = new Game().Play(new[] {
				"call LobbyManager.CustomButtonClicked", "wait 1",
				"click LobbyCustomNameCountryGroup countryCode=3", "call LobbyManager.ResetCustomName",
				"click LobbyCustomNameCountryGroup countryCode=3", "type ChangeIntoInput Nippon", "call LobbyManager.CustomNameChange",
				"show CustomCountryView", "call LobbyManager.ResetCustomAllNames",
				"click LobbyCustomNameCountryGroup countryCode=1", "type ChangeIntoInput Hanguk", "call LobbyManager.CustomNameChange",
				"click LobbyCustomNameCountryGroup countryCode=2", "type ChangeIntoInput Joseon", "call LobbyManager.CustomNameChange",
				"click LobbyCustomNameCountryGroup countryCode=2", "call LobbyManager.ResetCustomName", "show CustomCountryView",
				"call LobbyManager.CustomBackButtonClicked", "wait 1" }, Game.NewGame(1).Concat(new[] { "touch Country1", "wait 0.1", "show CIName", "show TopCountryName" }).ToArray());
			// Splits on the echo of ResetCustomAllNames: part 0 holds the first list, part 1 the
			// list shown after the reset.
			string[] lists = output.Split("> call LobbyManager.ResetCustomAllNames");
			Assert.Contains("CustomCountryName = Nippon", lists[0]);
			// After the full reset Nippon is gone, and Joseon was reset on its own, while Hanguk
			// stays.
			Assert.DoesNotContain("CustomCountryName = Nippon", lists[1]);
			Assert.DoesNotContain("CustomCountryName = Joseon", lists[1]);
			Assert.Contains("CustomCountryName = Hanguk", lists[1]);
			// CIName comes from touching Country1 in game; both labels carry the custom name into
			// the new game.
			Assert.Contains("CIName = Hanguk", output);
			Assert.Contains("TopCountryName = Hanguk", output);
		}

		[Fact]
		public void J5_CustomFlagChangedFromAListedImageAndRestored()
		{
			var game = new Game();
			// Images are read from CustomImages under the data folder, so the png and a txt file
			// are placed there before the host starts.
			Directory.CreateDirectory(Path.Combine(game.DataPath, "CustomImages"));
			File.WriteAllBytes(Path.Combine(game.DataPath, "CustomImages", "flag.png"),
				Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg=="));
			File.WriteAllText(Path.Combine(game.DataPath, "CustomImages", "notes.txt"), "");
			string output = game.Play("call LobbyManager.CustomButtonClicked", "wait 1", "call LobbyManager.CustomTabCountryFlagClicked",
				"show FlagChangePathLabel", "show FlagChangeFolderView", "call LobbyManager.ChangeFlag", "call LobbyManager.RestoreFlag",
				"click LobbyCustomFlagGroup countryCode=1", "click LobbyCustomImageFile fileName=flag.png", "call LobbyManager.ChangeFlag",
				"click LobbyCustomFlagGroup countryCode=2", "call LobbyManager.ChangeFlag", "call LobbyManager.RestoreFlag",
				"call LobbyManager.ResetAllFlags");
			Assert.Contains("FlagChangePathLabel = " + Path.Combine(game.DataPath, "CustomImages"), output);
			Assert.Contains("FlagChangeFolderView/PREF_ImageFileLabel(Clone) = flag.png", output);
			Assert.DoesNotContain("notes.txt", output);
			// Split length minus one counts the message's occurrences: two of the three ChangeFlag
			// calls print it.
			Assert.Equal(2, output.Split("File Exist Change Flag").Length - 1);
			// One flagChanged flag per country is read, 123 in all, so a shorter array fails with
			// an index error.
			var changed = Saved(game, "FlagChanges.dat", "flagchanges").EnumerateArray().Select(f => f.GetProperty("flagChanged").GetBoolean()).ToArray();
			// Only country 1 is still marked as changed in the saved file.
			Assert.Equal(new[] { 1 }, Enumerable.Range(0, 123).Where(i => changed[i]));
		}

		[Fact]
		public void J6_SettingsAreKeptAndReadBackAtTheNextStart()
		{
			// One Game serves both runs, so the second start reads the first run's saves.
			var game = new Game();
			string first = game.Play("call LobbyManager.OpenLobbySettingsWindow", "wait 1",
				"click LobbySettingsGroupButton buttonCode=0", "call LobbyManager.SettingsTabClicked 1", "show SettingsGroup0", "show SettingsGroup100",
				"click LobbySettingsGroupButton buttonCode=100", "call LobbyManager.SettingsTabClicked 2", "click LobbySettingsGroupButton buttonCode=206",
				"show LanguageChangePopupPanel", "call LobbyManager.CloseLanguageChangePopupPanel", "call LobbyManager.SettingsTabClicked 1",
				"slide SettingsGroup100/STSlider 0.2", "call LobbyManager.OnVolumeChange0", "slide SettingsGroup101/STSlider 0.8",
				"call LobbyManager.OnVolumeChange1", "click LobbySettingsGroupButton buttonCode=101", "show NewGameButtonLabel");
			// Button 0 reads Off, and its group is hidden once tab 1 is shown.
			Assert.Contains("SettingsGroup0/STButton/STButtonLabel = Off [hidden]", first);
			Assert.Contains("SettingsGroup100/STTitle = Music\n", first.Replace("\r", ""));
			Assert.Contains("LangChangeText = The new language applies after restarting the game.\n", first.Replace("\r", ""));
			Assert.Contains("NewGameButtonLabel = New Game", first);

			string next = game.Play("show NewGameButtonLabel", "call LobbyManager.OpenLobbySettingsWindow", "wait 1", "show SettingsGroup0");
			// Language 206 takes effect only at the next start: the first run still read New Game.
			Assert.Contains("NewGameButtonLabel = Neues Spiel", next);
			Assert.Contains("SettingsGroup0/STButton/STButtonLabel = Off\n", next.Replace("\r", ""));
			JsonElement settings = Saved(game, "SettingsData", "settings");
			Assert.Equal(6, settings.GetProperty("languageCode").GetInt32());
			Assert.False(settings.GetProperty("bgmOn").GetBoolean());
			Assert.False(settings.GetProperty("sfxOn").GetBoolean());
			// Slider values are rounded to three decimals to absorb float storage.
			Assert.Equal(new[] { 0.2, 0.8 }, settings.GetProperty("soundSettings").EnumerateArray().Select(v => Math.Round(v.GetDouble(), 3)));
		}

		[Fact]
		public void J7_HelpPanelsOpenAndClose()
		{
			string output = new Game().Play("call LobbyManager.OpenVictoryConditionHelpPanel", "show VictoryConditonHelpPanel",
				"call LobbyManager.CloseVictoryConditionHelpPanel", "show VictoryConditonHelpPanel",
				"call LobbyManager.OpenDifficultyHelpPanel", "show DifficultyHelpPanel",
				"call LobbyManager.CloseDifficultyHelpPanel", "show DifficultyHelpPanel").Replace("\r", "");
			Assert.Contains("VictoryHelpTopTitle = Victory Conditions\n", output);
			Assert.Contains("VictoryHelpTopTitle = Victory Conditions [hidden]", output);
			Assert.Contains("DifficultyHelpTopTitle = Difficulty\n", output);
			Assert.Contains("DifficultyHelpTopTitle = Difficulty [hidden]", output);
		}

		[Fact]
		public void J8_QuitSavesTheSettingsAndEndsTheGame()
		{
			var game = new Game();
			string output = game.Play("call LobbyManager.OpenLobbySettingsWindow", "wait 1", "call LobbyManager.SettingsTabClicked 1",
				"slide SettingsGroup100/STSlider 0.3", "call LobbyManager.OnVolumeChange0", "call LobbyManager.QuitGame", "show NewGameButtonLabel");
			// QuitGame ends the host, so the show command after it is never echoed.
			Assert.DoesNotContain("> show NewGameButtonLabel", output);
			// The slider value reaches the save file without any other save step.
			Assert.Equal(0.3, Math.Round(Saved(game, "SettingsData", "settings").GetProperty("soundSettings")[0].GetDouble(), 3));
		}
	}
}

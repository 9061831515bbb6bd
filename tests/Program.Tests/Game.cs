using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Program.Tests
{
	// Plays the game as a player does: starts the host with a fresh save folder and types commands into it.
	public sealed class Game
	{
		/// <summary>
		/// A fresh folder per Game keeps tests' saves apart. Calling Play twice on one Game reuses
		/// the folder, so the second run reads what the first saved.
		/// </summary>
		public string DataPath { get; } = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));
		public string Seed { get; init; } = "7";

		/// <summary>The Lobby's new game as that country: the country row, then complete; ends in InGame.</summary>
		public static string[] NewGame(int countryCode) => new[]
		{
			"call LobbyManager.NewGameButtonClicked", "wait 1",
			"click LobbyCountrySelectionGroup coutnryCode=" + countryCode, "call LobbyManager.SelectionComplete", "wait 4.8",
		};

		public string Play(string[] first, params string[] then) => Play(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(first, then)));

		public string Play(params string[] commands)
		{
			var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				WorkingDirectory = AppContext.BaseDirectory,
			};
			info.Environment["PROGRAM_DATA_PATH"] = DataPath;
			info.Environment["PROGRAM_RANDOM_SEED"] = Seed;
			using var process = Process.Start(info);
			// Both pipes are drained from the start. Reading them only after exit could stall the
			// host once a pipe buffer fills.
			var stderr = process.StandardError.ReadToEndAsync();
			var stdout = process.StandardOutput.ReadToEndAsync();
			foreach (string c in commands) process.StandardInput.WriteLine(c);
			// "quit" plus closing input ends the host even when the commands leave it running.
			process.StandardInput.WriteLine("quit");
			process.StandardInput.Close();
			Assert.True(process.WaitForExit(600_000), "the game did not end");
			string output = stdout.Result + stderr.Result;
			Assert.DoesNotContain("[Exception]", output);
			return output;
		}
	}
}

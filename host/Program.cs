// The game's start: registers the three scenes, loads the Lobby and reads the player's commands from standard input.
using System;
using System.Globalization;
using UnityEngine;

CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

Scenes.Register();
var commands = new Commands(Console.Out);
commands.Execute("scene Lobby");
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
	if (Console.IsInputRedirected && line.Trim().Length > 0) Console.WriteLine("> " + line);
	commands.Execute(line);
}

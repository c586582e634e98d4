// The host's part, which the Unity player and the phone do for the real game: it loads MainMenu,
// then reads the player's commands from standard input, one a line, until quit.
using System;
using UnityEngine;

Scenes.Start();
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
	Commands.Run(line);
}

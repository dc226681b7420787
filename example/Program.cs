// Starts the game as the engine would: builds the scene, runs Awake and Start, prints the screen, then
// plays one typed command a line (lines starting with # are skipped) until end of input or quit.
using System;
using UnityEngine;

int seed = Environment.TickCount;
string prefs = "playerprefs.txt";
for (int i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
    if (args[i] == "--prefs") prefs = args[i + 1];
}
Scene scene = Scene.Start(seed, prefs, line => Console.WriteLine("  device: " + line));
Console.Write(scene.Screen());
string command;
while (!Engine.Quit && (command = Console.ReadLine()) != null)
{
    if (command.StartsWith("#") || command.Trim() == "") continue;
    Console.WriteLine("> " + command);
    string problem = scene.Do(command);
    if (problem != null) Console.WriteLine("  " + problem);
    Console.Write(scene.Screen());
}

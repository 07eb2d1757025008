// dotnet run --project example -- MainMenu|StartText [prefs-file]
// Reads one command a line from standard input and prints, with the game time, what a player
// would see and hear.
using System;
using UnityEngine;

string scene = args.Length > 0 ? args[0] : "MainMenu";
Host.Load(scene, args.Length > 1 ? args[1] : scene + ".prefs");
Engine.Output += line => Console.WriteLine($"{Time.time:F2} {line}");
int errors = 0;
string command;
while (!Application.quitRequested && (command = Console.ReadLine()) != null)
{
    try
    {
        Host.Command(command, Console.Out);
    }
    catch (ArgumentException e)
    {
        Console.Error.WriteLine(e.Message);
    }
    for (; errors < Engine.Errors.Count; errors++)
        Console.Error.WriteLine("script error: " + Engine.Errors[errors]);
}

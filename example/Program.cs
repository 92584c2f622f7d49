// The game's start: loads the scene, runs its first frame, then reads one command a line.
using System;
using UnityEngine;

Scene.Load();
EngineLoop.Run(1f / 60f);

string line;
while ((line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected)
        Console.WriteLine("> " + line);
    if (!Commands.Execute(line))
        return;
}
Application.Quit();

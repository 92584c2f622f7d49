// The game's start: loads the scene, then reads one command a line.
using System;
using UnityEngine;

Scene.Load();

string line;
while ((line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected)
        Console.WriteLine("> " + line);
    if (!Commands.Execute(line))
        return;
}
Application.Quit();

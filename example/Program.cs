/*
 * The start: sets the prefs from KEY=VALUE arguments (Market=, Free= and Scene= set the store,
 * the free build and the first scene, Main by default), opens the scene, presses each command on
 * the title's manager (GameStart, OpenBattleDoor, ShowBlack:2, MarketSetting:I, …) with the
 * clock run until nothing is pending, and prints what the screen shows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

string scene = "Main";
var commands = new List<string>();
foreach (string arg in args)
{
    if (arg.StartsWith("Scene=")) scene = arg.Substring(6);
    else if (!Scenes.Set(arg)) commands.Add(arg);
}

Scenes.Open(scene);
foreach (string command in commands)
{
    Console.WriteLine("> " + command);
    Scenes.Press(command);
    EngineClock.RunUntilIdle();
}
Scenes.Print(Console.Out);

/*
 * The start: sets the prefs from KEY=VALUE arguments (Market=, Free= and Scene= set the store,
 * the free build and the first scene, Main by default), opens the scene, presses each command on
 * the title's manager (GameStart, OpenBattleDoor, ShowBlack:2, MarketSetting:I, …) with the
 * clock run until nothing is pending, and prints what the screen shows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

string scene = "Main";
var commands = new List<string>();
foreach (string arg in args)
{
    string[] pair = arg.Split('=', 2);
    if (pair.Length == 1) commands.Add(arg);
    else if (pair[0] == "Market") Data_Manager_Cntr.Market = pair[1];
    else if (pair[0] == "Free") Data_Manager_Cntr.Free = pair[1];
    else if (pair[0] == "Scene") scene = pair[1];
    else ObscuredPrefs.SetString(pair[0], pair[1]);
}

Scenes.Open(scene);
foreach (string command in commands)
{
    Console.WriteLine("> " + command);
    Scenes.Press(command);
    EngineClock.RunUntilIdle();
}
Scenes.Print(Console.Out);

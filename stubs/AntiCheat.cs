/*
 * Stand-in for the anti-cheat package (CodeStage.AntiCheat), not the package: ObscuredPrefs is a
 * plain store of strings in memory, and the detector watches nothing, since nothing is obscured.
 */
using System;
using System.Collections.Generic;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        static readonly Dictionary<string, string> store = new Dictionary<string, string>();

        public static string GetString(string key) => store.TryGetValue(key, out string value) ? value : "";
        public static void SetString(string key, string value) => store[key] = value;
        public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static void DeleteAll() => store.Clear();
    }
}

namespace CodeStage.AntiCheat.Detectors
{
    public static class ObscuredCheatingDetector
    {
        public static void StartDetection(Action callback) { }
    }
}

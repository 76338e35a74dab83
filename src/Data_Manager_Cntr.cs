/*
 * Settings of the whole game that every scene reads: the twelve princesses, the store the build
 * is for and whether it is the free build.
 */
using UnityEngine;

public class Data_Manager_Cntr : MonoBehaviour
{
    /// <summary>
    /// The princesses A to L, named Princess_A to Princess_L in the scenes and prefs.
    /// </summary>
    public static string[] PrincessTypes = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L" };

    /// <summary>
    /// The store the build is for: "S", "G" or "I".
    /// </summary>
    public static string Market = "G";

    /// <summary>
    /// "Y" in the free build, else "N".
    /// </summary>
    public static string Free = "N";
}

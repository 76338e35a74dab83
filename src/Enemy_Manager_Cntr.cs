/*
 * Holds one static string-to-int table shared by all instances of this partial class.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class Enemy_Manager_Cntr : MonoBehaviour
{
    /// <summary>
    /// Static, so it starts null until some code assigns it.
    /// </summary>
    private static Dictionary<string, int> aim;
}

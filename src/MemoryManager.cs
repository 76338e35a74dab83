/*
 * Frees what the title left behind before the lobby opens: assets that no object uses, then memory.
 */
using UnityEngine;

public class MemoryManager
{
    public void OnMemoryClear()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}

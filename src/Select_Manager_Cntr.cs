/*
 * Opens and closes the windows of CanvasMain where a princess or a dungeon is chosen.
 */
using UnityEngine;

public class Select_Manager_Cntr : MonoBehaviour
{
    private Transform CanvasMain = null;

    private void Awake()
    {
        CanvasMain = GameObject.Find("CanvasMain").transform;
    }

    /// <summary>
    /// A new player picks a first princess here.
    /// </summary>
    public void OpenSelectPrincess()
    {
        CanvasMain.Find("SelectPrincess").gameObject.SetActive(true);
    }

    /// <summary>
    /// The dungeon map.
    /// </summary>
    public void OpenDungeon()
    {
        CanvasMain.Find("Dungeon").gameObject.SetActive(true);
    }

    public void UnConnectSetting()
    {
        CanvasMain.Find("SelectPrincess").gameObject.SetActive(false);
        CanvasMain.Find("Dungeon").gameObject.SetActive(false);
    }
}

/*
 * The princesses' skins in the lobby, the shop's tabs and the batch (team placement) window.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class Inventory_Manager_Cntr : MonoBehaviour
{
    private GameObject Team = null;
    private Transform ShopContent = null;

    private void Awake()
    {
        Team = GameObject.Find("Team");
        ShopContent = GameObject.Find("CanvasShop").transform.Find("Shop").Find("Scroll_View").Find("Viewport").Find("Content");
    }

    /// <summary>
    /// Shows the princess's saved skin (pref Princess_<Type>_Skin, a child of Skin by name or
    /// index, the first one when none is saved) and hides her others.
    /// </summary>
    public void ChangeLobbySkin(string Type)
    {
        Transform Skin = Team.transform.Find("Princess_" + Type).Find("Skin");
        string SkinName = ObscuredPrefs.GetString("Princess_" + Type + "_Skin");
        if (SkinName == string.Empty) SkinName = "0";
        for (int i = 0; i < Skin.childCount; i++)
        {
            Skin.GetChild(i).gameObject.SetActive(Skin.GetChild(i).name == SkinName || i.ToString() == SkinName);
        }
    }

    /// <summary>
    /// Shows the shop's tab of that name, Product or ETC, and hides the other.
    /// </summary>
    public void ChangeShopTab(string Tab)
    {
        for (int i = 0; i < ShopContent.childCount; i++)
        {
            ShopContent.GetChild(i).gameObject.SetActive(ShopContent.GetChild(i).name == Tab);
        }
    }

    public void OpenBatch()
    {
        GameObject.Find("CanvasMain").transform.Find("Batch").gameObject.SetActive(true);
    }
}

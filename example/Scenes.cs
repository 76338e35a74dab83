/*
 * The engine's part of the start: lays out the objects of the scenes "Main" and "Loading" that the
 * game's scripts look up, by name, with their components, and presses the title's buttons.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Holds the layouts of the scenes Main and Loading and works on whichever scene is active.
/// Register must run before LoadScene, since LoadScene logs an error for a name that BuildSettings
/// lacks.
/// </summary>
public static class Scenes
{
    const string Shop = "CanvasShop/Shop/Scroll_View/Viewport/Content/";
    /// <summary>
    /// Make matches each component word by simple type name against this list, and the first match
    /// wins, with the game's types ahead of the engine's. A word that matches nothing makes First
    /// throw.
    /// </summary>
    static readonly Type[] Types = typeof(Title_Manager_Cntr).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).ToArray();

    /// <summary>
    /// Each line gives a path of names, then the components to add to the last object on it, then
    /// "!" to leave that last object inactive. Roots must stay active: Make looks up a root with
    /// GameObject.Find, which skips inactive objects, so a later line under an inactive root would
    /// make a second root.
    /// </summary>
    static readonly string[] Main =
    {
        "Title_Manager Title_Manager_Cntr", "Sound_Manager Sound_Manager_Cntr AudioSource", "UI_Sound_Manager Sound_Manager_Cntr AudioSource",
        "Inventory_Manager Inventory_Manager_Cntr", "Chat_Manager Chat_Manager_Cntr", "Select_Manager Select_Manager_Cntr",
        "Lang_Manager Lang_Manager_Cntr", "GPGS GPGS", "MainCamera Camera MainCamera_Cntr",
        "CanvasSystem/Black Image !", "CanvasBack/CameraMove", "BG/Title/Gate/InDoor Animator", "BG/Lobby !",
        "CanvasMain/Black Image", "CanvasMain/Title", "CanvasMain/Global/Button_Lang_Open", "CanvasMain/MenuObject/Button_Option !",
        "CanvasMain/MenuObject/Button_SmartPass", "CanvasMain/MenuObject/Button_LearderBoard", "CanvasMain/MenuObject/Button_Achievement",
        "CanvasMain/SelectPrincess !", "CanvasMain/Dungeon !", "CanvasMain/Batch !", "CanvasMain/Chat !", "CanvasMain/Chat/Txt_Chat Text",
        "CanvasInv/Gold/Txt_Gold Text", "CanvasInv/Day/Txt_Day Text", "CanvasInv/Buff/ExpBuff/Img_BuffType Image", "CanvasInv/Buff/ExpBuff/Txt_Time Text",
        "CanvasInv/Buff/BehaviorBuff/Img_BuffType Image", "CanvasInv/Buff/BehaviorBuff/Txt_Time Text",
        "Menu/MenuObject !", "Menu/MenuObject/Merchant", "Menu/MenuObject/DungeonDoor/InDoor Animator", "Menu/MenuObject/DungeonDoor/Canvas/Txt_Click !",
        "CanvasOption/Option !", "CanvasShop/Shop !", Shop + "ETC !", Shop + "ETC/Product_301/Button/Txt_Price Text", Shop + "ETC/Product_302/Button/Txt_Price Text",
    };

    static readonly string[] Loading = { "Loading_Manager Loading_Manager_Cntr", "Lang_Manager Lang_Manager_Cntr", "CanvasMain/Txt_Tip Text", "CanvasMain/Princess !" };

    public static void Register()
    {
        SceneManager.BuildSettings["Main"] = () =>
        {
            foreach (string line in Main) Make(line);
            foreach (string option in "Txt_SaveLoad Button_Save Button_Load Txt_GPGS Button_LearderBoard Button_Achievement Button_Help Button_Lang_1".Split(' '))
                Make("CanvasOption/Option/" + option);
            // Product is made here, active, while the ETC line above made ETC inactive, so the
            // shop opens on its Product tab.
            for (int i = 11; i <= 15; i++) Make(Shop + "Product/Product_" + i + "/Button/Txt_Price Text");
            // Skin_0 and Skin_1 are made in that order, so a saved skin of "1" also matches Skin_1
            // by its index.
            foreach (string type in Data_Manager_Cntr.PrincessTypes)
            {
                Make("Team/Princess_" + type + " SortingGroup !");
                Make("Team/Princess_" + type + "/Skin/Skin_0");
                Make("Team/Princess_" + type + "/Skin/Skin_1");
                Make("Team/Princess_" + type + "/Canvas/Txt_Click !");
            }
            // Lays the slots out as a grid of 4 columns and 3 rows, where integer division
            // truncates toward zero. Slot 1 is at (-3, 0, 0), slot 6 at (-1, -1.5, 0) and slot 12
            // at (3, -3, 0).
            for (int i = 1; i <= 12; i++) Make("PositionPoint/PrincessPosition_" + i).transform.localPosition = new Vector3((i - 1) % 4 * 2 - 3, -(i - 1) / 4 * 1.5f, 0);
            Find("MainCamera").GetComponent<Camera>().orthographicSize = 6.5f;
            // The two blacks share a colour, but the system black starts opaque (alpha 255) and
            // the main black starts clear (alpha 0).
            Find("CanvasSystem/Black").GetComponent<Image>().color = new Color32(25, 20, 23, 255);
            Find("CanvasMain/Black").GetComponent<Image>().color = new Color32(25, 20, 23, 0);
            Find("CanvasInv/Buff/BehaviorBuff").transform.localPosition = new Vector3(0, -60, 0);
        };
        SceneManager.BuildSettings["Loading"] = () =>
        {
            foreach (string line in Loading) Make(line);
            foreach (string type in Data_Manager_Cntr.PrincessTypes) Make("CanvasMain/Princess/Princess_" + type + " Image !");
        };
    }

    /// <summary>The object at a path of names from a root, inactive ones too; null where there is none.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // Only the first name goes through GameObject.Find, which sees active objects at any
        // depth. The remaining names go child by child and see inactive children too, so an
        // inactive first object or any missing name gives null.
        Transform found = GameObject.Find(names[0])?.transform;
        foreach (string name in names.Skip(1)) found = found?.Find(name);
        return found?.gameObject;
    }

    /// <summary>Makes the object at "path Component … [!]" with the parents it lacks; "!" leaves it inactive.</summary>
    static GameObject Make(string line)
    {
        string[] words = line.Split(' ');
        Transform parent = null;
        foreach (string name in words[0].Split('/'))
        {
            // Reuses each object already on the path and makes only the missing ones. A new object
            // starts active and is then hung under the last object found.
            Transform child = parent == null ? GameObject.Find(name)?.transform : parent.Find(name);
            if (child == null) (child = new GameObject(name).transform).parent = parent;
            parent = child;
        }
        // Running a line twice reuses its objects but adds each listed component again.
        foreach (string word in words.Skip(1))
        {
            if (word == "!") parent.gameObject.SetActive(false);
            else parent.gameObject.AddComponent(Types.First(t => t.Name == word));
        }
        return parent.gameObject;
    }

    /// <summary>Sets a KEY=VALUE argument: Market and Free on Data_Manager_Cntr, any other key as a pref; false for a command.</summary>
    public static bool Set(string argument)
    {
        // Splits into at most two parts, so "A=B=C" sets key A to "B=C" and "Gold=" sets an empty
        // value. An argument with no "=" is a command.
        string[] pair = argument.Split('=', 2);
        if (pair.Length == 1) return false;
        if (pair[0] == "Market") Data_Manager_Cntr.Market = pair[1];
        else if (pair[0] == "Free") Data_Manager_Cntr.Free = pair[1];
        else ObscuredPrefs.SetString(pair[0], pair[1]);
        return true;
    }

    /// <summary>Loads the scene and runs the clock until nothing is pending.</summary>
    public static void Open(string scene)
    {
        // Registering only overwrites the two entries, so Register can run before every open.
        Register();
        SceneManager.LoadScene(scene);
        // LoadScene only marks the scene as next; the load, Awake and Start all happen in the
        // first frame run here. The loop then carries on through any further load requested
        // meanwhile and through the jobs the scripts start.
        EngineClock.RunUntilIdle();
    }

    /// <summary>Sends a command to the title's manager as its button would: "Name" or "Name:argument".</summary>
    public static void Press(string command)
    {
        string[] parts = command.Split(':');
        // "ShowBlack:2" sends the float 2, "MarketSetting:I" sends the string "I" because it does
        // not parse, and a bare name sends null. Anything after a second colon is dropped.
        object argument = parts.Length == 1 ? null : float.TryParse(parts[1], out float seconds) ? seconds : (object)parts[1];
        // Only the Main layout makes Title_Manager.
        Find("Title_Manager").SendMessage(parts[0], argument);
    }

    /// <summary>Prints what the screen shows: the scene, then each active object with what it displays.</summary>
    public static void Print(TextWriter output)
    {
        output.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) Print(output, root.transform, "");
    }

    static void Print(TextWriter output, Transform item, string indent)
    {
        // An inactive object is left out together with its whole subtree, because its children are
        // never visited.
        if (!item.gameObject.activeSelf) return;
        string line = indent + item.name;
        if (item.GetComponent<Text>() != null) line += " \"" + item.GetComponent<Text>().text + "\"";
        // The colour is printed as bytes, such as RGBA(25, 20, 23, 255) for the system black.
        if (item.GetComponent<Image>() != null) line += " color " + (Color32)item.GetComponent<Image>().color + " sprite " + (item.GetComponent<Image>().sprite?.name ?? "none");
        if (item.GetComponent<Camera>() != null) line += " size " + item.GetComponent<Camera>().orthographicSize;
        if (item.GetComponent<SortingGroup>() != null) line += " order " + item.GetComponent<SortingGroup>().sortingOrder + " at " + item.position;
        output.WriteLine(line);
        for (int i = 0; i < item.childCount; i++) Print(output, item.GetChild(i), indent + "  ");
    }
}

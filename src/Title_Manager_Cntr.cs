/*
 * Runs the title screen and its hand-off to the lobby. Awake caches manager objects by name, sets
 * frame-rate, sleep and touch options, and quits the app if the sandbox is broken or the cheat
 * detector fires. Start hides HUD parts, records the buff-icon slots, applies lobby skins and
 * market-specific UI, and jumps straight to the lobby when a saved flag asks for it. Otherwise
 * GameStart plays the gate animation and camera zoom, then a coroutine swaps the title for the
 * lobby and either opens princess selection or lays out the owned princesses. Persistent values
 * such as gold, day and ownership flags are read from and written to ObscuredPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using CodeStage.AntiCheat.Detectors;
using CodeStage.AntiCheat.ObscuredTypes;

public class Title_Manager_Cntr : MonoBehaviour
{
    /// <summary>
    /// Manager references are looked up by name once in Awake. Later methods call them without null
    /// checks, so each named object must exist in the scene when Awake runs, or GameObject.Find
    /// leaves the field null.
    /// </summary>
    private GameObject Sound_Manager = null;
    private GameObject UI_Sound_Manager = null;
    private GameObject Inventory_Manager = null;
    private GameObject Chat_Manager = null;
    private GameObject Select_Manager = null;
    private GameObject MainCamera = null;
    private GameObject Team = null;
    private GameObject PositionPoint = null;
    
    private GameObject FirstLoad = null;
    
    /// <summary>
    /// Reused table of arguments for the camera's LongZoom message. GameStart clears it before
    /// adding keys, because Hashtable.Add throws on a key that is already present.
    /// </summary>
    private Hashtable ht = new Hashtable();
    /// <summary>
    /// Shared list of clip names sent to CallClip. Every sender clears it and adds one name just
    /// before the SendMessage call, so one request's contents don't carry into the next.
    /// </summary>
    private ArrayList arr = new ArrayList();
    
    /// <summary>
    /// "Y"/"N" flag set to "Y" by the first OpenBattleDoor call and never reset in this class. Only
    /// that first call plays the door animation and sound.
    /// </summary>
    private string InDoor_Opened_YN = "N";
    private string SmartPass_OK = "N";
    
    /// <summary>
    /// Original local positions of the two buff icons, captured in Start: index 0 is ExpBuff, index
    /// 1 is BehaviorBuff. CheckPotionBuff packs the visible icons into these slots from index 0, so
    /// Start must fill the list before CheckPotionBuff runs.
    /// </summary>
    private ArrayList arrPotionBuffPosition = new ArrayList();

    /// <summary>
    /// Runs before Start, so the cached references are ready when Start sends messages through
    /// them.
    /// </summary>
    private void Awake()
    {
        Sound_Manager = GameObject.Find("Sound_Manager");
        UI_Sound_Manager = GameObject.Find("UI_Sound_Manager");
        Inventory_Manager = GameObject.Find("Inventory_Manager");
        Chat_Manager = GameObject.Find("Chat_Manager");
        Select_Manager = GameObject.Find("Select_Manager");
        MainCamera = GameObject.Find("MainCamera");
        Team = GameObject.Find("Team");
        PositionPoint = GameObject.Find("PositionPoint");
        
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Input.multiTouchEnabled = false;
        // Keeps the player loop updating while the app is not focused.
        Application.runInBackground = true;

        //If the app sandbox is broken, quit
        if (Application.sandboxType == ApplicationSandboxType.SandboxBroken)
        {
            // Application.Quit only requests shutdown, so the rest of Awake, including starting
            // detection, still runs in this frame.
            GetOut();
        }
        //Start cheating detection
        ObscuredCheatingDetector.StartDetection(GetOut);
    }
    
    /// <summary>
    /// Shared callback for the sandbox check and for ObscuredCheatingDetector, which calls it when
    /// it reports cheating.
    /// </summary>
    private void GetOut()
    {
        Application.Quit();
    }

    /// <summary>
    /// Order matters here: the buff positions are read before the icons are hidden, and both happen
    /// before IE_ChangeScene can call CheckPotionBuff.
    /// </summary>
    void Start()
    {
        // Overwrites any saved TeamType with "A" on every launch.
        ObscuredPrefs.SetString("TeamType", "A");
        arr.Clear(); //처음에 초기화
        arr.Add("First_Load"); //안에 넣을 Array
        // SendMessage calls CallClip on the scripts of the sound manager object. With the default
        // options, Unity logs an error if no script has that method.
        Sound_Manager.SendMessage("CallClip", arr); //Message호출
        arr.Clear(); //처음에 초기화
        arr.Add("First_Load"); //안에 넣을 Array
        UI_Sound_Manager.SendMessage("CallClip", arr); //Message호출
        
        GameObject.Find("CanvasSystem").transform.Find("Black").gameObject.SetActive(true);
        // The system overlay is shown and then tweened to alpha 0 over 1 second. Only the alpha
        // differs from the opaque colour used by the other overlay tweens, so the title fades in
        // from the same dark tint.
        GameObject.Find("CanvasSystem").transform.Find("Black").GetComponent<Image>().DOColor(new Color32(25, 20, 23, 0), 1.0f).SetEase(Ease.OutExpo);
        
        GameObject.Find("CanvasBack").transform.Find("CameraMove").gameObject.SetActive(false);
        
        GameObject.Find("CanvasMain").transform.Find("Global").gameObject.SetActive(true);
        
        GameObject.Find("CanvasInv").transform.Find("Gold").gameObject.SetActive(false);
        GameObject.Find("CanvasInv").transform.Find("Day").gameObject.SetActive(false);
        // Stored as boxed Vector3 values. CheckPotionBuff casts them back when it moves
        // BehaviorBuff.
        arrPotionBuffPosition.Add(GameObject.Find("CanvasInv").transform.Find("Buff").Find("ExpBuff").localPosition);
        arrPotionBuffPosition.Add(GameObject.Find("CanvasInv").transform.Find("Buff").Find("BehaviorBuff").localPosition);
        GameObject.Find("CanvasInv").transform.Find("Buff").Find("ExpBuff").gameObject.SetActive(false);
        GameObject.Find("CanvasInv").transform.Find("Buff").Find("BehaviorBuff").gameObject.SetActive(false);
        
        // Applies a lobby skin for each princess type, passing its string form.
        for (int i = 0; i < Data_Manager_Cntr.PrincessTypes.Length; i++)
        {
            Inventory_Manager.GetComponent<Inventory_Manager_Cntr>().ChangeLobbySkin(Data_Manager_Cntr.PrincessTypes[i].ToString());
        }
        // Market-specific UI is applied once per launch, here. The lobby paths later hide the
        // SmartPass, leaderboard and achievement menu buttons whatever market set them.
        MarketSetting(Data_Manager_Cntr.Market);

        // A "Main" value in TargetScene skips the title. The flag is emptied first so that the
        // next launch shows the title again.
        if (ObscuredPrefs.GetString("TargetScene").Equals("Main"))
        {
            ObscuredPrefs.SetString("TargetScene", string.Empty);
            // Started by method name, so renaming IE_ChangeScene would break this call at run time
            // rather than at compile time.
            StartCoroutine("IE_ChangeScene", "Lobby");
        }
    }

    /// <summary>
    /// Grants the reward for a store product id. Each gold id adds its amount to the saved Gold;
    /// for example, 100 gold plus "gold_55" gives 155. Buying_Product holds the id only between the
    /// write before the grant and the clear after it. An unknown id matches no case, grants nothing
    /// and still refreshes the gold label.
    /// </summary>
    public void PurchaseSuccess(string Type)
    {
        switch (Type)
        {
            case "gold_10":
                ObscuredPrefs.SetString("Buying_Product", "gold_10");
                ObscuredPrefs.SetInt("Gold", ObscuredPrefs.GetInt("Gold") + 10);
                ObscuredPrefs.SetString("Buying_Product", string.Empty);
                break;
            case "gold_55":
                ObscuredPrefs.SetString("Buying_Product", "gold_55");
                ObscuredPrefs.SetInt("Gold", ObscuredPrefs.GetInt("Gold") + 55);
                ObscuredPrefs.SetString("Buying_Product", string.Empty);
                break;
            case "gold_115":
                ObscuredPrefs.SetString("Buying_Product", "gold_115");
                ObscuredPrefs.SetInt("Gold", ObscuredPrefs.GetInt("Gold") + 115);
                ObscuredPrefs.SetString("Buying_Product", string.Empty);
                break;
            case "gold_235":
                ObscuredPrefs.SetString("Buying_Product", "gold_235");
                ObscuredPrefs.SetInt("Gold", ObscuredPrefs.GetInt("Gold") + 235);
                ObscuredPrefs.SetString("Buying_Product", string.Empty);
                break;
            case "gold_355":
                ObscuredPrefs.SetString("Buying_Product", "gold_355");
                ObscuredPrefs.SetInt("Gold", ObscuredPrefs.GetInt("Gold") + 355);
                ObscuredPrefs.SetString("Buying_Product", string.Empty);
                break;
            // Grants 50 gold and sets RemoveAD to "Y", then switches the shop to its ETC tab one
            // second later through ChangeShopTab_Slow.
            case "no_ad":
                ObscuredPrefs.SetString("Buying_Product", "no_ad");
                ObscuredPrefs.SetInt("Gold", ObscuredPrefs.GetInt("Gold") + 50);
                ObscuredPrefs.SetString("RemoveAD", "Y");
                ObscuredPrefs.SetString("Buying_Product", string.Empty);
                Invoke("ChangeShopTab_Slow", 1.0f);
                break;
            // Unlocks AllBehavior without adding gold, then schedules the same delayed tab switch.
            case "behavior_1":
                ObscuredPrefs.SetString("Buying_Product", "behavior_1");
                ObscuredPrefs.SetString("AllBehavior", "Y");
                ObscuredPrefs.SetString("Buying_Product", string.Empty);
                Invoke("ChangeShopTab_Slow", 1.0f);
                break;
        }
        // Runs after every case, and also when the gold display is hidden, as it is for market
        // "S".
        GameObject.Find("CanvasInv").transform.Find("Gold").Find("Txt_Gold").GetComponent<Text>().text = ObscuredPrefs.GetInt("Gold").ToString();
    }
    /// <summary>
    /// Public so that Invoke can reach it by name from PurchaseSuccess.
    /// </summary>
    public void ChangeShopTab_Slow()
    {
        Inventory_Manager.GetComponent<Inventory_Manager_Cntr>().ChangeShopTab("ETC");
    }

    /// <summary>
    /// Started by GameStart. It logs in for markets other than "S", blocks input through the
    /// overlay's raycast target, and waits out the zoom. It then clears memory, swaps the title
    /// background for the lobby and waits one more second before unblocking input. Finally it
    /// either opens princess selection or builds the lobby HUD, and the closing fade runs on both
    /// paths.
    /// </summary>
    IEnumerator IE_TitleToLobby()
    {
        // Market "S" skips the GPGS login. MarketSetting hides the GPGS-related option items for
        // that market too.
        if (Data_Manager_Cntr.Market != "S")
        {
            GameObject.Find("GPGS").GetComponent<GPGS>().LogIn();
        }

        // The overlay now catches taps, so nothing underneath it responds during the 5-second zoom
        // and the following second.
        GameObject.Find("CanvasMain").transform.Find("Black").GetComponent<Image>().raycastTarget = true;
        
        // Equals the 5-second InTime that GameStart passes to LongZoom. If one changes without the
        // other, the swap no longer lines up with the end of the zoom.
        yield return new WaitForSeconds(5f);
        
        Singleton<MemoryManager>.Instance.OnMemoryClear();
        
        GameObject.Find("BG").transform.Find("Title").gameObject.SetActive(false);
        GameObject.Find("BG").transform.Find("Lobby").gameObject.SetActive(true);
        GameObject.Find("Menu").transform.Find("MenuObject").gameObject.SetActive(true);
        // The overlay becomes fully opaque in the same frame as the background swap, so the next
        // rendered frame shows the dark tint instead of the bare lobby.
        GameObject.Find("CanvasMain").transform.Find("Black").GetComponent<Image>().color = new Color32(25, 20, 23, 255);
        
        yield return new WaitForSeconds(1.0f);

        GameObject.Find("CanvasMain").transform.Find("Black").GetComponent<Image>().raycastTarget = false;
        
        // Becomes "Y" if any princess type has its _Have_YN flag set to "Y". With no owned type,
        // or an empty PrincessTypes, it stays "N" and the selection screen opens.
        string StartPrincessHave_YN = "N";
        for (int i = 0; i < Data_Manager_Cntr.PrincessTypes.Length; i++)
        {
            if (ObscuredPrefs.GetString("Princess_" + Data_Manager_Cntr.PrincessTypes[i].ToString() + "_Have_YN").Equals("Y")) 
            {
                StartPrincessHave_YN = "Y";
            }
        }

        if (StartPrincessHave_YN.Equals("N"))
        {
            // A new player goes to selection. The lobby HUD stays hidden, and only the final fade
            // runs after this.
            Select_Manager.SendMessage("OpenSelectPrincess");
        }
        else 
        {
            // Same lobby setup as the "Lobby" path of IE_ChangeScene, except that this label reads
            // "Day " and that one reads "DAY ".
            GameObject.Find("CanvasMain").transform.Find("MenuObject").Find("Button_Option").gameObject.SetActive(true);
            if (Data_Manager_Cntr.Market != "S")
            {
                GameObject.Find("CanvasInv").transform.Find("Gold").gameObject.SetActive(true);
                GameObject.Find("CanvasInv").transform.Find("Gold").Find("Txt_Gold").GetComponent<Text>().text = ObscuredPrefs.GetInt("Gold").ToString();
            }
            GameObject.Find("CanvasInv").transform.Find("Day").gameObject.SetActive(true);
            GameObject.Find("CanvasInv").transform.Find("Day").Find("Txt_Day").GetComponent<Text>().text = "Day " + ObscuredPrefs.GetInt("Day").ToString();
            
            CheckPotionBuff();
            
            GameObject.Find("CanvasBack").transform.Find("CameraMove").gameObject.SetActive(true);
            
            GameObject.Find("CanvasMain").transform.Find("MenuObject").Find("Button_SmartPass").gameObject.SetActive(false);
            GameObject.Find("CanvasMain").transform.Find("MenuObject").Find("Button_LearderBoard").gameObject.SetActive(false);
            GameObject.Find("CanvasMain").transform.Find("MenuObject").Find("Button_Achievement").gameObject.SetActive(false);
            GameObject.Find("CanvasMain").transform.Find("Global").gameObject.SetActive(false);
            
            LobbyPositionSetting();

            // On day 1 with chapter 0, the click hints over the dungeon door and Princess_A are
            // shown; on any other day or chapter they are hidden. Team must have a child named
            // Princess_A either way.
            if (ObscuredPrefs.GetInt("Day").Equals(1) && ObscuredPrefs.GetInt("Chapter").Equals(0))
            {
                GameObject.Find("Menu").transform.Find("MenuObject").Find("DungeonDoor").Find("Canvas").Find("Txt_Click").gameObject.SetActive(true);
                Team.transform.Find("Princess_A").Find("Canvas").Find("Txt_Click").gameObject.SetActive(true);
            }
            else
            {
                GameObject.Find("Menu").transform.Find("MenuObject").Find("DungeonDoor").Find("Canvas").Find("Txt_Click").gameObject.SetActive(false);
                Team.transform.Find("Princess_A").Find("Canvas").Find("Txt_Click").gameObject.SetActive(false);
            }
            
            // Starts the lobby story for the saved day, passed as a string.
            Chat_Manager.GetComponent<Chat_Manager_Cntr>().Story(ObscuredPrefs.GetInt("Day").ToString(), "Lobby");
        }
        // Fades the overlay back to transparent over 0.5 seconds.
        GameObject.Find("CanvasMain").transform.Find("Black").GetComponent<Image>().DOColor(new Color32(25, 20, 23, 0), 0.5f).SetEase(Ease.InExpo);
    }

    /// <summary>
    /// Only "Lobby" does anything; any other Type just yields and ends. Everything before the yield
    /// runs synchronously inside StartCoroutine, so the lobby is in place in the same frame as
    /// Start. Unlike IE_TitleToLobby, this path skips the login, the ownership check and the click
    /// hints.
    /// </summary>
    IEnumerator IE_ChangeScene(string Type)
    {
        if (Type == "Lobby")
        {
            GameObject.Find("CanvasMain").transform.Find("MenuObject").Find("Button_Option").gameObject.SetActive(true);
            if (Data_Manager_Cntr.Market != "S")
            {
                GameObject.Find("CanvasInv").transform.Find("Gold").gameObject.SetActive(true);
                GameObject.Find("CanvasInv").transform.Find("Gold").Find("Txt_Gold").GetComponent<Text>().text = ObscuredPrefs.GetInt("Gold").ToString();
            }
            GameObject.Find("CanvasInv").transform.Find("Day").gameObject.SetActive(true);
            GameObject.Find("CanvasInv").transform.Find("Day").Find("Txt_Day").GetComponent<Text>().text = "DAY " + ObscuredPrefs.GetInt("Day").ToString();
            
            CheckPotionBuff();
            
            GameObject.Find("CanvasBack").transform.Find("CameraMove").gameObject.SetActive(true);
            
            GameObject.Find("CanvasMain").transform.Find("MenuObject").Find("Button_SmartPass").gameObject.SetActive(false);
            GameObject.Find("CanvasMain").transform.Find("MenuObject").Find("Button_LearderBoard").gameObject.SetActive(false);
            GameObject.Find("CanvasMain").transform.Find("MenuObject").Find("Button_Achievement").gameObject.SetActive(false);
            GameObject.Find("CanvasMain").transform.Find("Global").gameObject.SetActive(false);
            
            LobbyPositionSetting();
            
            GameObject.Find("BG").transform.Find("Title").gameObject.SetActive(false);
            // Also hides the title UI, which GameStart would otherwise have hidden.
            GameObject.Find("CanvasMain").transform.Find("Title").gameObject.SetActive(false);
            GameObject.Find("BG").transform.Find("Lobby").gameObject.SetActive(true);
            GameObject.Find("Menu").transform.Find("MenuObject").gameObject.SetActive(true);
            // Snapped to opaque and then faded out over 0.5 seconds, so the skipped title never
            // appears. The system overlay's one-second fade from Start runs at the same time on a
            // different image.
            GameObject.Find("CanvasMain").transform.Find("Black").GetComponent<Image>().color = new Color32(25, 20, 23, 255);
            GameObject.Find("CanvasMain").transform.Find("Black").GetComponent<Image>().DOColor(new Color32(25, 20, 23, 0), 0.5f).SetEase(Ease.InExpo);
            
            Chat_Manager.GetComponent<Chat_Manager_Cntr>().Story(ObscuredPrefs.GetInt("Day").ToString(), "Lobby");
        }
        yield return new WaitForSeconds(0f);
    }

    /// <summary>
    /// The first call triggers the door's Open animation and sound, and sends OpenDungeon 1.5
    /// seconds later so the animation can play. Every later call sends OpenDungeon at once.
    /// </summary>
    public void OpenBattleDoor()
    {
        if (InDoor_Opened_YN.Equals("N"))
        {
            InDoor_Opened_YN = "Y";
            GameObject.Find("Menu").transform.Find("MenuObject").Find("DungeonDoor").Find("InDoor").gameObject.GetComponent<Animator>().SetTrigger("Open");
            arr.Clear();
            arr.Add("InDoor_Open");
            Sound_Manager.SendMessage("CallClip", arr);
            Invoke("Invoke_OpenMapSlow", 1.5f);
        }
        else
        {
            Select_Manager.SendMessage("OpenDungeon");
        }
    }
    /// <summary>
    /// Sends OpenBatch to the inventory manager object, whose scripts must define that method.
    /// </summary>
    public void Invoke_OpenBatchSlow()
    {
        Inventory_Manager.SendMessage("OpenBatch");
    }

    /// <summary>
    /// Invoke target for OpenBattleDoor.
    /// </summary>
    public void Invoke_OpenMapSlow()
    {
        Select_Manager.SendMessage("OpenDungeon");
    }

    /// <summary>
    /// Public entry point. It starts IE_ShowBlack by name, which allows only one argument and lets
    /// the coroutine be stopped by the same name.
    /// </summary>
    public void ShowBlack(float ShowTime)
    {
        StartCoroutine("IE_ShowBlack", ShowTime);
    }

    /// <summary>
    /// A dark pulse that lasts ShowTime in total. The overlay is set transparent first, tweened to
    /// opaque in half the time, then tweened back in the other half. For example, ShowTime 2 gives
    /// 1 second in and 1 second out. The tweens use the image's raycast setting unchanged.
    /// </summary>
    IEnumerator IE_ShowBlack(float ShowTime)
    {
        GameObject.Find("CanvasMain").transform.Find("Black").GetComponent<Image>().color = new Color32(25, 20, 23, 0);
        GameObject.Find("CanvasMain").transform.Find("Black").GetComponent<Image>().DOColor(new Color32(25, 20, 23, 255), ShowTime * 0.5f).SetEase(Ease.OutExpo);
        yield return new WaitForSeconds(ShowTime * 0.5f);
        GameObject.Find("CanvasMain").transform.Find("Black").GetComponent<Image>().DOColor(new Color32(25, 20, 23, 0), ShowTime * 0.5f).SetEase(Ease.OutExpo);
        yield return new WaitForSeconds(ShowTime * 0.5f);
    }

    /// <summary>
    /// Shows or hides each Team child by ownership alone. It ignores the _Online_YN flag and does
    /// not move anything, unlike LobbyPositionSetting.
    /// </summary>
    public void CheckHavePrincess()
    { 
        for (int i = 0; i < Data_Manager_Cntr.PrincessTypes.Length; i++)
        {
            if (ObscuredPrefs.GetString("Princess_" + Data_Manager_Cntr.PrincessTypes[i].ToString() + "_Have_YN").Equals("Y")) 
            {
                GameObject.Find("Team").transform.Find("Princess_" + Data_Manager_Cntr.PrincessTypes[i].ToString()).gameObject.SetActive(true);
            }
            else
            {
                GameObject.Find("Team").transform.Find("Princess_" + Data_Manager_Cntr.PrincessTypes[i].ToString()).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Calls UnConnectSetting first and sets the camera size to 6.5. It then places each princess
    /// that is both owned and online, in PrincessTypes order, on PrincessPosition_1, _2 and so on.
    /// PositionPoint needs a point for every index used. For example, with types A, B and C where B
    /// is offline: A goes to slot 1 with order 50, B is hidden, and C goes to slot 2 with order 40.
    /// </summary>
    public void LobbyPositionSetting()
    {
        Select_Manager.GetComponent<Select_Manager_Cntr>().UnConnectSetting();
        
        MainCamera.GetComponent<Camera>().orthographicSize = 6.5f;
        
        int i = 1;
        for (int k = 0; k < Data_Manager_Cntr.PrincessTypes.Length; k++)
        {
            if (ObscuredPrefs.GetString("Princess_" + Data_Manager_Cntr.PrincessTypes[k].ToString() + "_Have_YN").Equals("Y") && ObscuredPrefs.GetString("Princess_" + Data_Manager_Cntr.PrincessTypes[k].ToString() + "_Online_YN").Equals("Y")) 
            {
                Team.transform.Find("Princess_" + Data_Manager_Cntr.PrincessTypes[k].ToString()).position = PositionPoint.transform.Find("PrincessPosition_" + i).position;
                Team.transform.Find("Princess_" + Data_Manager_Cntr.PrincessTypes[k].ToString()).localScale = new Vector3(1.0f, 1.0f, 1.0f);
                // Sets each slot's draw order. A higher SortingGroup order draws in front, so slot
                // 3 (60) overlaps slot 1 (50), which overlaps slot 2 (40). A 13th or later slot
                // matches no case and keeps its previous sortingOrder.
                switch (i)
                {
                    case 1:  Team.transform.Find("Princess_" + Data_Manager_Cntr.PrincessTypes[k].ToString()).GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = 50; break;
                    case 2:  Team.transform.Find("Princess_" + Data_Manager_Cntr.PrincessTypes[k].ToString()).GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = 40; break;
                    case 3:  Team.transform.Find("Princess_" + Data_Manager_Cntr.PrincessTypes[k].ToString()).GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = 60; break;
                    case 4:  Team.transform.Find("Princess_" + Data_Manager_Cntr.PrincessTypes[k].ToString()).GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = 51; break;
                    case 5:  Team.transform.Find("Princess_" + Data_Manager_Cntr.PrincessTypes[k].ToString()).GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = 41; break;
                    case 6:  Team.transform.Find("Princess_" + Data_Manager_Cntr.PrincessTypes[k].ToString()).GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = 61; break;
                    case 7:  Team.transform.Find("Princess_" + Data_Manager_Cntr.PrincessTypes[k].ToString()).GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = 52; break;
                    case 8:  Team.transform.Find("Princess_" + Data_Manager_Cntr.PrincessTypes[k].ToString()).GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = 62; break;
                    case 9:  Team.transform.Find("Princess_" + Data_Manager_Cntr.PrincessTypes[k].ToString()).GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = 49; break;
                    case 10: Team.transform.Find("Princess_" + Data_Manager_Cntr.PrincessTypes[k].ToString()).GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = 50; break;
                    case 11: Team.transform.Find("Princess_" + Data_Manager_Cntr.PrincessTypes[k].ToString()).GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = 49; break;
                    case 12: Team.transform.Find("Princess_" + Data_Manager_Cntr.PrincessTypes[k].ToString()).GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = 51; break;
                }
                // Advances only when a princess is placed, so hidden ones leave no empty slot.
                i++;
                GameObject.Find("Team").transform.Find("Princess_" + Data_Manager_Cntr.PrincessTypes[k].ToString()).gameObject.SetActive(true);
            }
            else
            {
                GameObject.Find("Team").transform.Find("Princess_" + Data_Manager_Cntr.PrincessTypes[k].ToString()).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// j counts the icons already shown. ExpBuff is never moved and stays at its own position,
    /// which is slot 0. BehaviorBuff moves to slot 0 when the exp buff is off and to slot 1 when it
    /// is on, so visible icons pack without gaps. A time of 0 or less hides that icon.
    /// </summary>
    public void CheckPotionBuff()
    {
        int j = 0;

        if (ObscuredPrefs.GetInt("ExpBuffTime") > 0)
        {
            // Loads the sprite named by the saved buff type. Resources.Load returns null if no
            // sprite exists at that path, which leaves the image without a sprite.
            GameObject.Find("CanvasInv").transform.Find("Buff").Find("ExpBuff").Find("Img_BuffType").GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprite/Item/Potion/" + ObscuredPrefs.GetString("ExpBuffType"));
            // Integer division and remainder give minutes and seconds without zero padding. For
            // example, 125 gives "2 : 5". FloorToInt leaves these whole numbers unchanged.
            GameObject.Find("CanvasInv").transform.Find("Buff").Find("ExpBuff").Find("Txt_Time").GetComponent<Text>().text = Mathf.FloorToInt(ObscuredPrefs.GetInt("ExpBuffTime") / 60).ToString() + " : " + Mathf.FloorToInt(ObscuredPrefs.GetInt("ExpBuffTime") % 60).ToString();
            GameObject.Find("CanvasInv").transform.Find("Buff").Find("ExpBuff").gameObject.SetActive(true);
            j++;
        }
        else
        { 
            GameObject.Find("CanvasInv").transform.Find("Buff").Find("ExpBuff").gameObject.SetActive(false);
        }
        if (ObscuredPrefs.GetInt("BehaviorBuffTime") > 0)
        {
            GameObject.Find("CanvasInv").transform.Find("Buff").Find("BehaviorBuff").Find("Img_BuffType").GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprite/Item/Potion/" + ObscuredPrefs.GetString("BehaviorBuffType"));
            GameObject.Find("CanvasInv").transform.Find("Buff").Find("BehaviorBuff").Find("Txt_Time").GetComponent<Text>().text = Mathf.FloorToInt(ObscuredPrefs.GetInt("BehaviorBuffTime") / 60).ToString() + " : " + Mathf.FloorToInt(ObscuredPrefs.GetInt("BehaviorBuffTime") % 60).ToString();
            // Takes slot 0 or slot 1 depending on whether the exp buff was shown above. This
            // unboxes a Vector3 from the list filled in Start.
            GameObject.Find("CanvasInv").transform.Find("Buff").Find("BehaviorBuff").localPosition = (Vector3)arrPotionBuffPosition[j];
            GameObject.Find("CanvasInv").transform.Find("Buff").Find("BehaviorBuff").gameObject.SetActive(true);
            j++;
        }
        else
        { 
            GameObject.Find("CanvasInv").transform.Find("Buff").Find("BehaviorBuff").gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Changes UI only for the market codes "S", "G" and "I"; any other value leaves the scene as
    /// authored. Start calls it with Data_Manager_Cntr.Market.
    /// </summary>
    public void MarketSetting(string MarketType)
    {
        switch (MarketType)
        {
            // Hides the merchant, save/load, GPGS, help and language controls, and shows the
            // SmartPass button instead of leaderboard and achievements.
            case "S":
                GameObject.Find("Menu").transform.Find("MenuObject").Find("Merchant").gameObject.SetActive(false);
                GameObject.Find("CanvasMain").transform.Find("MenuObject").Find("Button_SmartPass").gameObject.SetActive(true);
                GameObject.Find("CanvasMain").transform.Find("MenuObject").Find("Button_LearderBoard").gameObject.SetActive(false);
                GameObject.Find("CanvasMain").transform.Find("MenuObject").Find("Button_Achievement").gameObject.SetActive(false);
                GameObject.Find("CanvasOption").transform.Find("Option").Find("Txt_SaveLoad").gameObject.SetActive(false);
                GameObject.Find("CanvasOption").transform.Find("Option").Find("Button_Save").gameObject.SetActive(false);
                GameObject.Find("CanvasOption").transform.Find("Option").Find("Button_Load").gameObject.SetActive(false);
                GameObject.Find("CanvasOption").transform.Find("Option").Find("Txt_GPGS").gameObject.SetActive(false);
                GameObject.Find("CanvasOption").transform.Find("Option").Find("Button_LearderBoard").gameObject.SetActive(false);
                GameObject.Find("CanvasOption").transform.Find("Option").Find("Button_Achievement").gameObject.SetActive(false);
                GameObject.Find("CanvasOption").transform.Find("Option").Find("Button_Help").gameObject.SetActive(false);
                GameObject.Find("CanvasOption").transform.Find("Option").Find("Button_Lang_1").gameObject.SetActive(false);
                GameObject.Find("CanvasMain").transform.Find("Global").Find("Button_Lang_Open").gameObject.SetActive(false);
                break;
            // Shows the leaderboard and achievement buttons. The ETC product Product_301 is hidden
            // unless Data_Manager_Cntr.Free is "Y".
            case "G":
                GameObject.Find("CanvasMain").transform.Find("MenuObject").Find("Button_SmartPass").gameObject.SetActive(false);
                GameObject.Find("CanvasMain").transform.Find("MenuObject").Find("Button_LearderBoard").gameObject.SetActive(true);
                GameObject.Find("CanvasMain").transform.Find("MenuObject").Find("Button_Achievement").gameObject.SetActive(true);
                if (Data_Manager_Cntr.Free.Equals("Y"))
                {
                }
                else
                {
                    GameObject.Find("CanvasShop").transform.Find("Shop").Find("Scroll_View").Find("Viewport").Find("Content").Find("ETC").Find("Product_301").gameObject.SetActive(false);
                }
                break;
            // Hides SmartPass, leaderboard, achievements and save/load, then writes fixed price
            // labels chosen by the saved Lang.
            case "I":
                GameObject.Find("CanvasMain").transform.Find("MenuObject").Find("Button_SmartPass").gameObject.SetActive(false);
                GameObject.Find("CanvasMain").transform.Find("MenuObject").Find("Button_LearderBoard").gameObject.SetActive(false);
                GameObject.Find("CanvasMain").transform.Find("MenuObject").Find("Button_Achievement").gameObject.SetActive(false);
                GameObject.Find("CanvasOption").transform.Find("Option").Find("Txt_SaveLoad").gameObject.SetActive(false);
                GameObject.Find("CanvasOption").transform.Find("Option").Find("Button_Save").gameObject.SetActive(false);
                GameObject.Find("CanvasOption").transform.Find("Option").Find("Button_Load").gameObject.SetActive(false);
                GameObject.Find("CanvasOption").transform.Find("Option").Find("Button_Achievement").gameObject.SetActive(false);
                
                // Parent of Product_11 to Product_15, found once. The two ETC products sit under a
                // sibling node, so they are reached by their full path each time.
                GameObject GameObject_Product = GameObject.Find("CanvasShop").transform.Find("Shop").Find("Scroll_View").Find("Viewport").Find("Content").Find("Product").gameObject;
                
                // "KO" and "JP" have their own labels; any other value, including an empty one,
                // falls to the USD labels.
                switch (ObscuredPrefs.GetString("Lang"))
                {
                    case "KO":
                        GameObject_Product.transform.Find("Product_11").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "1,200 원";
                        GameObject_Product.transform.Find("Product_12").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "5,900 원";
                        GameObject_Product.transform.Find("Product_13").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "11,000 원";
                        GameObject_Product.transform.Find("Product_14").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "22,000 원";
                        GameObject_Product.transform.Find("Product_15").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "32,000 원";
                        GameObject.Find("CanvasShop").transform.Find("Shop").Find("Scroll_View").Find("Viewport").Find("Content").Find("ETC").Find("Product_301").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "3,900 원";
                        GameObject.Find("CanvasShop").transform.Find("Shop").Find("Scroll_View").Find("Viewport").Find("Content").Find("ETC").Find("Product_302").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "3,900 원";
                        break;
                    case "JP":
                        GameObject_Product.transform.Find("Product_11").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "120 ¥";
                        GameObject_Product.transform.Find("Product_12").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "600 ¥";
                        GameObject_Product.transform.Find("Product_13").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "1,080 ¥";
                        GameObject_Product.transform.Find("Product_14").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "2,200 ¥";
                        GameObject_Product.transform.Find("Product_15").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "3,100 ¥";
                        GameObject.Find("CanvasShop").transform.Find("Shop").Find("Scroll_View").Find("Viewport").Find("Content").Find("ETC").Find("Product_301").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "360 ¥";
                        GameObject.Find("CanvasShop").transform.Find("Shop").Find("Scroll_View").Find("Viewport").Find("Content").Find("ETC").Find("Product_302").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "360 ¥";
                        break;
                    default:
                        GameObject_Product.transform.Find("Product_11").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "0.99 USD";
                        GameObject_Product.transform.Find("Product_12").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "4.99 USD";
                        GameObject_Product.transform.Find("Product_13").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "8.99 USD";
                        GameObject_Product.transform.Find("Product_14").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "17.99 USD";
                        GameObject_Product.transform.Find("Product_15").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "25.99 USD";
                        GameObject.Find("CanvasShop").transform.Find("Shop").Find("Scroll_View").Find("Viewport").Find("Content").Find("ETC").Find("Product_301").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "2.99 USD";
                        GameObject.Find("CanvasShop").transform.Find("Shop").Find("Scroll_View").Find("Viewport").Find("Content").Find("ETC").Find("Product_302").Find("Button").Find("Txt_Price").GetComponent<Text>().text = "2.99 USD";
                        break;
                }
                break;
        }
    }
    
    /// <summary>
    /// Called to leave the title: it plays the gate's Open animation and the door sound, and hides
    /// the title UI. It then asks the camera for a LongZoom toward (0, 0, -1000), with size 0.5, a
    /// 5-second zoom in and a 1-second zoom out, and starts IE_TitleToLobby so the lobby swap
    /// follows the zoom.
    /// </summary>
    public void GameStart()
    {
        arr.Clear(); //처음에 초기화
        GameObject.Find("BG").transform.Find("Title").Find("Gate").Find("InDoor").gameObject.GetComponent<Animator>().SetTrigger("Open");
        arr.Add("Door_Open"); //안에 넣을 Array
        Sound_Manager.SendMessage("CallClip", arr); //Message호출
        GameObject.Find("CanvasMain").transform.Find("Title").gameObject.SetActive(false);

        // Without this Clear, a second call would throw, because the same keys are added again.
        ht.Clear();
        ht.Add("Position", new Vector3(0, 0, -1000));
        ht.Add("InSize", 0.5f);
        ht.Add("InTime", 5f);
        ht.Add("OutTime", 1f);
        MainCamera.SendMessage("LongZoom", ht);
        StartCoroutine("IE_TitleToLobby");
    }
}

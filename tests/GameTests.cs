// The game's jobs as the example joins them, then the rules they rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Each test opens its scene through Open, because the prefs, Market, Free and the object list are
/// static and outlive a test. The simulated time is never reset, so it keeps growing across tests.
/// </summary>
public class GameTests
{
    const string Shop = "CanvasShop/Shop/Scroll_View/Viewport/Content/";
    /// <summary>
    /// Prefs of a player who owns princess A and has her online; tests add more arguments to these.
    /// </summary>
    static readonly string[] Returning = { "Princess_A_Have_YN=Y", "Princess_A_Online_YN=Y" };

    static void Open(string scene, params string[] arguments)
    {
        // Clears every pref and restores the defaults of Data_Manager_Cntr before applying the
        // arguments. An argument without "=" is not a pref and is ignored here.
        ObscuredPrefs.DeleteAll();
        Data_Manager_Cntr.Market = "G";
        Data_Manager_Cntr.Free = "N";
        foreach (string argument in arguments) Scenes.Set(argument);
        Scenes.Open(scene);
    }

    static GameObject At(string path) => Scenes.Find(path);
    static string Text(string path) => At(path).GetComponent<Text>().text;
    static byte Alpha(string path) => ((Color32)At(path).GetComponent<Image>().color).a;
    static string Clip(string path) => At(path).GetComponent<AudioSource>().clip.name;
    static Lang_Manager_Cntr Lang => At("Lang_Manager").GetComponent<Lang_Manager_Cntr>();

    /// <summary>
    /// Debug.Log writes to the console, so this captures the game's logs. The console is restored
    /// even when the action throws.
    /// </summary>
    static string Capture(Action action)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    [Fact]
    public void TitleStartFadesInWithTheSavedSkins()
    {
        // The saved skin "1" picks Skin_1 by its index. Princess A has no saved skin, so she falls
        // back to Skin_0.
        Open("Main", "Princess_B_Skin=1");
        Assert.True(At("CanvasMain/Title").activeSelf);
        Assert.False(At("CanvasInv/Gold").activeSelf);
        // The layout made the system black opaque; after the opening idle run it is expected to be
        // clear.
        Assert.Equal(0, Alpha("CanvasSystem/Black"));
        Assert.Equal("First_Load", Clip("UI_Sound_Manager"));
        Assert.True(At("Team/Princess_B/Skin/Skin_1").activeSelf);
        Assert.False(At("Team/Princess_B/Skin/Skin_0").activeSelf);
        Assert.True(At("Team/Princess_A/Skin/Skin_0").activeSelf);
    }

    [Fact]
    public void GameStartGivesANewPlayerTheSelectPrincessWindow()
    {
        Open("Main");
        Scenes.Press("GameStart");
        // Stops partway: the lobby background is already up but the select window is not, so the
        // window comes later in the same start.
        EngineClock.Run(5.5f);
        Assert.True(At("BG/Lobby").activeSelf);
        Assert.False(At("CanvasMain/SelectPrincess").activeSelf);
        EngineClock.RunUntilIdle();
        Assert.True(At("CanvasMain/SelectPrincess").activeSelf);
        Assert.False(At("CanvasInv/Gold").activeSelf);
    }

    [Theory]
    [InlineData("Chapter=0", true)]
    [InlineData("Chapter=1", false)]
    public void GameStartOpensTheLobbyOfAReturningPlayer(string chapter, bool hints)
    {
        // Chapter 0 expects the click hints on the princess and on the door; chapter 1 expects
        // them off.
        Open("Main", Returning.Concat(new[] { "Day=1", "Gold=40", chapter }).ToArray());
        Scenes.Press("GameStart");
        EngineClock.RunUntilIdle();
        Assert.Equal("40", Text("CanvasInv/Gold/Txt_Gold"));
        Assert.Equal("Day 1", Text("CanvasInv/Day/Txt_Day"));
        // Compared with the table rather than with fixed text. With no Lang pref, GetText gives
        // the English column.
        Assert.Equal(Lang.GetText("STORY_LOBBY_1"), Text("CanvasMain/Chat/Txt_Chat"));
        Assert.True(At("Team/Princess_A").activeSelf);
        Assert.Equal(hints, At("Team/Princess_A/Canvas/Txt_Click").activeSelf);
        Assert.Equal(hints, At("Menu/MenuObject/DungeonDoor/Canvas/Txt_Click").activeSelf);
        Assert.Equal(0, Alpha("CanvasMain/Black"));
    }

    [Fact]
    public void ReturnFromBattleGoesThroughLoadingStraightToTheLobby()
    {
        // Open's idle run carries on through the second load, to TargetScene, so Main is already
        // active when it returns.
        Open("Loading", Returning.Concat(new[] { "TargetScene=Main", "Day=2", "Gold=7" }).ToArray());
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        // An empty string is also what GetString gives for a key that was never set, so this
        // passes whether the key was emptied or removed.
        Assert.Equal("", ObscuredPrefs.GetString("TargetScene"));
        Assert.False(At("CanvasMain/Title").activeSelf);
        Assert.Equal("DAY 2", Text("CanvasInv/Day/Txt_Day"));
        Assert.Equal("7", Text("CanvasInv/Gold/Txt_Gold"));
        Assert.True(At("Team/Princess_A").activeSelf);
        Assert.False(At("CanvasMain/Chat").activeSelf);
    }

    [Fact]
    public void LoadingShowsATipAndAPortraitAndReportsAnUnknownScene()
    {
        // Battle is not in the build settings, so LoadScene logs the error captured here and the
        // Loading scene stays open.
        string log = Capture(() => Open("Loading", "Lang=JP", "TargetScene=Battle"));
        Assert.Contains("Scene 'Battle' couldn't be loaded", log);
        Assert.Contains(Text("CanvasMain/Txt_Tip"), Enumerable.Range(0, 27).Select(i => Lang.GetText("LOADING_TIP_" + i)));
        var shown = Data_Manager_Cntr.PrincessTypes.Select(t => At("CanvasMain/Princess/Princess_" + t)).Where(o => o.activeSelf).ToList();
        // Exactly one portrait shows, and its sprite name is the princess's name plus _Idle, such
        // as Princess_C_Idle.
        Assert.Single(shown);
        Assert.Equal(shown[0].name + "_Idle", shown[0].GetComponent<Image>().sprite.name);
    }

    [Theory]
    [InlineData("KO", "어서 와요! 준비되면 문을 눌러요.")]
    [InlineData("JP", "ようこそ！準備ができたら扉をタップして。")]
    [InlineData("EN", "Welcome! Tap the door when you are ready.")]
    public void LanguageTableGivesThePlayersLanguageAndNothingForAMissingKey(string lang, string story)
    {
        Open("Loading", "Lang=" + lang);
        Assert.Equal(story, Lang.GetText("STORY_LOBBY_1"));
        // STORY_LOBBY_2 is not in the table, so its text is empty, which is also what keeps the
        // chat box hidden.
        Assert.Equal("", Lang.GetText("STORY_LOBBY_2"));
    }

    [Fact]
    public void PurchaseSuccessAddsGoldAndSwitchesToTheEtcTabASecondLater()
    {
        Open("Main", "Gold=5");
        At("Title_Manager").SendMessage("PurchaseSuccess", "gold_55");
        // The saved 5 plus 55 gives 60.
        Assert.Equal("60", Text("CanvasInv/Gold/Txt_Gold"));
        At("Title_Manager").SendMessage("PurchaseSuccess", "behavior_1");
        Assert.Equal("Y", ObscuredPrefs.GetString("AllBehavior"));
        Assert.Equal("", ObscuredPrefs.GetString("Buying_Product"));
        // At 0.9 s the tab has not switched yet; the switch is expected about a second after the
        // purchase.
        EngineClock.Run(0.9f);
        Assert.True(At(Shop + "Product").activeSelf);
        EngineClock.RunUntilIdle();
        Assert.True(At(Shop + "ETC").activeSelf);
        Assert.False(At(Shop + "Product").activeSelf);
    }

    [Theory]
    [InlineData("KO", "1,200 원", "3,900 원")]
    [InlineData("JP", "120 ¥", "360 ¥")]
    [InlineData("EN", "0.99 USD", "2.99 USD")]
    public void MarketIShowsPricesInThePlayersCurrency(string lang, string product, string etc)
    {
        Open("Main", "Lang=" + lang);
        Scenes.Press("MarketSetting:I");
        Assert.Equal(product, Text(Shop + "Product/Product_11/Button/Txt_Price"));
        Assert.Equal(etc, Text(Shop + "ETC/Product_302/Button/Txt_Price"));
        Assert.False(At("CanvasOption/Option/Button_Save").activeSelf);
    }

    [Theory]
    [InlineData("N", false)]
    [InlineData("Y", true)]
    public void MarketGKeepsProduct301InTheFreeBuildOnly(string free, bool shown)
    {
        Open("Main", "Free=" + free);
        // activeSelf reads only the product's own flag, so this check works even though its ETC
        // parent is hidden.
        Assert.Equal(shown, At(Shop + "ETC/Product_301").activeSelf);
        Assert.True(At("CanvasMain/MenuObject/Button_LearderBoard").activeSelf);
    }

    [Fact]
    public void MarketSHidesTheMerchantSavesAndGold()
    {
        Open("Main", Returning.Append("Market=S").ToArray());
        Assert.False(At("Menu/MenuObject/Merchant").activeSelf);
        Assert.False(At("CanvasOption/Option/Button_Save").activeSelf);
        Assert.True(At("CanvasMain/MenuObject/Button_SmartPass").activeSelf);
        Assert.DoesNotContain("GPGS", Capture(() => { Scenes.Press("GameStart"); EngineClock.RunUntilIdle(); }));
        Assert.False(At("CanvasInv/Gold").activeSelf);
        Assert.True(At("CanvasInv/Day").activeSelf);
    }

    [Fact]
    public void OpenBattleDoorAnimatesOnlyTheFirstTime()
    {
        Open("Main");
        string first = Capture(() => { Scenes.Press("OpenBattleDoor"); EngineClock.Run(1.4f); });
        // The Animator logs its object's name and the trigger.
        Assert.Contains("[animation] InDoor Open", first);
        Assert.Equal("InDoor_Open", Clip("Sound_Manager"));
        Assert.False(At("CanvasMain/Dungeon").activeSelf);
        EngineClock.RunUntilIdle();
        Assert.True(At("CanvasMain/Dungeon").activeSelf);

        At("CanvasMain/Dungeon").SetActive(false);
        // The second press logs nothing at all: no animation, no sound and no error.
        Assert.Equal("", Capture(() => Scenes.Press("OpenBattleDoor")));
        Assert.True(At("CanvasMain/Dungeon").activeSelf);
    }

    [Fact]
    public void InvokeOpenBatchSlowOpensTheBatch()
    {
        Open("Main");
        Scenes.Press("Invoke_OpenBatchSlow");
        // Checked without running any frame after the press, so the batch must open at once.
        Assert.True(At("CanvasMain/Batch").activeSelf);
    }

    [Fact]
    public void ShowBlackDarkensForHalfTheTimeThenClears()
    {
        Open("Main");
        Scenes.Press("ShowBlack:2");
        // One second into ShowBlack:2 the main black is fully dark; after the idle run it is clear
        // again.
        EngineClock.Run(1f);
        Assert.Equal(255, Alpha("CanvasMain/Black"));
        EngineClock.RunUntilIdle();
        Assert.Equal(0, Alpha("CanvasMain/Black"));
    }

    [Fact]
    public void CheckHavePrincessShowsTheOwnedOnesOnly()
    {
        Open("Main", "Princess_D_Have_YN=Y");
        Scenes.Press("CheckHavePrincess");
        Assert.True(At("Team/Princess_D").activeSelf);
        Assert.False(At("Team/Princess_A").activeSelf);
    }

    [Fact]
    public void LobbyPositionSettingPlacesOnlineOnesBySlot()
    {
        Open("Main", Returning.Concat(new[] { "Princess_B_Have_YN=Y", "Princess_C_Have_YN=Y", "Princess_C_Online_YN=Y", "Princess_D_Have_YN=Y", "Princess_D_Online_YN=Y" }).ToArray());
        // The camera size is set away from the layout's 6.5 and the dungeon is opened first, so
        // the asserts show that LobbyPositionSetting resets both.
        At("MainCamera").GetComponent<Camera>().orthographicSize = 3;
        At("CanvasMain/Dungeon").SetActive(true);
        Scenes.Press("LobbyPositionSetting");
        Assert.Equal(6.5f, At("MainCamera").GetComponent<Camera>().orthographicSize);
        Assert.False(At("CanvasMain/Dungeon").activeSelf);
        // B is owned but not online, so she stays hidden.
        Assert.False(At("Team/Princess_B").activeSelf);
        int slot = 1;
        // The online princesses A, C and D take slots 1, 2 and 3 in that order, and slot 1 is at
        // (-3, 0, 0).
        foreach ((string type, int order) in new[] { ("A", 50), ("C", 40), ("D", 60) })
        {
            Assert.Equal(At("PositionPoint/PrincessPosition_" + slot++).transform.position, At("Team/Princess_" + type).transform.position);
            Assert.Equal(order, At("Team/Princess_" + type).GetComponent<SortingGroup>().sortingOrder);
        }
    }

    [Fact]
    public void CheckPotionBuffMovesTheBehaviorBuffUpWhenThereIsNoExpBuff()
    {
        Open("Main", "BehaviorBuffTime=125");
        Vector3 second = At("CanvasInv/Buff/BehaviorBuff").transform.localPosition;
        Scenes.Press("CheckPotionBuff");
        Assert.False(At("CanvasInv/Buff/ExpBuff").activeSelf);
        // 125 seconds shows as "2 : 5", two minutes and five seconds; 61 seconds later shows as "1
        // : 1".
        Assert.Equal("2 : 5", Text("CanvasInv/Buff/BehaviorBuff/Txt_Time"));
        // With no exp buff, BehaviorBuff takes ExpBuff's place at the origin.
        Assert.Equal(At("CanvasInv/Buff/ExpBuff").transform.localPosition, At("CanvasInv/Buff/BehaviorBuff").transform.localPosition);

        ObscuredPrefs.SetInt("ExpBuffTime", 61);
        Scenes.Press("CheckPotionBuff");
        Assert.Equal("1 : 1", Text("CanvasInv/Buff/ExpBuff/Txt_Time"));
        // Once an exp buff runs, BehaviorBuff goes back to its layout position 60 below.
        Assert.Equal(second, At("CanvasInv/Buff/BehaviorBuff").transform.localPosition);
    }
}

// The screens outside the levels and TUtil, played through what the frames draw.
using System;
using UnityEngine;
using Xunit;

public class ScreensTests
{
    /// <summary>
    /// Drawn texts are matched in full, so this question must match the game's wording exactly.
    /// </summary>
    const string Reset = "All progress of your character will be lost. Do you confirm the Reset?";
    static TGameManager Game { get { return TGameManager.instance; } }
    static string Level { get { return Application.loadedLevelName; } }

    static void OpenStore()
    {
        Play.Start("Scena_menu");
        Play.Click("Store");
    }

    // The store's two "Buy US$ 0.99" buttons: the booster's on the right, the coins' on the left.
    static void Buy(bool booster)
    {
        // Both buttons have the same text, so only their x tells them apart, and exactly two must
        // be drawn. If buys[0].x > buys[1].x and the booster is wanted, buys[0] (the right one) is
        // clicked; otherwise buys[1].
        GuiElement[] buys = Engine.drawn.FindAll(e => e.kind == "Button" && e.text == "Buy US$ 0.99").ToArray();
        Assert.Equal(2, buys.Length);
        GuiElement b = (buys[0].rect.x > buys[1].rect.x) == booster ? buys[0] : buys[1];
        Play.ClickAt(b.rect.x + b.rect.width / 2, b.rect.y + b.rect.height / 2);
    }

    // ---- One test each ----

    [Fact]
    public void TitleCopiesTheTuningAndBuildsTheCatalog()
    {
        Play.Start("Scena_enter");
        // The title is expected to copy these tuning values into the game manager and to build 6
        // powers. With no saved booster, tigerpackbuy stays false.
        Assert.Equal(50f, Game.granaBauLevel1);
        Assert.Equal(300f, Game.granaBauLevel4);
        Assert.Equal(0.1f, Game.xpBotFator);
        Assert.Equal(6, Game.GetPodereslen());
        Assert.NotNull(Game.poderSelecionado);
        Assert.False(Game.tigerpackbuy);
    }

    [Fact]
    public void MenuHowToPlayAndLoreGoAndComeBack()
    {
        Play.Start("Scena_menu");
        Play.Click("How to Play");
        Assert.Equal("Scena_instruct", Level);
        // The back buttons differ in case ("ok" and "Ok"), and each must be clicked by its exact
        // text.
        Play.Click("ok");
        Assert.Equal("Scena_menu", Level);
        Play.Click("Lore");
        Assert.Equal("Scena_lore", Level);
        Play.Click("Ok");
        Assert.Equal("Scena_menu", Level);
        Assert.NotNull(Play.Find("Play"));
    }

    [Fact]
    public void ResetCharAsksWithNoAndYes()
    {
        Play.Start("Scena_menu");
        Play.Click("Reset Char");
        Assert.NotNull(Play.Find(Reset));
        Assert.NotNull(Play.Find("No"));
        Assert.NotNull(Play.Find("Yes"));
        // While the question is open the menu's Play button is not drawn.
        Assert.Null(Play.Find("Play"));
    }

    [Fact]
    public void StoreOpensAndBackClosesIt()
    {
        OpenStore();
        // Opening the store sets the static inAppMenu flag, and Back clears it.
        Assert.True(TGameManager.inAppMenu);
        Assert.NotNull(Play.Find("Restore"));
        Play.Click("Back");
        Assert.False(TGameManager.inAppMenu);
        Assert.Null(Play.Find("Restore"));
        Assert.NotNull(Play.Find("Store"));
    }

    [Fact]
    public void EndingContinueGoesToTheMenu()
    {
        Play.Start("Scena_enter");
        // The ending is loaded straight after the title, without going through the menu.
        Play.Load("Scena_final");
        Play.Click("Continue");
        Assert.Equal("Scena_menu", Level);
    }

    [Fact]
    public void PlayGoesThroughTheLoadingScreenToScena01()
    {
        Play.Start("Scena_menu");
        Play.Click("Play");
        Assert.Equal("Scena_load", Level);
        // After Play the loading screen stays up at 1.4 s and has given way to Scena01 by 1.6 s.
        // With nothing saved under cena, Scena01 is what gets loaded and saved.
        Engine.Run(1.4f);
        Assert.Equal("Scena_load", Level);
        Engine.Run(0.2f);
        Assert.Equal("Scena01", Level);
        Assert.Equal("Scena01", PlayerPrefs.GetString("cena"));
    }

    [Fact]
    public void TUtilPercents()
    {
        Assert.Equal(50f, TUtil.GetValorFromPercent(200, 25));
        Assert.Equal(25f, TUtil.GetPercent(50, 200));
        // A total of 0 gives 0 rather than an error or infinity: 25% of 200 is 50, and 50 of 200
        // is 25%.
        Assert.Equal(0f, TUtil.GetPercent(50, 0));
    }

    // ---- Title and menu: the booster ----

    [Fact]
    public void TitleRemembersTheBooster()
    {
        // The booster flag is set in the before callback, after the reset but before the title
        // runs, so the title reads it.
        Play.Start("Scena_enter", () => PlayerPrefs.SetInt(TGameManager.TIGERPACK, 1));
        Assert.True(Game.tigerpackbuy);
    }

    [Fact]
    public void MenuShowsTheBoosterWhenItIsSaved()
    {
        Play.Start("Scena_enter");
        // This time the flag is set after the title has run. The menu reached through Start must
        // still pick it up.
        PlayerPrefs.SetInt(TGameManager.TIGERPACK, 1);
        Play.Click("Start");
        Assert.NotNull(Play.Find("Xp Booster enabled"));
        Assert.True(Game.tigerpackbuy);
    }

    // ---- Reset Char ----

    static void SaveCharacter(bool booster)
    {
        Play.Start("Scena_menu");
        // These values are set after Play.Start, whose reset would otherwise clear them.
        PlayerPrefs.SetInt("grana", 500);
        PlayerPrefs.SetString("cena", "Scena_final");
        if (booster) PlayerPrefs.SetInt(TGameManager.TIGERPACK, 1);
        Play.Click("Reset Char");
    }

    [Fact]
    public void ResetNoKeepsEverything()
    {
        SaveCharacter(true);
        Play.Click("No");
        Assert.Null(Play.Find(Reset));
        Assert.Equal(500, PlayerPrefs.GetInt("grana"));
        Assert.Equal("Scena_final", PlayerPrefs.GetString("cena"));
        // "No" leaves every saved value as it was.
        Assert.True(PlayerPrefs.HasKey(TGameManager.TIGERPACK));
    }

    [Fact]
    public void ResetYesKeepsOnlyTheBooster()
    {
        SaveCharacter(true);
        Play.Click("Yes");
        Assert.Null(Play.Find(Reset));
        // "Yes" removes the character's grana and cena but keeps the booster key.
        Assert.False(PlayerPrefs.HasKey("grana"));
        Assert.False(PlayerPrefs.HasKey("cena"));
        Assert.True(PlayerPrefs.HasKey(TGameManager.TIGERPACK));

        // A fresh start with no booster shows that "Yes" does not create the key.
        SaveCharacter(false);
        Play.Click("Yes");
        Assert.False(PlayerPrefs.HasKey(TGameManager.TIGERPACK));
    }

    [Fact]
    public void ResetQuestionIsGoneAfter20Seconds()
    {
        SaveCharacter(true);
        // The question is still up at 19 s and gone by 21 s. The timeout acts like "No", and the
        // coins stay.
        Engine.Run(19);
        Assert.NotNull(Play.Find(Reset));
        Engine.Run(2);
        Assert.Null(Play.Find(Reset));
        Assert.NotNull(Play.Find("Reset Char"));
        Assert.Equal(500, PlayerPrefs.GetInt("grana"));
    }

    // ---- Store ----

    [Fact]
    public void UnpaidBuyFailsAndFreesTheButtons()
    {
        OpenStore();
        // With nothing marked as paid, both buys fail. The message names the product, and the
        // second buy is answered as well.
        Buy(true);
        Assert.NotNull(Play.Find("Purchase Failed: " + TGameManager.TIGERPACK));
        Buy(false);
        Assert.NotNull(Play.Find("Purchase Failed: " + TGameManager.COINSPACK));
        // After the failures the manager is no longer waiting, and no coins were saved.
        Assert.False(Game.waitingProducts);
        Assert.False(PlayerPrefs.HasKey("grana"));
    }

    [Fact]
    public void PaidCoinsReachTheLevelsInventory()
    {
        OpenStore();
        IABAndroid.MarkPaid(TGameManager.COINSPACK);
        Buy(false);
        Assert.NotNull(Play.Find("Purchase Succeeded: " + TGameManager.COINSPACK));
        // The paid coin pack leaves 5050 in the saved grana. The rest of the test checks that the
        // level's inventory starts from that value.
        Assert.Equal(5050, PlayerPrefs.GetInt("grana"));
        Play.Click("Back");
        Play.Click("Play");
        Engine.Run(2);
        Assert.Equal("Scena01", Level);
        TInventario inv = (TInventario)GameObject.Find("Player").GetComponent(typeof(TInventario));
        Assert.Equal(5050, inv.grana);
    }

    [Fact]
    public void PaidBoosterTurnsTheBoosterOn()
    {
        OpenStore();
        IABAndroid.MarkPaid(TGameManager.TIGERPACK);
        Buy(true);
        // A paid booster sets the flag at once, saves the key, and the menu shows it after Back.
        Assert.True(Game.tigerpackbuy);
        Assert.True(PlayerPrefs.HasKey(TGameManager.TIGERPACK));
        Play.Click("Back");
        Assert.NotNull(Play.Find("Xp Booster enabled"));
    }

    [Fact]
    public void BuyIsAnsweredAfterRestore()
    {
        OpenStore();
        Play.Click("Restore");
        // Restore must not leave the store stuck on its waiting message.
        Assert.NotEqual("Please wait...", Game.buyMsg);
        Buy(true);
        Assert.NotNull(Play.Find("Purchase Failed: " + TGameManager.TIGERPACK));
        Play.Click("Restore");
        // A second Restore clears the earlier failure message.
        Assert.Null(Play.Find("Purchase Failed: " + TGameManager.TIGERPACK));
    }

    [Fact]
    public void QuittingStopsTheBillingService()
    {
        OpenStore();
        Assert.True(IABAndroid.billingStarted);
        // Opening the store starts billing. Engine.Quit sends OnApplicationQuit, which must stop
        // it.
        Engine.Quit();
        Assert.Contains("Billing service stopped", Engine.log);
        Assert.False(IABAndroid.billingStarted);
    }

    // ---- Play ----

    [Fact]
    public void PlayLoadsTheSavedScene()
    {
        Play.Start("Scena_menu");
        // A scene saved under cena takes the place of Scena01 after the loading screen.
        PlayerPrefs.SetString("cena", "Scena_final");
        Play.Click("Play");
        Assert.Equal("Scena_load", Level);
        Engine.Run(2);
        Assert.Equal("Scena_final", Level);
        Assert.NotNull(Play.Find("Continue"));
    }

    // ---- TUtil: the 1024 x 768 design and the screen classes ----

    [Fact]
    public void PixelsAreRelativeTo1024x768()
    {
        Engine.Reset();
        // At 1024 x 768 the values come back unchanged. At 2048 x 1536 each doubles: 512 × 2048 /
        // 1024 = 1024 and 384 × 1536 / 768 = 768.
        Assert.Equal(512f, TUtil.GetPixelRelativeW(512));
        Assert.Equal(384f, TUtil.GetPixelRelativeH(384));
        Engine.SetScreen(2048, 1536);
        Assert.Equal(1024f, TUtil.GetPixelRelativeW(512));
        Assert.Equal(768f, TUtil.GetPixelRelativeH(384));
    }

    /// <summary>
    /// 480 x 320 is neither class, 640 x 960 and 1024 x 768 count as retina only, and 2048 x 1536
    /// counts as both.
    /// </summary>
    [Theory]
    [InlineData(480, 320, false, false)]
    [InlineData(640, 960, true, false)]
    [InlineData(1024, 768, true, false)]
    [InlineData(2048, 1536, true, true)]
    public void ScreenSizePicksRetinaAndPad3(int w, int h, bool retina, bool pad3)
    {
        Engine.Reset();
        Engine.SetScreen(w, h);
        Assert.Equal(retina, TUtil.GetIsRetina());
        Assert.Equal(pad3, TUtil.GetIsPad3());
    }

    [Fact]
    public void TitleKeepsTheScreenClass()
    {
        // The screen is set before the title runs. The test expects the title to keep both flags
        // and to pick the skin of this name.
        Play.Start("Scena_enter", () => Engine.SetScreen(2048, 1536));
        Assert.True(Game.isIpad3);
        Assert.True(Game.isRetina);
        Assert.Equal("Scena_enter.customSkin32", GUI.skin.name);
    }
}

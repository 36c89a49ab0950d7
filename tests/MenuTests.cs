/*
 * Drives the menu scene through Game, which relaunches scene 0 for each test with cleared
 * preferences and script statics, captures console output and fails on dispose if the engine
 * logged errors. Tests send text commands through Do, such as a handler name with a button, 'wait'
 * seconds, 'drag', 'pick' a hex colour or 'touch' two objects. They then check PlayerPrefs, active
 * objects, UI texts and the captured output. Game does not reset the working folder, stdin or
 * environment variables, so tests that change them restore them in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Image colours of the two sound buttons: Chosen marks the button that matches the saved
    /// setting, Other marks the remaining one.
    /// </summary>
    static readonly Color Chosen = new Color32(0, 255, 55, 255), Other = new Color32(0, 255, 244, 255);

    [Fact]
    public void FirstLaunchSeedsPartsCoinsAndSound()
    {
        using var game = new Game();
        foreach (var part in new[] { "Hat", "Light", "BackBumper", "Tyre" })
        {
            for (int i = 1; i <= 7; i++)
            {
                Assert.Equal(i == 1 ? "Yes" : "No", PlayerPrefs.GetString(part + i + "IsUnlocked"));
                // Prices rise by 75 per item, so item 2 costs 75 and item 7 costs 75 * 6 = 450,
                // the figures the purchase tests rely on.
                Assert.Equal(75 * (i - 1), PlayerPrefs.GetInt(part + i + "Price"));
            }
            Assert.Equal(1, PlayerPrefs.GetInt("Current" + part));
        }
        Assert.Equal(1000, PlayerPrefs.GetInt("TotalCurrency"));
        Assert.Equal("1000", game.Text("TotalMoenyTExt"));
        Assert.Equal("On", PlayerPrefs.GetString("Sound"));
    }

    [Fact]
    public void ASecondRunInTheSameFolderKeepsBalanceAndPurchases()
    {
        // Reset(false) clears the in-memory preferences before each of the two Program.Main
        // sessions, so the 925 seen in the second session has to come from what the first session
        // left in this temporary folder.
        var folder = Directory.CreateTempSubdirectory().FullName;
        var home = Directory.GetCurrentDirectory();
        var stdin = Console.In;
        using var game = new Game();
        try
        {
            Directory.SetCurrentDirectory(folder);
            // The first session buys hat 2 (1000 - 75 = 925) and quits; the second prints the
            // balance label, which lands in game.Output because Game redirected Console.Out.
            foreach (var session in new[] { "SelectOrPurchaseHats 2\nquit\n", "show TotalMoenyTExt\n" })
            {
                Game.Reset(false);
                Console.SetIn(new StringReader(session));
                Program.Main();
            }
        }
        finally
        {
            // Restored even when a session throws, so later tests neither run in the temporary
            // folder nor read leftover input.
            Directory.SetCurrentDirectory(home);
            Console.SetIn(stdin);
        }
        Assert.Equal(925, PlayerPrefs.GetInt("TotalCurrency"));
        Assert.Equal("Yes", PlayerPrefs.GetString("Hat2IsUnlocked"));
        Assert.Contains("TotalMoenyTExt \"925\"", game.Output);
    }

    [Fact]
    public void SoundButtonsSaveTheChoiceAndTheDriveSceneAppliesIt()
    {
        using var game = new Game();
        // SoundOFf saves Off, pauses the AudioListener and recolours both buttons.
        game.Do("SoundOFf");
        Assert.Equal("Off", PlayerPrefs.GetString("Sound"));
        Assert.True(AudioListener.pause);
        Assert.Equal(Chosen, game.Get<Image>("SoundOffImage").color);
        Assert.Equal(Other, game.Get<Image>("SoundOnImage").color);
        // The drive scene reapplies the saved choice, so audio is still paused and Off still
        // marked there until SoundON is pressed in that scene.
        game.Drive();
        Assert.True(AudioListener.pause);
        Assert.Equal(Chosen, game.Get<Image>("SoundOffImage").color);
        game.Do("SoundON");
        Assert.Equal("On", PlayerPrefs.GetString("Sound"));
        Assert.False(AudioListener.pause);
        Assert.Equal(Chosen, game.Get<Image>("SoundOnImage").color);
    }

    [Fact]
    public void JungleModeStartsTheDriveSceneAfterTheLoading()
    {
        using var game = new Game();
        // Off-road is the second of the four highlights and sets WhichLevel to false.
        game.Do("OnGateButtonClick OnPlayOffRoadButton");
        Assert.True(game.Active("STARTBUTTON"));
        Assert.Equal(new[] { false, true, false, false }, Enumerable.Range(1, 4).Select(i => game.Active("HighLightModButtons" + i)));
        Assert.Equal("JUNGLE", game.Text("WhichMissionText"));
        Assert.StartsWith("IN THIS MODE YOU HAVE TO  CLEAR ALL\nOFFROAD", game.Text("ModDiscriptionText"));
        Assert.False(MainSceneHandler.WhichLevel);
        // The loading lasts between 2.9 and 3.1 seconds: at 2.9 the panel is still up and
        // PlayHandler does not exist yet, and 0.2 seconds later the off-road track is active and
        // the city is not.
        game.Do("OnGateButtonClick StartMisions", "wait 2.9");
        Assert.True(game.Active("LoadingPanel"));
        Assert.Null(game["PlayHandler"]);
        game.Do("wait 0.2");
        Assert.True(game.Active("OffRoadTracks"));
        Assert.False(game.Active("City"));
    }

    [Fact]
    public void EachModeButtonSetsItsTitleAndStart()
    {
        using var game = new Game();
        // Columns are the button, the mission title, which highlight is on, whether start shows,
        // and WhichLevel afterwards. All rows are clicked in one game, so each row also proves the
        // previous highlight was cleared. The coming-soon modes hide start but still set
        // WhichLevel.
        foreach (var (button, title, highlight, start, city) in new[]
        {
            ("OnPlayCityButton", "CITY", 1, true, true), ("ComingSoon", "MOUNTAIN", 3, false, true),
            ("OnPlayOffRoadButton", "JUNGLE", 2, true, false), ("ComingSoon2", "DESERT", 4, false, false),
        })
        {
            game.Do("OnGateButtonClick " + button);
            Assert.Equal(title, game.Text("WhichMissionText"));
            Assert.Equal(Enumerable.Range(1, 4).Select(i => i == highlight), Enumerable.Range(1, 4).Select(i => game.Active("HighLightModButtons" + i)));
            Assert.Equal(start, game.Active("STARTBUTTON"));
            Assert.Equal(city, MainSceneHandler.WhichLevel);
            if (!start) Assert.Equal("COMING SOON", game.Text("ModDiscriptionText"));
        }
    }

    [Fact]
    public void MenuButtonsOpenTheirPanelsAndBackStepsOut()
    {
        using var game = new Game();
        // Back steps out one level at a time: from upgrades to the garage's DownSubMainPanel, then
        // to the main and mid panels.
        game.Do("OnGateButtonClick OnGarageClick");
        Assert.Equal((true, false, false), (game.Active("DownSubMainPanel"), game.Active("MainPanel"), game.Active("MidPanel")));
        game.Do("OnGateButtonClick OnVisualClick", "OnGateButtonClick Tyre");
        Assert.Equal((true, false), (game.Active("TyrePanel"), game.Active("GaragePanel")));
        game.Do("OnGateButtonClick OnUpgradeClick");
        Assert.True(game.Active("UpgradesPanel"));
        Assert.True(MainSceneHandler.IsRaceAnim);
        game.Do("OnGateButtonClick OnBackClick");
        Assert.Equal((true, false), (game.Active("DownSubMainPanel"), game.Active("UpgradesPanel")));
        game.Do("OnGateButtonClick OnBackClick");
        Assert.Equal((true, true, false), (game.Active("MainPanel"), game.Active("MidPanel"), game.Active("DownSubMainPanel")));
        game.Do("OnGateButtonClick OnPlayModsClick");
        Assert.Equal((true, false), (game.Active("ModsPanel"), game.Active("MainPanel")));
        game.Do("OnGateButtonClick OnBackClick");
        Assert.Equal((false, true), (game.Active("ModsPanel"), game.Active("MainPanel")));
        // UpgradeMenu shows only Screens3 and Screens4, TuningMenu hides the car, and MainMenu
        // shows Screens1 alone with the car again.
        game.Do("OnGateButtonClick UpgradeMenu");
        Assert.Equal(new[] { false, false, true, true }, Enumerable.Range(1, 4).Select(i => game.Active("Screens" + i)));
        game.Do("OnGateButtonClick TuningMenu");
        Assert.False(game.Active("Car"));
        game.Do("OnGateButtonClick MainMenu");
        Assert.Equal(new[] { true, false, false, false }, Enumerable.Range(1, 4).Select(i => game.Active("Screens" + i)));
        Assert.True(game.Active("Car"));
        Assert.False(Engine.QuitRequested);
    }

    [Fact]
    public void BackClosesSettingsFirstAndQuitsOnTheMainPanel()
    {
        using var game = new Game();
        // With settings open, Back only closes them; a Back on the main panel requests quit.
        game.Do("OnGateButtonClick SettingPanel", "OnGateButtonClick OnBackClick");
        Assert.False(game.Active("SettingPanel"));
        Assert.False(Engine.QuitRequested);
        game.Do("OnGateButtonClick OnBackClick");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void DoorButtonsToggleTheirGateWithASound()
    {
        using var game = new Game();
        // Columns are the button, the numbered gate animator and the bool it toggles; each door
        // pair shares a parameter name but drives separate animators.
        foreach (var (button, gate, flag) in new[]
        {
            ("LeftFrontButton", 1, "IsGateLeft"), ("LeftBackButton", 2, "IsGateLeft"), ("RightFrontButton", 3, "IsGateRight"),
            ("RightBackButton", 4, "IsGateRight"), ("Bonut", 5, "IsBonut"), ("BackBonut", 6, "IsBack"),
        })
        {
            // A press flips the bool and turns the gate sound on, the sound switches off within
            // 0.7 seconds, and a second press flips the bool back.
            game.Do("OnGateButtonClick " + button);
            Assert.True(game.Get<Animator>("CarGates" + gate).GetBool(flag));
            Assert.True(game.Active("GateOpenSound"));
            game.Do("wait 0.7");
            Assert.False(game.Active("GateOpenSound"));
            game.Do("OnGateButtonClick " + button);
            Assert.False(game.Get<Animator>("CarGates" + gate).GetBool(flag));
        }
    }

    [Fact]
    public void PaintPreviewsBuysAndIsAppliedOnTheNextRun()
    {
        using var game = new Game();
        // The car material starts white, and 'pick' only previews a colour on it until a buy.
        var paint = game.Get<MetirialPicker>("Car").carMat;
        game.Do("OnGateButtonClick ColorChangeButton", "pick FF0000");
        Assert.True(game.Active("ColorPickerScreen"));
        Assert.Equal(Color.red, paint.color);
        game.Do("OnGateButtonClick OnColorPickclose");
        Assert.Equal(Color.white, paint.color);
        Assert.Equal((false, true), (game.Active("ColorPickerScreen"), game.Active("GaragePanel")));
        // Paint costs 100, so the balance goes from 1000 to 900; the colour is saved as an RGBA
        // hex string with an applied flag of 1.
        game.Do("OnGateButtonClick ColorChangeButton", "pick FF0000", "OnGateButtonClick OnBuyColorButton");
        Assert.Equal(900, PlayerPrefs.GetInt("TotalCurrency"));
        Assert.Equal("900", game.Text("TotalMoenyTExt"));
        Assert.Equal(("FF0000FF", 1), (PlayerPrefs.GetString("CarColorValue"), PlayerPrefs.GetInt("CarColorApplied")));
        Assert.Equal((false, true), (game.Active("ColorPickerScreen"), game.Active("GaragePanel")));
        // Launch(true) reloads the menu but keeps preferences, so the new Car found by name takes
        // the saved red.
        Game.Launch(true);
        Assert.Equal(Color.red, game.Get<MetirialPicker>("Car").carMat.color);
    }

    [Fact]
    public void PaintCostsExactlyAHundredAndBackUndoesThePreview()
    {
        using var game = new Game();
        // 99 is one coin short of the 100 price, so the buy is refused, NoMoneyText shows for
        // under a second and no colour is saved.
        PlayerPrefs.SetInt("TotalCurrency", 99);
        game.Do("OnGateButtonClick ColorChangeButton", "pick 00FF00", "OnGateButtonClick OnBuyColorButton");
        Assert.Equal(99, PlayerPrefs.GetInt("TotalCurrency"));
        Assert.True(game.Get<Text>("NoMoneyText").enabled);
        Assert.False(PlayerPrefs.HasKey("CarColorValue"));
        game.Do("wait 1");
        Assert.False(game.Get<Text>("NoMoneyText").enabled);
        // Back also cancels the preview and returns to the garage, not only the close button.
        game.Do("OnGateButtonClick OnBackClick");
        Assert.Equal(Color.white, game.Get<MetirialPicker>("Car").carMat.color);
        Assert.Equal((false, true), (game.Active("ColorPickerScreen"), game.Active("GaragePanel")));
        PlayerPrefs.SetInt("TotalCurrency", 100);
        game.Do("OnGateButtonClick ColorChangeButton", "pick 00FF00", "OnGateButtonClick OnBuyColorButton");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCurrency"));
        Assert.Equal("00FF00FF", PlayerPrefs.GetString("CarColorValue"));
    }

    /// <summary>
    /// Reads the Text on a button's named child: 'Select' holds the state label and 'Price' the
    /// price.
    /// </summary>
    static Text Label(Game game, string button, string child) => game[button].transform.Find(child).GetComponent<Text>();

    [Fact]
    public void BuyingAHatSelectsItAndFreesTheOldButton()
    {
        using var game = new Game();
        // Buying also selects the hat and swaps the shown model. Its button turns to SELECTED,
        // black and not interactable, while hat 1's button reverts to SELECT, white and clickable.
        game.Do("SelectOrPurchaseHats 2");
        Assert.Equal(925, PlayerPrefs.GetInt("TotalCurrency"));
        Assert.Equal("925", game.Text("TotalMoenyTExt"));
        Assert.Equal(("Yes", 2), (PlayerPrefs.GetString("Hat2IsUnlocked"), PlayerPrefs.GetInt("CurrentHat")));
        Assert.Equal((true, false), (game.Active("WitchHats2"), game.Active("WitchHats1")));
        Assert.Equal(("SELECTED", Color.black), (Label(game, "WitchHatBtns2", "Select").text, Label(game, "WitchHatBtns2", "Select").color));
        Assert.False(game.Get<Button>("WitchHatBtns2").interactable);
        Assert.Equal(("SELECT", Color.white), (Label(game, "WitchHatBtns1", "Select").text, Label(game, "WitchHatBtns1", "Select").color));
        Assert.True(game.Get<Button>("WitchHatBtns1").interactable);
        // Selecting an already unlocked hat charges nothing.
        game.Do("SelectOrPurchaseHats 1");
        Assert.Equal((925, 1), (PlayerPrefs.GetInt("TotalCurrency"), PlayerPrefs.GetInt("CurrentHat")));
    }

    [Fact]
    public void EveryPartShopBuysWithAnExactBalanceAndRefusesTooFewCoins()
    {
        using var game = new Game();
        // At start, item 1 reads SELECTED and the locked item 7 reads BUY with its price of 450.
        Assert.Equal(("SELECTED", "BUY", "450"), (Label(game, "WhichTyreButton1", "Select").text, Label(game, "WhichTyreButton7", "Select").text,
            Label(game, "WhichTyreButton7", "Price").text));
        // Tyres have no model prefix (null) because no model is toggled for them.
        foreach (var (method, part, shown, button) in new[]
        {
            ("SelectOrPurchaseHats", "Hat", "WitchHats", "WitchHatBtns"), ("SelectOrPurchaseLight", "Light", "WhichLight", "WhichLightButton"),
            ("SelectOrPurchaseBackBumper", "BackBumper", "WhichBackBumper", "WhichBackBumperButton"),
            ("SelectOrPurchaseTyre", "Tyre", null, "WhichTyreButton"),
        })
        {
            // 449 is one below item 7's price, so nothing is unlocked or charged, the current part
            // stays 1 and NotEnoughMoneyText shows for under a second.
            PlayerPrefs.SetInt("TotalCurrency", 449);
            game.Do(method + " 7");
            Assert.Equal(("No", 449, 1), (PlayerPrefs.GetString(part + "7IsUnlocked"), PlayerPrefs.GetInt("TotalCurrency"), PlayerPrefs.GetInt("Current" + part)));
            Assert.True(game.Get<Text>("NotEnoughMoneyText").enabled);
            game.Do("wait 1");
            Assert.False(game.Get<Text>("NotEnoughMoneyText").enabled);
            // An exact balance of 450 buys and selects item 7 and leaves 0 coins.
            PlayerPrefs.SetInt("TotalCurrency", 450);
            game.Do(method + " 7");
            Assert.Equal(("Yes", 0, 7), (PlayerPrefs.GetString(part + "7IsUnlocked"), PlayerPrefs.GetInt("TotalCurrency"), PlayerPrefs.GetInt("Current" + part)));
            Assert.Equal("SELECTED", Label(game, button + 7, "Select").text);
            Assert.Equal("SELECT", Label(game, button + 1, "Select").text);
            if (shown != null) Assert.Equal((true, false), (game.Active(shown + 7), game.Active(shown + 1)));
        }
        // For tyres, the choice shows as the seventh texture on the tyre material.
        Assert.Equal("TyreTexture7", game.Get<MainUIManager>("MainUIManager").Tyre.GetTexture("_MainTex").name);
    }

    [Fact]
    public void GarageCamerasSwitchAfterTheLoadingAndFollowThePartPanels()
    {
        using var game = new Game();
        // The loading panel is gone by 3.1 seconds; MainCam is still on at 7.9 seconds and
        // RotateCam has taken over by 8.2.
        game.Do("wait 3.1");
        Assert.False(game.Active("LoadingPanel"));
        game.Do("wait 4.8");
        Assert.True(game.Active("MainCam"));
        game.Do("wait 0.3");
        Assert.Equal((false, true), (game.Active("MainCam"), game.Active("RotateCam")));
        game.Do("wait 3");
        // CamHandling Tyre swaps to AnimatedCam with IsTyre set; CamHandling Back reverses the
        // camera and also leaves the tyre panel for the garage.
        game.Do("OnGateButtonClick OnGarageClick", "OnGateButtonClick OnVisualClick", "OnGateButtonClick Tyre", "CamHandling Tyre");
        Assert.Equal((true, false), (game.Active("AnimatedCam"), game.Active("RotateCam")));
        Assert.True(game.Get<Animator>("AnimatedCam").GetBool("IsTyre"));
        game.Do("CamHandling Back");
        Assert.Equal((false, true), (game.Active("AnimatedCam"), game.Active("RotateCam")));
        Assert.Equal((false, true), (game.Active("TyrePanel"), game.Active("GaragePanel")));
    }

    [Fact]
    public void MenuCameraOrbitsAndADragSpinsAndZoomsIt()
    {
        using var game = new Game();
        game.Do("wait 12");
        var orbit = game.Get<MainMenuu>("RotateCam");
        Assert.Equal(0.6f, orbit.x, 2);
        var car = game["Car"].transform.position;
        float radius = Vector3.Distance(orbit.transform.position, car);
        // Three drags push x past 0.9 and narrow the field of view below 60, while the distance to
        // the car stays the same to three decimals, so a drag moves the camera around the car and
        // not toward it.
        game.Do("drag 40", "drag 40", "drag 40");
        Assert.True(orbit.x > 0.9f);
        Assert.True(Camera.main.fieldOfView < 60);
        Assert.Equal(radius, Vector3.Distance(orbit.transform.position, car), 3);
        float zoomed = Camera.main.fieldOfView;
        // Two idle seconds widen the view again and bring x back under 0.7.
        game.Do("wait 2");
        Assert.True(Camera.main.fieldOfView > zoomed);
        Assert.True(orbit.x < 0.7f);
    }

    [Fact]
    public void RewardedAdAddsSixHundredCoins()
    {
        using var game = new Game();
        // The rewarded ad adds 600, so 1000 becomes 1600 in preferences and on the label.
        game.Do("OnGateButtonClick RewrdedAd");
        Assert.Equal(1600, PlayerPrefs.GetInt("TotalCurrency"));
        Assert.Equal("1600", game.Text("TotalMoenyTExt"));
        Assert.Contains("[AdMob] rewarded video shown", game.Output);
    }

    [Fact]
    public void WithNoAdToBeHadThePanelShowsAndNothingIsAdded()
    {
        // Set before the Game is built so the launch already finds no ad fill, and cleared
        // afterwards so other tests get ads.
        Environment.SetEnvironmentVariable("ADS_NO_FILL", "1");
        try
        {
            using var game = new Game();
            game.Do("OnGateButtonClick RewrdedAd");
            // The panel shows for under a second, no coins are added, and no bracketed ad line is
            // printed at all, not even the launch banner.
            Assert.True(game.Active("AdNotAvailablePanel"));
            Assert.Equal(1000, PlayerPrefs.GetInt("TotalCurrency"));
            game.Do("wait 1");
            Assert.False(game.Active("AdNotAvailablePanel"));
            Assert.DoesNotContain(game.Output.Split('\n'), line => line.StartsWith("["));
        }
        finally { Environment.SetEnvironmentVariable("ADS_NO_FILL", null); }
    }

    [Fact]
    public void LinksOpenTheStorePagesAndShareSendsText()
    {
        using var game = new Game();
        game.Do("OnGateButtonClick RateUs", "OnGateButtonClick pRIVACY", "OpenMoreGames", "OnGateButtonClick Share");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.cardriving", game.Output);
        Assert.Contains("OpenURL https://studio.example/privacy-policy", game.Output);
        Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=0000000000000000000", game.Output);
        Assert.Contains("startActivity android.content.Intent setAction(android.intent.action.SEND) setType(text/plain) "
            + "putExtra(android.intent.extra.SUBJECT, 'Game Subject' For Generic Share) putExtra(android.intent.extra.TITLE, "
            + "'Game Title' Here For Generic Share) putExtra(android.intent.extra.TEXT, Message + Game Link)", game.Output);
    }

    [Fact]
    public void BannerAtStartInterstitialsAfterTracksAndChartboostOnceComingHome()
    {
        using var game = new Game();
        // The launch shows a bottom banner, which ShowBannerAtTop destroys.
        Assert.Contains("[AdMob] SmartBanner banner at Bottom shown", game.Output);
        game.Do("ShowBannerAtTop");
        Assert.Contains("[AdMob] SmartBanner banner at Bottom destroyed", game.Output);
        game.Drive();
        game.Do("touch PlayerCar Destination");
        Assert.Contains("[AdMob] interstitial shown", game.Output);
        game.Do("OnPlaySceneButtonClick OnRestart", "wait 0.1", "touch PlayerCar Destination");
        // After a restart and a second finish there is still only one Chartboost line, the one
        // shown at the first menu, so finishing a track does not show it.
        Assert.Single(game.Output.Split('\n'), l => l.StartsWith("[Chartboost] interstitial"));
        // Returning home shows it again, which makes two home-screen lines.
        game.Do("OnPlaySceneButtonClick OnHome", "wait 4");
        Assert.Equal(2, game.Output.Split('\n').Count(l => l.StartsWith("[Chartboost] interstitial at Home Screen shown")));
    }
}

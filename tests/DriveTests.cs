/*
 * xUnit tests play the driving game through the Game harness, checking what the player would see.
 * Each test builds a Game and may seed PlayerPrefs first. It then calls Drive and feeds Do a
 * series of steps: button calls, touches, hits and waits. After the steps it checks which objects
 * are active, the UI texts, the saved PlayerPrefs counts and Time.timeScale. Several checks read
 * static state that outlives one scene: PlayerPrefs, Time.timeScale, ScoreCollector.IsSkipLevel
 * and MainSceneHandler.WhichLevel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class DriveTests
{
    /// <summary>
    /// A kinematic Rigidbody on PlayerCar counts as the car being held. The tests expect it while
    /// an offer, fail or petrol screen is up, and during the passenger's boarding.
    /// </summary>
    static bool Held(Game game) => game.Get<Rigidbody>("PlayerCar").isKinematic;

    [Fact]
    public void TheSavedTrackAndPartsAreSetUp()
    {
        using var game = new Game();
        // Each saved number picks the object with that number. Track 2 shows Levels3 and starts at
        // PlayerPosition3, hat 3 shows CarFrontBumper3, tyre 6 loads TyreTexture6, and fuel 0.5
        // fills the gauge to just under half.
        foreach (var (key, value) in new[] { ("OffroadMissionNo", 2), ("CurrentHat", 3), ("CurrentLight", 4), ("CurrentBackBumper", 5), ("CurrentTyre", 6) })
            PlayerPrefs.SetInt(key, value);
        PlayerPrefs.SetFloat("Fuel", 0.5f);
        game.Drive(city: false);
        Assert.Equal((true, false), (game.Active("OffRoadTracks"), game.Active("City")));
        Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(1, 4).Select(i => game.Active("Levels" + i)));
        Assert.Equal(game["PlayerPosition3"].transform.position, game["PlayerCar"].transform.position);
        Assert.Equal((true, true, true), (game.Active("CarFrontBumper3"), game.Active("Light4"), game.Active("CarBackBumper5")));
        Assert.False(game.Active("CarFrontBumper1"));
        Assert.Equal("TyreTexture6", game.Get<ScoreCollector>("PlayerCar").Tyre.GetTexture("_MainTex").name);
        Assert.InRange(game.Get<Image>("SliderImage").fillAmount, 0.49f, 0.5f);

        // A saved track count of 4 is past the fourth track, so the restart shows Levels1.
        PlayerPrefs.SetInt("OffroadMissionNo", 4);
        game.Do("OnPlaySceneButtonClick OnRestart", "wait 0.1");
        Assert.Equal(new[] { true, false, false, false }, Enumerable.Range(1, 4).Select(i => game.Active("Levels" + i)));
        game.Do("OnPlaySceneButtonClick OnHome", "OnGateButtonClick OnPlayCityButton", "OnGateButtonClick StartMisions", "wait 4");
        Assert.Equal((false, true), (game.Active("OffRoadTracks"), game.Active("City")));
    }

    [Fact]
    public void FinishingATrackShowsTheCompleteScreenAndOpensTheNext()
    {
        using var game = new Game();
        game.Drive(city: false);
        // Finishing freezes play at a timeScale of 0.000001 rather than 0 and raises the saved
        // track count from 0 to 1.
        game.Do("touch PlayerCar Destination");
        Assert.True(game.Active("LevelCompleteScreen"));
        Assert.Equal(0.000001f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("OffroadMissionNo"));
        Assert.Contains("interstitial shown", game.Output);
        game.Do("OnPlaySceneButtonClick OnNextLeve", "wait 0.1");
        Assert.Equal(new[] { false, true, false, false }, Enumerable.Range(1, 4).Select(i => game.Active("Levels" + i)));
        Assert.Equal(1, Time.timeScale);
        // Pausing uses a timeScale of 0.0001, not the complete screen's value, and resuming puts
        // it back to 1.
        game.Do("OnPlaySceneButtonClick OnPause");
        Assert.True(game.Active("PausePanel"));
        Assert.Equal(0.0001f, Time.timeScale);
        game.Do("OnPlaySceneButtonClick OnResume", "OnPlaySceneButtonClick SettingPanel");
        Assert.Equal((false, 1f, true), (game.Active("PausePanel"), Time.timeScale, game.Active("SettingPanel")));
        game.Do("OnPlaySceneButtonClick SettingPanelClose", "OnPlaySceneButtonClick RateUs");
        Assert.False(game.Active("SettingPanel"));
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.cardriving", game.Output);
        game.Do("OnPlaySceneButtonClick OnHome", "wait 0.1");
        Assert.NotNull(game["MainSceneHandler"]);
    }

    [Fact]
    public void TheFourthTrackWrapsToTheFirst()
    {
        using var game = new Game();
        // Count 3 is the fourth track. Finishing it stores 4, and the next track wraps to Levels1
        // at PlayerPosition1.
        PlayerPrefs.SetInt("OffroadMissionNo", 3);
        game.Drive(city: false);
        Assert.True(game.Active("Levels4"));
        game.Do("touch PlayerCar Destination", "OnPlaySceneButtonClick OnNextLeve", "wait 0.1");
        Assert.Equal(4, PlayerPrefs.GetInt("OffroadMissionNo"));
        Assert.Equal(new[] { true, false, false, false }, Enumerable.Range(1, 4).Select(i => game.Active("Levels" + i)));
        Assert.Equal(game["PlayerPosition1"].transform.position, game["PlayerCar"].transform.position);
        game.Do("OnPlaySceneButtonClick OnHome", "wait 0.1");
        // A finish in the city still raises the off-road count, here from 4 to 5, and keeps the
        // city shown.
        game.Drive(city: true);
        game.Do("touch PlayerCar Destination", "OnPlaySceneButtonClick OnNextLeve", "wait 0.1");
        Assert.Equal((5, true), (PlayerPrefs.GetInt("OffroadMissionNo"), game.Active("City")));
    }

    [Fact]
    public void AGiftPackMissionPaysWhenAllItemsAreCollected()
    {
        using var game = new Game();
        game.Drive();
        // The tier-0 gift-pack offer asks for two items and pays 600.
        game.Do("touch PlayerCar GiftPack");
        Assert.True(Held(game));
        Assert.True(game.Active("MissionDiscriptionMenu"));
        Assert.Equal("Collect GiftPack Within Given Time  2\n\n REWARD   600", game.Text("TotalMissionsObjectDiscription"));
        Assert.Equal("2/2", game.Text("TotalMissionsObject"));
        // The car is free again about a second after accepting, and the timer reads 01:39 by then.
        game.Do("OnWhichMission OnMissionAccept", "wait 1.1");
        Assert.False(Held(game));
        Assert.Equal(("01:", "39"), (game.Text("MinText"), game.Text("SecText")));
        game.Do("touch PlayerCar MissionsThings");
        Assert.Equal("1/2", game.Text("TotalMissionsObject"));
        game.Do("touch PlayerCar MissionsThings");
        Assert.Equal("0/2", game.Text("TotalMissionsObject"));
        Assert.True(game.Active("OkMenu"));
        Assert.Equal("CASH REWARDED: 600", game.Text("CashRewarded"));
        // With nothing saved the balance starts at 1000, so the 600 reward gives 1600, and the
        // gift-pack tier moves to 1.
        Assert.Equal((1600, 1), (PlayerPrefs.GetInt("TotalCurrency"), PlayerPrefs.GetInt("GiftPackMissionNo")));
        Assert.Equal("1600", game.Text("TotalMoenyTExt"));
        game.Do("OnWhichMission Ok");
        Assert.Equal((false, false, 1f), (game.Active("OkMenu"), Held(game), Time.timeScale));
        Assert.True(game.Active("Checkpoint"));
        // Once the mission is complete, waiting past its time shows no fail screen.
        game.Do("wait 100");
        Assert.Equal((false, false), (game.Active("MissionFailScreen"), Held(game)));
    }

    [Fact]
    public void DecliningAnOfferReleasesTheCar()
    {
        using var game = new Game();
        game.Drive();
        // Declining hides the diamond, frees the car at once and sets the static
        // ScoreCollector.IsSkipLevel. About a second later the first mission list is hidden.
        game.Do("touch PlayerCar Diamond", "OnWhichMission OnNoMissionClick");
        Assert.Equal((false, false, false), (Held(game), game.Active("MissionDiscriptionMenu"), game.Get<ScoreCollector>("PlayerCar").Diamond.activeSelf));
        Assert.True(ScoreCollector.IsSkipLevel);
        game.Do("wait 1.1");
        Assert.False(game.Active("TotalMissionList1"));
    }

    [Fact]
    public void EachTierHasItsCountTimeAndReward()
    {
        using var game = new Game();
        game.Drive();
        // Gift packs and diamonds pay 300 an item; for example, diamond tier 4 has nine items and
        // pays 2700. Passengers pay 1000 plus 500 a tier. The last two fields are the timer shown
        // about a second after accepting.
        var tiers = new (string tag, string key, int tier, string offer, string minutes, string seconds)[]
        {
            ("GiftPack", "GiftPackMissionNo", 0, "GiftPack Within Given Time  2\n\n REWARD   600", "01:", "39"),
            ("GiftPack", "GiftPackMissionNo", 1, "GiftPack Within Given Time 4\n\n REWARD   1200", "04:", "09"),
            ("GiftPack", "GiftPackMissionNo", 2, "GiftPack Within Given Time 5\n\n REWARD   1500", "05:", "49"),
            ("GiftPack", "GiftPackMissionNo", 3, "GiftPack Within Given Time 6\n\n REWARD   1800", "07:", "29"),
            ("GiftPack", "GiftPackMissionNo", 4, "GiftPack Within Given Time 8\n\n REWARD   2400", "09:", "59"),
            ("Diamond", "DiamondPackMissionNo", 0, "Diamond Within Given Time in City  2\n\nREWARD   600", "01:", "29"),
            ("Diamond", "DiamondPackMissionNo", 1, "Diamond Within Given Time In City 3\n\nREWARD   900", "04:", "09"),
            ("Diamond", "DiamondPackMissionNo", 2, "Diamond Within Given Time In City 5\n\nREWARD   1500", "06:", "39"),
            ("Diamond", "DiamondPackMissionNo", 3, "Diamond Within Given Time In City 7\n\nREWARD   2100", "09:", "09"),
            ("Diamond", "DiamondPackMissionNo", 4, "Diamond Within Given Time In City 9\n\nREWARD   2700", "11:", "39"),
            ("Passenger", "PassengerMissionNo", 0, "REWARD  : 1000 ", "04:", "09"),
            ("Passenger", "PassengerMissionNo", 1, "REWARD  : 1500 ", "05:", "49"),
            ("Passenger", "PassengerMissionNo", 2, "REWARD  : 2000 ", "07:", "29"),
            ("Passenger", "PassengerMissionNo", 3, "REWARD  : 2500 ", "09:", "09"),
        };
        foreach (var (tag, key, tier, offer, minutes, seconds) in tiers)
        {
            PlayerPrefs.SetInt(key, tier);
            // Restart and the short wait give each tier a fresh scene, which reads the tier count
            // saved just before.
            game.Do("OnWhichMission Restart", "wait 0.1", "touch PlayerCar " + tag, "OnWhichMission OnMissionAccept", "wait 1.1");
            Assert.EndsWith(offer, game.Text("TotalMissionsObjectDiscription"));
            Assert.Equal((minutes, seconds), (game.Text("MinText"), game.Text("SecText")));
            // The active list's number is the tier plus one; for example, tier 2 shows
            // DiamondMissionList3.
            Assert.True(game.Active((tag == "GiftPack" ? "GiftPackMission" : tag == "Diamond" ? "DiamondMissionList" : "PassengerPickUpList") + (tier + 1)));
        }
    }

    [Fact]
    public void AfterTheLastTierTheCountResetsAndTheSceneReloads()
    {
        using var game = new Game();
        PlayerPrefs.SetInt("DiamondPackMissionNo", 4);
        game.Drive();
        game.Do("touch PlayerCar Diamond", "OnWhichMission OnMissionAccept");
        // Nine items finish diamond tier 4, the last tier.
        for (int i = 0; i < 9; i++) game.Do("touch PlayerCar MissionsThings");
        Assert.Equal(1000 + 2700, PlayerPrefs.GetInt("TotalCurrency"));
        var scene = game["PlayHandler"];
        // After the short wait the tier count is back at 0, PlayHandler is a new object,
        // MainSceneHandler.WhichLevel is set and timeScale is 1.
        game.Do("wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("DiamondPackMissionNo"));
        Assert.NotSame(scene, game["PlayHandler"]);
        Assert.True(MainSceneHandler.WhichLevel);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void APassengerIsPickedUpSeatedAndDropped()
    {
        using var game = new Game();
        game.Drive();
        game.Do("touch PlayerCar Passenger", "OnWhichMission OnMissionAccept", "wait 0.1");
        // The car's position is read once and used for both distance checks. The text is "Dist "
        // and the distance divided by ten, rounded with F0.
        var car = game["PlayerCar"].transform.position;
        Assert.Equal("Dist " + (Vector3.Distance(game["PicKUpPoint1"].transform.position, car) / 10).ToString("F0"), game.Text("TotalMissionsObject"));
        // The passenger starts walking between 1.9 and 2.1 seconds after the car touches the
        // pick-up point, and the car is held meanwhile.
        game.Do("touch PlayerCar PickUpPossition", "wait 1.9");
        Assert.True(Held(game));
        Assert.False(game.Get<Animator>("Human").GetBool("IsWalk"));
        game.Do("wait 0.2");
        Assert.True(game.Get<Animator>("Human").GetBool("IsWalk"));
        Assert.True(game.Get<Patrol>("Human").enabled);
        // Within 2.6 seconds of reaching the gate, the walker is hidden and PassJoan1 is shown,
        // with the door's open and right-gate flags set.
        game.Do("touch Human GateOpen", "wait 2.6");
        Assert.False(game.Active("Human"));
        Assert.True(game.Active("PassJoan1"));
        Assert.True(game.Get<Animator>("Door").GetBool("IsDoorOpen"));
        Assert.True(game.Get<Animator>("Door").GetBool("IsGateRight"));
        Assert.True(Held(game));
        // Within 4.6 more seconds the car is freed, the right-gate flag is cleared and PassJoan1
        // sits at SittingPossition.
        game.Do("wait 4.6");
        Assert.False(Held(game));
        Assert.False(game.Get<Animator>("Door").GetBool("IsGateRight"));
        Assert.True(game.Get<Animator>("PassJoan1").GetBool("IsSit"));
        Assert.Equal(game["SittingPossition"].transform.position, game["PassJoan1"].transform.position);
        Assert.Equal("Dist " + (Vector3.Distance(game["Destination1"].transform.position, car) / 10).ToString("F0"), game.Text("TotalMissionsObject"));
        game.Do("touch PlayerCar DropPoint");
        Assert.True(game.Active("OkMenu"));
        // Tier 0 pays 1000 on top of the starting 1000, and the whole run writes exactly one
        // interstitial line.
        Assert.Equal((2000, 1), (PlayerPrefs.GetInt("TotalCurrency"), PlayerPrefs.GetInt("PassengerMissionNo")));
        Assert.Single(game.Output.Split('\n'), l => l.Contains("interstitial"));
    }

    [Fact]
    public void ARunOutTimerFailsTheMissionAndARewardedAdGivesMoreTime()
    {
        using var game = new Game();
        game.Drive();
        // The tier-0 gift-pack timer runs out between 99.5 and 100.5 seconds after accepting. The
        // fail screen then holds the car and shows 00:00.
        game.Do("touch PlayerCar GiftPack", "OnWhichMission OnMissionAccept", "wait 99.5");
        Assert.False(game.Active("MissionFailScreen"));
        game.Do("wait 1");
        Assert.True(game.Active("MissionFailScreen"));
        Assert.True(Held(game));
        Assert.Equal(("00:", "00"), (game.Text("MinText"), game.Text("SecText")));
        Assert.Contains("[AdMob] interstitial shown", game.Output);
        // About a second after the rewarded ad, the car is free and the timer is back at 01:39.
        game.Do("OnWhichMission RewardedAd", "wait 1.1");
        Assert.False(game.Active("MissionFailScreen"));
        Assert.False(Held(game));
        Assert.Equal(("01:", "39"), (game.Text("MinText"), game.Text("SecText")));
        var scene = game["PlayHandler"];
        game.Do("OnWhichMission Restart");
        Assert.NotSame(scene, game["PlayHandler"]);
    }

    [Fact]
    public void FuelDrainsAndEmptyKillsTheEngine()
    {
        using var game = new Game();
        game.Drive();
        game.Do("wait 32");
        Assert.InRange(game.Get<Image>("SliderImage").fillAmount, 0.895f, 0.905f);
        // Set to 0.03, the gauge runs dry between 3 and 3.3 seconds later, which shows the petrol
        // screen and stops the engine.
        game.Get<Image>("SliderImage").fillAmount = 0.03f;
        game.Do("wait 3");
        Assert.False(game.Active("PetrolScreen"));
        game.Do("wait 0.3");
        Assert.True(game.Active("PetrolScreen"));
        Assert.False(game.Get<RCC_CarControllerV3>("PlayerCar").engineRunning);
        // Buying petrol spends 1000, the whole starting balance, refills the gauge to 1 and
        // restarts the engine.
        game.Do("OnWhichMission OnBuyPetrol", "wait 2");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCurrency"));
        Assert.Equal(1f, game.Get<Image>("SliderImage").fillAmount);
        Assert.True(game.Get<RCC_CarControllerV3>("PlayerCar").engineRunning);
        Assert.False(game.Active("PetrolScreen"));
    }

    [Fact]
    public void PetrolCostsAThousandOrAnAdAndCanBeClosed()
    {
        using var game = new Game();
        PlayerPrefs.SetInt("TotalCurrency", 999);
        game.Drive();
        game.Do("touch PlayerCar Petrol");
        Assert.True(game.Active("PetrolScreen"));
        Assert.True(Held(game));
        // With 999 the purchase is refused and nothing is spent. The petrol screen closes and
        // NotEnoughMoney shows for under a second.
        game.Do("OnWhichMission OnBuyPetrol");
        Assert.Equal((999, false, true), (PlayerPrefs.GetInt("TotalCurrency"), game.Active("PetrolScreen"), game.Active("NotEnoughMoney")));
        game.Do("wait 1");
        Assert.False(game.Active("NotEnoughMoney"));
        game.Get<Image>("SliderImage").fillAmount = 0.01f;
        // The ad refill brings the nearly empty gauge back to 1 within two seconds and restarts
        // the engine.
        game.Do("wait 0.1", "OnWhichMission WatchAdForPetrol", "wait 2");
        Assert.Equal((1f, false), (game.Get<Image>("SliderImage").fillAmount, game.Active("PetrolScreen")));
        Assert.True(game.Get<RCC_CarControllerV3>("PlayerCar").engineRunning);
        game.Do("touch PlayerCar Petrol", "OnWhichMission OnPetrolClose");
        Assert.Equal((false, false), (game.Active("PetrolScreen"), Held(game)));
    }

    [Fact]
    public void CheckpointsPayHardHitsCostAndWaterFails()
    {
        using var game = new Game();
        game.Drive();
        game.Do("touch PlayerCar CheckPoint");
        // The checkpoint pays 100, taking 1000 to 1100.
        Assert.Equal(1100, PlayerPrefs.GetInt("TotalCurrency"));
        Assert.False(game.Active("CheckPoint"));
        // A CityThing hit of strength 15 costs 30, and the money text follows. A hit of strength
        // 10, or an Obstacle hit of 15, costs nothing.
        game.Do("hit PlayerCar CityThing 15");
        Assert.Equal((1070, "1070"), (PlayerPrefs.GetInt("TotalCurrency"), game.Text("TotalMoenyTExt")));
        game.Do("hit PlayerCar CityThing 10", "hit PlayerCar Obstacle 15");
        Assert.Equal(1070, PlayerPrefs.GetInt("TotalCurrency"));
        // Water fails the mission without the ad button and turns off the water's collider.
        game.Do("touch PlayerCar Water");
        Assert.Equal((true, false), (game.Active("MissionFailScreen"), game.Active("WatchAdButton")));
        Assert.False(game.Get<Collider>("Water").enabled);
    }

    [Fact]
    public void WeatherButtonsAndTheAutomaticCycle()
    {
        using var game = new Game();
        game.Drive();
        var sun = game.Get<Light>("DirecLight");
        game.Do("OnWhichMission Rain");
        // Rain and snow each set the sun's intensity to 0 and close the weather panel.
        // NotInterested clears both and sets the sun back to 1.
        Assert.Equal((true, 0f, false), (game.Active("Rain"), sun.intensity, game.Active("WeatherPanel")));
        game.Do("OnWhichMission Snow");
        Assert.Equal((true, 0f), (game.Active("Snow"), sun.intensity));
        game.Do("OnWhichMission NotInterested");
        Assert.Equal((false, false, 1f), (game.Active("Rain"), game.Active("Snow"), sun.intensity));
        game.Do("OnWhichMission OnHeadLightClick");
        Assert.True(game.Active("HeadLight"));
        // The second click turns the headlight off. With Auto on, rain starts by 15.5 seconds,
        // dimming sun and ambient light to 0. Snow follows by 125.5, clear sky by 260.5 and rain
        // again by 375.5.
        game.Do("OnWhichMission OnHeadLightClick", "OnWhichMission Auto", "wait 15.5");
        Assert.False(game.Active("HeadLight"));
        Assert.Equal((true, false, 0f, 0f), (game.Active("Rain"), game.Active("Snow"), sun.intensity, RenderSettings.ambientIntensity));
        game.Do("wait 110");
        Assert.Equal((false, true), (game.Active("Rain"), game.Active("Snow")));
        game.Do("wait 135");
        Assert.Equal((false, false, 1f), (game.Active("Rain"), game.Active("Snow"), sun.intensity));
        game.Do("wait 115");
        Assert.Equal((true, false), (game.Active("Rain"), game.Active("Snow")));
    }

    [Fact]
    public void TrafficLightsServeEachApproachWithAYellowSecond()
    {
        using var game = new Game();
        game.Drive();
        // The approaches take turns in the order ZNeg, ZPlus, XPlus, XNeg, then ZNeg again. Each
        // gets one second of yellow and then nine of green, while the others show red.
        game.Do("OnWhichMission Restart", "wait 0.4");
        var lights = game.Get<CSignalController>("Crossing");
        foreach (var (approach, states) in new[] { ("ZNeg", "YRRR"), ("ZPlus", "RYRR"), ("XPlus", "RRYR"), ("XNeg", "RRRY"), ("ZNeg", "YRRR") })
        {
            string State() => string.Concat(new[] { lights.ZNegSignalState, lights.ZPlusSignalState, lights.XPlusSignalState, lights.XNegSignalState }.Select(s => s[0]));
            Assert.Equal(states, State());
            // The lit lamp's material takes its colour and the unlit ones are gray; the materials
            // are read by field name through reflection.
            Assert.Equal(Color.yellow, ((Material)typeof(CSignalController).GetField(approach + "Ym").GetValue(lights)).color);
            game.Do("wait 1");
            Assert.Equal(states.Replace('Y', 'G'), State());
            Assert.Equal(Color.green, ((Material)typeof(CSignalController).GetField(approach + "Gm").GetValue(lights)).color);
            Assert.Equal(Color.gray, ((Material)typeof(CSignalController).GetField(approach + "Rm").GetValue(lights)).color);
            game.Do("wait 9");
        }
        // The cycle still moves on with timeScale at 0, so ZPlus is green a second later.
        Time.timeScale = 0;
        game.Do("wait 1");
        Assert.Equal("RGRR", string.Concat(new[] { lights.ZNegSignalState, lights.ZPlusSignalState, lights.XPlusSignalState, lights.XNegSignalState }.Select(s => s[0])));
        // With the XNeg flag cleared, ZNeg follows XPlus's ten seconds, so XNeg stays red.
        lights.IsXNegSide = false;
        game.Do("wait 9");
        Assert.Equal(("Yellow", "Red"), (lights.XPlusSignalState, lights.XNegSignalState));
        game.Do("wait 10");
        Assert.Equal(("Yellow", "Red"), (lights.ZNegSignalState, lights.XNegSignalState));
    }

    [Fact]
    public void ATouchedObstacleIsHiddenAndLosesItsMarkerInAFirstTierMission()
    {
        using var game = new Game();
        game.Drive();
        // In a tier-0 mission, a touched obstacle loses its collider and map marker at once, and
        // the obstacle is hidden within 0.3 seconds.
        game.Do("touch PlayerCar GiftPack", "OnWhichMission OnMissionAccept", "touch PlayerCar Obstacle");
        Assert.False(game.Get<Collider>("Obstacle").enabled);
        Assert.False(game.Get<MapMarker>("Obstacle").isActive);
        Assert.True(game.Active("Obstacle"));
        game.Do("wait 0.3");
        Assert.False(game.Active("Obstacle"));
    }

    [Fact]
    public void AnObstacleOutsideAFirstTierMissionKeepsItsMarker()
    {
        using var game = new Game();
        game.Drive();
        // Outside a mission the obstacle is hidden too, but it keeps its marker.
        game.Do("touch PlayerCar Obstacle", "wait 0.3");
        Assert.Equal((false, true), (game.Active("Obstacle"), game.Get<MapMarker>("Obstacle").isActive));
    }

    [Fact]
    public void AWalkerGoesRoundItsPointsWithoutStopping()
    {
        using var game = new Game();
        game.Drive();
        var agent = game.Get<NavMeshAgent>("Walker");
        var points = game.Get<Patrol>("Walker").points.Select(p => p.position).ToList();
        Assert.False(agent.autoBraking);
        var visits = new List<int>();
        // This runs one minute of frames at about 60 a second and records a visit whenever the
        // destination moves to another point. The first six visits must cycle through the three
        // points in order.
        for (int frame = 0; frame < 60 * 60; frame++)
        {
            int next = points.IndexOf(agent.destination);
            if (visits.Count == 0 || visits[^1] != next) visits.Add(next);
            game.Do("wait 0.0167");
        }
        Assert.Equal(new[] { 0, 1, 2, 0, 1, 2 }, visits.Take(6));
    }
}

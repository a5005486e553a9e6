/*
 * Drives the menu-side scripts through a fake scene and clock: the main menu, baby chooser, home
 * popup, end scene, welcome voice, fading loader and the device data file. The tests check
 * analytics and ad requests, static flags on KeepThisValue, and the order of level loads. Each
 * test starts from New, which resets the scene and sends every level load into the shared loads
 * list. Tests then call Press with a handler name and advance time with Engine.Run or
 * Scene.Frames. The spans given to Engine.Run bracket when a delayed load must happen.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Static and shared by every test in the class, cleared by New, and holding level names in the
    /// order they loaded.
    /// </summary>
    static List<string> loads = new List<string>();

    /// <summary>
    /// A fresh scene that records each level load and rebuilds, for every level, what make builds.
    /// </summary>
    static void New(System.Action make = null)
    {
        Scene.New();
        loads.Clear();
        // Assigning rather than adding the handler stops a previous test's make from running again
        // on a later load.
        Engine.LevelLoaded = level =>
        {
            loads.Add(level);
            if (make != null)
            {
                make();
            }
        };
        // Builds the first set of objects at once, because the handler above only rebuilds after a
        // load; a test that captures objects in make sees a live instance from the start and a
        // fresh one after each load.
        if (make != null)
        {
            make();
        }
    }

    static MainMenu MainMenuScene(out GameObject popNet, out AdManager ads, out GoogleAnalyticsV3 analytics)
    {
        New();
        popNet = Scene.Obj("PopNet");
        ads = Scene.Add<AdManager>("AdManager");
        ads.tag = "AdManager";
        analytics = Scene.Add<GoogleAnalyticsV3>("GoogleAnalytics");
        MainMenu menu = Scene.Add<MainMenu>("MainMenu");
        menu.googleAnalytics = analytics;
        menu.PopNet = popNet;
        // One frame lets the menu's start-up run; the first test expects exactly one analytics
        // session and the Home Page screen after it.
        Scene.Frames(1);
        return menu;
    }

    [Fact]
    public void MainMenuLogsTheHomePageOpensMoreAppsAndStartsTheGame()
    {
        GameObject popNet;
        AdManager ads;
        GoogleAnalyticsV3 analytics;
        MainMenu menu = MainMenuScene(out popNet, out ads, out analytics);
        Assert.False(popNet.activeSelf);
        Assert.Equal(1, analytics.Sessions);
        Assert.Equal(new[] { "Home Page" }, analytics.Screens);

        menu.Press("LoadMoreGame");
        Assert.Equal(new[] { "MoreApps" }, ads.Requests);
        Assert.False(popNet.activeSelf);

        // Escape alone is not enough: the first frame with Escape held leaves QuitCalled false,
        // and quitting is expected only once the platform is Android.
        Input.keys.Add(KeyCode.Escape);
        Scene.Frames(1);
        Assert.False(Application.QuitCalled);
        Application.platform = RuntimePlatform.Android;
        Scene.Frames(1);
        Assert.True(Application.QuitCalled);

        // Both flags are set first so the assertion can show that LoadGame clears each of them.
        KeepThisValue._PlayRoomStarted = KeepThisValue._BathRoomStarted = true;
        menu.Press("LoadGame");
        Assert.False(KeepThisValue._PlayRoomStarted || KeepThisValue._BathRoomStarted);
        // The CharMenu load is expected after more than 0.7 s and by 0.8 s of fake time.
        Engine.Run(0.7f);
        Assert.Equal("", Application.loadedLevelName);
        Engine.Run(0.1f);
        Assert.Equal("CharMenu", Application.loadedLevelName);
    }

    [Fact]
    public void WithoutNetworkMoreAppsShowsThePopupAndAsksForNoAd()
    {
        GameObject popNet;
        AdManager ads;
        GoogleAnalyticsV3 analytics;
        MainMenu menu = MainMenuScene(out popNet, out ads, out analytics);
        // With no reachability, More Apps shows the PopNet popup instead of requesting the
        // MoreApps ad, and CloseMe hides it again.
        Application.internetReachability = NetworkReachability.NotReachable;
        menu.Press("LoadMoreGame");
        Assert.True(popNet.activeSelf);
        Assert.Empty(ads.Requests);
        menu.Press("CloseMe");
        Assert.False(popNet.activeSelf);
    }

    [Fact]
    public void InterstitialIsAskedForOnceWhenItsObjectStarts()
    {
        New();
        AdManager ads = Scene.Add<AdManager>("AdManager");
        ads.tag = "AdManager";
        Scene.Add<ShowInterstitialScript>("Interstitial");
        // Five frames show the request is made once at start and not once per frame.
        Scene.Frames(5);
        Assert.Equal(new[] { "Interstitial" }, ads.Requests);
    }

    [Fact]
    public void BabyChooserPicksTheBabyAndTheHome()
    {
        BabyChooser chooser = null;
        // make reassigns chooser after each load, so later presses reach the rebuilt chooser.
        New(() => chooser = Scene.Add<BabyChooser>("BabyChooser"));
        chooser.Press("LoadGame", "Btn_Girl_Farm");
        Assert.False(BabyChooser.BabyIsMale);
        Assert.Equal("Farm", BabyChooser.GameHome);
        Engine.Run(1.6f);
        Assert.Equal("Farm_PlayMode", Application.loadedLevelName);

        // BabyIsMale and GameHome are static, so their values survive the loads between presses.
        chooser.Press("LoadGame", "Btn_Boy_City");
        Engine.Run(1.6f);
        Assert.True(BabyChooser.BabyIsMale);
        Assert.Equal("City_PlayMode", Application.loadedLevelName);

        // BtnBack and RetryMiniGame each reload City_PlayMode, the last chosen home; the retry's
        // load is already recorded after a single frame, without the 1.6 s wait.
        chooser.Press("LoadGame", "BtnBack");
        Engine.Run(1.6f);
        chooser.Press("RetryMiniGame");
        Scene.Frames(1);
        Assert.Equal(new[] { "Farm_PlayMode", "City_PlayMode", "City_PlayMode", "City_PlayMode" }, loads);
    }

    [Fact]
    public void HomePopupOpensEachRoom()
    {
        HomePop home = null;
        New(() => home = Scene.Add<HomePop>("PopupHome"));
        string[] actions = { "play", "food", "bath", "dress", "sleep" };
        // For play and sleep, WhichRoom is expected to stay empty.
        string[] rooms = { "", "Eat", "Bath", "Dress", "" };
        for (int i = 0; i < actions.Length; i++)
        {
            KeepThisValue.WhichRoom = "";
            // All three flags are set before each press so the asserts can show that an action
            // clears only its own flag: play clears the play flag, bath the bath flag and sleep
            // the bed flag.
            KeepThisValue._PlayRoomStarted = KeepThisValue._BathRoomStarted = KeepThisValue._BedRoomStarted = true;
            home.Press("LoadGame", "Home_" + actions[i]);
            Assert.Equal(rooms[i], KeepThisValue.WhichRoom);
            Assert.Equal(actions[i] != "play", KeepThisValue._PlayRoomStarted);
            Assert.Equal(actions[i] != "bath", KeepThisValue._BathRoomStarted);
            Assert.Equal(actions[i] != "sleep", KeepThisValue._BedRoomStarted);
            // 1.6 s lets each press's load land before the next press.
            Engine.Run(1.6f);
        }
        Assert.Equal(new[] { "City_PlayMode", "City_DiningRoom", "City_BathRoom", "City_DressingRoom", "City_BedRoom" },
            loads);

        home.Press("CloseIt");
        Assert.False(home.gameObject.activeSelf);
    }

    [Fact]
    public void HomePopupUnknownActionLogsAndLoadsNothing()
    {
        HomePop home = null;
        New(() => home = Scene.Add<HomePop>("PopupHome"));
        // garden matches no room, so nothing loads and an error line is expected in Debug.Lines.
        home.Press("LoadGame", "Home_garden");
        Engine.Run(1.6f);
        Assert.Empty(loads);
        Assert.Contains(Debug.Lines, l => l.StartsWith("Error: Error in home Btn"));
    }

    [Fact]
    public void EndSceneRetriesExitsAndShowsHome()
    {
        EndAnim end = null;
        GameObject popupHome = null;
        New(() =>
        {
            popupHome = Scene.Obj("PopupHome");
            popupHome.SetActive(false);
            end = Scene.Add<EndAnim>("EndAnim");
            end.PopupHome = popupHome;
        });
        end.Press("ShowHome");
        Assert.True(popupHome.activeSelf);

        // Retry and exit both clear the bed-room flag; retry reloads City_BedRoom and exit goes to
        // MainMenu.
        KeepThisValue._BedRoomStarted = true;
        end.Press("RetryMiniGame");
        Assert.False(KeepThisValue._BedRoomStarted);
        Engine.Run(1.6f);
        KeepThisValue._BedRoomStarted = true;
        end.Press("ExitMiniGame");
        Assert.False(KeepThisValue._BedRoomStarted);
        Engine.Run(1.6f);
        Assert.Equal(new[] { "City_BedRoom", "MainMenu" }, loads);
    }

    [Fact]
    public void WelcomeVoicePlaysAfterItsDelay()
    {
        New();
        WelcomeVoice welcome = Scene.Add<WelcomeVoice>("Welcome");
        AudioSource player = welcome.gameObject.AddComponent<AudioSource>();
        welcome.Message = new AudioClip("Welcome", 1);
        // The clip should start after more than 1.96 s and by 2.06 s.
        Engine.Run(1.96f);
        Assert.False(player.isPlaying);
        Engine.Run(0.1f);
        Assert.True(player.isPlaying);
        Assert.Same(welcome.Message, player.clip);
    }

    [Fact]
    public void SecondFadeDuringAFadeLoadsNothingMore()
    {
        New();
        // Each call asks for a 0.75 s fade out and a 0.75 s fade in. Second comes at 0.3 s and
        // Third at 1.3 s, both inside First's 1.5 s, so only First is expected to load.
        AutoFade.LoadLevel("First", 0.75f, 0.75f, Color.black);
        Engine.Run(0.3f);
        AutoFade.LoadLevel("Second", 0.75f, 0.75f, Color.black);
        Engine.Run(1.0f);
        AutoFade.LoadLevel("Third", 0.75f, 0.75f, Color.black);
        Engine.Run(2f);
        Assert.Equal(new[] { "First" }, loads);
    }

    [Fact]
    public void DeviceDataWritesZerosAndReadsTheFileBack()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        string before = Directory.GetCurrentDirectory();
        // The test reads gmts.xml by a relative name, so it works in a fresh temporary folder;
        // finally restores the working directory before deleting that folder.
        Directory.SetCurrentDirectory(folder);
        try
        {
            New();
            DeviceData device = Scene.Add<DeviceData>("DeviceData");
            // With no file present, the first call is expected to write one with eight zero
            // Package fields and no namespace attribute.
            device.GetDeviceData();
            string xml = File.ReadAllText("gmts.xml");
            Assert.StartsWith("<Data>", xml);
            Assert.DoesNotContain("xmlns", xml);
            for (int i = 1; i <= 8; i++)
            {
                Assert.Contains("<Package0" + i + ">0</Package0" + i + ">", xml);
            }

            // Changing only Package03 shows that the second call reads the file back; the value is
            // checked through the private gameData field.
            File.WriteAllText("gmts.xml", xml.Replace("<Package03>0", "<Package03>12345"));
            device.GetDeviceData();
            Data read = (Data)typeof(DeviceData).GetField("gameData",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(device);
            Assert.Equal(12345, read.Package03);

            // Saving is expected to produce text identical to the first file.
            device.SaveGameData();
            Assert.Equal(xml, File.ReadAllText("gmts.xml"));
        }
        finally
        {
            Directory.SetCurrentDirectory(before);
            Directory.Delete(folder, true);
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alverix;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Audio;
using Utils;
using Xunit;

/// <summary>
/// Boot, the ads config and banners, boot-up and idle interstitials, screen navigation and the
/// back key, then the rules they rest on.
/// </summary>
public class BootAndAdsTests : World
{
    private const string Unit = "ca-app-pub-0000000000000000/";
    private const string BootAd = "interstitial " + Unit + "100000001 shown";

    private static Scene Boot()
    {
        Scene scene = Scene.Build();
        Engine.Run(3f);
        return scene;
    }

    private static string State(Scene scene)
    {
        return scene.StateMachine.GetNodeType.name;
    }

    private static string Levels(AudioMixer mixer)
    {
        float music, sfx;
        mixer.GetFloat("MusicGroup", out music);
        mixer.GetFloat("SFXGroup", out sfx);
        return music + " " + sfx;
    }

    private static void Back()
    {
        Input.SetKeyUp(KeyCode.Escape);
        Engine.Run(0.2f);
    }

    private static GetAdsData Load(string served)
    {
        Serve(served);
        GetAdsData ads = Dependencies.Get<GetAdsData>();
        for (IEnumerator routine = ads.InitializeAds(); routine.MoveNext();)
        {
        }
        return ads;
    }

    private static string Entry(string name, string key, int first, int second)
    {
        return "{\"trail_marker\":\"" + name + "\",\"adv_type\":\"interstitial\",\"api_key\":\"" + key
            + "\",\"show_in_first_time\":\"" + first + "\",\"show_in_second_time\":\"" + second + "\"}";
    }

    // Boot: store, Grow, frame rate, splash muted once with the boot-up ad, then the main menu; an initializer signals once.
    [Fact]
    public void BootPlaysTheSplashMutedOnceAndReachesTheMainMenu()
    {
        Scene scene = Scene.Build();
        var levels = new List<string>();
        Application.logMessageReceived += (text, stack, type) =>
        {
            if (text.StartsWith("Playing full screen movie") || text.Contains(BootAd))
                levels.Add(Levels(scene.Mixer));
        };
        Engine.Run(3f);
        Assert.Equal(new[] { "-80 -80", "-80 -80" }, levels);
        Assert.Equal("0 0", Levels(scene.Mixer));
        Assert.False(scene.Splash.gameObject.activeSelf);
        Assert.True(Logged("[Store] initialized") && Logged("[Grow] Sync initialized"));
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal("State: Main Menu", State(scene));

        var initializer = Scene.Add<Initializer>(Scene.Make("Initializer"));
        var dispatcher = new EventDispatcher();
        int initialized = 0;
        dispatcher.AddListener<InitializedEvent>(evt => initialized++);
        initializer.RegisterEventDispatcher(dispatcher);
        initializer.gameObject.SetActive(true);
        Engine.Run(0.2f);
        Assert.Equal(1, initialized);

        GameObject again = Scene.Make("Splash again");
        Scene.Add<Play>(again, "path", "splash.mp4", "audioMixer", scene.Mixer);
        again.SetActive(true);
        Engine.Step();
        Assert.False(again.activeSelf);
        Assert.Single(Log, line => line.Contains("Playing full screen movie"));
    }

    // The kept A/B group's config is downloaded, cached, shown as banners and refreshed.
    [Fact]
    public void AdsConfigIsDownloadedCachedShownAsBannersAndRefreshed()
    {
        PlayerPrefs.SetInt("adsBundleVersion", 0);
        Boot();
        Assert.EndsWith("bundleid=com.examplestudio.game.B", Dependencies.Get<GetAdsData>().url);
        Assert.Equal(0, PlayerPrefs.GetInt("adsBundleVersion"));
        Assert.Equal(ExampleConfig, PlayerPrefs.GetString("AdvertisementInformation"));
        Assert.True(Logged("banner " + Unit + "200000001 shown at Top"));
        Assert.True(Logged("banner " + Unit + "300000001 shown at Bottom"));

        Serve(ExampleConfig.Replace("200000001", "200000009"));
        Engine.Run(55f);
        Assert.False(Logged("200000009"));
        Engine.Run(3f);
        Assert.True(Logged("banner " + Unit + "200000009 shown at Top"));
    }

    // ADBootUp on the first start only; ADIdle10 after 10 untouched seconds, counted from a touch.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BootUpAdOnFirstStartOnlyAndIdleAdAfterTenUntouchedSeconds(bool startedBefore)
    {
        if (startedBefore)
            PlayerPrefs.SetInt("StartUp", 1);
        Boot();
        Assert.Equal(startedBefore ? 2 : 1, PlayerPrefs.GetInt("StartUp"));
        Assert.Equal(!startedBefore, Logged(BootAd));

        Engine.Run(5f);
        Child.Tap(new Vector3(5, 3));
        Engine.Run(9f);
        Assert.False(Logged("interstitial " + Unit + "500000001 shown"));
        Engine.Run(2f);
        Assert.True(Logged("interstitial " + Unit + "500000001 shown"));
    }

    // A board button selects its board, readies AD1B and sends GoToGameboardOne, which disposes the channels on every visit, after a disable too.
    [Fact]
    public void MainMenuButtonOpensItsBoardReadiesItsAdAndDisposesChannels()
    {
        Scene scene = Scene.Build();
        Scene.Add<DisposeChannels>(Resources.Load<GameObject>("Main Menu"));
        Engine.Run(3f);
        for (int visit = 0; visit < 2; visit++)
        {
            Dependencies.Get<AudioManager>().Play(Scene.Sound("music", 10f), true);
            AudioSource music = Resources.FindObjectsOfTypeAll<AudioSource>()[0];
            DisposeChannels disposer = scene.MainMenu.GetComponent<DisposeChannels>();
            disposer.enabled = false;
            disposer.enabled = true;

            Child.Tap(scene.BoardButton.transform.position);
            Assert.Equal("State: Gameboard 1", State(scene));
            Assert.True(scene.Gameboard != null && scene.MainMenu == null);
            Assert.True(music == null);
            Assert.Equal(0, GameboardStatus.currentGameboard);
            Assert.Equal(1, PlayerPrefs.GetInt("selectedLvl"));
            var slot = Dependencies.Get<AdMobScript>().getInterstitialList[16];
            Assert.True(slot.AdUnitId == Unit + "400000001" && slot.IsLoaded());
            Back();
        }
    }

    // Back leaves a board with its ad, quits from the menu, and does nothing while a web view is open.
    [Fact]
    public void BackKeyLeavesTheBoardWithItsAdAndQuitsFromTheMenuUnlessAWebViewIsOpen()
    {
        Scene scene = Boot();
        Child.Tap(scene.BoardButton.transform.position);
        Engine.Run(1f);
        Back();
        Assert.Equal("State: Main Menu", State(scene));
        Assert.True(Logged("interstitial " + Unit + "400000001 shown"));

        GlobalEvents.Invoke(new WebViewEvent("Open"));
        Back();
        Assert.False(Engine.HasQuit);
        GlobalEvents.Invoke(new WebViewEvent("Closed"));
        Back();
        Assert.True(Engine.HasQuit);
    }

    // Entries are split and read in field order, escaped slashes dropped, and only "1" is a set flag.
    [Fact]
    public void ConfigEntriesAndTheirFlagsAreParsed()
    {
        GetAdsData ads = Load("[" + Entry("ADBootUp", "a\\/1", 0, 1) + "," + Entry("AD2B", "b/2", 1, 0) + ","
            + Entry("AD3B", "c/3", 1, 1) + "]");
        Assert.True(ads.hasData);
        Assert.EndsWith(PlayerPrefs.GetInt("adsBundleVersion") == 1 ? ".A" : ".B", ads.url);
        Assert.Equal("a/1", ads.GetAdCodeByString("ADBootUp"));
        Assert.Equal("b/2", ads.GetAdCodeByString("AD2B"));
        Assert.Equal("c/3", ads.GetAdCodeByString("AD3B"));
        Assert.True(ads.CheckIfAdExistByString("AD2B"));
        Assert.False(ads.CheckIfAdExistByString("AD4B"));
        Assert.Equal("", ads.GetAdCodeByString("AD4B"));

        PlayerPrefs.SetInt("StartUp", 1);
        Assert.Equal(new[] { false, true, false }, new[] { "ADBootUp", "AD2B", "AD4B" }.Select(ads.CheckBootUpAd));
        PlayerPrefs.SetInt("StartUp", 2);
        Assert.Equal(new[] { true, false, false }, new[] { "ADBootUp", "AD2B", "AD4B" }.Select(ads.CheckBootUpAd));
    }

    // "[]" clears what was parsed and keeps the cache out; an empty answer with no cache leaves no ads either.
    [Fact]
    public void EmptyOrMissingConfigLeavesNoAds()
    {
        Assert.True(Load(ExampleConfig).hasData);
        GetAdsData ads = Load(null);
        Assert.False(ads.hasData);
        Assert.False(ads.CheckIfAdExistByString("ADBootUp"));

        PlayerPrefs.DeleteAll();
        Assert.False(Load("").hasData);
    }

    // An empty download, or a server's error page, falls back to the cached config and keeps it.
    [Fact]
    public void EmptyOrFailedDownloadFallsBackToTheCachedConfig()
    {
        PlayerPrefs.SetString("AdvertisementInformation", ExampleConfig);
        foreach (string failure in new[] { null, "503 Service Unavailable" })
        {
            webtool.Failure = failure;
            GetAdsData ads = Load("");
            Assert.True(ads.hasData);
            Assert.Equal(Unit + "400000001", ads.GetAdCodeByString("AD1B"));
            Assert.Equal(ExampleConfig, PlayerPrefs.GetString("AdvertisementInformation"));
        }
    }

    // Removing ads takes the banners down and stops every interstitial and refresh; a later balance change is ignored.
    [Fact]
    public void RemovedAdsTakeTheBannersDownAndStopEveryInterstitial()
    {
        Scene scene = Boot();
        PlayerPrefs.SetInt("Ads-Removed", 1);
        StoreEvents.OnGoodBalanceChanged(StoreInfo.Goods[0], 1, 1);
        Assert.True(Logged("banner " + Unit + "200000001 destroyed") && Logged("banner " + Unit + "300000001 destroyed"));
        Log.Clear();

        Child.Tap(scene.BoardButton.transform.position);
        Engine.Run(1f);
        Back();
        Engine.Run(60f);
        StoreEvents.OnGoodBalanceChanged(StoreInfo.Goods[0], 1, 0);
        Assert.DoesNotContain(Log, line => line.Contains("[Ads]"));
        Assert.False(Dependencies.Get<GetAdsData>().CheckIfAdExistByString("AD1B"));
    }

    // A slot is requested once, an empty slot shows nothing, and a closed or failed slot is freed for a new request.
    [Fact]
    public void InterstitialSlotsAreRequestedOnceAndFreedWhenClosed()
    {
        AdMobScript admob = Dependencies.Get<AdMobScript>();
        admob.InterstitialCreator(17, "first");
        admob.InterstitialCreator(17, "second");
        admob.ShowInterstitial(18);
        Assert.Equal(new[] { "Log: [Ads] interstitial first loaded" }, Log.FindAll(line => line.Contains("[Ads]")));

        admob.ShowInterstitial(17);
        Assert.True(Logged("interstitial first shown") && Logged("interstitial first destroyed"));
        Assert.Null(admob.getInterstitialList[16]);
        Assert.Equal(1f, Time.timeScale);
        admob.InterstitialCreator(17, "second");
        Assert.True(admob.getInterstitialList[16].IsLoaded());
        admob.InterstitialCreator(18, "");
        Assert.Null(admob.getInterstitialList[17]);
    }

    // An event link holds only after its event and is reset on re-entry, a timed link after its delay, and the first valid link wins; an instance the next node names too is kept, and a name with no resource is logged.
    [Fact]
    public void LinksAreFollowedOnlyWhenTheirConditionsHold()
    {
        GameObject machine = Scene.Make("Machine");
        Scene.Add<ExitGame>(Scene.Resource("Board"));
        Node start = Scene.Node("Start", true, "Board", "Nowhere");
        Node first = Scene.Node("First", false, "Board");
        Node second = Scene.Node("Second", false, "Board");
        Scene.Link<GoToMainMenuEvent>(start, first);
        Scene.Link<GoToMainMenuEvent>(start, second);
        var wait = Scene.Asset<TimedCondition>("After 1 s", "delay", 1f);
        first.AddLink(Scene.Asset<Link>("First -> Start", "from", first, "to", start, "conditions", new LinkCondition[] { wait }));
        var stateMachine = Scene.Add<StateMachine>(machine, "canvas", Scene.Asset<StateCanvas>("Test", "nodes", new List<Node> { start, first, second }));
        machine.SetActive(true);

        Engine.Run(1f);
        Assert.Equal("Start", stateMachine.GetNodeType.name);
        Assert.True(Logged("No resource named Nowhere"));
        Transform board = machine.transform.GetChild(0);
        Back();
        Assert.Equal("First", stateMachine.GetNodeType.name);
        Engine.Run(0.6f);
        Assert.Equal("First", stateMachine.GetNodeType.name);
        Engine.Run(0.6f);
        Assert.Equal("Start", stateMachine.GetNodeType.name);
        Engine.Run(1f);
        Assert.Equal("Start", stateMachine.GetNodeType.name);
        Assert.True(machine.transform.childCount == 1 && machine.transform.GetChild(0) == board);
    }
}

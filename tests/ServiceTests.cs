/*
 * Runs the game's services end to end inside a simulated engine. Each test builds objects with the
 * Scene helpers, moves time only through Engine.Step or Engine.Run, and feeds taps, drags and
 * touches through Child and Input. Results are read from component state, the shared Log of
 * emitted lines, and services fetched from Dependencies. Log, Logged and Playing come from the
 * World base class. Between engine calls nothing advances, so every assertion sees the state left
 * by the last step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Alverix;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Xunit;

public class ServiceTests : World
{
    /// <summary>
    /// A manager type with no matching asset, so UtilityCallsKeepTheirContracts can show that
    /// Instance throws until an instance exists.
    /// </summary>
    public class Unloaded : ScriptableObjectManager<Unloaded>
    {
        /// <summary>
        /// Gives the test a public route to the protected Instance lookup.
        /// </summary>
        public static Unloaded Get { get { return Instance; } }
    }

    /// <summary>
    /// Counts only sources that are playing right now. FindObjectsOfTypeAll also returns inactive
    /// objects, so a stopped channel still exists but is not counted here.
    /// </summary>
    private static int PlayingSources()
    {
        return Resources.FindObjectsOfTypeAll<AudioSource>().Count(source => source.isPlaying);
    }

    // Board 1 played to the end twice, from its spawn points each time: the idle's stop pops the bear up, AD1B shows from slot 17 and the menu comes back; the board is kept completed and the button steps through its complete sprites, one every half second.
    [Fact]
    public void BoardPlayedToTheEndReturnsToTheMenuCompleted()
    {
        Scene scene = Scene.Build();
        Transform board = Resources.Load<GameObject>("Gameboard 1").transform;
        var panda = board.Find("Panda").GetComponent<AnimationController>();
        // The idle clip's stop raises FinishedGameboard. Every round therefore ends through this
        // component once the pieces are placed.
        Scene.Add<SendEventOnStop>(panda.transform.Find("idle").gameObject, "event", "FinishedGameboard");
        GameObject start = Scene.Make("Panda Idle", board);
        Scene.Add<PlayAnimationOnAwake>(start, "controller", panda, "key", "idle");
        start.SetActive(true);
        Engine.Run(3f);
        for (int round = 0; round < 2; round++)
        {
            // Clearing the log each round means the interstitial check below can only pass on an
            // ad shown in this round, not one left over from the first round.
            Log.Clear();
            Child.Tap(scene.BoardButton.transform.position);
            // One step lets the tap open the board before its bear is looked up through
            // scene.Gameboard.
            Engine.Step();
            var bear = scene.Gameboard.transform.Find("Mr Bear").GetComponent<SkeletonAnimation>();
            for (int i = 0; i < 2; i++)
            {
                // The pieces must sit on spawn points on the second round too, which proves a
                // replay resets them.
                Assert.Contains(scene.SpawnPoints, point => point.position == scene.Pieces[i].transform.position);
                Child.Drag(scene.Pieces[i].transform.position, scene.Targets[i].position);
            }
            // Four seconds cover the drops, the idle's stop, the bear's pop-up, the ad and the
            // return to the menu.
            Engine.Run(4f);
            Assert.Equal("bear_pop_up", bear.state.GetCurrent(0).ToString());
            Assert.True(Logged("interstitial ca-app-pub-0000000000000000/400000001 shown"));
            Assert.Equal("State: Main Menu", scene.StateMachine.GetNodeType.name);
        }
        // Completion for board index 0 (Gameboard 1) must still read true from the manager fetched
        // after DisposeAll, so the flag outlives the disposal of services.
        Dependencies.DisposeAll();
        Assert.True(Dependencies.Get<GameboardStatusManager>().IsCompleted(0));

        var button = scene.BoardButton.GetComponent<SpriteRenderer>();
        var runs = new List<int>();
        // Each step either lengthens the current run of identical sprites or starts a new run. The
        // loop ends once five runs have been seen.
        for (string shown = null; runs.Count < 5; Engine.Step())
        {
            Assert.StartsWith("button star", button.sprite.name);
            if (button.sprite.name == shown)
                runs[runs.Count - 1]++;
            else
                runs.Add(1);
            shown = button.sprite.name;
        }
        // The first run may start partway through an interval and the fifth is cut off by the
        // loop, so only runs 1 to 3 are full intervals. The 14 to 16 frame bounds mean one sprite
        // change about every fifteen steps.
        Assert.All(runs.GetRange(1, 3), frames => Assert.InRange(frames, 14, 16));
    }

    // The store shows the market price, cannot buy or restore without billing, and locks once a purchase comes in; a balance change drops the banners.
    [Fact]
    public void RemoveAdsStoreLocksAfterAPurchaseAndBannersDrop()
    {
        Scene.Build();
        Engine.Run(3f);
        GameObject ui = Scene.Make("Store");
        GameObject rateMe = Scene.Make("Rate me");
        var price = Scene.Add<Text>(ui);
        var button = Scene.Add<UnityEngine.UI.Button>(ui);
        var store = Scene.Add<InAppStore>(ui, "adsPrice", price, "storeButton", button, "rateMePrefab", rateMe);
        ui.SetActive(true);
        // The price text is filled during this step, after the store is enabled.
        Engine.Step();
        Assert.Equal("$0.99", price.text);

        // Without billing, both the purchase and the restore leave Ads-Removed at 0, the button
        // usable and the banner shown.
        store.RemoveAds();
        store.restoreInventory();
        Engine.Step();
        Assert.Equal(0, PlayerPrefs.GetInt("Ads-Removed"));
        Assert.True(button.interactable);
        Assert.True(Logged("banner ca-app-pub-0000000000000000/200000001 shown"));

        // A purchase event is followed by a balance change. Together they set the flag, blank the
        // price to "-", lock the button, show the rate-me object and destroy both banners.
        StoreEvents.OnMarketPurchase(StoreAssets.REMOVE_ADS, "", new Dictionary<string, string>());
        StoreEvents.OnGoodBalanceChanged(StoreAssets.REMOVE_ADS, 1, 1);
        Assert.Equal(1, PlayerPrefs.GetInt("Ads-Removed"));
        Assert.Equal("-", price.text);
        Assert.False(button.interactable);
        Assert.True(rateMe.activeSelf);
        Assert.True(Logged("banner ca-app-pub-0000000000000000/200000001 destroyed"));
        Assert.True(Logged("banner ca-app-pub-0000000000000000/300000001 destroyed"));
        store.RemoveAds();
        // Exactly one purchase line appears in the whole test, so calling RemoveAds once the store
        // is locked adds none.
        Assert.Single(Log, line => line.Contains("purchase of removeAds"));
    }

    // A board's analytics send start and screen on enable and stop on leaving, as finished once the board is completed.
    [Fact]
    public void AnalyticsReportBoardStartsAndStops()
    {
        GameObject board = Scene.Make("Board 2");
        var analytics = Scene.Add<AnalyticComponent>(board, "screenName", "Board 2", "gameBoard", Scene.Add<Gameboard>(board, "gameboardId", 2));
        board.SetActive(true);
        // Stopping before completion reports a plain Stop.
        analytics.OnStoppedBoard();
        // Board id 2 is completion index 1. After this, enabling the board reports "Start after
        // finish" and stopping it reports Finish.
        Dependencies.Get<GameboardStatusManager>().SetCompleted(1);
        // Turning the object off and on again re-runs the enable path that sends start and screen.
        board.SetActive(false);
        board.SetActive(true);
        analytics.OnStoppedBoard();

        // Keeps the analytics lines and cuts everything up to and including the closing bracket
        // and the space after it. For example, "[tag] event Board 2/Start" becomes "event Board
        // 2/Start".
        string[] hits = Log.Where(line => line.Contains("GoogleAnalyticsV4")).Select(line => line.Substring(line.IndexOf(']') + 2)).ToArray();
        Assert.Equal(new[] { "event Board 2/Start", "screen Board 2", "event Board 2/Stop", "event Board 2/Start after finish", "screen Board 2", "event Board 2/Finish" }, hits);
    }

    // An entry's components send its events, enable, chain into the next key and play other controllers.
    [Fact]
    public void AnimationEntriesRunTheirComponents()
    {
        AnimationController other = Scene.Animated("Other", null, "x", "other_x", true, "y", "other_y", false);
        AnimationController hero = Scene.Animated("Hero", null, "a", "hero_a", false, "b", "hero_b", false);
        GameObject a = hero.transform.Find("a").gameObject, b = hero.transform.Find("b").gameObject;
        // The marker starts disabled so that EnableOnStart on entry a can be seen turning it on.
        var marker = Scene.Add<Gameboard>(hero.gameObject);
        marker.enabled = false;
        var box = Scene.Area(hero.gameObject);
        Scene.Add<SendEventOnStart>(a, "event", "a on");
        Scene.Add<SendEventOnStop>(a, "event", "a off");
        Scene.Add<PlayAnimationOnComplete>(a, "key", "b");
        Scene.Add<PlayOtherAnimationOnStart>(a, "key", "x", "animationController", other);
        Scene.Add<EnableOnStart>(a, "objectToActivate", marker);
        Scene.Add<PlayOtherAnimationOnComplete>(b, "key", "y", "animationController", other);
        // With enabledBool false, the collider is switched off when b completes. That is why box
        // reads enabled after a but disabled after b.
        Scene.Add<EnableOnComplete>(b, "colliderToActivate", box, "enabledBool", false);
        var heard = new List<string>();
        var events = hero.GetComponent<LocalEvents>();
        events.AddListener<AnimationStartEvent>(e => heard.Add(e.Key));
        events.AddListener<AnimationStopEvent>(e => heard.Add(e.Key));
        other.gameObject.SetActive(true);
        hero.gameObject.SetActive(true);
        GameObject starter = Scene.Make("Starter");
        Scene.Add<PlayAnimationOnAwake>(starter, "controller", hero, "key", "a");
        starter.SetActive(true);

        // Both controllers are already playing without a step. The awake player and a's start
        // components act as soon as starter is activated.
        Assert.Equal(new[] { "hero_a", "other_x" }, new[] { Playing(hero), Playing(other) });
        Assert.True(marker.enabled);
        Engine.Run(1f);
        Assert.Equal("hero_b", Playing(hero));
        // heard holds only the two event names set on a's SendEvent components, in start-then-stop
        // order.
        Assert.Equal(new[] { "a on", "a off" }, heard);
        Assert.True(box.enabled);
        Engine.Run(1f);
        Assert.Equal("other_y", Playing(other));
        Assert.False(box.enabled);
    }

    // One key on several controllers at once, and a carousel playing its key after 5 s and then every 10 s.
    [Fact]
    public void AwakePlayersAndCarouselPlayTheirKeys()
    {
        AnimationController one = Scene.Animated("One", null, "wave", "one_wave", false, "jump", "one_jump", false);
        AnimationController two = Scene.Animated("Two", null, "wave", "two_wave", false);
        one.gameObject.SetActive(true);
        two.gameObject.SetActive(true);
        GameObject players = Scene.Make("Players");
        var multiple = Scene.Add<PlayMultipleAnimationsOnAwake>(players, "controllers", new[] { one, two }, "key", "wave");
        Scene.Add<CarouselButtonCycle>(players, "controller", one, "keys", new[] { "jump" });
        // Activating the object starts the wave on both controllers at once and starts the
        // carousel's clock.
        players.SetActive(true);

        Assert.Equal(new[] { "one_wave", "two_wave" }, new[] { Playing(one), Playing(two) });
        Engine.Run(4.9f);
        Assert.Equal("one_wave", Playing(one));
        Engine.Run(0.2f);
        // The carousel's first play falls between 4.9 and 5.1 seconds.
        Assert.Equal("one_jump", Playing(one));
        // Replaying wave does not reset the carousel. Its next play still lands at 15 seconds: 5.1
        // + 9.7 = 14.8 is too early, and 14.8 + 0.3 = 15.1 is past it.
        multiple.setKey("wave");
        Engine.Run(9.7f);
        Assert.Equal("one_wave", Playing(one));
        Engine.Run(0.3f);
        Assert.Equal("one_jump", Playing(one));
    }

    // Sounds claim channels until they end, ended channels are reused, StopAll spares music unless asked, and Dispose drops the channels.
    [Fact]
    public void SoundsPlayOnReusedChannels()
    {
        GameObject sounds = Scene.Make("Sounds");
        var player = Scene.Add<PlaySound>(sounds);
        AnimationController singer = Scene.Animated("Singer", sounds.transform, "sing", "sing", false);
        GameObject sing = singer.transform.Find("sing").gameObject;
        Scene.Add<PlaySoundOnStart>(sing, "asset", Scene.Sound("la"));
        Scene.Add<PlaySoundOnAnimStart>(sing, "asset", Scene.Sound("lo"), "delay", 0.5f);
        singer.gameObject.SetActive(true);
        sounds.SetActive(true);
        player.Play(Scene.Sound("pop"));
        Engine.Run(0.6f);
        // The music asset gets a 60-second clip and loops, so it is still playing when the later
        // channel counts are taken.
        Scene.Add<PlaySoundOnEnable>(sounds, "asset", Scene.Asset<AudioAsset>("music", "audioClip", Scene.Sound("m", 60f).AudioClip, "type", AudioAssetType.Music), "loop", true);
        Engine.Step();
        // One source exists after the music starts. The channel used by "pop" had ended by then
        // and was reused.
        Assert.Single(Resources.FindObjectsOfTypeAll<AudioSource>());

        singer.Play("sing");
        Assert.True(Logged("Playing la"));
        // The "lo" sound waits 0.5 seconds after the animation starts, while "la" plays at once.
        Assert.False(Logged("Playing lo"));
        Engine.Run(0.6f);
        Assert.True(Logged("Playing lo"));
        // Only one channel is added for the song's sounds, next to the music.
        Assert.Equal(2, Resources.FindObjectsOfTypeAll<AudioSource>().Length);
        Assert.Equal(2, PlayingSources());

        var manager = Dependencies.Get<AudioManager>();
        // StopAll(false) leaves the music playing. StopAll(true) stops it as well.
        manager.StopAll(false);
        Assert.Equal(1, PlayingSources());
        manager.StopAll(true);
        Assert.Equal(0, PlayingSources());
        // Dispose removes every channel. The next Play builds a fresh one and plays at once.
        manager.Dispose();
        Assert.Empty(Resources.FindObjectsOfTypeAll<AudioSource>());
        player.Play(Scene.Sound("pop"));
        Assert.Equal(1, PlayingSources());
    }

    // Three fingers held 3 s unbroken open the debug menu with its tab, Close and the log; Close shuts it.
    [Fact]
    public void DebugMenuOpensOnAThreeFingerHoldAndCloses()
    {
        GameObject root = Scene.Make("Debug");
        GameObject console = Scene.Make("Console", root.transform);
        Scene.Add<ConsoleDebugMenu>(console);
        console.SetActive(true);
        var menu = Scene.Add<DebugMenu>(root);
        root.SetActive(true);
        Vector2[] fingers = { new Vector2(100, 100), new Vector2(500, 500), new Vector2(900, 900) };
        Input.SetTouches(fingers);
        Engine.Run(2f);
        Input.SetTouches(fingers[0], fingers[1]);
        Engine.Step();
        Input.SetTouches(fingers);
        Engine.Run(2.5f);
        // Had the hold not been broken, 2 + 2.5 = 4.5 seconds would already have opened the menu.
        // From the restart, 2.5 seconds is short of 3, and 2.5 + 0.6 = 3.1 is past it.
        Assert.False(menu.IsOpen);
        Engine.Run(0.6f);
        Assert.True(menu.IsOpen);

        Input.SetTouches();
        Debug.Log("hello");
        Engine.Step();
        Assert.Contains("Console", Engine.DrawnText);
        Assert.Contains("Close", Engine.DrawnText);
        Assert.Contains("[Log] hello", Engine.DrawnText);
        // Mouse positions count up from the bottom of the screen. On a screen 1080 pixels high,
        // 1080 - 60 is 60 pixels below the top, where the Close button is drawn.
        Input.SetMouse(new Vector3(1400, 1080 - 60), true);
        Engine.Step();
        Assert.False(menu.IsOpen);
        // The menu shuts during the click's step. The text is checked one frame later, once it has
        // been redrawn without Close.
        Engine.Step();
        Assert.DoesNotContain("Close", Engine.DrawnText);
    }

    /// <summary>
    /// Builds a camera with a FadeHelper and starts a fade toward alpha 1. Each completion adds the
    /// alpha at that moment to completed.
    /// </summary>
    private static FadeHelper Fade(List<float> completed)
    {
        GameObject camera = Scene.Make("Camera");
        Scene.Add<Camera>(camera);
        var fade = Scene.Add<FadeHelper>(camera);
        camera.SetActive(true);
        fade.onFadeCompleteEvent += () => completed.Add(fade.Alpha);
        fade.StartFade(1f, 1.7f);
        return fade;
    }

    // A fade eases to its target exactly and then reports completion once.
    [Fact]
    public void FadeReachesItsTargetAndCompletes()
    {
        var completed = new List<float>();
        FadeHelper fade = Fade(completed);
        Engine.Run(0.4f);
        Assert.InRange(fade.Alpha, 0.6f, 0.8f);
        Assert.Empty(completed);
        Engine.Run(0.4f);
        // Exact equality shows the fade snaps onto its target instead of only approaching it.
        Assert.Equal(1f, fade.Alpha);
        Engine.Run(0.4f);
        // A single entry holding 1 means completion fired once, after the target was reached.
        Assert.Equal(new[] { 1f }, completed);
    }

    // Setting Alpha mid-fade stops the fade where it is set and cancels the completion.
    [Fact]
    public void SettingAlphaMidFadeCancelsIt()
    {
        var completed = new List<float>();
        FadeHelper fade = Fade(completed);
        // One step makes sure the fade is under way before Alpha is overwritten.
        Engine.Step();
        fade.Alpha = 0.5f;
        Engine.Run(1f);
        Assert.Equal(0.5f, fade.Alpha);
        Assert.Empty(completed);
    }

    // Clouds drift right and wrap, the menu animation cycles its sprites, the bear sits at the screen's corner, assets unload each interval and a runner outlives its Dispose.
    [Fact]
    public void SceneryAndHousekeepingRun()
    {
        GameObject camera = Scene.Make("Camera");
        var cam = Scene.Add<Camera>(camera);
        camera.SetActive(true);
        GameObject cloud = Scene.Make("Cloud");
        // With minimum and maximum speed both 0.1, the drift is fixed. x reads 0.1 after one step,
        // and once x passes endOfScreen 1 the cloud jumps back near startOfScreen -10, which the
        // later -9.9 to -6 range checks.
        Scene.Add<CloudMovement>(cloud, "minSpeed", 0.1f, "maxSpeed", 0.1f, "startOfScreen", -10, "endOfScreen", 1);
        GameObject button = Scene.Make("Button");
        var animation = Scene.Add<MainMenuAnimation>(button, "spriteRenderer", Scene.Add<SpriteRenderer>(button), "randomStart", false,
            "incompleteAnim", new List<Sprite> { Scene.Sprite("a"), Scene.Sprite("b") }, "completeAnim", new List<Sprite> { Scene.Sprite("c"), Scene.Sprite("d") });
        GameObject bear = Scene.Make("Bear", null, 3, 2);
        bear.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        Scene.Add<MrBearPosition>(bear, "cam", cam);
        GameObject unloader = Scene.Make("Unloader");
        Scene.Add<BackgroundAssetUnloader>(unloader, "interval", 1f);
        foreach (var go in new[] { cloud, button, bear, unloader })
            go.SetActive(true);
        Engine.Step();
        Assert.Equal(0.1f, cloud.transform.position.x, 3);
        Assert.Equal(-8.689f, bear.transform.localPosition.x, 3);
        // The corner position depends on the default camera and the bear's 0.1 scale set above.
        Assert.Equal(-2.1f, bear.transform.localPosition.y, 3);
        string first = button.GetComponent<SpriteRenderer>().sprite.name;
        Engine.Run(0.5f);
        Assert.NotEqual(first, button.GetComponent<SpriteRenderer>().sprite.name);
        // Switching to the complete list starts it from its first sprite, c, and then moves to d
        // after half a second.
        animation.ChangeAnimation(true);
        Engine.Step();
        Assert.Equal("c", button.GetComponent<SpriteRenderer>().sprite.name);
        Engine.Run(0.5f);
        Assert.Equal("d", button.GetComponent<SpriteRenderer>().sprite.name);
        Engine.Run(0.4f);
        Assert.InRange(cloud.transform.position.x, -9.9f, -6f);
        Engine.Run(1.1f);
        // About 2.5 seconds pass after the unloader starts, so an interval of 1 gives exactly two
        // unload passes.
        Assert.Equal(2, Log.Count(line => line.Contains("[BackgroundAssetUnloader] Unloading unused assets...")));
        Assert.True(Logged("[BackgroundAssetUnloader] Done"));

        var runner = Dependencies.Get<CoroutineRunner>();
        int ticks = 0;
        IEnumerator Tick()
        {
            while (true)
            {
                ticks++;
                yield return null;
            }
        }
        // The coroutine's first pass runs inside StartCoroutine, so ticks is 1 before any step.
        runner.StartCoroutine(Tick());
        runner.Dispose();
        Engine.Step();
        // ticks staying at 1 shows that Dispose stopped the running coroutine.
        Assert.Equal(1, ticks);
        runner.StartCoroutine(Tick());
        Engine.Step();
        // Starting again after Dispose works. The start adds one tick and the step adds another,
        // so 1 becomes 3.
        Assert.Equal(3, ticks);
    }

    // Sequential random order, random longs in range, type reflection, squared distance and ScriptableObject loading.
    [Fact]
    public void UtilityCallsKeepTheirContracts()
    {
        var random = new SequentialRandom<string>(new[] { "apple", "pear", "orange" });
        var picks = Enumerable.Range(0, 30).Select(i => random.GetNext()).ToList();
        // Every block of three draws holds all three items, and the checks below forbid a repeat
        // even across block boundaries.
        for (int i = 0; i < 30; i += 3)
            Assert.Equal(3, picks.Skip(i).Take(3).Distinct().Count());
        for (int i = 1; i < 30; i++)
            Assert.NotEqual(picks[i - 1], picks[i]);
        var single = new SequentialRandom<string>(new[] { "only" });
        Assert.Equal(new[] { "only", "only", "only" }, new[] { single.GetNext(), single.GetNext(), single.GetNext() });
        // An empty source only throws when GetNext is called, not when it is constructed.
        Assert.Throws<InvalidOperationException>(() => new SequentialRandom<string>(new string[0]).GetNext());

        var source = new System.Random(1);
        // The upper bound is exclusive: draws from 10 to 20 stay within 10 to 19.
        Assert.All(Enumerable.Range(0, 100).Select(i => RandomUtils.RandomLong(10, 20, source)), n => Assert.InRange(n, 10, 19));
        Assert.NotEqual(RandomUtils.RandomLong(0, long.MaxValue), RandomUtils.RandomLong(0, long.MaxValue));
        Assert.Contains(typeof(AudioManager), Reflect.AllTypesFrom<IDependency>());
        // Reflect returns implementing types but not the interface or base type itself, and the
        // string form is namespace-qualified.
        Assert.DoesNotContain(typeof(IDependency), Reflect.AllTypesFrom<IDependency>());
        Assert.Contains("Utils.SendEventOnStart", Reflect.AllTypeStringsFrom<AnimationComponent>());
        Assert.DoesNotContain("Utils.AnimationComponent", Reflect.AllTypeStringsFrom<AnimationComponent>());
        // The distance is squared, with no square root: (3, 4) gives 9 + 16 = 25.
        Assert.Equal(25f, DistanceUtils.GetDistance2(new Vector3(1, 2, 0), new Vector3(4, 6, 0)));

        Assert.Equal("Example Game", GlobalAppInfoData.GameName);
        Assert.Throws<Exception>(() => Unloaded.Get);
        Unloaded live = ScriptableObject.CreateInstance<Unloaded>();
        // Once an instance exists it is found without loading, and the same object is returned.
        Assert.Same(live, Unloaded.Get);
    }

    // Completion with ads removed shows no ad, a start event completes only after the delay, and an unknown state event marks nothing.
    [Fact]
    public void CompletionRules()
    {
        PlayerPrefs.SetInt("Ads-Removed", 1);
        // Completion reads currentGameboard, so index 0 is the board this test expects to stay
        // incomplete.
        GameboardStatus.currentGameboard = 0;
        GameObject board = Scene.Make("Board");
        GameObject panda = Scene.Make("Panda", board.transform);
        var events = Scene.Add<LocalEvents>(panda);
        Scene.Add<GeneralGameboardFunctions>(board, "localEvents", new[] { events }, "mrBearDelay", 0.5f);
        // The event is named by a namespace-qualified type string that is looked up at run time. A
        // name with no matching type gets logged instead of raised.
        Scene.Add<GameboardCompletion>(board, "eventOnCompletion", "Alverix.NoSuchEvent");
        panda.SetActive(true);
        board.SetActive(true);
        events.Invoke(new AnimationStartEvent("CompletedGameboard"));
        // The step after the start event shows nothing yet, because completion waits for
        // mrBearDelay.
        Engine.Step();
        Assert.False(Logged("Unknown event type"));
        Engine.Run(0.5f);
        Assert.True(Logged("[GameboardCompletion] Unknown event type: Alverix.NoSuchEvent"));
        Assert.False(Dependencies.Get<GameboardStatusManager>().IsCompleted(0));
        // No interstitial line appears, and the completion flag for board 0 stays false.
        Assert.False(Logged("interstitial"));
    }
}

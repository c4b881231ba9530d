using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using Soomla.Store;
using UnityEngine;
using Utils;
using Webtool;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a clean world: no objects, prefs, dependencies or store listeners, the
/// splash not yet played, the game's log collected, and the webtool stand-in serving the
/// example's ads config (Serve changes it, a set Failure fails it).
/// </summary>
public abstract class World : IDisposable
{
    private static readonly string folder = Directory.CreateTempSubdirectory("ads").FullName;
    protected static readonly AdsWebtool webtool = new AdsWebtool(folder);
    protected static readonly string ExampleConfig = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ads", "com.examplestudio.game.A.json"));
    protected readonly List<string> Log = new List<string>();

    protected World()
    {
        Engine.Reset();
        Dependencies.DisposeAll();
        GameboardStatus.currentGameboard = -1;
        typeof(Alverix.Play).GetField("isPlayed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        StoreEvents.OnSoomlaStoreInitialized = delegate { };
        StoreEvents.OnMarketPurchase = delegate { };
        StoreEvents.OnMarketItemsRefreshFinished = delegate { };
        StoreEvents.OnGoodBalanceChanged = delegate { };
        HttpClient.DefaultProxy = webtool.Proxy;
        webtool.Failure = null;
        Serve(ExampleConfig);
        Application.logMessageReceived += (condition, stackTrace, type) => Log.Add(type + ": " + condition);
    }

    /// <summary>
    /// The ads config both A/B groups get; null serves none, so the webtool answers [].
    /// </summary>
    protected static void Serve(string json)
    {
        foreach (char group in "AB")
        {
            string path = Path.Combine(folder, "com.examplestudio.game." + group + ".json");
            if (json == null)
                File.Delete(path);
            else
                File.WriteAllText(path, json);
        }
    }

    /// <summary>
    /// The spine animation an animated object plays now, or null.
    /// </summary>
    protected static string Playing(Component animated)
    {
        var entry = animated.GetComponent<SkeletonAnimation>().state.GetCurrent(0);
        return entry == null ? null : entry.Animation.Name;
    }

    protected bool Logged(string text)
    {
        return Log.Exists(line => line.Contains(text));
    }

    public void Dispose()
    {
        Engine.Reset();
        Dependencies.DisposeAll();
    }
}

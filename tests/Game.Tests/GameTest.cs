using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs the player's scene on its own fresh persistentDataPath, stepping engine time; any exception the
/// game's code throws fails the test.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string Data = Path.Combine(Path.GetTempPath(), "avatar-tests", Guid.NewGuid().ToString("N"));
    protected Host Host;
    private readonly List<Exception> errors = new List<Exception>();

    protected GameTest()
    {
        Start();
    }

    /// <summary>Starts (or restarts) the game on the same data, and runs its first frame.</summary>
    protected void Start(RuntimePlatform platform = RuntimePlatform.Android)
    {
        errors.AddRange(Engine.Errors);
        Host = new Host(Data, platform);
        Host.Frame();
    }

    protected static GameObject Find(string path)
    {
        return Host.Find(path);
    }

    protected static T Get<T>(string path)
    {
        return Host.Find(path).GetComponent<T>();
    }

    protected void Click(string path)
    {
        Host.Click(path);
    }

    /// <summary>The ads load on another thread in a little real time; then a frame takes up their flags.</summary>
    protected void WaitForAds()
    {
        for (int i = 0; i < 100 && !(AdManager.Instance.RewardedAd.IsLoaded() && AdManager.Instance.HighInterstitialAd.IsLoaded()); i++)
            Thread.Sleep(20);
        Host.Frame();
    }

    public void Dispose()
    {
        UnityPurchasing.ApprovePurchases = false;
        errors.AddRange(Engine.Errors);
        Engine.Reset();
        Directory.Delete(Data, true);
        Assert.Empty(errors);
    }
}

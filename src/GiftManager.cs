/*
 * Spawns a coin gift at a random spawn point once a one-shot timer runs out, if GameManager allows
 * gifts at that moment. The Elapsed handler only sets a flag and Update acts on it on the main
 * thread, since System.Timers raises Elapsed on a pool thread where Unity objects cannot be used.
 */
using System;
using System.Timers;
using UnityEngine;

public class GiftManager : Singleton<GiftManager>
{
    public Transform[] SpawnPos;
    public GameObject GiftPrefab;
    public Timer SpawnTimer;
    private bool timeOut;

    private void Start()
    {
        // 120000 ms is two minutes, and AutoReset false makes the timer fire once per start.
        SpawnTimer = new Timer { Interval = 120000, AutoReset = false };
        SpawnTimer.Elapsed += OnTimerElapsed;
        SpawnTimer.Start();
    }

    /// <summary>
    /// The timer is stopped once it fires; CoinGift.OnDisable restarts it.
    /// </summary>
    private void Update()
    {
        if (timeOut)
        {
            timeOut = false;
            SpawnTimer.Stop();
            // When gifts cannot show, this expiry is used up with no gift spawned.
            if (GameManager.Instance.CanDisplayGift)
            {
                SpawnCoinGift();
            }
        }
    }

    private void OnTimerElapsed(object sender, ElapsedEventArgs e)
    {
        timeOut = true;
    }

    private void SpawnCoinGift()
    {
        // Integer Random.Range excludes its upper bound, so any index from 0 to Length-1 can be
        // picked; an empty SpawnPos throws here.
        Transform trans = SpawnPos[UnityEngine.Random.Range(0, SpawnPos.Length)];
        // With worldPositionStays false the gift keeps its prefab's local position relative to the
        // chosen spawn point.
        Instantiate(GiftPrefab, trans, false);
    }
}

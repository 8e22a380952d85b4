/*
 * Manage CoinGift.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class CoinGroup : MonoBehaviour
{
    public const int CoinNum = 6;
    [HideInInspector]
    public int Counter = 0;
    public float[] Speeds;
    public UnityEngine.Events.UnityAction OnGetAllCoin;

    public GameObject FlyingCoinPrefab;
    private Vector3[] spawnPos;

    private Coroutine coroutine;

    private void Awake()
    {
        // Six speeds and six spawn positions, one per coin, matching CoinNum.
        Speeds = new float[] { 10, 12, 14, 16, 10, 9 };
        spawnPos = new Vector3[] { new Vector3(-32f, 14.8f), new Vector3(-3.5f, 30.1f), new Vector3(-30f, -13f), new Vector3(-1.8f, -22.4f), new Vector3(26.1f, 18.2f), new Vector3(30.6f, -11.3f) };
    }
    void Start()
    {
    }

    void Update()
    {
    }

    public void CountCompletedCoin()
    {
        Counter++;
    }

    //Spawn flying coins.
    public void SpawnFlyingCoin()
    {
        coroutine = StartCoroutine(CorSpawnFlyingCoin());
    }
    
    private IEnumerator CorSpawnFlyingCoin()
    {
        for (int i = 0; i < CoinNum; )
        {
            // The counter i is advanced inside the call; coins appear 0.15 seconds apart, about
            // 0.9 seconds for all six.
            Instantiate(FlyingCoinPrefab, spawnPos[i++], Quaternion.identity, transform);
            yield return new WaitForSeconds(0.15f);
        }
        // The callback runs once after the last spawn and is then cleared, so it fires only once
        // per assignment.
        if (OnGetAllCoin != null)
        {
            OnGetAllCoin.Invoke();
            OnGetAllCoin = null;
        }

        StopCoroutine(coroutine);
    }

}

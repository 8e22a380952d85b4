/*
 * Controll a GiftCoin object.
 * Handle a click event.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinGift : MonoBehaviour
{
    private bool timeOut = false;
    private System.Timers.Timer timer;

    void Start()
    {
        print("Display a coin gift.");

        GetComponent<Button>().onClick.AddListener(OnClickGift);

        // Fires once, after 10 seconds.
        timer = new System.Timers.Timer { Interval = 10000, AutoReset = false };
        timer.Elapsed += OnTimerElapsed;
        timer.Start();
    }

    void Update()
    { 
        if (timeOut)
        {
            timeOut = false;
            Destroy(gameObject);
        }
        
    }

    private void OnDisable()
    {
        if (timer != null)
        {
            timer.Dispose();
        }
        // Disabling or destroying the gift restarts GiftManager's spawn timer.
        GiftManager.Instance.SpawnTimer.Start();
        print("Wait 2 minutes");
    }

    private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        // System.Timers raises Elapsed on a thread-pool thread, so it only sets a flag and Update
        // destroys the object on the main thread.
        timeOut = true;
    }

    private void OnClickGift()
    {
        // Stopping the timer keeps the gift from expiring while the ad popup is open.
        timer.Stop();
        GameObject go = Instantiate(ResourcesManager.Instance.AdPopupBoxPrefab, transform.root, false);
        go.GetComponent<UIPopupBoxAd>().Price = 5;
        // The popup is told to disable both this gift and itself; OnCloseBox then destroys the
        // gift.
        go.GetComponent<UIPopupBoxAd>().BeDisabledObjs.Add(gameObject);
        go.GetComponent<UIPopupBoxAd>().BeDisabledObjs.Add(go);
        go.GetComponent<UIPopupBoxAd>().OnCloseBox = OnCloseBox;
    }

    private void OnCloseBox()
    {
        // Unity's overloaded null check treats an already destroyed object as null.
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }
}

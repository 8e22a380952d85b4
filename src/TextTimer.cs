/*
 * Shows a minutes:seconds countdown in a UI Text, measured from a start time stored in PlayerPrefs
 * under "CoinGiftTimerSpawnTime" against a fixed 59-minute span. InitTimer runs on enable and
 * again whenever the app regains focus, recomputing the time left from the UTC clock. If the time
 * left is within 0–59 minutes, it raises OnStartTime and starts a single Countdown coroutine;
 * otherwise it raises OnTimeOut. Countdown ticks the shared timerMin and timerSec once a second
 * and raises OnTimeOut one second after reaching 00:00. The isTiming flag stops a second coroutine
 * from starting while one is running.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TextTimer : MonoBehaviour
{
    public OnStartTimeEvent OnStartTime;
    public OnTimeOutEvent OnTimeOut;

    private Text timerText;
    private System.DateTime spawnTime;
    private System.DateTime nowTime;
    private System.TimeSpan surviveSpan;
    //结束时间
    private System.TimeSpan endSpan;

    private string timerMinStr, timerSecStr;
    private int timerMin, timerSec;
    private bool isTiming;

    private void Awake()
    {
        timerText = GetComponent<Text>();
        endSpan = new System.TimeSpan(00, 59,00);
    }

    private void OnEnable()
    {
        InitTimer();
    }

    private void OnDisable()
    {
        isTiming = false;
    }

    private void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            InitTimer();
        }
    }

    private void InitTimer()
    {
        nowTime = System.DateTime.UtcNow;
        // With no stored time, the default is 59 minutes ago, so the time left works out to zero:
        // the text shows 00:00 and the timeout fires after one second.
        spawnTime = System.DateTime.Parse(PlayerPrefs.GetString("CoinGiftTimerSpawnTime", nowTime.AddMinutes(-59).ToString()));
        // Time left is the 59-minute span minus the time since the start. For example, a start 10
        // minutes ago leaves 49:00.
        surviveSpan = endSpan - (nowTime - spawnTime);
        // The value is negative once more than 59 minutes have passed. It is above 59 only when
        // the stored start lies in the future.
        if (surviveSpan.TotalMinutes >= 0 && surviveSpan.TotalMinutes <= 59)
        {
            // Minutes drops any hours part, which is safe here because the range check caps the
            // span at 59 minutes.
            timerMin = surviveSpan.Minutes;
            timerSec = surviveSpan.Seconds;

            timerMinStr = surviveSpan.Minutes.ToString("00");
            timerSecStr = surviveSpan.Seconds.ToString("00");
            timerText.text = string.Format("{0}:{1}", timerMinStr, timerSecStr);
            // On a refocus while a countdown is running, only the shared fields are resynced, and
            // the running coroutine continues from the new values.
            if (!isTiming)
            {
                isTiming = true;
                StartCoroutine(Countdown());
            }

            OnTimerStartTime();
        }
        else
        {
            // A countdown still running from before the app lost focus is stopped, so it does not
            // fire the timeout a second time.
            StopAllCoroutines();
            OnTimerTimeOut();
        }
    }

    private IEnumerator Countdown()
    {
        while (timerSec != 0 || timerMin != 0)
        {
            yield return new WaitForSeconds(1f);
            timerSec--;
            // Borrows a minute when seconds go below zero. For example, 03:00 becomes 02:59.
            if (timerSec < 0)
            {
                timerMin--;
                timerSec = 59;
            }
            timerMinStr = timerMin.ToString("00");
            timerSecStr = timerSec.ToString("00");
            timerText.text = string.Format("{0}:{1}", timerMinStr, timerSecStr);
        }
        // The extra wait keeps 00:00 on screen for one second before the timeout fires.
        yield return new WaitForSeconds(1f);
        OnTimerTimeOut();
    }

    private void OnTimerStartTime()
    {
        if (OnStartTime != null)
        {
            OnStartTime.Invoke();
        }
    }

    private void OnTimerTimeOut()
    {
        // Clearing the flag lets the next InitTimer start a new coroutine.
        isTiming = false;
        if (OnTimeOut != null)
        {
            OnTimeOut.Invoke();
        }
    }

    [System.Serializable]
    public class OnStartTimeEvent : UnityEvent { }

    [System.Serializable]
    public class OnTimeOutEvent : UnityEvent { }
}

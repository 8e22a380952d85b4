using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down the gacha's free spin from the stored touch timer spawn time; at zero the spin is
/// free again and the timer hides itself.
/// </summary>
public class TouchTimer : MonoBehaviour
{
    public Sprite FreeTouchSpr;

    /// <summary>
    /// Time between two free spins.
    /// </summary>
    private const int FreeSpanMinutes = 10;

    private Text timerText;
    // This object sits under the touch button, which sits under the gacha panel.
    private UIGacha uiGacha;
    private System.DateTime spawnTime;
    private System.DateTime nowTime;
    private System.TimeSpan surviveSpan;
    private System.TimeSpan endSpan;

    private int timerMin, timerSec;
    private bool isTiming;

    private void Awake()
    {
        timerText = GetComponent<Text>();
        uiGacha = transform.parent.parent.GetComponent<UIGacha>();
        endSpan = new System.TimeSpan(0, FreeSpanMinutes, 0);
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
            // Recomputes on refocus because the coroutine does not advance while the app is paused.
            InitTimer();
        }
    }

    private void InitTimer()
    {
        nowTime = System.DateTime.UtcNow;
        // With no stored time the span has already passed, so the spin is free at once.
        spawnTime = System.DateTime.Parse(PlayerPrefs.GetString("TouchTimerSpawnTime", nowTime.AddMinutes(-FreeSpanMinutes).ToString()));
        surviveSpan = endSpan - (nowTime - spawnTime);
        // A span outside 0 to FreeSpanMinutes, such as a clock moved back, counts as timed out.
        if (surviveSpan.TotalMinutes >= 0 && surviveSpan.TotalMinutes <= FreeSpanMinutes)
        {
            timerMin = surviveSpan.Minutes;
            timerSec = surviveSpan.Seconds;
            ShowTime();
            if (!isTiming)
            {
                isTiming = true;
                StartCoroutine(Countdown());
            }
        }
        else
        {
            OnTimerTimeOut();
        }
    }

    private IEnumerator Countdown()
    {
        while (timerSec != 0 || timerMin != 0)
        {
            yield return new WaitForSeconds(1f);
            timerSec--;
            if (timerSec < 0)
            {
                timerMin--;
                timerSec = 59;
            }
            ShowTime();
        }
        // The extra second lets 00:00 show before the timeout.
        yield return new WaitForSeconds(1f);
        OnTimerTimeOut();
    }

    private void ShowTime()
    {
        timerText.text = string.Format("{0}:{1}", timerMin.ToString("00"), timerSec.ToString("00"));
    }

    private void OnTimerTimeOut()
    {
        isTiming = false;
        uiGacha.IsTimerFree = true;
        uiGacha.TouchButton.GetComponent<Image>().sprite = FreeTouchSpr;
        gameObject.SetActive(false);
    }
}

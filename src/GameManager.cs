/*
 * Derives sign-in and first-time flags from DataManager's user data and from PlayerPrefs, and
 * decides from UIController's panels whether a coin gift may appear. Every flag is computed on
 * each read, and reading IsCompleteSign can also advance the sign-in round.
 */
using System;
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
    public bool HasSigned//今天是否已经签过到
    {
        get
        {
            // A user with no sign days and no rounds has never signed in, so no saved date is
            // consulted.
            if (DataManager.Instance.DataUser.SignDays == 0 && DataManager.Instance.DataUser.SignRound == 0)
                return false;
            // With no stored SignDate the default is the current time, giving a zero span and so
            // true.
            TimeSpan timeSpan = DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("SignDate", DateTime.Now.ToString()));
            // SignDate holds only the day (UISigninPanel writes the short date, read as midnight),
            // so a whole 24-hour span from it means a later calendar day.
            if (timeSpan.Days > 0)
                return false;
            return true;
        }
    }

    public bool IsCompleteSign//是否已经签到完15天
    {
        get
        {
            // Reading this getter changes user data: at 15 or more days the count resets to 0 and
            // the round rises, e.g. SignDays 15 and SignRound 0 become 0 and 1, so it returns
            // true; the change is not saved here.
            if (DataManager.Instance.DataUser.SignDays >= 15)
            {
                DataManager.Instance.DataUser.SignDays = 0;
                DataManager.Instance.DataUser.SignRound++;
            }

            if (DataManager.Instance.DataUser.SignRound > 0)
                return true;
            return false;
        }
    }

    public bool IsFirstScreenshot//是否第一次截图
    {
        get
        {
            return PlayerPrefs.GetInt("NextScreenshot", 0) == 0;
        }
    }

    public bool IsFirstGachaTime//是否第一次抽卡
    {
        get
        {
            return PlayerPrefs.GetInt("NextGachaTime", 0) == 0;
        }
    }

    public bool IsFirstRun//是否第一次运行APP
    {
        get
        {
            // HasKey is tested, so any stored value, even 0, ends the first run.
            return !PlayerPrefs.HasKey("NextRun");
        }
    }

    public bool IsFirstUIGameCoinGift//是否第一次出现UIGame页面的广告
    {
        get
        {
            return PlayerPrefs.GetInt("NextUIGameCoinGift", 0) == 0;
        }
    }

    public bool CanDisplayGift//能否显示金币
    {
        get
        {
            // GiftManager checks this before spawning, so no gift appears in full-screen mode or
            // while the sign or guide panel is active.
            return !(UIController.Instance.IsFullScreenMode ||
                UIController.Instance.SignPanel.activeSelf ||
                UIController.Instance.GuidePanel.activeSelf);
        }
    }
}

/*
 * Static helpers that read the active toggle of a group, AES-encrypt or decrypt strings to and
 * from Base64 text, and show a rewarded ad with one of three callback shapes. Both AES methods use
 * the same fixed key and IV, so only text from AesEncrypt decrypts, and DataManager relies on this
 * for its user data file. Each RequestAd overload shows the ad only when one is loaded; otherwise
 * it asks AdManager to load one and keeps no callback.
 */
using GoogleMobileAds.Api;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Misc
{
    public static Toggle GetActiveToggleFromGroup(ToggleGroup group)
    {
        var toggles = group.ActiveToggles();
        foreach(var t in toggles)//第一个就是唯一的开启toggle
        {
            return t;
        }
        // Returns null when no toggle in the group is on.
        return null;
    }
    /// <summary>
    /// Key and IV are used as their UTF-8 bytes, so the key must encode to 16, 24 or 32 bytes and
    /// the IV to 16 bytes.
    /// </summary>
    static string key = "YOUR_AES_KEY_16B";
    static string iv = "YOUR_AES_IV_16BY";
    /// <summary>
    /// aes加密
    /// </summary>
    /// <param name="plainText">待加密的字符串</param>
    public static string AesEncrypt(string plainText)
    {
        byte[] encrypted;
        using (AesManaged aesAlg = new AesManaged())
        {
            aesAlg.Key = Encoding.UTF8.GetBytes(key);
            aesAlg.IV = Encoding.UTF8.GetBytes(iv);
            // AesManaged defaults to CBC with PKCS7 padding, so output grows to the next full
            // 16-byte block, e.g. 20 bytes of UTF-8 become 32, and exactly 16 also become 32.
            var encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);
            using (MemoryStream msEncrypt = new MemoryStream())
            {
                using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                {
                    using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                    {
                        swEncrypt.Write(plainText);
                    }
                    // ToArray runs only after the writer's using block has disposed the writer and
                    // CryptoStream, which writes the final padded block; MemoryStream.ToArray
                    // still works on the closed stream.
                    encrypted = msEncrypt.ToArray();
                }
            }
        }
        Debug.Log("aes encrypt");
        // Base64 turns the bytes into text that File.WriteAllText can store.
        return Convert.ToBase64String(encrypted);
    }

    /// <summary>
    /// aes解密
    /// </summary>
    /// <param name="cipherText">待解密的字符串</param>
    public static string AesDecrypt(string cipherText)
    {
        string plainText = null;
        using (AesManaged aesAlg = new AesManaged())
        {
            aesAlg.Key = Encoding.UTF8.GetBytes(key);
            aesAlg.IV = Encoding.UTF8.GetBytes(iv);
            var decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);
            // FromBase64String throws on text that is not Base64, and a wrong key or altered bytes
            // usually fail at padding removal with a CryptographicException.
            using (MemoryStream msDecrypt = new MemoryStream(Convert.FromBase64String(cipherText)))
            {
                using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                {
                    using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                    {
                        // StreamReader decodes UTF-8 by default, matching StreamWriter's default
                        // encoding in AesEncrypt.
                        plainText = srDecrypt.ReadToEnd();
                    }
                }
            }
        }
        Debug.Log("aes decrypt");
        return plainText;
    }

    public static void RequestAd(UnityAction action)
    {
        // The callback is stored on AdManager only when an ad is ready; in the other branch it is
        // dropped, so the caller must ask again once an ad has loaded.
        RewardedAd rewardedAd = AdManager.Instance.RewardedAd;
        if (rewardedAd.IsLoaded())
        {
            AdManager.Instance.ActionCallback = action;
            rewardedAd.Show();
        }
        else
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // The toast is shown only on Android, where JcManager's handles are set.
                JcManager.Instance.JcUtils.CallStatic("showToast", JcManager.Instance.U3dActivity, "Loading . . .", 0);
            }
            // A new load is skipped while AdManager reports one already being requested.
            if (!AdManager.Instance.IsRequesting)
            {
                AdManager.Instance.RequestRewardAd();
            }
        }
    }
    public static void RequestAd(UnityAction<int> action, int value)
    {
        RewardedAd rewardedAd = AdManager.Instance.RewardedAd;
        if (rewardedAd.IsLoaded())
        {
            // RewardValue and the callback are set before Show so they are already in place while
            // the ad runs.
            AdManager.Instance.RewardValue = value;
            AdManager.Instance.GachaCoinCallback = action;
            rewardedAd.Show();
        }
        else
        {
            if(Application.platform == RuntimePlatform.Android)
            {
                JcManager.Instance.JcUtils.CallStatic("showToast", JcManager.Instance.U3dActivity, "Loading . . .", 0);
            }
            if (!AdManager.Instance.IsRequesting)
            {
                AdManager.Instance.RequestRewardAd();
            }
        }
    }
    public static void RequestAd(UnityAction<int,List<GameObject>> action, int value, List<GameObject> goList)
    {
        RewardedAd rewardedAd = AdManager.Instance.RewardedAd;
        if (rewardedAd.IsLoaded())
        {
            AdManager.Instance.RewardValue = value;
            // Same flow as above, also handing the object list to AdManager as BeDisabledObjList.
            AdManager.Instance.BeDisabledObjList = goList;
            AdManager.Instance.CoinGiftCallback = action;
            rewardedAd.Show();
        }
        else
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                JcManager.Instance.JcUtils.CallStatic("showToast", JcManager.Instance.U3dActivity, "Loading . . .", 0);
            }
            if (!AdManager.Instance.IsRequesting)
            {
                AdManager.Instance.RequestRewardAd();
            }
        }
    }
}

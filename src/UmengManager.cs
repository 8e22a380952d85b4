/*
 * Starts Umeng analytics with an app key and a channel chosen from the package that installed the
 * app, and forwards pause, resume and quit to it. The object survives scene loads and exposes
 * Instance from Awake. Start also fills an event-name array for item clicks and a table from
 * two-digit prop category codes to readable names, the same codes used as keys in
 * DataManager.Category_ListDic.
 */
using System.Collections.Generic;
using UnityEngine;

public class UmengManager : MonoBehaviour
{
    public static UmengManager Instance;
    public string[] FirItemFrequencyEvent;
    private string appKey, channelId;
    public Dictionary<string, string> AnalysisDataDic = new Dictionary<string, string>();

    private void Awake()
    {
        Instance = this;  //这是游戏中唯一的umengmanager，它将贯穿游戏周期
        DontDestroyOnLoad(transform.gameObject);
    }
    private void Start()
    {
        InitKeyId();
        Umeng.Analytics.StartWithAppKeyAndChannelId(appKey, channelId);
        Umeng.Analytics.SetLogEnabled(false);

        FirItemFrequencyEvent = new string[]
            {
                "Clicks_FaceItem",
                "Clicks_HairItem",
                "Clicks_ClothesItem",
                "Clicks_OrnamentItem",
                "Clicks_DecorationItem"
            };
        CreateAnalysisDataDic();
    }

    private void InitKeyId()
    {
        appKey = "YOUR_UMENG_APP_KEY";
        // installerName gives the installing package; null or any package not listed falls to the
        // default channel, as a switch on a null string takes default.
        switch (Application.installerName)
        {
            case "com.wandoujia.phoenix2":
                channelId = "WanDouJia";
                break;
            case "com.miui.packageinstaller":
                channelId = "XiaoMi";
                break;
            case "com.pp.assistant":
                channelId = "PPAssistant";
                break;
            case "com.mobile.indiapp":
                channelId = "9App";
                break;
            case "com.qooapp.qoohelper":
                channelId = "QooApp";
                break;
            case "com.byfen.market":
                channelId = "ByFen";
                break;
            default:
                channelId = "Google Play";
                break;
        }
    }

    /// <summary>
    /// The first digit groups codes by area, 0 face, 1 hair, 2 clothes, 3 ornaments, 4 decorations,
    /// and the second picks the slot, e.g. "32" is ornament_neck; indexer assignment replaces an
    /// existing value instead of throwing.
    /// </summary>
    private void CreateAnalysisDataDic()
    {
        AnalysisDataDic["00"] = "face_skin";
        AnalysisDataDic["01"] = "face_brow";
        AnalysisDataDic["02"] = "face_eye";
        AnalysisDataDic["03"] = "face_mouth";
        AnalysisDataDic["04"] = "face_fdecoration";
        AnalysisDataDic["05"] = "face_cheek";
        AnalysisDataDic["06"] = "face_glasses";

        AnalysisDataDic["10"] = "hair_bangs";
        AnalysisDataDic["11"] = "hair_back";
        AnalysisDataDic["12"] = "hair_other";

        AnalysisDataDic["20"] = "clothes_upper";
        AnalysisDataDic["21"] = "clothes_lower";
        AnalysisDataDic["22"] = "clothes_pants";
        AnalysisDataDic["23"] = "clothes_dress";
        AnalysisDataDic["24"] = "clothes_outer";
        AnalysisDataDic["25"] = "clothes_socks";
        AnalysisDataDic["26"] = "clothes_shoes";

        AnalysisDataDic["30"] = "ornament_ear";
        AnalysisDataDic["31"] = "ornament_head";
        AnalysisDataDic["32"] = "ornament_neck";
        AnalysisDataDic["33"] = "ornament_hand";
        AnalysisDataDic["34"] = "ornament_monster";
        AnalysisDataDic["35"] = "ornament_tail";

        AnalysisDataDic["40"] = "decoration_animal";
        AnalysisDataDic["41"] = "decoration_goods";
        AnalysisDataDic["42"] = "decoration_foods";
        AnalysisDataDic["43"] = "decoration_box";
        AnalysisDataDic["44"] = "decoration_letter";
        AnalysisDataDic["45"] = "decoration_background";
    }

    private void OnApplicationPause(bool isPause)
    {
        // Analytics session timing follows the app's pause state, and onKillProcess ends the
        // session when the app quits.
        if (isPause)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume();
        }
    }

    private void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }

}

/*
 * Loads the bundled JSON tables at startup and keeps the player's state in files under the
 * persistent data path, seeding each file from a bundled resource the first time it is missing.
 * Awake sets the static Instance, builds the file paths and parses the read-only tables, then runs
 * InitializeData and CreateDic in that order. User data is stored AES-encrypted through Misc,
 * while unlock state, the last template and the template library are plain JSON. AddUserProp and
 * AddPurchasedItem change memory only; UnlockItem and the Save methods write to disk.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.Events;

public class DataManager : MonoBehaviour
{
    public static DataManager Instance;

    public TemplateLibrary DataTemplateLibrary;

    public Template InitialTemplate, LateTemplate;

    public User DataUser;
    public JsonPropData jsonPropData;

    public Items DataItem;

    public Props DataProps;

    public Lumps DataLumps;

    public SignItems DataSignItems;

    public PropPacks DataPropPacks;

    public Unlocked DataUnlocked;

    #region prop cate dic data map

    /// <summary>
    /// Maps a two-digit category code to its list in DataProps; the same codes name analytics
    /// categories in UmengManager, e.g. "01" is face_brow there.
    /// </summary>
    public Dictionary<string, List<UnitModel>> Category_ListDic = new Dictionary<string, List<UnitModel>>();

    #endregion prop cate dic data map

    [HideInInspector]
    public string UnlockedPath, LateTemplatePath, TemplateLibraryPath, PicDir, DataDir, UserDataPath;

    // Media client uri
    public const string FbClientUri = "fb://group/100000000000001";

    public const string FbBrowserUri = "https://www.facebook.com/groups/100000000000001";
    public const string TwitterClientUri = "twitter://user?screen_name=SampleStudioNews";
    public const string TwitterBrowserUri = "https://twitter.com/SampleStudioNews";

    private string templateStr;

    private void Awake()
    {
        // Instance is assigned first so the later Awake steps and other scripts can reach this
        // object through the static field.
        Instance = this;
        DataDir = Application.persistentDataPath + "/Data";
        PicDir = Application.persistentDataPath + "/TemplatePics";
        UnlockedPath = Application.persistentDataPath + "/Unlocked.json";
        LateTemplatePath = Application.persistentDataPath + "/LateTemplate.json";
        TemplateLibraryPath = Application.persistentDataPath + "/TemplateLibrary.json";
        // The user data file lives in the Data subfolder, which InitializeData creates before its
        // first write.
        UserDataPath = Application.persistentDataPath + "/Data/vbtufbse.aj";

        // templateStr is kept in a field because InitializeData reuses it to seed LateTemplate
        // when LateTemplate.json is missing, so this load must come before InitializeData.
        templateStr = Resources.Load<TextAsset>("Data/InitialTemplate").text;
        InitialTemplate = JsonMapper.ToObject<Template>(templateStr);
        jsonPropData = JsonMapper.ToObject<JsonPropData>(Resources.Load<TextAsset>("Data/Summary").text);
        DataItem = JsonMapper.ToObject<Items>(Resources.Load<TextAsset>("Data/Items").text);
        DataProps = JsonMapper.ToObject<Props>(Resources.Load<TextAsset>("Data/Props").text);
        DataLumps = JsonMapper.ToObject<Lumps>(Resources.Load<TextAsset>("Data/Lumps").text);
        DataSignItems = JsonMapper.ToObject<SignItems>(Resources.Load<TextAsset>("Data/SignItems").text);
        DataPropPacks = JsonMapper.ToObject<PropPacks>(Resources.Load<TextAsset>("Data/PropPacks").text);

        InitializeData();

        // CreateDic reads DataProps, which is parsed above.
        CreateDic();
    }

    private void InitializeData()
    {
        #region unlocked state file

        // The first three blocks share one pattern: read the saved file if present, otherwise
        // parse the bundled default and write its raw text to disk, so the next launch takes the
        // file branch.
        if (File.Exists(UnlockedPath))
        {
            DataUnlocked = JsonMapper.ToObject<Unlocked>(File.ReadAllText(UnlockedPath));
        }
        else
        {
            string txt = Resources.Load<TextAsset>("Data/Unlocked").text;
            DataUnlocked = JsonMapper.ToObject<Unlocked>(txt);
            File.WriteAllText(UnlockedPath, txt);
        }

        #endregion unlocked state file

        #region late template

        if (File.Exists(LateTemplatePath))
        {
            LateTemplate = JsonMapper.ToObject<Template>(File.ReadAllText(LateTemplatePath));
        }
        else
        {
            // On a first run LateTemplate is a separate parse of the same text as InitialTemplate,
            // so the two are distinct objects.
            LateTemplate = JsonMapper.ToObject<Template>(templateStr);
            File.WriteAllText(LateTemplatePath, templateStr);
        }

        #endregion late template

        #region template library

        if (File.Exists(TemplateLibraryPath))
        {
            DataTemplateLibrary = JsonMapper.ToObject<TemplateLibrary>(File.ReadAllText(TemplateLibraryPath));
        }
        else
        {
            string txt = Resources.Load<TextAsset>("Data/TemplateLibrary").text;
            DataTemplateLibrary = JsonMapper.ToObject<TemplateLibrary>(txt);
            File.WriteAllText(TemplateLibraryPath, txt);
        }

        #endregion template library

        #region use info file

        // User data is seeded whenever the file is missing, also when the Data directory is left
        // from an interrupted first run.
        if (File.Exists(UserDataPath))
        {
            var cipher = File.ReadAllText(UserDataPath);
            // The file holds Base64 AES ciphertext written by Misc.AesEncrypt, which must be
            // decrypted before JSON parsing.
            DataUser = JsonMapper.ToObject<User>(Misc.AesDecrypt(cipher));
        }
        else
        {
            Directory.CreateDirectory(DataDir);
            string jsonStr = Resources.Load<TextAsset>("Data/User").text;
            DataUser = JsonMapper.ToObject<User>(jsonStr);
            // The default JSON is encrypted before writing so that the read branch above can
            // decrypt it at the next launch.
            File.WriteAllText(UserDataPath, Misc.AesEncrypt(jsonStr));
        }

        #endregion use info file

        #region initialize TemplatePics file

        // Runs only when the TemplatePics directory does not exist; if it exists, even with images
        // missing, nothing is copied.
        if (!Directory.Exists(PicDir))
        {
            Directory.CreateDirectory(PicDir);

            // WWW is used because the streaming assets folder can sit inside the app package on
            // Android, where File APIs cannot open it; the loop polls isDone until the load
            // finishes.
            using (var www = new WWW(Application.streamingAssetsPath + "/TemplatePic.png"))
            {
                while (true)
                {
                    if (www.isDone)
                    {
                        // The one bundled image fills ten slots, TemplatePic0.png through
                        // TemplatePic9.png.
                        for (int i = 0; i < 10; i++)
                        {
                            File.WriteAllBytes(PicDir + "/TemplatePic" + i + ".png", www.bytes);
                        }
                        break;
                    }
                }
            }
        }

        #endregion initialize TemplatePics file
    }

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so this must run only once, and Awake is its
    /// caller; codes with no entry here, such as "00" or "02", are not in the map.
    /// </summary>
    private void CreateDic()
    {
        Category_ListDic.Add("01", DataProps.BrowList);
        Category_ListDic.Add("03", DataProps.MouthList);
        Category_ListDic.Add("04", DataProps.FDecorationList);
        Category_ListDic.Add("05", DataProps.CheekList);
        Category_ListDic.Add("06", DataProps.GlassesList);
        Category_ListDic.Add("25", DataProps.SocksList);
        Category_ListDic.Add("26", DataProps.ShoesList);
        Category_ListDic.Add("30", DataProps.EarList);
        Category_ListDic.Add("31", DataProps.HeadList);
        Category_ListDic.Add("32", DataProps.NeckList);
        Category_ListDic.Add("33", DataProps.HandList);
        Category_ListDic.Add("34", DataProps.MonsterList);
        Category_ListDic.Add("35", DataProps.TailList);
    }

    /// <summary>
    /// Records a gacha result in DataUser and returns true only when the whole prop was not owned
    /// before; nothing is saved to disk. Each owned list must hold at most one record per Id, since
    /// SingleOrDefault throws on duplicates.
    /// </summary>
    public bool AddUserProp(PropRecord pr)
    {
        bool isNew = false;
        // An Id longer than six characters names a lump whose first six characters are its parent
        // prop Id, e.g. "123456ab" is counted as a lump and also credits prop "123456".
        if (pr.Id.Length > 6)
        {
            string propId = pr.Id.Substring(0, 6);
            PropRecord seekLump = DataUser.OwnedLumpList.Where(l => l.Id == pr.Id).SingleOrDefault();
            if (seekLump == null)
            {
                DataUser.OwnedLumpList.Add(pr);
            }
            else
            {
                // For a lump already owned, only its count rises; the incoming record pr is not
                // stored.
                seekLump.Count++;
            }
            PropRecord seekProp = DataUser.OwnedPropList.Where(p => p.Id == propId).SingleOrDefault();
            if (seekProp == null)
            {
                DataUser.OwnedPropList.Add(new PropRecord(propId, EUnlockType.Gacha));//当抽中的道具为零件时，若没有此部件，给予零件的同时，给予总体道具
                PlayerPrefs.SetInt("late_" + propId, 1);
                isNew = true;
            }
            else
            {
                isNew = false;
                seekProp.Count++;
            }
        }
        else
        {
            // An Id of six characters or fewer is a whole prop, and pr itself is added with its
            // own fields.
            PropRecord seekProp = DataUser.OwnedPropList.Where(p => p.Id == pr.Id).SingleOrDefault();
            if (seekProp == null)
            {
                DataUser.OwnedPropList.Add(pr);
                PlayerPrefs.SetInt("late_" + pr.Id, 1);
                isNew = true;
            }
            else
            {
                isNew = false;
                seekProp.Count++;
            }
        }
        return isNew;
    }

    /// <summary>
    /// Keeps TransactionHistory free of duplicate ids; like AddUserProp it changes memory only.
    /// </summary>
    public void AddPurchasedItem(string id)
    {
        if (DataUser.TransactionHistory.Contains(id))
            return;
        DataUser.TransactionHistory.Add(id);
    }

    /// <summary>
    /// Serializes to JSON, encrypts with Misc.AesEncrypt and overwrites savePath; such files must
    /// be read back through Misc.AesDecrypt, as InitializeData does for UserDataPath.
    /// </summary>
    public void SaveObjectToCipherText(object obj, string savePath)
    {
        string txt = JsonMapper.ToJson(obj);
        File.WriteAllText(savePath, Misc.AesEncrypt(txt));
    }

    /// <summary>
    /// Writes to TemplateLibraryPath, in plain JSON rather than ciphertext.
    /// </summary>
    public void SaveTemplateLibrary()
    {
        File.WriteAllText(TemplateLibraryPath, JsonMapper.ToJson(DataTemplateLibrary));
    }

    /// <summary>
    /// Overwrites the file InitializeData reads into LateTemplate at the next launch; the
    /// LateTemplate field itself is not changed here.
    /// </summary>
    public void SaveLateTemplate(Template template)
    {
        print("Save late template.");
        File.WriteAllText(LateTemplatePath, JsonMapper.ToJson(template));
    }

    /// <summary>
    /// Runs the callback first, then appends id and rewrites the whole unlock file; Add does not
    /// check for an id already listed, so a repeat call stores it twice.
    /// </summary>
    public void UnlockItem(string id, UnityAction action)
    {
        action?.Invoke();
        DataUnlocked.UnlockedVideoItemList.Add(id);
        File.WriteAllText(UnlockedPath, JsonMapper.ToJson(DataUnlocked));
    }
}

/*
 * Loads one language's text table from Resources at Awake and answers lookups by key. The table is
 * a text asset named after the SystemLanguage value, e.g. MultiLang/English, with one key=value
 * pair per line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocialManager : Singleton<LocialManager>
{
    public SystemLanguage Language;
    private Dictionary<string, string> langDic = new Dictionary<string, string>();

    private void Awake()
    {
        ReadLangFile(Language.ToString());
    }

    /// <summary>
    /// 获取本地化之后的文字
    /// </summary>
    /// <param name="key">文本代号</param>
    /// <returns>本地化之后的文字</returns>
    public string GetLocialLang(string key)
    {
        string value;
        // TryGetValue leaves value null for an absent key, so callers get null rather than an
        // exception.
        langDic.TryGetValue(key, out value);
        return value;
    }

    /// <summary>
    /// 读取本地化文件
    /// </summary>
    /// <param name="lang">语言参数</param>
    public void ReadLangFile(string lang)
    {
        print("MultiLang/" + lang);
        string result = Resources.Load<TextAsset>("MultiLang/" + lang).text;
        string[] lineArray = result.Split('\n');
        foreach (var item in lineArray)
        {
            // Blank lines and lines starting with # are skipped; any other line needs an '=' or
            // pair[1] is out of range.
            if (string.IsNullOrWhiteSpace(item) || item.StartsWith("#"))
                continue;
            // Only the first '=' splits, so "title=a=b" gives key "title" and value "a=b".
            string[] pair = item.Split('=', 2);
            // Add throws on a key already present, including one from an earlier call, since
            // langDic is never cleared.
            langDic.Add(pair[0], pair[1]);
        }
    }
}

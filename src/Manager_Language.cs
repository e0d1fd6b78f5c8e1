/*
 * Maps text keys to translated strings loaded from CSV tables. The first InitLanguage call reads
 * the language settings table and a translation table through ResourceType.None. Later calls use
 * LoadGameLanguageTranslateConfig, which reads from ConfigData/ and names only the two Chinese
 * variants. Each language's table is cached in mLanguages and the active one in mLanguageText.
 * ConvertText needs that to be set, and falls back to returning the key itself when no translation
 * exists.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Manager_Language
{

    /// <summary>
    /// 设置语言 
    /// </summary>
    public LanguageType languageType = LanguageType.SimplifiedChinese;
    /// <summary>
    /// Keyed by the CSV language column; lookups use languageType.ToString(), so those values must
    /// match the enum names.
    /// </summary>
    Dictionary<string, LanguageSettingConfig> mLanguageSettingData;
    /// <summary>
    /// Language name to (key to text); ClearLanguage empties it so the next load reads the CSV
    /// again.
    /// </summary>
    private Dictionary<string, Dictionary<string, string>> mLanguages;
    private Dictionary<string, string> mLanguageText;


    /// <summary>
    /// The active language's shortName column value.
    /// </summary>
    public string languageEnd;

    public Manager_Language()
    {
        mLanguageSettingData = new Dictionary<string, LanguageSettingConfig>();
        mLanguages = new Dictionary<string, Dictionary<string, string>>();
    }
    public void InitLanguage(LanguageType type)
    {
        languageType = type;
        // An empty settings table marks the first call, which uses the simpler loader and returns
        // early.
        if (mLanguageSettingData.Count == 0)
        {
            LoadLanguageSettingConfig();
            LanguageTranslateConfig(languageType.ToString());
            return;
        }
        LoadGameLanguageTranslateConfig();
    }

    /// <summary>
    /// 加载语言设置
    /// </summary>
    private void LoadLanguageSettingConfig()
    {
        List<Dictionary<string, object>> mDataList = CSVReader.Read(Game.Resource.LoadText(ResourceType.None, "", "LanguageSettingConfig"));

        for (int i = 0; i < mDataList.Count; i++)
        {
            Dictionary<string, object> mData = mDataList[i];
            LanguageSettingConfig data = new LanguageSettingConfig();
            // These casts unbox exactly, so the CSV reader must yield an int for ID and strings
            // for the other columns.
            data.ID = (int)mData["ID"];
            data.language = (string)mData["language"];
            data.TTFName = (string)mData["TTFName"];
            data.altasName = (string)mData["altasName"];
            data.abbreviatio = (string)mData["shortName"];

            // Add throws if two rows share a language name.
            mLanguageSettingData.Add(data.language, data);
        }
    }
 
    public void ClearLanguage()
    {
        Debug.Log("ClearLanguage");
        mLanguages.Clear();
    }

    /// <summary>
    /// 加载游戏语言翻译
    /// </summary>
    public void LoadGameLanguageTranslateConfig()
    {
        Debug.Log("LoadGameLanguageTranslateConfig");
        string languageName = "";
        //根据选择的语言模式，设置加载的不同词库
        switch (languageType)
        {
            case LanguageType.SimplifiedChinese:
                languageName = "SimplifiedChinese";
                break;
            case LanguageType.TraditionnalChinese:
                languageName = "TraditionnalChinese";
                break;
            case LanguageType.Default:
                break;
            case LanguageType.Japanese:
                break;
            case LanguageType.Korean:
                break;
            default:
                break;
        }
        // Other language types leave languageName empty and load nothing, so the lookups below
        // succeed only if that language is already cached under its enum name.
        if (languageName != "" && !mLanguages.ContainsKey(languageName))
        {

            mLanguages.Add(languageName, new Dictionary<string, string>());
            List<Dictionary<string, object>> mLanguageData = CSVReader.Read(Game.Resource.LoadText(ResourceType.Config, "ConfigData/", "LanguageTranslateConfig"));
            for (int i = 0; i < mLanguageData.Count; i++)
            {
                Dictionary<string, object> mData = mLanguageData[i];
                // For a duplicate key the first row wins and the repeated key is logged.
                if (!mLanguages[languageName].ContainsKey(mData["index"].ToString()))
                {
                    mLanguages[languageName].Add(mData["index"].ToString(), mData[languageName].ToString());
                }
                else
                {
                    Debug.Log("索引重复： " + mData["index"].ToString());
                }

            }

        }

        languageEnd = mLanguageSettingData[languageType.ToString()].abbreviatio;
        mLanguageText = mLanguages[languageType.ToString()];

        Debug.Log("多国语言索引数量(完整)：" + mLanguageText.Count);
    }
    /// <summary>
    /// 加载语言翻译
    /// </summary>
    private void LanguageTranslateConfig(string languageName)
    {
        // Loads a table at most once per language; duplicate keys are skipped silently, keeping
        // the first.
        if (!mLanguages.ContainsKey(languageName))
        { 
            mLanguages.Add(languageName, new Dictionary<string, string>());
            List<Dictionary<string, object>> mLanguageData = CSVReader.Read(Game.Resource.LoadText(ResourceType.None,"", "LanguageTranslateConfig"));
            for (int i = 0; i < mLanguageData.Count; i++)
            {
                Dictionary<string, object> mData = mLanguageData[i];
                if (!mLanguages[languageName].ContainsKey(mData["index"].ToString()))
                {
                    // Each row needs a column named exactly like the language, e.g.
                    // "SimplifiedChinese".
                    mLanguages[languageName].Add(mData["index"].ToString(), mData[languageName].ToString());
                }
            }            
        }
        languageEnd = mLanguageSettingData[languageType.ToString()].abbreviatio;
        mLanguageText = mLanguages[languageType.ToString()];

        Debug.Log("多国语言索引数量(简单)：" + mLanguages[languageName].Count);
    }
    /// <summary>
    /// 语言转换
    /// </summary>
    public Text ConvertText(Text txt, string textString)
    { 
        if (mLanguageText.ContainsKey(textString))
        {      
            string str = mLanguageText[textString];
            // "{/n}" markers become real line breaks, so "A{/n}B" shows on two lines.
            if (str.Contains("{/n}"))
            {
                str = str.Replace("{/n}", "\n");
            }
            txt.text = str;
            return txt;
        }
        else
        {
            // An untranslated key is shown as-is.
            txt.text = textString;
            return txt;
        }
    }

    /// <summary>
    /// 语言转换
    /// </summary>
    public string ConvertText(string textString)
    {
        if (mLanguageText.ContainsKey(textString))
        {
            string str = mLanguageText[textString];
            if (str.Contains("{/n}"))
            {
                str = str.Replace("{/n}", "\n");
            }
            return str;
        }
        else
        {
            return textString;
        }
    }

    List<string> tempStringList = new List<string>();
    public string StringLoadValue(string message, List<string> values)
    {
        this.tempStringList.Clear();
        // values[i] is appended after piece i. "Get {%n} gold" with ["5"] gives "Get 5 gold", and
        // a message with k markers uses up to k+1 values, the last landing after the final piece.
        string[] strArray = message.Split(new string[] { "{%n}" }, System.StringSplitOptions.None);
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < strArray.Length; i++)
        {
            builder.Append(strArray[i]);
            if (values.Count > i)
            {
                builder.Append(values[i]);
            }
        }
        return builder.ToString();
    }

    public int StringHasEmptyValue(string message)
    {
        // Pieces minus one equals the marker count: "a{%n}b{%n}" splits into 3 pieces, giving 2.
        return message.Split(new string[] { "{%n}" }, System.StringSplitOptions.None).Length - 1;
    }
}

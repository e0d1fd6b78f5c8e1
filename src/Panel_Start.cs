/*
 * Drives the loading screen as a chain of stages. Each stage resets the static Progress and stores
 * the next stage in mFinishCallback. Update copies Progress into the slider and runs that callback
 * once Progress reaches 1. With asset bundles the chain is local file check, update check, config
 * load, login; without them it starts at config loading. LoadAsync loads the listed textures, then
 * the sounds, then the config loader functions, pausing briefly after each and advancing Progress
 * by the share of items done.
 */
using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Start : Panel
{
    public static Panel_Start Instance;

    public Text labelProgress;
    public Slider sliderProgress;
    public Image BG;
    /// <summary>
    /// Shared progress, from 0 to 1. It is static, so it can be set without a reference to the
    /// panel.
    /// </summary>
    public static float Progress;

    Callback mFinishCallback;

    string downloadString = "";

    static List<Callback> mLoadFunction;

    /// <summary>
    /// Per-group counts of finished items. The loops in LoadAsync start from these counts, so items
    /// already loaded are not loaded again.
    /// </summary>
    public int mConfigHasLoaded;
    public int mSoundHasLoaded;
    public int mTextureHasLoaded;

    int totalCount;

    int configListCount;
    List<string> soundList = new List<string> {  "Sound_ZhuCheng.mp3", "Sound_ZhanChang.mp3", "Sound_DianJi.mp3", "Sound_DuanAn.mp3", "Sound_FaBu.mp3",
       "Sound_GuanBi.mp3" ,"Sound_ShouQian.mp3","Sound_ShouLiang.mp3","Sound_ShengChan.mp3"};
    List<string> textureList = new List<string> { "BG_ZhuCheng", "BG_ZhanChang", "BG_ChuangJian" };
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        sliderProgress.interactable = false;

        labelProgress.color = ColorDefine.colorWhiteText;

        if (Main.Instance.useAssetBundle)
        {
            StartCheckLocalABFile();

            Main.Download.CheckLocalABFiles();
        }
        else
        {
            StartLoadConfigData();
        }
    }

    public void ConnectServer()
    {
    }

    //检查本地更新包
    void StartCheckLocalABFile()
    {
        Progress = 0.0f;
        mFinishCallback = StartCheckUpdate;
        Game.Language.ConvertText(labelProgress, Game.Language.ConvertText("JieYaZiYuan") + "...");
    }

    //AB包更新
    void StartCheckUpdate()
    {
        Progress = 0.0f;
        mFinishCallback = StartLoadConfigData;
        Game.Language.ConvertText(labelProgress, Game.Language.ConvertText("JianChaGengXin") + "...");
    }

    public void DownloadResource(int currentIndex, int total)
    {
        // The label prefix is built once and reused. Progress 0.456 prints as 45%.
        if (string.IsNullOrEmpty(downloadString))
        {
            downloadString = Game.Language.ConvertText("XiaZaiZiYuanZhong") + "...";
        }
        labelProgress.text = downloadString + "(" + (int)(Progress * 100) + "%)";
    }

    //读入配置文件

    void StartLoadConfigData()
    {
        Progress = 0.0f;

        // Unused assets are freed before the config and media loading begins.
        Resources.UnloadUnusedAssets();

        System.GC.Collect();

        mFinishCallback = StartLogin;
        Game.Language.ConvertText(labelProgress, Game.Language.ConvertText("ZhengZaiJiaZaiQingDengDai") + "...");
        if (Game.Data.ConfigLoaded)
        {
            // Configs are already loaded, so Progress is set to 1 and the next Update goes
            // straight to StartLogin.
            Progress = 1;
            return;
        }

        mFinishCallback = StartLogin;

        mLoadFunction = Game.Data.LoadConfigAsync();
        configListCount = mLoadFunction.Count;

        // For example, 10 loader functions plus 9 sounds and 3 textures give totalCount 22.
        totalCount = configListCount + soundList.Count + textureList.Count;

        StartCoroutine(LoadAsync());
    }

    void StartThread()
    {
        new Thread(new ThreadStart(LoadInThread)).Start();
    }

    void LoadInThread()
    {

    }


    IEnumerator LoadAsync()
    {
        yield return new WaitForSeconds(0.05f);

        if (mTextureHasLoaded != textureList.Count)
        {
            for (int i = mTextureHasLoaded; i < textureList.Count; i++)
            {
                Game.Resource.LoadSprite(SpriteType.Texture, textureList[i], null);
                // Progress is set before the counter increments, so it counts only earlier items.
                // The second texture with totalCount 22 gives 1/22.
                Progress = (float)mTextureHasLoaded / totalCount;
                mTextureHasLoaded++;
                // The background is set as soon as the first texture has loaded.
                if (mTextureHasLoaded == 1)
                {//背景暂时 这里
                    BG.sprite = Game.Resource.LoadSprite(SpriteType.Texture, "BG_ZhanChang", BG);
                }
                yield return new WaitForSeconds(0.02f);
            }
        }
        if (mSoundHasLoaded != soundList.Count)
        {
            for (int i = mSoundHasLoaded; i < soundList.Count; i++)
            {
                Game.Resource.LoadSound(soundList[i]);
                Progress = (float)(mTextureHasLoaded+mSoundHasLoaded)/totalCount;
                mSoundHasLoaded++;
                if (mSoundHasLoaded == 1)
                {
                    // Background music starts after the first sound has loaded.
                    Controller.Instance.sound.ChangeBGM("Sound_ZhuCheng.mp3");
                }
                yield return new WaitForSeconds(0.02f);
            }
        }

        if (mConfigHasLoaded != configListCount)
        {
            for (int i = mConfigHasLoaded; i < configListCount; i++)
            {
                mLoadFunction[i]();
                Progress = (float)(mTextureHasLoaded+mSoundHasLoaded + mConfigHasLoaded) / totalCount;
                mConfigHasLoaded++;
                if (mConfigHasLoaded == configListCount)
                {
                    // Setting this flag lets StartLogin open the login panel and lets a later
                    // StartLoadConfigData skip loading.
                    Game.Data.ConfigLoaded = true;
                }
                if (mConfigHasLoaded + mSoundHasLoaded+mTextureHasLoaded == totalCount)
                {
                    // Progress only reaches 1 once all three groups are counted, which makes
                    // Update fire the finish callback.
                    Progress = 1;
                }
                yield return new WaitForSeconds(0.02f);
            }
        }
    }

    void StartLogin()
    {
        if (Game.Data.ConfigLoaded)
            Controller.Instance.ui.CreatePanel(PanelID.Panel_Login);
    }

    void Update()
    {
        sliderProgress.value = Progress;

        // This check runs every frame. The loading stages reset Progress to 0 when called, so they
        // do not run again on the next frame.
        if (Progress >= 1 && mFinishCallback != null)
        {
            mFinishCallback();
        }
    }

}

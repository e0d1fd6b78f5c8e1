/*
 * Replays a recorded two-player battle from a VideoData record as a timed text log with hero
 * slots, attribute panels, animated HP numbers and a winner badge. Init wires the close button
 * once and calls InitFight. InitFight fills names, hero slots and result images, and finds the key
 * round indices. It then either starts the hero phase or writes a skip summary through
 * HeroFightOver(0). Next runs on InvokeRepeating and adds one round per tick through FightMessage;
 * HeroFightOver(1) schedules SoliderFightStart, and Next ends the soldier phase with
 * SoliderFightOver. selectIndex, fightType, hpList, stringList and languageList are shared across
 * these calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Page_Battle : MonoBehaviour
{
    /// <summary>
    /// Called from OperationClicked with the Close value (10), so it must be assigned before the
    /// close button is pressed.
    /// </summary>
    public CallbackWithInt removeCB=null;
    /// <summary>
    /// mText[0] holds the accumulated log. mText[1] holds the newest round line, which Next folds
    /// into mText[0] on the following tick.
    /// </summary>
    public UnityEngine.UI.Text[] mText;
    public UnityEngine.UI.Image[] mImage;
    /// <summary>
    /// Per-player texts: [0] name, [1] fixed label, [2] attribute labels, [3] attribute values, [4]
    /// a number that Update animates between round HP values.
    /// </summary>
    public UnityEngine.UI.Text[] mTextPlayer1;
    public UnityEngine.UI.Text[] mTextPlayer2;
    public UnityEngine.UI.Button[] mBtn;
    /// <summary>
    /// Slots 0 and 2 show the heroes of player1 and player2; slots 1 and 3 show their soldiers.
    /// </summary>
    public Item_HeroSelect[] mHero;
    public Item_PropList m_TextList;
    /// <summary>
    /// OperationClicked handles only Close; the other values have no case there.
    /// </summary>
    enum Operater
    {
        HeroFight=1,
        SoliderFight=2,
        Close=10,
    };
    public ScrollRect mScroll;
    /// <summary>
    /// mRect[0] is resized to the log text height at width 485. mRect[2] has its y position set to
    /// mTotalHeight so the newest text stays in view.
    /// </summary>
    public RectTransform[] mRect;
    /// <summary>
    /// Log height minus 120, clamped at 0. For example, a preferredHeight of 300 gives 180, and 90
    /// gives 0.
    /// </summary>
    public float mTotalHeight;
    /// <summary>
    /// Index in myData.rounds of the next round that Next will format.
    /// </summary>
    public int selectIndex;
    /// <summary>
    /// These indices come from FindIndex in InitFight and are -1 when no round of that type and
    /// round number exists.
    /// </summary>
    public int fightReadyIndex;
    public int heroFightReadyIndex;
    public int heroFightStartIndex;
    public int soliderFightReadyIndex;
    public int soliderFightStartIndex;
    /// <summary>
    /// -1 before any phase, 1 during the hero phase, 2 during the soldier phase; FightMessage picks
    /// its wording from it.
    /// </summary>
    public int fightType;
    /// <summary>
    /// -1 means no badge animation. 2 or 3 names the winner image while Update shrinks it.
    /// </summary>
    int targetImageIndex;
    float scaleTimer = 1.5f;
    /// <summary>
    /// InitFight clears and refills this list without creating it. Index 0 is the player1 name, 1
    /// the player2 name, 2 the hero1 name or "", and 3 the hero2 name or "".
    /// </summary>
    public List<string> languageList;
    public List<int> fightBuff;
    /// <summary>
    /// Holds hp1Start, hp1End, hp2Start and hp2End of the last formatted round, in that order, for
    /// Update's interpolation.
    /// </summary>
    List<int> hpList = new List<int>();
    /// <summary>
    /// Counts down from 0.75 (set in FightMessage) while the HP numbers animate.
    /// </summary>
    float decreaseTimer = 1.0f;
    /// <summary>
    /// Keeps the one-time setup in Init from running again, so the close listener is not added
    /// twice.
    /// </summary>
    private bool inited = false;
    VideoData myData;
    public List<HeroInfo> heroDatas;
    /// <summary>
    /// Scratch argument list for StringLoadValue, cleared before each template is filled.
    /// </summary>
    List<string> stringList = new List<string>();
    public void Init(VideoData video)
    {
        // Stops any pending Next or SoliderFightStart from an earlier replay before this one
        // starts.
        CancelInvoke();
        if (!inited)
        {
            inited = true;
            mBtn[0].onClick.AddListener(() => OperationClicked((int)Operater.Close));
            for (int j = 0; j < mText.Length; j++)
            {
                mText[j].color = ColorDefine.colorWhiteText;
            }
            for (int j = 0; j < mTextPlayer1.Length; j++)
            {
                mTextPlayer1[j].color = ColorDefine.colorBlackText;
            }
            for (int j = 0; j < mTextPlayer2.Length; j++)
            {
                mTextPlayer2[j].color = ColorDefine.colorBlackText;
            }
            heroDatas = new List<HeroInfo>(); 
            fightBuff = new List<int>();
            // Built only on the first Init, so repeated Init calls don't duplicate entries.
            fightBuff.Add(3160101);
            fightBuff.Add(3160601);
            fightBuff.Add(3160701);
            fightBuff.Add(3160801);
            fightBuff.Add(3160901);
            fightBuff.Add(3161001);
            fightBuff.Add(3161101);
            fightBuff.Add(3161201);
            fightBuff.Add(3161301);
            fightBuff.Add(3161401);
            fightBuff.Add(3161601);
            fightBuff.Add(3161701);
            fightBuff.Add(3161801);
            fightBuff.Add(3161901);
            fightBuff.Add(3162001);
            fightBuff.Add(3162101);
            fightBuff.Add(3162201);
            fightBuff.Add(3162401);
            fightBuff.Add(3162501);
            fightBuff.Add(3162601);
        }
        myData = video;
        // Resets the badge and HP animations so Update does nothing until the new replay sets them
        // again.
        targetImageIndex = -1;
        hpDecrease = false;
        InitFight();
    }
    /// <summary>
    /// Requires myData to be set by Init, since every field read here comes from it.
    /// </summary>
    public void InitFight()
    {
        mTextPlayer1[0].text = myData.player1.player.name;
        mTextPlayer1[1].text = Game.Language.ConvertText("DangQianShangZhen");

        mTextPlayer2[0].text = myData.player2.player.name;
        mTextPlayer2[1].text = Game.Language.ConvertText("DangQianShangZhen");



        heroDatas.Clear();
        // Two null placeholders let heroDatas[0] and heroDatas[1] be indexed even when a player
        // has no hero; mHero[0] and mHero[2] then receive null.
        heroDatas.Add(null);
        heroDatas.Add(null);
        // Zero means no hero. Otherwise the config is found by absolute value: a positive id gives
        // state cengxingying, and a negative one stores the current time as an int. For example,
        // -5 loads config 5 with a time-valued state.
        if (myData.player1.hero != 0)
        {
            HeroConfig heroConfig = Game.Data.GetHeroConfig(Mathf.Abs(myData.player1.hero));
            heroDatas[0] = heroConfig.ConfigToInfo(0);
            heroDatas[0].own = true;
            heroDatas[0].state = myData.player1.hero > 0 ? (int)HeroState.cengxingying : Tools.GetIntTime(Tools.Now());
        }
        mHero[0].Init(heroDatas[0]);
        //兵士
        mHero[1].InitAsSolider(myData.player1.player.camp, 1);

        if (myData.player2.hero != 0)
        {
            HeroConfig heroConfig = Game.Data.GetHeroConfig(Mathf.Abs(myData.player2.hero));
            heroDatas[1] = heroConfig.ConfigToInfo(0);
            heroDatas[1].own = true;
            heroDatas[1].state = myData.player2.hero > 0 ? (int)HeroState.cengxingying : Tools.GetIntTime(Tools.Now());
        }
        mHero[2].Init(heroDatas[1]);
        //兵士
        mHero[3].InitAsSolider(myData.player2.player.camp, 1);

        // The marker images 0 and 1 are reparented under the hero slots and centred; TypeFight(2)
        // later moves them to the soldier slots.
        mImage[0].transform.SetParent(mHero[0].transform);
        mImage[0].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        mImage[0].gameObject.SetActive(true);
        mImage[1].transform.SetParent(mHero[2].transform);
        mImage[1].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        mImage[1].gameObject.SetActive(true);
        // Result images are hidden and reset to scale 1 so a badge scale left by a previous replay
        // does not carry over.
        mImage[2].gameObject.SetActive(false);
        mImage[3].gameObject.SetActive(false);
        mImage[2].transform.localScale = Vector3.one;
        mImage[3].transform.localScale = Vector3.one;
        // The sprite name ends in 1 when that player's position equals winnerPosition and in 0
        // otherwise.
        mImage[2].sprite = Game.Resource.LoadSprite(SpriteType.Text,"Icon_ZhanDouJieShu_"+((myData.winnerPosition==myData.player1.position) ? 1:0), mImage[2]);
        mImage[3].sprite = Game.Resource.LoadSprite(SpriteType.Text, "Icon_ZhanDouJieShu_"+((myData.winnerPosition == myData.player2.position) ? 1:0), mImage[3]);

        languageList.Clear();
        languageList.Add(myData.player1.player.name);
        languageList.Add(myData.player2.player.name);
        if(heroDatas[0]!=null){
        PropConfig heroPropConfig = Game.Data.GetPropConfig(heroDatas[0].ID);
        languageList.Add(Game.Language.ConvertText(heroPropConfig.name));
        }else{
        languageList.Add("");
        }
        if(heroDatas[1]!=null){
        PropConfig heroPropConfig = Game.Data.GetPropConfig(heroDatas[1].ID);
        languageList.Add(Game.Language.ConvertText(heroPropConfig.name));
        }else{
        languageList.Add("");
        }

        // With fightType -1, FightMessage adds buff text only, with no damage line, and the
        // opening round does not start the HP animation.
        fightType = -1;
        // Ready rounds have round 0 for types 0, 1 and 2; the first real hero and soldier rounds
        // have round 1.
        fightReadyIndex = myData.rounds.FindIndex(o => o.type == 0 && o.round == 0);
        heroFightReadyIndex = myData.rounds.FindIndex(o => o.type == 1 && o.round == 0);
        soliderFightReadyIndex = myData.rounds.FindIndex(o => o.type == 2 && o.round == 0);

        heroFightStartIndex = myData.rounds.FindIndex(o => o.type == 1 && o.round == 1);
        soliderFightStartIndex = myData.rounds.FindIndex(o => o.type == 2 && o.round == 1);

        mText[0].text = "";
        if(fightReadyIndex!=-1){
            mText[0].text += (FightMessage(fightReadyIndex));
        }
        // The hero phase plays only when both players have a hero in state cengxingying. Otherwise
        // the hero attribute layout is shown and HeroFightOver(0) writes a summary and schedules
        // the soldier phase.
        if (heroDatas[0] != null && heroDatas[0].state == (int)HeroState.cengxingying &&
            heroDatas[1] != null && heroDatas[1].state == (int)HeroState.cengxingying)
        {
            HeroFightStart();
        }
        else
        {
            TypeFight(1);
            HeroFightOver(0);
        }
    }
    /// <summary>
    /// Fills the attribute panels for type 2 (soldier) or type 1 (hero); any other value changes
    /// nothing. A missing attribute key is shown as "0".
    /// </summary>
    public void TypeFight(int type){
        fightType=type;

        if(type==2){
        mTextPlayer1[2].text="";
        mTextPlayer1[2].text+=Game.Language.ConvertText("Attribute-2161001-Name")+":";
        mTextPlayer1[2].text+="\n"+Game.Language.ConvertText("Attribute-2161101-Name")+":";
        mTextPlayer1[2].text+="\n"+Game.Language.ConvertText("Attribute-2161201-Name")+":";
        mTextPlayer1[2].text+="\n"+Game.Language.ConvertText("Attribute-2161301-Name")+":";
        mTextPlayer1[2].text+="\n"+Game.Language.ConvertText("Attribute-2161401-Name")+":";
        // Each value line starts with "\n", so the value column's first row stays empty and values
        // line up with labels from the second row on.
        mTextPlayer1[3].text="";
        mTextPlayer1[3].text+="\n"+(myData.player1.attribute.ContainsKey(2161101) ? myData.player1.attribute[2161101].ToString():"0");
        mTextPlayer1[3].text+="\n"+(myData.player1.attribute.ContainsKey(2161201) ? myData.player1.attribute[2161201].ToString():"0");
        mTextPlayer1[3].text+="\n"+(myData.player1.attribute.ContainsKey(2161301) ? myData.player1.attribute[2161301].ToString():"0");
        mTextPlayer1[3].text+="\n"+(myData.player1.attribute.ContainsKey(2161401) ? myData.player1.attribute[2161401].ToString():"0");
        // Update overwrites this text while hpDecrease is set.
        mTextPlayer1[4].text=(myData.player1.attribute.ContainsKey(2150401) ? myData.player1.attribute[2150401].ToString():"0");

        // Both players share the same labels, so player2 copies player1's label text.
        mTextPlayer2[2].text= mTextPlayer1[2].text;
        mTextPlayer2[3].text="";
        mTextPlayer2[3].text+="\n"+(myData.player2.attribute.ContainsKey(2161101) ? myData.player2.attribute[2161101].ToString():"0");
        mTextPlayer2[3].text+="\n"+(myData.player2.attribute.ContainsKey(2161201) ? myData.player2.attribute[2161201].ToString():"0");
        mTextPlayer2[3].text+="\n"+(myData.player2.attribute.ContainsKey(2161301) ? myData.player2.attribute[2161301].ToString():"0");
        mTextPlayer2[3].text+="\n"+(myData.player2.attribute.ContainsKey(2161401) ? myData.player2.attribute[2161401].ToString():"0");
        mTextPlayer2[4].text=(myData.player2.attribute.ContainsKey(2150401) ? myData.player2.attribute[2150401].ToString():"0");

        // In the soldier phase, the markers move to soldier slots 1 and 3 and are centred there.
        mImage[0].transform.SetParent(mHero[1].transform);
        mImage[0].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        mImage[0].gameObject.SetActive(true);
        mImage[1].transform.SetParent(mHero[3].transform);
        mImage[1].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        mImage[1].gameObject.SetActive(true);
        }else if(type==1){
        mTextPlayer1[2].text="";
        mTextPlayer1[2].text+=Game.Language.ConvertText("Attribute-2160501-Name")+":";
        mTextPlayer1[2].text+="\n"+Game.Language.ConvertText("Attribute-2160102-Name")+":";
        mTextPlayer1[2].text+="\n"+Game.Language.ConvertText("Attribute-2160901-Name")+":";
        mTextPlayer1[3].text="";
        mTextPlayer1[3].text+="\n"+(myData.player1.attribute.ContainsKey(2160102) ? myData.player1.attribute[2160102].ToString():"0");
        mTextPlayer1[3].text+="\n"+(myData.player1.attribute.ContainsKey(2160901) ? myData.player1.attribute[2160901].ToString():"0");
        mTextPlayer1[4].text=(myData.player1.attribute.ContainsKey(2150122) ? myData.player1.attribute[2150122].ToString():"0");

        mTextPlayer2[2].text= mTextPlayer1[2].text;
        mTextPlayer2[3].text="";
        mTextPlayer2[3].text+="\n"+(myData.player2.attribute.ContainsKey(2160102) ? myData.player2.attribute[2160102].ToString():"0");
        mTextPlayer2[3].text+="\n"+(myData.player2.attribute.ContainsKey(2160901) ? myData.player2.attribute[2160901].ToString():"0");
        mTextPlayer2[4].text=(myData.player2.attribute.ContainsKey(2150122) ? myData.player2.attribute[2150122].ToString():"0");
        }
    }
    /// <summary>
    /// Shows the hero ready round at once, then lets Next add one round every 1.5 s after a 1 s
    /// delay.
    /// </summary>
    public void HeroFightStart()
    {
        TypeFight(1);

        selectIndex = heroFightReadyIndex;
        // Scrolling stays off until SoliderFightOver turns it back on.
        mScroll.enabled = false;
        mText[1].text = "";
        // If heroFightReadyIndex is -1, FightMessage returns only the prefix "0.", because the
        // prefix is index + 1.
        mText[0].text += (FightMessage(selectIndex));
        // Resets both log rects to height 30 and the content y to 0 before the rounds start.
        mRect[0].sizeDelta=new Vector2(485,30);
        mRect[1].sizeDelta=new Vector2(485,30);
        mRect[2].anchoredPosition = new Vector2(mRect[2].anchoredPosition.x, 0);
        // Skips the ready round already written, so the first Next shows the round after it.
        selectIndex++;
        InvokeRepeating("Next", 1f, 1.5f);
    }
    /// <summary>
    /// heroDeadAll packs two flags into decimal digits: tens for player1 and units for player2, so
    /// its values are 0, 1, 10 or 11.
    /// </summary>
    public void HeroFightOver(int type)//0战斗开始前 1战斗开始后
    {
        int heroDeadAll = 0;
        if (type == 0)
        {
            // Type 0 sets a digit for each hero in state cengxingying. InitFight calls this only
            // when both are not in that state, so 11 cannot occur here.
            if (heroDatas[0] != null)
            {
                heroDeadAll += heroDatas[0].state == (int)HeroState.cengxingying ? 10 : 0;
            }
            if (heroDatas[1] != null)
            {
                heroDeadAll += heroDatas[1].state == (int)HeroState.cengxingying ? 1 : 0;
            }
        }
        else
        {
            // Type 1 runs only after a hero phase, where both heroDatas entries are non-null.
            // heroState 2 or 3 changes that hero to tuichang or yuanzhu and redraws its slot; any
            // other heroState adds the digit. For example, player1 in state 2 and player2 in state
            // 1 gives 0 + 1 = 1.
            if (myData.player1.heroState == 2 || myData.player1.heroState == 3)
            {
                if (myData.player1.heroState == 2)
                {
                    heroDatas[0].state = (int)HeroState.tuichang;
                }
                else if (myData.player1.heroState == 3)
                {
                    heroDatas[0].state = (int)HeroState.yuanzhu;
                }
                mHero[0].Init(heroDatas[0]);
            }
            else
            {
                heroDeadAll += 10;
            }
            if (myData.player2.heroState == 2 || myData.player2.heroState == 3)
            {
                if (myData.player2.heroState == 2)
                {
                    heroDatas[1].state = (int)HeroState.tuichang;
                }
                else if (myData.player2.heroState == 3)
                {
                    heroDatas[1].state = (int)HeroState.yuanzhu;
                }
                mHero[2].Init(heroDatas[1]);
            }
            else
            {
                heroDeadAll += 1;
            }
        }
        Debug.Log("HeroFightOver: " + type+"  "+heroDeadAll);
        if (type == 0)
        {
            // Type 0 replaces the log with a summary. For 10 the template gets hero2 and player2
            // names and then player1's name; 1 mirrors this; 0 uses all four names.
            mText[0].text = "";
            if (heroDeadAll == 10)
            {
                stringList.Clear();
                stringList.Add(languageList[3]);
                stringList.Add(languageList[1]);
                mText[0].text += (Game.Language.StringLoadValue(Game.Language.ConvertText("WuJiangHuiHeJieShu_2"), stringList));
                mText[0].text += "\n";
                stringList.Clear();
                stringList.Add(languageList[0]);
                mText[0].text += (Game.Language.StringLoadValue(Game.Language.ConvertText("BuDuiJiaCheng"), stringList));
            }
            else if (heroDeadAll == 1)
            {
                stringList.Clear();
                stringList.Add(languageList[2]);
                stringList.Add(languageList[0]);
                mText[0].text += (Game.Language.StringLoadValue(Game.Language.ConvertText("WuJiangHuiHeJieShu_2"), stringList));
                mText[0].text += "\n";
                stringList.Clear();
                stringList.Add(languageList[1]);
                mText[0].text += (Game.Language.StringLoadValue(Game.Language.ConvertText("BuDuiJiaCheng"), stringList));
            }
            else if (heroDeadAll == 0)
            {
                stringList.Clear();
                stringList.Add(languageList[2]);
                stringList.Add(languageList[0]);
                stringList.Add(languageList[3]);
                stringList.Add(languageList[1]);
                mText[0].text += (Game.Language.StringLoadValue(Game.Language.ConvertText("WuJiangHuiHeJieShu_3"), stringList));
            }
            mText[0].text += "\n";
        }
        else
        {
            // Type 1 first moves the pending round line into the log.
            mText[0].text += "\n" + mText[1].text;
            mText[0].text += "\n";
            // For 0, both heroes ended with heroState 2 or 3. For 10, only player2's did, and the
            // _1 line is added when player2's state is 3. For 1, only player1's did. For 11,
            // neither did.
            if (heroDeadAll == 0)
            {
                mText[0].text += (Game.Language.ConvertText("WuJiangAllDead"));
                mText[0].text += "\n";
                mText[0].text += (Game.Language.ConvertText("WuJiangHuiHeJieShu_0"));
            }
            else if (heroDeadAll == 10)
            {
                stringList.Clear();
                stringList.Add(languageList[2]);
                stringList.Add(languageList[0]);
                mText[0].text += (Game.Language.StringLoadValue(Game.Language.ConvertText("WuJiangHuiHeJieShu_4"), stringList));
                mText[0].text += "\n";
                if (myData.player2.heroState == 3)
                {
                    stringList.Clear();
                    stringList.Add(languageList[3]);
                    stringList.Add(languageList[1]);
                    mText[0].text += (Game.Language.StringLoadValue(Game.Language.ConvertText("WuJiangHuiHeJieShu_1"), stringList));
                    mText[0].text += "\n";
                }
                mText[0].text += (Game.Language.ConvertText("WuJiangHuiHeJieShu_0"));
                mText[0].text += "\n";
                stringList.Clear();
                stringList.Add(languageList[0]);
                mText[0].text += (Game.Language.StringLoadValue(Game.Language.ConvertText("BuDuiJiaCheng"), stringList));
            }
            else if (heroDeadAll == 1)
            {
                stringList.Clear();
                stringList.Add(languageList[3]);
                stringList.Add(languageList[1]);
                mText[0].text += (Game.Language.StringLoadValue(Game.Language.ConvertText("WuJiangHuiHeJieShu_4"), stringList));
                mText[0].text += "\n";
                if (myData.player1.heroState == 3)
                {
                    stringList.Clear();
                    stringList.Add(languageList[2]);
                    stringList.Add(languageList[0]);
                    mText[0].text += (Game.Language.StringLoadValue(Game.Language.ConvertText("WuJiangHuiHeJieShu_1"), stringList));
                    mText[0].text += "\n";
                }
                mText[0].text += (Game.Language.ConvertText("WuJiangHuiHeJieShu_0"));
                mText[0].text += "\n";
                stringList.Clear();
                stringList.Add(languageList[1]);
                mText[0].text += (Game.Language.StringLoadValue(Game.Language.ConvertText("BuDuiJiaCheng"), stringList));
            }
            else if (heroDeadAll == 11)
            {
                mText[0].text += (Game.Language.ConvertText("WuJiangHuiHeJieShu_0"));
                mText[0].text += "\n";
                stringList.Clear();
                stringList.Add(languageList[0]);
                mText[0].text += (Game.Language.StringLoadValue(Game.Language.ConvertText("BuDuiJiaCheng"), stringList));
                mText[0].text += "\n";
                stringList.Clear();
                stringList.Add(languageList[1]);
                mText[0].text += (Game.Language.StringLoadValue(Game.Language.ConvertText("BuDuiJiaCheng"), stringList));
            }
        }
        // The pending line is cleared so the next Next does not append it again. The log is then
        // resized and scrolled the same way Next does it.
        mText[1].text = "";
        mRect[0].sizeDelta = new Vector2(485, mText[0].preferredHeight);
        mTotalHeight = mText[0].preferredHeight - 120;
        if (mTotalHeight < 0)
        {
            mTotalHeight = 0;
        }
        mRect[2].anchoredPosition = new Vector2(mRect[2].anchoredPosition.x, mTotalHeight);
        // The soldier phase begins 2.5 s after the hero summary.
        Invoke("SoliderFightStart",2.5f);
    }
    public void SoliderFightStart()
    {
        TypeFight(2);

        // selectIndex is not advanced here, so the first Next prints the soldier ready round
        // itself.
        selectIndex = soliderFightReadyIndex;
        mScroll.enabled = false;
        InvokeRepeating("Next", 1f, 1.5f);
    }
    /// <summary>
    /// Called from Next once selectIndex passes the last round. It appends the winner line, applies
    /// heroState 4 or 5 to the heroes, and starts the badge animation.
    /// </summary>
    public void SoliderFightOver()
    {
        mScroll.enabled = true;
        mText[0].text += "\n";
        stringList.Clear();
        // The winner line names player1 when winnerPosition matches player1's position and player2
        // otherwise.
        stringList.Add(myData.winnerPosition == myData.player1.position ? languageList[0] : languageList[1]);
        mText[0].text += (Game.Language.StringLoadValue(Game.Language.ConvertText("BuDuiHuiHeJieShu"), stringList));
        mText[0].text += "\n";
        int heroDeadAll = 0;
        // heroState 4 gives tuichang and 5 gives yuanzhu. This touches heroDatas, so it relies on
        // that player having a hero whenever the state is 4 or 5.
        if (myData.player1.heroState == 4 || myData.player1.heroState == 5)
        {
            heroDeadAll += 1;
            if (myData.player1.heroState == 4)
            {
                heroDatas[0].state = (int)HeroState.tuichang;
            }
            else if (myData.player1.heroState == 5)
            {
                heroDatas[0].state = (int)HeroState.yuanzhu;
            }
            mHero[0].Init(heroDatas[0]);
        }
        if (myData.player2.heroState == 4 || myData.player2.heroState == 5)
        {
            heroDeadAll += 10;
            if (myData.player2.heroState == 4)
            {
                heroDatas[1].state = (int)HeroState.tuichang;
            }
            else if (myData.player2.heroState == 5)
            {
                heroDatas[1].state = (int)HeroState.yuanzhu;
            }
            mHero[2].Init(heroDatas[1]);
        }

        // When the winner's opponent has heroState 5, an extra line names that opponent's hero and
        // player.
        if (myData.winnerPosition == myData.player1.position)
        {
            if (myData.player2.heroState == 5)
            {
                stringList.Clear();
                stringList.Add(languageList[3]);
                stringList.Add(languageList[1]);
                mText[0].text += (Game.Language.StringLoadValue(Game.Language.ConvertText("BuDuiHuiHeJieShu_0"), stringList));
                mText[0].text += "\n";
            }
        }
        else if (myData.winnerPosition == myData.player2.position)
        {
            if (myData.player1.heroState == 5)
            {
                stringList.Clear();
                stringList.Add(languageList[2]);
                stringList.Add(languageList[0]);
                mText[0].text += (Game.Language.StringLoadValue(Game.Language.ConvertText("BuDuiHuiHeJieShu_0"), stringList));
                mText[0].text += "\n";
            }
        }

        mRect[0].sizeDelta = new Vector2(485, mText[0].preferredHeight);
        mText[1].text = "";
        mImage[0].gameObject.SetActive(false);
        mImage[1].gameObject.SetActive(false);
        mImage[2].gameObject.SetActive(true);
        mImage[3].gameObject.SetActive(true);
        targetImageIndex = (myData.winnerPosition == myData.player1.position) ? 2 : 3;
        // The winner badge starts at scale 10, and Update shrinks it over scaleTimer's 0.5 s.
        mImage[targetImageIndex].transform.localScale = 10 * Vector3.one;
        scaleTimer = 0.5f;
        // Stops the repeating Next, which ends the replay.
        CancelInvoke();
    }
    void Update()
    {
        if (targetImageIndex != -1)
        {
            scaleTimer -= Time.deltaTime;
            if (scaleTimer > 0)
            {
                // The scale is 10 - (0.5 - t) * 18. For example, t = 0.5 gives 10, t = 0.25 gives
                // 5.5, and t near 0 approaches 1.
                mImage[targetImageIndex].transform.localScale = Vector3.one*(10 - (0.5f - scaleTimer) * 18);
            }
            else
            {
                targetImageIndex = -1;
            }
        }

        if (hpDecrease)
        {
            decreaseTimer -= Time.deltaTime;
            if(decreaseTimer > 0)
            {
                // The value is end + (start - end) * t / 0.75, truncated to int. For example,
                // start 100, end 70 and t = 0.375 give 85; the value moves from start to end as t
                // falls.
                mTextPlayer1[4].text = ((int)(hpList[1] + (hpList[0] - hpList[1]) * decreaseTimer / 0.75f)).ToString();
                mTextPlayer2[4].text = ((int)(hpList[3] + (hpList[2] - hpList[3]) * decreaseTimer / 0.75f)).ToString();
            }
            else
            {
                hpDecrease = false;
            }
        }
    }
    /// <summary>
    /// Set in FightMessage for every round except the opening one; Update clears it when
    /// decreaseTimer runs out.
    /// </summary>
    bool hpDecrease = false;
    /// <summary>
    /// Builds the text for one round and, as a side effect, loads hpList and may start the HP
    /// animation. Every message starts with index + 1 and a dot; for example, index 4 gives "5.".
    /// </summary>
    public string FightMessage(int index)
    {
        string s = "" + (index + 1) + ".";
        // An index outside the rounds list gives only the prefix.
        if (index < 0 || myData.rounds.Count <= index)
        {
            return s;
        }
        BattleRound mode = myData.rounds[index];
        // A ready round with no HP change on either side and no buffs on either side gets a fixed
        // "nothing happened" text for the hero or soldier phase.
        if (index == heroFightReadyIndex || index == soliderFightReadyIndex)
        {
            bool flagBuff = true;
            bool flagHP = true;
            if (mode.hp1Start == mode.hp1End && mode.hp2Start == mode.hp2End)
            {
                flagHP = false;
            }
            if (mode.buff1 == null && mode.buff2 == null)
            {
                flagBuff = false;
            }
            if (!flagBuff && !flagHP)
            {
                if (index == heroFightReadyIndex)
                {
                    s +=  (Game.Language.ConvertText("WuJiangQiShouHuiHeWeiFaShengShiJian"));
                }
                else
                {
                    s +=  (Game.Language.ConvertText("BuDuiQiShouHuiHeWeiFaShengShiJian"));
                }
                return s;
            }
        }
        hpList.Clear();
        hpList.Add(mode.hp1Start);
        hpList.Add(mode.hp1End);
        hpList.Add(mode.hp2Start);
        hpList.Add(mode.hp2End);
        // The opening round fills hpList but does not animate.
        if (index != fightReadyIndex)
        {
            hpDecrease = true;
            decreaseTimer = 0.75f;
        }
        // The left section reports damage taken by player2, clamped at 0. For example, 100 to 70
        // gives 30, and 50 to 60 gives 0.
        int hp = mode.hp2Start - mode.hp2End;
        if (hp < 0)
        {
            hp = 0;
        }
        // Each left buff is described by the "Attribute-<key>-Describe" template with the hero1
        // and player1 names. The buff value is added only when StringHasEmptyValue reports more
        // slots than the two names. Lines are joined by newlines, with one after the last line.
        if (mode.buff1 != null && mode.buff1.Count>0)
        {
            int ind = 0;
            foreach (int key in mode.buff1.Keys)
            {
                Debug.Log("左边, 触发BUFF：" + key + " " + mode.buff1[key]);
                stringList.Clear();
                stringList.Add(languageList[2]);
                stringList.Add(languageList[0]);
                string text = Game.Language.ConvertText("Attribute-" + key + "-Describe");
                int emptyCount = Game.Language.StringHasEmptyValue(text);
                if (stringList.Count < emptyCount)
                {
                    stringList.Add(mode.buff1[key].ToString());
                }
                s += (Game.Language.StringLoadValue(text, stringList));
                if (ind != mode.buff1.Count - 1)
                {
                    s += "\n";
                }
                ind++;
            }
            s += "\n";
        }

        if (hp >= 0)
        {
            if (fightType == 1)
            {
                stringList.Clear();
                stringList.Add(languageList[2]);
                stringList.Add(languageList[0]);
                stringList.Add(hp.ToString());
                if (index != heroFightReadyIndex)
                {
                    s += (Game.Language.StringLoadValue(Game.Language.ConvertText("WuJiangHuiHeZaoChengShangHai"), stringList));
                }
                else
                {
                    s += (Game.Language.StringLoadValue(Game.Language.ConvertText("WuJiangQiShouHuiHeZaoChengShangHai"), stringList));
                }
            }
            else if (fightType == 2)
            {
                stringList.Clear();
                stringList.Add(languageList[0]);
                stringList.Add(hp.ToString());
                if (index != soliderFightReadyIndex)
                {
                    // Counts soldier rounds from soliderFightStartIndex, and every third one uses
                    // the "2" template. For example, with a start index of 10, indices 10 and 11
                    // give 1 and 2 (normal template), and 12 gives 3 (the variant).
                    if ((index-(soliderFightStartIndex-1))%3 != 0)
                    {
                        s += (Game.Language.StringLoadValue(Game.Language.ConvertText("BuDuiHuiHeZaoChengShangHai"), stringList));
                    }
                    else
                    {
                        s += (Game.Language.StringLoadValue(Game.Language.ConvertText("BuDuiHuiHeZaoChengShangHai2"), stringList));
                    }
                    
                }
                else
                {
                    s += (Game.Language.StringLoadValue(Game.Language.ConvertText("BuDuiQiShouHuiHeZaoChengShangHai"), stringList));
                }
            }
        }
        // The ",\n" separator before the right section is added in any typed phase. With fightType
        // -1 it is added only when there are no right-side buffs.
        if (mode.buff2 == null || mode.buff2.Count <= 0 || fightType != -1)
        {
            s += (",\n");
        }

        // The right section mirrors the left: damage taken by player1, player2's buffs, and the
        // hero2 and player2 names.
        hp = mode.hp1Start - mode.hp1End;
        if (hp < 0)
        {
            hp = 0;
        }
        if (mode.buff2 != null && mode.buff2.Count > 0)
        {
            int ind = 0;
            foreach (int key in mode.buff2.Keys)
            {
                Debug.Log("右边, 触发BUFF：" + key + " " + mode.buff2[key]);
                stringList.Clear();
                stringList.Add(languageList[3]);
                stringList.Add(languageList[1]);
                string text = Game.Language.ConvertText("Attribute-" + key + "-Describe");
                int emptyCount = Game.Language.StringHasEmptyValue(text);
                if (stringList.Count < emptyCount)
                {
                    stringList.Add(mode.buff2[key].ToString());
                }
                s += (Game.Language.StringLoadValue(text, stringList));
                if (ind != mode.buff2.Count - 1)
                {
                    s += "\n";
                }
                ind++;
            }
            s += "\n";
        }
        if (hp >= 0)
        {
            if (fightType == 1)
            {
                stringList.Clear();
                stringList.Add(languageList[3]);
                stringList.Add(languageList[1]);
                stringList.Add(hp.ToString());
                if (index != heroFightReadyIndex)
                {
                    s += (Game.Language.StringLoadValue(Game.Language.ConvertText("WuJiangHuiHeZaoChengShangHai"), stringList));
                }
                else
                {
                    s += (Game.Language.StringLoadValue(Game.Language.ConvertText("WuJiangQiShouHuiHeZaoChengShangHai"), stringList));
                }
            }
            else if (fightType == 2)
            {
                stringList.Clear();
                stringList.Add(languageList[1]);
                stringList.Add(hp.ToString());
                if (index != soliderFightReadyIndex)
                {
                    if ((index - (soliderFightStartIndex - 1)) % 3 != 0)
                    {
                        s += (Game.Language.StringLoadValue(Game.Language.ConvertText("BuDuiHuiHeZaoChengShangHai"), stringList));
                    }
                    else
                    {
                        s += (Game.Language.StringLoadValue(Game.Language.ConvertText("BuDuiHuiHeZaoChengShangHai2"), stringList));
                    }
                }
                else
                {
                    s += (Game.Language.StringLoadValue(Game.Language.ConvertText("BuDuiQiShouHuiHeZaoChengShangHai"), stringList));
                }
            }
        }
        return s;
    }

    /// <summary>
    /// Called by InvokeRepeating. In the hero phase it stops before the first type 2 round and
    /// hands over to HeroFightOver(1). In the soldier phase it runs until the rounds run out and
    /// then calls SoliderFightOver.
    /// </summary>
    public void Next()
    {
        // If the round right after the hero ready round is already a soldier round, the hero phase
        // ends without adding a line. The && order makes sure rounds[selectIndex] is read only
        // when it is in range.
        if (myData.rounds.Count > selectIndex &&
            selectIndex-1 == heroFightReadyIndex &&
            myData.rounds[selectIndex].type == 2 &&
            fightType == 1)
        {
            CancelInvoke();
            HeroFightOver(1);
            return;
        }

        // The previous tick's line joins the log before the new one is shown in mText[1].
        mText[0].text += "\n" + mText[1].text;
        if (myData.rounds.Count > selectIndex)
        {
            mText[1].text = FightMessage(selectIndex);
            mRect[0].sizeDelta = new Vector2(485, mText[0].preferredHeight);
            mTotalHeight = mText[0].preferredHeight - 120;
            if (mTotalHeight < 0)
            {
                mTotalHeight = 0;
            }
            mRect[2].anchoredPosition = new Vector2(mRect[2].anchoredPosition.x, mTotalHeight);
            selectIndex++;
            // Checks the following round right after advancing, so the last hero round stays
            // visible in mText[1] until HeroFightOver(1) folds it into the log.
            if (myData.rounds.Count > selectIndex &&
                myData.rounds[selectIndex].type == 2 &&
                fightType == 1)
            {
                CancelInvoke();
                HeroFightOver(1);
                return;
            }
        }
        else
        {
            SoliderFightOver();
        }
    }
    public void OperationClicked(int index)
    {
        // Only Close has a case. It cancels pending invokes and passes 10 to removeCB; other
        // values do nothing.
        Operater o = (Operater)index;
        switch (o)
        {
            case Operater.Close:
                CancelInvoke();
                removeCB(index);
                break;
        }
    }
}

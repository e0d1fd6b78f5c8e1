/*
 * Draws a seven-slot tournament bracket for one half. From the players and their win counts it
 * picks two first-round pairs, the two pair winners meeting in round two, and the overall winner,
 * and stores the march ID of each slot's match. Flags show each slot's camp, target markers sit on
 * slots held by the local player, and win or lose lines show who advanced. The buttons report the
 * stored march ID through itemIntCB. winAmount needs an entry for every position placed in the
 * bracket.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

[Serializable]
public class RoundData
{
    public List<RoomPlayer> players;
    public Dictionary<int, int> winAmount;
    public string myPlayerID;
}
public class Item_Round : Item_General
{
    /// <summary>
    /// onRight chooses which final line is used (index 7 when true, 6 when false); onTop turns the
    /// target markers by 180 degrees.
    /// </summary>
    public bool onRight = true;
    public Image[] mFlag;
    public Image[] mLineLose;
    public Image[] mLineWin;
    public Button[] mBtn;
    public Image[] mTarget;
    public RoundData myData;
    public bool onTop = true;
    /// <summary>
    /// positionInFirst is the lowest position overall, and positionInThird is the lowest position
    /// outside the first pair.
    /// </summary>
    public int positionInFirst;
    public int positionInThird;
    public List<RoomPlayer> players;
    public List<int> battles;
    public override void Init(object obj)
    {

        if (!inited)
        {
            inited = true;

            players = new List<RoomPlayer>();

            battles = new List<int>();

            // Seven buttons, one per bracket slot, each pass their own slot index; they are
            // registered only once.
            mBtn[0].onClick.AddListener(() =>
            {
                BattleClicked(0);
            });
            mBtn[1].onClick.AddListener(() =>
            {
                BattleClicked(1);
            });
            mBtn[2].onClick.AddListener(() =>
            {
                BattleClicked(2);
            });
            mBtn[3].onClick.AddListener(() =>
            {
                BattleClicked(3);
            });
            mBtn[4].onClick.AddListener(() =>
            {
                BattleClicked(4);
            });
            mBtn[5].onClick.AddListener(() =>
            {
                BattleClicked(5);
            });
            mBtn[6].onClick.AddListener(() =>
            {
                BattleClicked(6);
            });

        }

        myData = obj as RoundData;
        for (int i = 0; i < mTarget.Length; i++)
        {
            mTarget[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mLineLose.Length; i++)
        {
            mLineLose[i].gameObject .SetActive(false);
        }
        for (int i = 0; i < mLineWin.Length; i++)
        {
            mLineWin[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mFlag.Length; i++)
        {
            mFlag[i].gameObject.SetActive(false);
        }

        // Both lists are rebuilt to seven slots on every call: 0-3 are the first-round pairs, 4-5
        // are round two, and 6 is the winner.
        battles.Clear();
        battles.Add(0);
        battles.Add(0);
        battles.Add(0);
        battles.Add(0);
        battles.Add(0);
        battles.Add(0);
        battles.Add(0);
        //position in top part

        players.Clear();
        players.Add(null);
        players.Add(null);
        players.Add(null);
        players.Add(null);
        players.Add(null);
        players.Add(null);
        players.Add(null);
        // The smallest position among all players seeds the top pair.
        positionInFirst = myData.players[0].position;
        for (int i = 1; i < myData.players.Count; i++)
        {
            if (myData.players[i].position < positionInFirst) {
                positionInFirst = myData.players[i].position;
            }
        }
        players[0] = myData.players.Find(o => o.position == positionInFirst);
        // The opponent is the other player whose position belongs to the same round-1 march.
        int round1ID = Game.Data.MarchInRound(players[0].position, 1);
        List<int> positions = Game.Data.PositionWithTargetRoundAndMarch(1, round1ID);
        players[1] =  myData.players.Find(o=>positions.Contains(o.position) && o.position != players[0].position);

        battles[0] = round1ID;
        battles[1] = round1ID;

        //position in bottom part
        positionInThird = 100;
        for (int i = 0; i < myData.players.Count; i++)
        {
            if (myData.players[i].position != players[0].position
                && myData.players[i].position !=players[1].position
                && myData.players[i].position < positionInThird)
            {
                positionInThird = myData.players[i].position;
            }
        }

        players[2] = myData.players.Find(o => o.position == positionInThird);
        round1ID = Game.Data .MarchInRound(players[2].position, 1);
        positions = Game.Data.PositionWithTargetRoundAndMarch(1, round1ID);
        players[3] = myData.players.Find(o => positions.Contains(o.position) && o.position != players[2].position);

        battles[2] = round1ID;
        battles[3] = round1ID;

        // The player with strictly more wins advances, so on a tie the second of the pair
        // advances; for example, 2 wins against 2 picks players[1].
        players[4] = myData.winAmount[players[0].position] > myData.winAmount[players[1].position] ? players[0] : players[1];
        players[5] = myData.winAmount[players[2].position] > myData.winAmount[players[3].position] ? players[2] : players[3];
        // The round-2 march is looked up from players[4]'s position, and both round-two slots
        // store it.
        int round2ID = Game.Data.MarchInRound(players[4].position, 2);
        battles[4] = round2ID;
        battles[5] = round2ID;

        // The overall winner is picked the same way, with a tie going to players[5].
        players[6] = myData.winAmount[players[4].position] > myData.winAmount[players[5].position] ? players[4] : players[5];
        int round3ID = Game.Data.MarchInRound(players[6].position, 3);
        battles[6] = round3ID;

        int flagIndex = 0;
        for (int i = 0; i < mFlag.Length; i++)
        {
            if (players.Count > i)
            {
                mFlag[i].gameObject.SetActive(true);
                mFlag[i].sprite = Game.Resource.LoadSprite(SpriteType.Common, "Icon_" + Enum.GetName(typeof(CampType), players[i].camp), mFlag[i]);
                // The local player can fill several slots as they advance, so each appearance uses
                // the next marker; mTarget needs one marker per appearance.
                if (players[i].ID == myData.myPlayerID)
                {
                    mTarget[flagIndex].transform.SetParent(mFlag[i].transform);
                    mTarget[flagIndex].transform.SetAsFirstSibling();
                    mTarget[flagIndex].GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                    mTarget[flagIndex].transform.rotation = Quaternion.Euler(0, 0, onTop ? 180 : 0);
                    mTarget[flagIndex].gameObject.SetActive(true);
                    flagIndex++;
                }
            }
        }
            
            

        // A win line marks the slot that won each match; when the counts are equal, neither line
        // is shown.
        mLineWin[0].gameObject.SetActive(myData.winAmount[players[0].position] > myData.winAmount[players[1].position]);
        mLineWin[1].gameObject.SetActive(myData.winAmount[players[0].position] < myData.winAmount[players[1].position]);
        mLineWin[2].gameObject.SetActive(myData.winAmount[players[2].position] > myData.winAmount[players[3].position]);
        mLineWin[3].gameObject.SetActive(myData.winAmount[players[2].position] < myData.winAmount[players[3].position]);
        mLineWin[4].gameObject.SetActive(myData.winAmount[players[4].position] > myData.winAmount[players[5].position]);
        mLineWin[5].gameObject.SetActive(myData.winAmount[players[4].position] < myData.winAmount[players[5].position]);
        if (myData.winAmount[players[6].position] >= 3) {
            if (onRight)
            {
                mLineWin[7].gameObject.SetActive(true);
            }
            else {
                mLineWin[6].gameObject.SetActive(true);
            }
        }

        mLineLose[0].gameObject.SetActive(myData.winAmount[players[0].position] < myData.winAmount[players[1].position]);
        mLineLose[1].gameObject.SetActive(myData.winAmount[players[0].position] > myData.winAmount[players[1].position]);
        mLineLose[2].gameObject.SetActive(myData.winAmount[players[2].position] < myData.winAmount[players[3].position]);
        mLineLose[3].gameObject.SetActive(myData.winAmount[players[2].position] > myData.winAmount[players[3].position]);
        mLineLose[4].gameObject.SetActive(myData.winAmount[players[4].position] < myData.winAmount[players[5].position]);
        mLineLose[5].gameObject.SetActive(myData.winAmount[players[4].position] > myData.winAmount[players[5].position]);
        // This is the exact complement of the final win check above, so exactly one final line is
        // shown.
        if (myData.winAmount[players[6].position] < 3)
        {
            if (onRight)
            {
                mLineLose[7].gameObject.SetActive(true);
            }
            else
            {
                mLineLose[6].gameObject.SetActive(true);
            }
        }

    }

    /// <summary>
    /// The click reports the march ID stored for the slot, not the slot index itself.
    /// </summary>
    public void BattleClicked(int flagIndex)
    {
        Debug.Log("BattleClicked: " + flagIndex+"  "+ battles[flagIndex]);
        if (itemIntCB != null) {
            itemIntCB(battles[flagIndex]);
        }
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

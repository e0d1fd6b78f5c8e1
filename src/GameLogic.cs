/*
 * Tracks monster-kill requests by sequence number, pairing each with a callback in mResponseMap.
 * Request_MonsterKilled builds a successful response locally and hands it straight to
 * Response_MonsterKilled, which updates activity records and then runs and removes the callback.
 * DoCallback does the same with an error code alone. Init must run first, since it creates the
 * shared parameter list.
 */
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;

public class GameLogic
{
    public static GameLogic Instance;
	private uint mSeqID;
    /// <summary>
    /// Shared by every response: it is cleared and refilled on each call, so a callback must not
    /// keep the list after it returns.
    /// </summary>
    private ArrayList parameters;
    private PlayerData player;

    #region 基础
    public void Init()
    {
        Instance = this;
        parameters = new ArrayList();
    }
    public void SetPlayer(PlayerData thePlayer)
    {
        player = thePlayer;
    }
    /// <summary>
    /// Answers a pending request with only an error code; an unknown msgID does nothing, and a
    /// matched entry is removed even when its callback is null.
    /// </summary>
    public void DoCallback(uint msgID, int errorCode)
    {
        parameters.Clear();
        parameters.Add(errorCode);

        if (mResponseMap.ContainsKey(msgID))
        {
            if (mResponseMap[msgID] != null)
            {
				mResponseMap[msgID](parameters);
            }
            mResponseMap.Remove(msgID);
        }
    }
    #endregion

    #region 怪物击杀
    /// <summary>
    /// 请求
    /// </summary>
    public void Request_MonsterKilled(int levelID, int index, int monsterID, CallbackWithArray callback)
    {
		// mSeqID is advanced for each request, so a second request while the first is still
		// pending gets its own key in Add.
		mSeqID++;
		mResponseMap.Add(mSeqID, callback);
        Request_MonsterKilled request = new Request_MonsterKilled();
        request.levelID = (uint)levelID;
        request.bpIndex = (uint)index;
        request.monsterID = (uint)monsterID;

        // The response is built here from the request's IDs with error code 0, so the callback
        // runs before this method returns.
        Response_MonsterKilled response = new Response_MonsterKilled();
        response.msgID = mSeqID;
        response.errorCode = 0;
        response.monsterID = request.monsterID;
        response.levelID = request.levelID;
        this.Response_MonsterKilled(response);
    }
    /// <summary>
    /// 响应
    /// </summary>
    public void Response_MonsterKilled(Response_MonsterKilled response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        if (response.errorCode == 0)
        {
            int monsterID = (int)response.monsterID;
            MonsterConfig monsterConfig = Game.Data.GetMonsterConfig(monsterID);
            Main.Activity.RecordProcessUpdate((int)RecordType.MonsterKill, 1, 0, null);
            // Config type 3 also advances BossKill, keyed by the monster ID.
            if (monsterConfig.type == 3)
            {
                Main.Activity.RecordProcessUpdate((int)RecordType.BossKill, 1, monsterID, null);
            }
        }
		
        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
				mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    #endregion


    #region callback
    /// <summary>
    /// 请求--Response 映射表
    /// </summary>
    Dictionary<uint, CallbackWithArray> mResponseMap = new Dictionary<uint, CallbackWithArray>();
    #endregion
    
}

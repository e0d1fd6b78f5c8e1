/*
 * Handles game-play commands the same way as user commands: GameCmdHandler decodes a known sub ID,
 * the handler fills the reply, and Response delivers it locally. Other sub IDs get no reply.
 */
using LitJson;
using UnityEngine;

public partial class ServerLogic : MonoBehaviour
{

    public void GameCmdHandler(string deviceID, int mainID, int subID, int msgID, byte[] data)
    {
        byte[] resData = null;
        int errorCode = 0;
        GameSubID subCmdID = (GameSubID)subID;
        if (subCmdID == GameSubID.MonsterKilled)
        {
            Request_MonsterKilled quest = PackageBuilder.Decode<Request_MonsterKilled>(data);
            Request_MonsterKilled(deviceID, quest, out errorCode, out resData);
        }
        if (resData != null)
            Response(deviceID, mainID, subID, msgID, errorCode, resData);
    }

    /// <summary>
    /// Echoes the level ID, bpIndex and monster ID back; no user state is touched.
    /// </summary>
    public void Request_MonsterKilled(string deviceID, Request_MonsterKilled request, out int errorCode, out byte[] finalData)
    {

        Response_MonsterKilled response = new Response_MonsterKilled();
        errorCode = 0;
        response.levelID = request.levelID;
        response.bpIndex = request.bpIndex;
        response.monsterID = request.monsterID;
        
        finalData = PackageBuilder.Encode<Response_MonsterKilled>(response);
    }

}

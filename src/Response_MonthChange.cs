using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 月卡祈祷气氛
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_MonthChange
{
   /// <summary>
   /// 专属的奖励
   /// </summary>
   [ProtoBuf.ProtoMember(1)]
    public List<PropData> prop ;

}

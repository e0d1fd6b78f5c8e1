/// <summary>
/// Codes built as 2000000 plus a step of 10 per member.
/// </summary>
public enum AttributeAddCMH
{
    WuLi = 2000000,// 2000000
    ZhiHui = 2000000 + 10,// 2000010
    CeLue = 2000000 + 20,// 2000020
    XueShi = 2000000 + 30,// 2000030
}

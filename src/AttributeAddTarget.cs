/// <summary>
/// Codes from 2000100 to 2000400, stepping by 100 per member.
/// </summary>
public enum AttributeAddTarget
{
    WuLi = 2000100,// 2000100
    ZhiHui = 2000200,// 2000200
    CeLue = 2000300,// 2000300
    XueShi = 2000400,// 2000400
}

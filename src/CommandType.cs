/// <summary>
/// Codes come in blocks: 200 to 202, 210 to 212, 220 to 222, then equipment 230 to 244. There is no
/// zero member.
/// </summary>
public enum CommandType
{
    Farming = 200,      // 屯田
    Taxes = 201,        // 征税
    Talent = 202,       // 天赋
    Employment = 210,   // 日常招募
    Training = 211,     //     日常训练
    Force = 212,        //     日常强化
    _PoliceCampaign = 210,  // Panel_Policy: first order, kept under TimeArmy like 210 to 212
    _Escort = 212,          // Panel_Policy: last order
    Goods1 = 220,       // 消耗性物品
    Goods2 = 221,       // 增益性物品
    Goods3 = 222,       // 强化性物品
    Equip1 = 230,       // 武器
    Equip2 = 231,       // 盔甲
    Equip3 = 232,       // 战马
    Equip4 = 233,       // 书籍
    Equip5 = 234,       // 头盔
    Equip6 = 235,       // 服饰
    Equip7 = 236,       // 坐骑
    Equip8 = 237,       // 兵书
    Equip9 = 238,       // 锦囊
    Equip10 = 239,      
    Equip11 = 240,
    Equip12 = 241,
    Equip13 = 242,
    Equip14 = 243,
    Equip15 = 244,
}

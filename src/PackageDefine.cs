/// <summary>
/// Prop types and IDs used by Tip_Event and Tip_PhysicalBuy. Physical and Equipment have the numbers
/// of PropType Physical 8 and Equipment 51. EventGoods and SummonPoint have no PropType and take
/// numbers that no PropType uses.
/// </summary>
public enum PackageDefine
{
    Physical = 8,
    Equipment = 51,
    EventGoods = 38,
    SummonPoint = 39,
}

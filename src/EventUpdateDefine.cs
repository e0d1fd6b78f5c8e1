/// <summary>
/// Event IDs used by Tip_PhysicalBuy. They are UserAttribute keys: the stamina refill timer
/// TimePhysical 102 and the stamina purchase TimePhysicalBuy 105.
/// </summary>
public enum EventUpdateDefine
{
    Physical = 102,
    BuyPhysical = 105,
}

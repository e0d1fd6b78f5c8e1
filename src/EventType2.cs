/// <summary>
/// Shop event groups in EventConfig.type2, as Panel_Market reads them. Panel_Shop compares the same
/// field with ShopType, so each member has the number of its ShopType: DiamondBuy 3, GoldShop 4 and
/// FodderShop 5.
/// </summary>
public enum EventType2
{
    Recharge = 3,
    Gold = 4,
    Food = 5,
}

/// <summary>
/// 解锁消耗: propAmount pieces of fromID unlock the prop ID.
/// </summary>
public class UnlockCostConfig
{
    public int ID;
    public int fromID;
    public int propAmount;
}

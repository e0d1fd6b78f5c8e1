/// <summary>
/// 掉落详情
/// </summary>
public class DropDetailConfig
{
    /// <summary>
    /// This is the element type of DropConfig.dropList and of OnlineDropConfig.drop. Nothing here
    /// checks that its min and max pairs are ordered.
    /// </summary>
    public int ID;

    public int minLevel;
    public int maxLevel;

    public int propID;
    public int minAmount;
    public int maxAmount;

    public int percentage;
}

/// <summary>
/// Plain count-limit record with amounts, a buy limit, and linked time and shop IDs.
/// </summary>
public class  EventCountConfig
{
    public int countID;
    public string describe;
    public int limitAmount;

    public int freeAmount;
    public int buyLimit;

    public int timeConfigID;

    public int shopID;

}

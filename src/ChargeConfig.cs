/// <summary>
/// Plain charge entry holding an ID, an event ID, a description, a price and a reward amount.
/// </summary>
public class ChargeConfig
{
    public int ID;

    public int eventID;
    public string describe;
    public int price;
    public int rewardAmount;
}

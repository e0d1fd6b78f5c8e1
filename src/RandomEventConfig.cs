/// <summary>
/// Plain random event record: an ID, a name and description text.
/// </summary>
public class RandomEventConfig
{
    public int ID;
    public string eventName;
    public string eventDescribe;
}

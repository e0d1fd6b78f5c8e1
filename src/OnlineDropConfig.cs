//掉落
public class OnlineDropConfig
{

    public int ID;

    public int groupID;
    /// <summary>
    /// Holds a single DropDetailConfig entry, unlike DropConfig's list of them.
    /// </summary>
    public DropDetailConfig drop;
    public Integer gold;
}

/// <summary>
/// Plain mail template with an ID, a title and content text.
/// </summary>
public class MailConfig
{
    public int ID;
    public string title;
    public string content;
}

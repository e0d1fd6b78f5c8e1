/// <summary>
/// Attribute enum holding only None at 0 and no other members.
/// </summary>
public enum AllAttribute
{
    None = 0,
}

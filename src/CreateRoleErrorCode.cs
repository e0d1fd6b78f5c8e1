/// <summary>
/// Role creation result codes: None 0, Repeat 1, Unavailable 2.
/// </summary>
public enum CreateRoleErrorCode
{
    None = 0,

    Repeat = 1,

    Unavailable = 2,

}

/// <summary>
/// Sub command IDs that UILogic sends under Module.Mdule_Login. Each equals the UserSubID that
/// ServerLogic.UserCmdHandler dispatches on.
/// </summary>
public static class Command_Login
{
    public const int Request_VisitorLogin = (int)UserSubID.VisitorLogin;
    public const int Request_Register = (int)UserSubID.Register;
    public const int Request_Login = (int)UserSubID.Login;
    public const int Request_Logout = (int)UserSubID.Logout;
    public const int Request_ServerList = (int)UserSubID.ServerList;
    public const int Request_SystemNotice = (int)UserSubID.SystemNotice;
    public const int Request_Test = (int)UserSubID.Test;
}

/// <summary>
/// Sub command IDs of User replies, read by MainLogic.UserCmdHandler: the UserSubID numbers,
/// with Test sharing 10 with Verification as it does there.
/// </summary>
public enum UserID
{
    VisitorLogin = 0,
    Register = 1,
    Login = 2,
    Logout = 3,
    ServerList = 4,
    SystemNotice = 5,
    Kick = 6,
    EditPassword = 7,
    EditDetail = 8,
    Blinding = 9,
    Verification = 10,
    Test = 10,
}

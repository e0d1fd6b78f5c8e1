/// <summary>
/// Main command IDs that UILogic sends with. They are ints so they pass straight to SendRequest;
/// each equals the MainID whose ServerLogic handler serves it.
/// </summary>
public static class Module
{
    public const int Mdule_Login = (int)MainID.User;
    public const int Mdule_Game = (int)MainID.UI;
}

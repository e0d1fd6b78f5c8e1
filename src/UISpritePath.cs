/// <summary>
/// Path of an image node under a UI root, as given to Transform.FindChild.
/// </summary>
public class UISpritePath
{
    public string pathStr;
}

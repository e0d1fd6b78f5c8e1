/// <summary>
/// Four camp codes, Qun through Wu, numbered 0 to 3.
/// </summary>
public enum CampType
{
    Qun = 0,
    Wei = 1,
    Shu = 2,
    Wu = 3
}

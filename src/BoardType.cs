/// <summary>
/// Self is 0, so an uninitialized value selects Self, not All.
/// </summary>
public enum BoardType
{
    /// <summary>
    /// 自己的
    /// </summary>
    Self = 0,
    /// <summary>
    /// 全服区
    /// </summary>
    All = 1,
}

/// <summary>
/// UI事件的鼠标状态
/// </summary>
public enum UIMouseState
{
}

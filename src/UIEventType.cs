/// <summary>
/// UI事件类型
/// </summary>
public enum UIEventType
{
}

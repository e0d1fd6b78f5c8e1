/// <summary>
/// 动态列表命令的参数，id交给lua
/// </summary>
public class UIDynamicListArgs
{
    public int id;
}

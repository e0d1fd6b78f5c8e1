/// <summary>
/// 遮罩命令的参数，maskType交给lua
/// </summary>
public class MaskPara
{
    public int maskType;
}

/// <summary>
/// Starts at 1 with no zero member, so default(BuffTimeType) matches no name.
/// </summary>
public enum BuffTimeType
{
    Only = 1, //只存在一个
    Replace = 2, //替换
    Addition = 3 //叠加
}

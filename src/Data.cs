using System;

/// <summary>
/// 数据
/// </summary>
public class Data
{
    /// <summary>
    /// 返回string的值
    /// </summary>
    /// <returns></returns>
    public virtual string TypeConvert()
    {
        // The base always throws, so every subclass that is converted must override this, as
        // DateTimeData does.
        throw new Exception(GetType() + " Can't Convert");
    }
}

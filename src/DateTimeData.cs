using System;

/// <summary>
/// 日期时间数据
/// </summary>
public class DateTimeData : Data
{
    /// <summary>
    /// value is a tick count. Outside DateTime's range it throws ArgumentOutOfRangeException, and
    /// Kind is Unspecified.
    /// </summary>
    public DateTimeData(long value)
    {
        // 要特别注意这个地方时间传入的数值必须是【long】类型的，不然会报错
        time = new DateTime(value);
    }

    public DateTimeData(string value)
    {
        // The text must parse as Int64 or FormatException is thrown. TypeConvert output parses
        // back to the same ticks, e.g. "0" gives DateTime.MinValue.
        time = new DateTime(Convert.ToInt64(value));
    }

    /// <summary>
    /// TypeConvert,Change the Value to String.Because it takes some time the frist time to handling DateTime
    /// so we change it to string first
    /// </summary>
    /// <returns></returns>
    public override string TypeConvert()
    {
        return time.Ticks.ToString();
    }

    public DateTime time;
}

using System;
using System.Collections.Generic;

/// <summary>
/// Time helpers shared by the client and the local server. A ticker is the whole seconds since
/// 1970-01-01 counted on the local clock, so Date, Month and day boundaries of GetTime agree with
/// those of Now.
/// </summary>
public static class Tools
{
    static readonly DateTime epoch = new DateTime(1970, 1, 1);

    //服务器时间与本地时间的差(秒)
    static int timeDiffer;

    /// <summary>
    /// 当前时间(按服务器时间校正)
    /// </summary>
    public static DateTime Now()
    {
        return DateTime.Now.AddSeconds(timeDiffer);
    }

    public static int GetIntTime(DateTime time)
    {
        return (int)(time - epoch).TotalSeconds;
    }

    /// <summary>
    /// The inverse of GetIntTime; "0" gives the epoch.
    /// </summary>
    public static DateTime GetTime(string ticker)
    {
        return epoch.AddSeconds(long.Parse(ticker));
    }

    /// <summary>
    /// Takes the server's current ticker and keeps its distance from the local clock for Now.
    /// </summary>
    public static void TimeDiffer(string serverTicker)
    {
        timeDiffer = int.Parse(serverTicker) - GetIntTime(DateTime.Now);
    }

    /// <summary>
    /// The first reset after the ticker from, as a ticker. FixedTime: daily at hour parameter1,
    /// open for parameter2 minutes (inside that window the reset is its end). IntervalTime: from
    /// plus parameter1 seconds. DayIntervalTime: every parameter2 hours from hour parameter1 until
    /// the day ends. Weekly: weekday parameter1 (0 Sunday) at hour parameter2. DayFixedTime: the
    /// hours in intList. Other types have no reset and return from.
    /// </summary>
    public static int NextResetTime(EventTimeConfig config, int from)
    {
        DateTime fromTime = GetTime(from.ToString());
        DateTime day = fromTime.Date;
        DateTime next = fromTime;
        switch ((ResetTimeType)config.type)
        {
            case ResetTimeType.FixedTime:
                next = day.AddHours(config.parameter1);
                if (fromTime >= next && fromTime < next.AddMinutes(config.parameter2))
                {
                    next = next.AddMinutes(config.parameter2);
                }
                else if (next <= fromTime)
                {
                    next = next.AddDays(1);
                }
                break;
            case ResetTimeType.IntervalTime:
                return from + config.parameter1;
            case ResetTimeType.DayIntervalTime:
                next = day.AddHours(config.parameter1);
                while (next <= fromTime && config.parameter2 > 0 && next.AddHours(config.parameter2) < day.AddDays(1))
                {
                    next = next.AddHours(config.parameter2);
                }
                if (next <= fromTime)
                {
                    next = day.AddDays(1).AddHours(config.parameter1);
                }
                break;
            case ResetTimeType.Weekly:
                int days = (config.parameter1 - (int)day.DayOfWeek + 7) % 7;
                next = day.AddDays(days).AddHours(config.parameter2);
                if (next <= fromTime)
                {
                    next = next.AddDays(7);
                }
                break;
            case ResetTimeType.DayFixedTime:
                List<int> hours = new List<int>(config.intList);
                hours.Sort();
                next = day.AddDays(1).AddHours(hours[0]);
                for (int i = 0; i < hours.Count; i++)
                {
                    if (day.AddHours(hours[i]) > fromTime)
                    {
                        next = day.AddHours(hours[i]);
                        break;
                    }
                }
                break;
        }
        return GetIntTime(next);
    }

    /// <summary>
    /// 剩余时间 hh:mm:ss
    /// </summary>
    public static string TimeFormFullTime(int seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        return (seconds / 3600).ToString("00") + ":" + (seconds % 3600 / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }

    /// <summary>
    /// 显示长度: a character outside ASCII (e.g. Chinese) counts 2, any other 1.
    /// </summary>
    public static int TextLength(string text)
    {
        int length = 0;
        for (int i = 0; i < text.Length; i++)
        {
            length += text[i] > 127 ? 2 : 1;
        }
        return length;
    }
}

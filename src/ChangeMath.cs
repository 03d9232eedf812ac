/*
 * Formats a count of seconds as zero-padded "MM:SS" or "HH:MM:SS" text. The hour form writes whole
 * hours and then passes the remaining seconds to the minute form.
 */
using UnityEngine;


public class ChangeMath
{
    public static string GetMinuteTime(int secondTime)
    {
        string bufStr = string.Empty;
        // For 125 seconds, min is 2, giving "02", and sec is 5, giving "02:05". Minutes are not
        // capped, so 6000 seconds gives "100:00".
        int min = secondTime / 60;
        if (min <= 0)
            bufStr += "00";
        else if (min >= 10)
            bufStr += min;
        else
            bufStr = bufStr + "0" + min;
        bufStr += ":";
        int sec = secondTime - min * 60;
        // Zero or negative parts are written as "00".
        if (sec <= 0)
            bufStr += "00";
        else if (sec >= 10)
            bufStr += sec;
        else
            bufStr = bufStr + "0" + sec;
        return bufStr;
    }
    public static string GetHourTime(int secondTime)
    {
        string bufStr = string.Empty;
        int hour = secondTime / 3600;
        if (hour <= 0)
            bufStr += "00";
        else if (hour >= 10)
            bufStr += hour;
        else
            bufStr = bufStr + "0" + hour;
        bufStr += ":";
        int minsecond = secondTime - hour * 3600;
        bufStr += GetMinuteTime(minsecond);
        return bufStr;
    }
}

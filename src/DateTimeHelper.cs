/*
 * The clock that the timers read, and their lengths in seconds.
 */
using System;

public static class DateTimeHelper
{
    public const int SECOND_OF_6_HOUR = 6 * 60 * 60;
    public const int SECOND_OF_2_DAY = 2 * 24 * 60 * 60;

    public static DateTime GetTimeNow()
    {
        return DateTime.Now;
    }
}

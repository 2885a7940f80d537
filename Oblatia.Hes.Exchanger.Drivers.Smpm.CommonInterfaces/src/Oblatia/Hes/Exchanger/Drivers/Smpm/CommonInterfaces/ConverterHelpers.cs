/*
 * Extension helpers that reduce a DateTime or DateTimeOffset to its calendar date.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces;

public static class ConverterHelpers
{
    public static DateOnly ToDateOnly(this DateTime dateTime)
    {
        return new DateOnly(dateTime.Year, dateTime.Month, dateTime.Day);
    }

    public static DateOnly ToDateOnly(this DateTimeOffset dateTimeOffset)
    {
        // Takes the date at the value's own offset, not in UTC.
        return dateTimeOffset.DateTime.ToDateOnly();
    }
}

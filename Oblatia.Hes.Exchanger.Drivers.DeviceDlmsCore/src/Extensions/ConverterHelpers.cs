/*
 * Extension methods that keep only the calendar date of a DateTime or DateTimeOffset and drop the
 * time of day.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Extensions;

public static class ConverterHelpers
{
    public static DateOnly ToDateOnly(this DateTime dateTime)
    {
        return new DateOnly(dateTime.Year, dateTime.Month, dateTime.Day);
    }

    public static DateOnly ToDateOnly(this DateTimeOffset dateTimeOffset)
    {
        // Uses the offset's own clock time, so 23:30 at +03:00 keeps that local day rather than
        // the UTC day.
        return ToDateOnly(dateTimeOffset.DateTime);
    }
}

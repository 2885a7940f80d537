/*
 * Extension methods that rebuild a DateTimeOffset with a different offset while keeping its
 * wall-clock fields, so the instant it represents shifts.
 */
using System;

namespace Oblatia.AdminTools.Core.Extensions;

using System;

public static class DateTimeOffsetExtensions
{
    public static DateTimeOffset ZeroOffset(this DateTimeOffset self)
    {
        return self.SetOffset(TimeSpan.Zero);
    }

    public static DateTimeOffset SetOffset(this DateTimeOffset self, TimeSpan offset)
    {
        // Milliseconds and finer ticks are dropped; for example, 10:00:00.750 +03:00 becomes
        // 10:00:00 +00:00 under ZeroOffset.
        return new DateTimeOffset(self.Year, self.Month, self.Day,
            self.Hour, self.Minute, self.Second, offset);
    }
}

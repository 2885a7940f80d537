namespace Oblatia.Cloud.Primitives.Exchange.BillingPeriod;

/// <summary>
/// День месяца (DLMS date): 1..31 are days, 0xFD the day before the last, 0xFE the last day,
/// 0xFF "not specified".
/// </summary>
public enum BillingDayOfMonth : byte
{
    Day31 = 31,
    SecondLastDay = 253,
    LastDay = 254,
    NotSpecified = 255,
    Prevlast = SecondLastDay,
    Last = LastDay,
    LastDayOfMonth = LastDay,
    Ignored = NotSpecified,
}

namespace Oblatia.Cloud.Primitives.Exchange.BillingPeriod;

/// <summary>
/// Месяц (DLMS date): 1..12 are months, 0xFF is "not specified" (every month).
/// </summary>
public enum BillingMonthOfYear : byte
{
    NotSpecified = 255,
    Ignored = NotSpecified,
    SpecialValueFF = NotSpecified,
    EveryMonth = NotSpecified,
    All = NotSpecified,
}

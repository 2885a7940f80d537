namespace Oblatia.Cloud.Primitives.Exchange.BillingPeriod;

/// <summary>
/// День недели (DLMS date): 1..7 are Monday..Sunday, 0xFF "not specified" (every day).
/// </summary>
public enum BillingDayOfWeek : byte
{
    Every = 255,
    Ignored = Every,
    All = Every,
}

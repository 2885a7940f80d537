namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Месяц перехода времени: the month number 1..12.
/// </summary>
public enum MonthOfYear : byte
{
    February = 2,
}

namespace Oblatia.Cloud.Primitives.Exchange.Commands;

/// <summary>
/// Сбрасываемый счётчик нарушений: 0 длительность, 1 количество.
/// </summary>
public enum ViolationCounter
{
    DeviationsDuration = 0,
    DeviationsCount = 1,
}

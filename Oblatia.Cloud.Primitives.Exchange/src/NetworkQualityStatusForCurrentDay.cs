namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Статус качества сети за текущие сутки; the names are the NetworkQualityStatusForDay_* texts.
/// </summary>
[Flags]
public enum NetworkQualityStatusForCurrentDay
{
    VoltageDeviationMore10PersentFromNominal = 1,
    VoltageFrequencyMore04HzFromNominal = 2,
}

namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Период записи суточной самодиагностики (ConfigSpodesDTO). No caller names a value.
/// </summary>
public enum DailySelDiagnosticsRecordingPeriod
{
}

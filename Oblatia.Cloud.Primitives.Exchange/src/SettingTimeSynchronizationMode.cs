namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Режим синхронизации времени.
/// </summary>
public enum SettingTimeSynchronizationMode : byte
{
    NoFreeze,
    TariffFreeze,
    TimeStampFreeze,
}

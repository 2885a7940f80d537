namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Статус качества сети (ST_NETWORK_QUALITY_STATUS); the names are the NetworkQualityStatus_* texts
/// the driver shows for each set flag.
/// </summary>
[Flags]
public enum NetworkQualityStatus
{
    VoltageDecreaseMore10Persent = 1,
    VoltageIncreaseMore10Persent = 2,
    FrequencyDecreaseMore02Hz = 4,
    FrequencyIncreaseMore02Hz = 8,
    FrequencyDecreaseMore04Hz = 16,
    FrequencyIncreaseMore04Hz = 32,
    FrequencyDecreaseMoreSetThresold = 64,
    FrequencyIncreaseMoreSetThresold = 128,
}

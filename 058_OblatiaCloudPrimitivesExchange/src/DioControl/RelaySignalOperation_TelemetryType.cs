namespace Oblatia.Cloud.Primitives.Exchange.DioControl;

/// <summary>
/// Тип телеметрии сигнального реле: the value is the position in the telemetry list, None = 0.
/// </summary>
public enum RelaySignalOperation_TelemetryType
{
    None = 0,
    Unknown = 255,
}

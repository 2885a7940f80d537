namespace Oblatia.Cloud.Primitives.Exchange.DioControl;

/// <summary>
/// Тип телеметрии сигнального реле: the value is the position in the telemetry list, None = 0.
/// </summary>
public enum RelaySignalOperation_TelemetryType
{
    None = 0,
    ClockQuartzFrequency = 1,
    ActiveConsumption = 2,
    ActiveGeneration = 3,
    TotalActive = 4,
    ReactiveConsumption = 5,
    ReactiveGeneration = 6,
    ReactiveTotal = 7,
    MainQuartzFrequency = 8,
    Unknown = 255,
}

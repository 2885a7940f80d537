namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore;

/// <summary>
/// Operation mode of a signal relay as the meter holds it. The telemetry members carry the names and numbers of
/// RelaySignalOperation_TelemetryType (one-based, as the telemetry page counts them); the driver's read names
/// them as the second set of names below.
/// </summary>
internal enum RelaySignalOperationModeEnum
{
    TelemetryNotSpecified = 0,
    ClockQuartzFrequency = 1,
    ActiveConsumption = 2,
    ActiveGeneration = 3,
    TotalActive = 4,
    ReactiveConsumption = 5,
    ReactiveGeneration = 6,
    ReactiveTotal = 7,
    MainQuartzFrequency = 8,
    Сonstant = 9,
    RandomDelayUpTo60Sec = 10,
    ActPowerPhaseA = ClockQuartzFrequency,
    ActPowerPhaseB = ActiveConsumption,
    ActPowerPhaseC = ActiveGeneration,
    ActPowerTotal = TotalActive,
    VoltagePhaseA = ReactiveConsumption,
    VoltagePhaseB = ReactiveGeneration,
    VoltagePhaseC = ReactiveTotal,
    CurrentPhaseA = MainQuartzFrequency,
}

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore;

/// <summary>
/// Operation mode of a signal relay as the meter holds it. The telemetry members carry the numbers of
/// RelaySignalOperation_TelemetryType (one-based, as the telemetry page counts them).
/// </summary>
internal enum RelaySignalOperationModeEnum
{
    TelemetryNotSpecified = 0,
    ActPowerPhaseA = 1,
    ActPowerPhaseB = 2,
    ActPowerPhaseC = 3,
    ActPowerTotal = 4,
    VoltagePhaseA = 5,
    VoltagePhaseB = 6,
    VoltagePhaseC = 7,
    CurrentPhaseA = 8,
    Сonstant = 9,
    RandomDelayUpTo60Sec = 10,
}

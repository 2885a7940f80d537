namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore;

/// <summary>
/// Data types of the measurement descriptors the device reads.
/// </summary>
internal static class MeasurementsDataType
{
    internal const string DT_CURRENT = nameof(DT_CURRENT);
    internal const string DT_INTEGRAL = nameof(DT_INTEGRAL);
    internal const string DT_INTERVAL = nameof(DT_INTERVAL);
    internal const string DT_PARAMETERS = nameof(DT_PARAMETERS);
}

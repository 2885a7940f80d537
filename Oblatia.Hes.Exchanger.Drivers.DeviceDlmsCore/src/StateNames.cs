namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore;

/// <summary>
/// Symbols of the device states the push and billing period readers name.
/// </summary>
internal static class StateNames
{
    public const string ST_BILLING_PERIOD_END_TYPE = nameof(ST_BILLING_PERIOD_END_TYPE);
    public const string ST_DEVICE_MANUFACTURE_DATE = nameof(ST_DEVICE_MANUFACTURE_DATE);
    public const string ST_INITIATIVE_EXIT_CURRENT_STATUS_FILTER = nameof(ST_INITIATIVE_EXIT_CURRENT_STATUS_FILTER);
}

/*
 * Defines a record combining a positional availability flag with a private optional state.
 */
namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DeviceCommon
{
    internal record Dio(bool Availability)
    {
        /// <summary>
        /// Defaults to null; only code inside the record can reach it.
        /// </summary>
        bool? OutputState;
    }
}

/*
 * Declares a contract that computes a double from a measurement descriptor and an uplink
 * power-supply parameter packet.
 */
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Abstracts
{
    public interface IPhaseMeter
    {
        public double ParametersProc(MeasurementDescriptor descriptor, SmpmUl16bPowerSupplyParam packet);
    }
}

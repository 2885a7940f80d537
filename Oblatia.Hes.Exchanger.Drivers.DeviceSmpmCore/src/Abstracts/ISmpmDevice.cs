/*
 * Exposes, within the assembly only, a device's map-naming helper and map, plus a record pairing
 * an XML map name with its path.
 */
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Classes;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Abstracts;

public interface ISmpmDevice
{
    internal LibMapName LibMapName { get; }

    internal Map.SmpmHesMap Map { get; }

    public record XmlMapDescription(string xmlMapName, string xmlMapPath);
}

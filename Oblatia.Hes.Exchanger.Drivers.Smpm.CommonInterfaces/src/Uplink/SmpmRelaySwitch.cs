/*
 * The converter attribute makes System.Text.Json write and read these modes as names, such as
 * "Auto", instead of numbers.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum SmpmRelaySwitch
    {
        AlwaysOn,
        AlwaysOff,
        Auto
    }
}

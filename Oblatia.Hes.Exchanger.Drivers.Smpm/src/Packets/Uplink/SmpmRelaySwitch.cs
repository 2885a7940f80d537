/*
 * Relay modes On, Off and Auto, valued 0, 1 and 2.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink;

public enum SmpmRelaySwitch
{
    On,
    Off,
    Auto
}

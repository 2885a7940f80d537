/*
 * Frame format choices; every shown Deserialise checks with SmpmDff83.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets;

public enum SmpmDffType
{
    SmpmDff83,
    SmpmDff53
}

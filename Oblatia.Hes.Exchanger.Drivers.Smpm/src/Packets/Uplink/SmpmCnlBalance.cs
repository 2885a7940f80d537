/*
 * Three balance states, numbered 0 to 2 in declaration order.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink;

public enum SmpmCnlBalance
{
    Balance,
    ExcessInNeutral,
    ExcessInPhase
}

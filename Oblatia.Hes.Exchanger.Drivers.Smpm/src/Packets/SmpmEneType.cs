/*
 * Four energy type codes, 0 to 3, fitting two bits.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets;

public enum SmpmEneType
{
    APlus,
    AMinus,
    RPlus,
    RMinus,
}

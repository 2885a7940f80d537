/*
 * Names the two transmission directions, with downlink as 0 and uplink as 1.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;

public enum TransmissionDirection
{
    Downlink = 0,
    Uplink = 1,
}

/*
 * Defines the downlink PLC command AFN 0x04, Fn 2, which takes no parameters and adds no payload
 * or parsing of its own, leaving both to CcoSetCommand.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;

public class PingTestCommand: CcoSetCommand
{
    public PingTestCommand()
    {
        AFN = 0x04;
        Fn = 2;
        Direction = TransmissionDirection.Downlink;
        StationRole = StationRole.Active;
        CommunicationWay = CommunicationWay.PLC;
    }
}

/*
 * Sends the downlink PLC command AFN 0x01, Fn 2 with no constructor arguments and no payload
 * override, so frame building and response handling come entirely from CcoSetCommand.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;

public class ParameterInitializationCommand:CcoSetCommand
{
    public ParameterInitializationCommand()
    {
        AFN = 0x01;
        Fn = 2;
        Direction = TransmissionDirection.Downlink;
        StationRole = StationRole.Active;
        CommunicationWay = CommunicationWay.PLC;
    }
}

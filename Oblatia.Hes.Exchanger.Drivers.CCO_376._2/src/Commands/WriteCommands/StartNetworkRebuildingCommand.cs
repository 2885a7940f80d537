/*
 * Defines the parameterless downlink PLC command AFN 0x05, Fn 18. It overrides neither payload nor
 * parsing, so the frame content beyond AFN and Fn comes from CcoSetCommand.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;

public class StartNetworkRebuildingCommand:CcoSetCommand
{
    public StartNetworkRebuildingCommand()
    {
        AFN = 0x05;
        Fn = 18;
        Direction = TransmissionDirection.Downlink;
        StationRole = StationRole.Active;
        CommunicationWay = CommunicationWay.PLC;
    }
}

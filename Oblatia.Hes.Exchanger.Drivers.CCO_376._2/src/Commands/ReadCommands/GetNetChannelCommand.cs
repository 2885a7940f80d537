/*
 * Shares its base with GetMediaModeCommand, but sends the request in the device-management AFN
 * group with that group's GetPreferredPhysicalChannel number.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands.ReadBase;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands
{
    public class GetNetChannelCommand : GetMediaModeCommandBase
    {
        public GetNetChannelCommand()
        {
            AFN = (byte)CcoAfnCommands.DeviceManagement;
            Fn = (ushort)FnCommandReadDevice.GetPreferredPhysicalChannel;
        }
    }
}

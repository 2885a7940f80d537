/*
 * Reuses GetMediaModeCommandBase and only sets AFN and Fn, choosing the read-parameter group and
 * its GetPreferredPhysicalChannel function.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands.ReadBase;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands
{
    public class GetMediaModeCommand : GetMediaModeCommandBase
    {
        public GetMediaModeCommand()
        {
            AFN = (byte)CcoAfnCommands.ReadCommands;
            Fn = (ushort)FnCommandReadParam.GetPreferredPhysicalChannel;
        }
    }
}

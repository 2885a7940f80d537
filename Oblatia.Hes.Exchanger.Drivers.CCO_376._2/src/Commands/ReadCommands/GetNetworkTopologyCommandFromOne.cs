/*
 * Topology query that passes 1 to GetNetworkTopologyCommandBase and sets the standard
 * GetNetworkTopology function number, leaving the rest to the base.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands.ReadBase;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands
{
    public class GetNetworkTopologyCommandFromOne : GetNetworkTopologyCommandBase
    {
        public GetNetworkTopologyCommandFromOne() : base(1)
        {
            Fn = (ushort)FnCommandReadParam.GetNetworkTopology;
        }
    }
}

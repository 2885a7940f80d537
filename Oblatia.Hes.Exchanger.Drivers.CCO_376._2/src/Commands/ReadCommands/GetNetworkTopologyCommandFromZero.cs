/*
 * Topology query that passes 0 to GetNetworkTopologyCommandBase and sets the standard
 * GetNetworkTopology function number, leaving the rest to the base.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands.ReadBase;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands
{
    public class GetNetworkTopologyCommandFromZero : GetNetworkTopologyCommandBase
    {
        public GetNetworkTopologyCommandFromZero() : base(0)
        {
            Fn = (ushort)FnCommandReadParam.GetNetworkTopology;
        }
    }
}

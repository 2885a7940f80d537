/*
 * Topology query that passes 1 to GetNetworkTopologyCommandBase but uses the function number one
 * above GetNetworkTopology, leaving the rest to the base.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands.ReadBase;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands
{
    public class GetNetworkTopologyCommandVango : GetNetworkTopologyCommandBase
    {
        public GetNetworkTopologyCommandVango() : base(1)
        {
            Fn = (ushort)(FnCommandReadParam.GetNetworkTopology + 1);
        }
    }
}

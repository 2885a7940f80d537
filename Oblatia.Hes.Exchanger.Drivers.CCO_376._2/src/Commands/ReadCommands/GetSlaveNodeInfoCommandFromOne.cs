/*
 * Slave node query that only passes 1 to GetSlaveNodeInfoCommandBase; request layout and parsing
 * come from the base.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands.ReadBase;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands
{
    public class GetSlaveNodeInfoCommandFromOne : GetSlaveNodeInfoCommandBase
    {
        public GetSlaveNodeInfoCommandFromOne() : base(1) { }
    }
}

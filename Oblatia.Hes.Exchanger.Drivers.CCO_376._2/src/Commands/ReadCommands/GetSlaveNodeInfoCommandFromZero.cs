/*
 * Slave node query that only passes 0 to GetSlaveNodeInfoCommandBase; request layout and parsing
 * come from the base.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands.ReadBase;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands
{
    public class GetSlaveNodeInfoCommandFromZero : GetSlaveNodeInfoCommandBase
    {
        public GetSlaveNodeInfoCommandFromZero() : base(0) { }
    }
}

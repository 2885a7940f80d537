/*
 * Signal relay 2 row, given the four-choice combo box because its key differs from the load key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Commands;

[AtLibraryKeyAttribute("AT_COMMAND_DIRECT_SIGNAL2_RELAY")]
public class DirectSignal2RelayControlParameter : DirectRelayControlParameter
{
    public DirectSignal2RelayControlParameter() : base("RELAY_DIRECT_CONTROL_SIGNAL_2") { }
}

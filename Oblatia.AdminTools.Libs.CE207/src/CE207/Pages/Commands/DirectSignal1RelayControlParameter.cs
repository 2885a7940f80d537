/*
 * Signal relay 1 row; because its key is not the load key, it gets the base's four-choice combo
 * box.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Commands;


[AtLibraryKeyAttribute("AT_COMMAND_DIRECT_SIGNAL1_RELAY")]
public class DirectSignal1RelayControlParameter : DirectRelayControlParameter
{
    public DirectSignal1RelayControlParameter() : base("RELAY_DIRECT_CONTROL_SIGNAL_1") { }
}

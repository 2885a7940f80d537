/*
 * Signal relay 3 row; like the other signal keys, it falls through to the four-choice combo box.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Commands;

[AtLibraryKeyAttribute("AT_COMMAND_DIRECT_SIGNAL3_RELAY")]
public class DirectSignal3RelayControlParameter : DirectRelayControlParameter
{
    public DirectSignal3RelayControlParameter() : base("RELAY_DIRECT_CONTROL_SIGNAL_3") { }
}

/*
 * Load-relay row; the base matches this key exactly and attaches the two-choice on/off combo box.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Commands;

[AtLibraryKeyAttribute("AT_COMMAND_DIRECT_LOAD_RELAY")]
public class DirectLoadRelayControlParameter : DirectRelayControlParameter
{
    public DirectLoadRelayControlParameter() : base("RELAY_DIRECT_CONTROL_LOAD") { }
}

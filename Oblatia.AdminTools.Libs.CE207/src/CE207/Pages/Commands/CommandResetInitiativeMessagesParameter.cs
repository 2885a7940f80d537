/*
 * Passes the reset key with the default version "v2", so the base attaches the fourteen-item
 * initiative-message list box.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Commands;

[AtLibraryKeyAttribute("AT_COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES")]
public class CommandResetInitiativeMessagesParameter : CommandsOtherParameter
{
    public CommandResetInitiativeMessagesParameter() : base("COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES") { }
}

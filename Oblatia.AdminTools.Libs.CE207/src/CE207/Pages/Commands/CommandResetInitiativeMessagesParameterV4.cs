/*
 * Same command key as the v2 row, but passing "v4" makes the base attach the eighteen-item list
 * instead.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Commands;

[AtLibraryKeyAttribute("AT_COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES_V4")]
public class CommandResetInitiativeMessagesParameterV4 : CommandsOtherParameter
{
    public CommandResetInitiativeMessagesParameterV4() : base("COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES", "v4") { }
}

/*
 * Registers the reset of initiative output messages. Through the base editor switch this command
 * type gets the version-dependent initiative-message list box as its value editor.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other;

[AtLibraryKey("AT_COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES")]
public class CommandResetInitiativeMessagesParameter : CommandsOtherParameter
{
    public CommandResetInitiativeMessagesParameter(ICEStringLocalizer localizer, DeviceVersion version)
        : base(localizer, version, "COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES")
    {
    }
}

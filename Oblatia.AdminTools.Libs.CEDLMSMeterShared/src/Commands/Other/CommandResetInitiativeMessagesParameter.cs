/*
 * Declares the reset of initiative output messages. COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES makes
 * CommandsOtherParameter attach the version-dependent list of initiative message states as its
 * value editor.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other
{
    [AtLibraryKey("AT_COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES")]
    [AtMeta<string>("HES_STATE_KEY", "FUNC_RESET_INITIATIVE_OTPUT_MESSAGES")]
    public class CommandResetInitiativeMessagesParameter : CommandsOtherParameter
    {
        public CommandResetInitiativeMessagesParameter(Hes.Exchanger.Core.ICEStringLocalizer localizer, DataModel.DeviceVersion version)
            : base(localizer, version, "COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES")
        {
        }
    }
}

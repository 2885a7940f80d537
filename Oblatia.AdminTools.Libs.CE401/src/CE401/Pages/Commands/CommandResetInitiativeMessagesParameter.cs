/*
 * Declares the CE401 command that resets initiative output messages: the library key registers it,
 * and HES_FUNC_NAME names the exchanger function that receives the selections.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CE401.Pages.Commands
{
    /// <summary>
    /// Its selections are passed as InitiativeOutputMessagesDTO.
    /// </summary>
    [AtLibraryKey("AT_COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES")]
    [AtMeta<string>("HES_FUNC_NAME", "FUNC_RESET_INITIATIVE_OTPUT_MESSAGES")]
    public class CommandResetInitiativeMessagesParameter : CommandsOtherParameter
    {
        /// <summary>
        /// The base gets the library key without its AT_ prefix.
        /// </summary>
        public CommandResetInitiativeMessagesParameter(ICEStringLocalizer localizer) : base(localizer, "COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES")
        {
        }
    }
}

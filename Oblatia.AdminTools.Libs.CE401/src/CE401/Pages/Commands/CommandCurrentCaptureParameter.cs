/*
 * Registers the current capture command under the AT_COMMAND_CURRENT_CAPTURE key with
 * HES_FUNC_NAME FUNC_CURRENT_CAPTURE. Its second value gets no editor, so Exchange invokes it with
 * no argument.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CE401.Pages.Commands
{
    [AtLibraryKey("AT_COMMAND_CURRENT_CAPTURE")]
    [AtMeta<string>("HES_FUNC_NAME", "FUNC_CURRENT_CAPTURE")]
    public class CommandCurrentCaptureParameter : CommandsOtherParameter
    {
        public CommandCurrentCaptureParameter(ICEStringLocalizer localizer) : base(localizer, "COMMAND_CURRENT_CAPTURE")
        {
        }
    }
}

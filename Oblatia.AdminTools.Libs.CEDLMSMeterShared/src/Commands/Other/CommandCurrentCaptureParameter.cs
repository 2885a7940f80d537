/*
 * Declares the current-capture command. COMMAND_CURRENT_CAPTURE supplies the caption and maps to a
 * null editor in CommandsOtherParameter, while FUNC_CURRENT_CAPTURE is the HES state key attached
 * by attribute.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other
{
    [AtLibraryKey("AT_COMMAND_CURRENT_CAPTURE")]
    [AtMeta<string>("HES_STATE_KEY", "FUNC_CURRENT_CAPTURE")]
    public class CommandCurrentCaptureParameter : CommandsOtherParameter
    {
        public CommandCurrentCaptureParameter(Hes.Exchanger.Core.ICEStringLocalizer localizer, DataModel.DeviceVersion version)
            : base(localizer, version, "COMMAND_CURRENT_CAPTURE")
        {
        }
    }
}

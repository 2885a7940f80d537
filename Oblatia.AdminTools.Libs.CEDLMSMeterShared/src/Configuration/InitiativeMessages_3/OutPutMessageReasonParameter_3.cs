/*
 * Slot 3 variant of the output message reason parameter. Its only addition is the fixed slot
 * string "PUSH_3", passed to the base with the localizer, in step with its library key.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Settings;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_3
{
    [AtLibraryKey("AT_PUSH_3_OUTPUT_MESSAGE_REASON")]
    public class OutPutMessageReasonParameter_3 : OutPutMessageReasonParameter
    {
        public OutPutMessageReasonParameter_3(ICEStringLocalizer localizer)
            : base(localizer, "PUSH_3")
        {
        }
    }
}

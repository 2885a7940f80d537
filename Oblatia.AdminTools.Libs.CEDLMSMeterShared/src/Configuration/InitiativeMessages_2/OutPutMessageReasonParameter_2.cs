/*
 * Slot 2 variant of the output message reason parameter. Its only addition is the fixed slot
 * string "PUSH_2", passed to the base with the localizer, in step with its library key.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Settings;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_2
{
    [AtLibraryKey("AT_PUSH_2_OUTPUT_MESSAGE_REASON")]
    public class OutPutMessageReasonParameter_2 : OutPutMessageReasonParameter
    {
        public OutPutMessageReasonParameter_2(ICEStringLocalizer localizer)
            : base(localizer, "PUSH_2")
        {
        }
    }
}

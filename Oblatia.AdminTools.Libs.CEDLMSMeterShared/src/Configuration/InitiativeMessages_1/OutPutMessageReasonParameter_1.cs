/*
 * Slot 1 variant of the output message reason parameter. Its only addition is the fixed slot
 * string "PUSH_1", passed to the base with the localizer, in step with its library key.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Settings;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_1
{
    [AtLibraryKey("AT_PUSH_1_OUTPUT_MESSAGE_REASON")]
    public class OutPutMessageReasonParameter_1 : OutPutMessageReasonParameter
    {
        public OutPutMessageReasonParameter_1(ICEStringLocalizer localizer)
            : base(localizer, "PUSH_1")
        {
        }
    }
}

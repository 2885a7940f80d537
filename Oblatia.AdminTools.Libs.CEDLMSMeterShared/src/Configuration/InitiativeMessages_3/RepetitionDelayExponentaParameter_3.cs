/*
 * Slot 3 variant of the RepetitionDelayExponenta parameter. The parameterless constructor passes
 * only the fixed slot string "PUSH_3" to the base, and no localizer is involved.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionRepetitions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_3
{
    [AtLibraryKey("AT_PUSH_3_REPETITION_DELAY_EXPONENTA")]
    public class RepetitionDelayExponentaParameter_3 : RepetitionDelayExponentaParameter
    {
        public RepetitionDelayExponentaParameter_3() : base("PUSH_3")
        {
        }
    }
}

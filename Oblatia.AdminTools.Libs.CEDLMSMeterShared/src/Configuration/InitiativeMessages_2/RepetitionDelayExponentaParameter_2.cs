/*
 * Slot 2 variant of the RepetitionDelayExponenta parameter. The parameterless constructor passes
 * only the fixed slot string "PUSH_2" to the base, and no localizer is involved.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionRepetitions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_2
{
    [AtLibraryKey("AT_PUSH_2_REPETITION_DELAY_EXPONENTA")]
    public class RepetitionDelayExponentaParameter_2 : RepetitionDelayExponentaParameter
    {
        public RepetitionDelayExponentaParameter_2() : base("PUSH_2")
        {
        }
    }
}

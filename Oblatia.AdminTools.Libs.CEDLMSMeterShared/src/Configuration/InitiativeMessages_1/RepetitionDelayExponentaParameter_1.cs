/*
 * Slot 1 variant of the RepetitionDelayExponenta parameter. The parameterless constructor passes
 * only the fixed slot string "PUSH_1" to the base, and no localizer is involved.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionRepetitions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_1
{
    [AtLibraryKey("AT_PUSH_1_REPETITION_DELAY_EXPONENTA")]
    public class RepetitionDelayExponentaParameter_1 : RepetitionDelayExponentaParameter
    {
        public RepetitionDelayExponentaParameter_1() : base("PUSH_1")
        {
        }
    }
}

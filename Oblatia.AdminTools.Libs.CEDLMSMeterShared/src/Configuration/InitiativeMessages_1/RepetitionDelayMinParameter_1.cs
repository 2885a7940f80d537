/*
 * Slot 1 variant of the minimum repetition delay parameter. Its parameterless constructor forwards
 * only the fixed string "PUSH_1" to the base.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionRepetitions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_1
{
    [AtLibraryKey("AT_PUSH_1_REPETITION_DELAY_MIN")]
    public class RepetitionDelayMinParameter_1 : RepetitionDelayMinParameter
    {
        public RepetitionDelayMinParameter_1() : base("PUSH_1")
        {
        }
    }
}

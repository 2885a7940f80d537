/*
 * Slot 2 variant of the minimum repetition delay parameter. Its parameterless constructor forwards
 * only the fixed string "PUSH_2" to the base.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionRepetitions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_2
{
    [AtLibraryKey("AT_PUSH_2_REPETITION_DELAY_MIN")]
    public class RepetitionDelayMinParameter_2 : RepetitionDelayMinParameter
    {
        public RepetitionDelayMinParameter_2() : base("PUSH_2")
        {
        }
    }
}

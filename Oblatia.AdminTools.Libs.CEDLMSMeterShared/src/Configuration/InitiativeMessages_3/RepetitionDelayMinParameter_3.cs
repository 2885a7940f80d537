/*
 * Slot 3 variant of the minimum repetition delay parameter. Its parameterless constructor forwards
 * only the fixed string "PUSH_3" to the base.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionRepetitions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_3
{
    [AtLibraryKey("AT_PUSH_3_REPETITION_DELAY_MIN")]
    public class RepetitionDelayMinParameter_3 : RepetitionDelayMinParameter
    {
        public RepetitionDelayMinParameter_3() : base("PUSH_3")
        {
        }
    }
}

/*
 * Slot 3 variant of the transmission repetitions number parameter. Like the other repetition
 * parameters it takes no localizer and forwards only "PUSH_3" to the base.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionRepetitions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_3
{
    [AtLibraryKey("AT_PUSH_3_TRANSMISSION_REPETITIONS_NUMBER")]
    public class TransmissionRepetitionsNumberParameter_3 : TransmissionRepetitionsNumberParameter
    {
        public TransmissionRepetitionsNumberParameter_3() : base("PUSH_3")
        {
        }
    }
}

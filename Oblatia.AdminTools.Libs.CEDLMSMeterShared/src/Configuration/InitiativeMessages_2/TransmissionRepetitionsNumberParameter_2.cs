/*
 * Slot 2 variant of the transmission repetitions number parameter. Like the other repetition
 * parameters it takes no localizer and forwards only "PUSH_2" to the base.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionRepetitions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_2
{
    [AtLibraryKey("AT_PUSH_2_TRANSMISSION_REPETITIONS_NUMBER")]
    public class TransmissionRepetitionsNumberParameter_2 : TransmissionRepetitionsNumberParameter
    {
        public TransmissionRepetitionsNumberParameter_2() : base("PUSH_2")
        {
        }
    }
}

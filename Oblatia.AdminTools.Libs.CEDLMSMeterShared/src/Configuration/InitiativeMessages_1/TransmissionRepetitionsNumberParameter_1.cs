/*
 * Slot 1 variant of the transmission repetitions number parameter. Like the other repetition
 * parameters it takes no localizer and forwards only "PUSH_1" to the base.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionRepetitions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_1
{
    [AtLibraryKey("AT_PUSH_1_TRANSMISSION_REPETITIONS_NUMBER")]
    public class TransmissionRepetitionsNumberParameter_1 : TransmissionRepetitionsNumberParameter
    {
        public TransmissionRepetitionsNumberParameter_1() : base("PUSH_1")
        {
        }
    }
}

/*
 * Slot 1 variant of the random output delay interval parameter. Its constructor takes no arguments
 * and passes only the fixed string "PUSH_1" to the base.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionRepetitions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_1
{
    [AtLibraryKey("AT_PUSH_1_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL")]
    public class RandomOutputDelayIntervalParameter_1 : RandomOutputDelayIntervalParameter
    {
        public RandomOutputDelayIntervalParameter_1() : base("PUSH_1")
        {
        }
    }
}

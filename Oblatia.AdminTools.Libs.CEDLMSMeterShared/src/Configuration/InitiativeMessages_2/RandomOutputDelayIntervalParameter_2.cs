/*
 * Slot 2 variant of the random output delay interval parameter. Its constructor takes no arguments
 * and passes only the fixed string "PUSH_2" to the base.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionRepetitions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_2
{
    [AtLibraryKey("AT_PUSH_2_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL")]
    public class RandomOutputDelayIntervalParameter_2 : RandomOutputDelayIntervalParameter
    {
        public RandomOutputDelayIntervalParameter_2() : base("PUSH_2")
        {
        }
    }
}

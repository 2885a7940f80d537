/*
 * Slot 3 variant of the random output delay interval parameter. Its constructor takes no arguments
 * and passes only the fixed string "PUSH_3" to the base.
 */
using Oblatia.AdminTools.SharedResources;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionRepetitions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_3
{
    [AtLibraryKey("AT_PUSH_3_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL")]
    public class RandomOutputDelayIntervalParameter_3 : RandomOutputDelayIntervalParameter
    {
        public RandomOutputDelayIntervalParameter_3() : base("PUSH_3")
        {
        }
    }
}

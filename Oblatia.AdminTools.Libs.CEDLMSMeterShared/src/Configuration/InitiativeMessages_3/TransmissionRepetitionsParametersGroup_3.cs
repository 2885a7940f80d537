/*
 * Builds the transmission repetitions group for push slot 3 from five slot 3 parameters:
 * repetition count, minimum delay, RepetitionDelayExponenta, maximum delay and random output delay
 * interval. They go to the base in that order, after runtime, localizer, device version and the
 * fixed string "PUSH_3".
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionRepetitions;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_3
{
    public class TransmissionRepetitionsParametersGroup_3 : TransmissionRepetitionsParametersGroup
    {
        /// <summary>
        /// The concrete _3 parameter types pin every member to slot 3. A parameter from another
        /// slot cannot be mixed in, even though all slots share the same base types.
        /// </summary>
        public TransmissionRepetitionsParametersGroup_3(Runtime runtime, ICEStringLocalizer localizer,
            DeviceVersion version, 
            TransmissionRepetitionsNumberParameter_3 transmissionRepetitionsNumberParameter,
            RepetitionDelayMinParameter_3 repetitionDelayMinParameter,
            RepetitionDelayExponentaParameter_3 repetitionDelayExponentaParameter,
            RepetitionDelayMaxParameter_3 repetitionDelayMaxParameter,
            RandomOutputDelayIntervalParameter_3 randomOutputDelayIntervalParameter)
            : base(runtime, localizer, version, "PUSH_3", transmissionRepetitionsNumberParameter, repetitionDelayMinParameter, repetitionDelayExponentaParameter, repetitionDelayMaxParameter, randomOutputDelayIntervalParameter)
        {
        }
    }
}

/*
 * Builds the transmission repetitions group for push slot 2 from five slot 2 parameters:
 * repetition count, minimum delay, RepetitionDelayExponenta, maximum delay and random output delay
 * interval. They go to the base in that order, after runtime, localizer, device version and the
 * fixed string "PUSH_2".
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionRepetitions;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_2
{
    public class TransmissionRepetitionsParametersGroup_2 : TransmissionRepetitionsParametersGroup
    {
        /// <summary>
        /// The concrete _2 parameter types pin every member to slot 2. A parameter from another
        /// slot cannot be mixed in, even though all slots share the same base types.
        /// </summary>
        public TransmissionRepetitionsParametersGroup_2(Runtime runtime, ICEStringLocalizer localizer,
            DeviceVersion version, 
            TransmissionRepetitionsNumberParameter_2 transmissionRepetitionsNumberParameter,
            RepetitionDelayMinParameter_2 repetitionDelayMinParameter,
            RepetitionDelayExponentaParameter_2 repetitionDelayExponentaParameter,
            RepetitionDelayMaxParameter_2 repetitionDelayMaxParameter,
            RandomOutputDelayIntervalParameter_2 randomOutputDelayIntervalParameter)
            : base(runtime, localizer, version, "PUSH_2", transmissionRepetitionsNumberParameter, repetitionDelayMinParameter, repetitionDelayExponentaParameter, repetitionDelayMaxParameter, randomOutputDelayIntervalParameter)
        {
        }
    }
}

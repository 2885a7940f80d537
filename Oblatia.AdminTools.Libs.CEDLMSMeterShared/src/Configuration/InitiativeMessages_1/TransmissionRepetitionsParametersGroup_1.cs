/*
 * Builds the transmission repetitions group for push slot 1 from five slot 1 parameters:
 * repetition count, minimum delay, RepetitionDelayExponenta, maximum delay and random output delay
 * interval. They go to the base in that order, after runtime, localizer, device version and the
 * fixed string "PUSH_1".
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionRepetitions;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_1
{
    public class TransmissionRepetitionsParametersGroup_1 : TransmissionRepetitionsParametersGroup
    {
        /// <summary>
        /// The concrete _1 parameter types pin every member to slot 1. A parameter from another
        /// slot cannot be mixed in, even though all slots share the same base types.
        /// </summary>
        public TransmissionRepetitionsParametersGroup_1(Runtime runtime, ICEStringLocalizer localizer,
            DeviceVersion version, 
            TransmissionRepetitionsNumberParameter_1 transmissionRepetitionsNumberParameter,
            RepetitionDelayMinParameter_1 repetitionDelayMinParameter,
            RepetitionDelayExponentaParameter_1 repetitionDelayExponentaParameter,
            RepetitionDelayMaxParameter_1 repetitionDelayMaxParameter,
            RandomOutputDelayIntervalParameter_1 randomOutputDelayIntervalParameter)
            : base(runtime, localizer, version, "PUSH_1", transmissionRepetitionsNumberParameter, repetitionDelayMinParameter, repetitionDelayExponentaParameter, repetitionDelayMaxParameter, randomOutputDelayIntervalParameter)
        {
        }
    }
}

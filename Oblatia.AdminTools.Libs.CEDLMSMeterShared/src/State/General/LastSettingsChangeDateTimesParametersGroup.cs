/*
 * Gathers six date-time parameters for the latest settings changes (correction counter,
 * configuration, calibration, tariff schedule activation, time set and software change) into one
 * state group under a localized caption.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.General
{
    public class LastSettingsChangeDateTimesParametersGroup : StateGroupCommon
    {
        /// <summary>
        /// Everything goes straight to the base constructor in this order; the group adds no fields
        /// or exchange logic of its own, so it relies on StateGroupCommon for reading.
        /// </summary>
        public LastSettingsChangeDateTimesParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer, CorrectionCounterDateTimeParameter correctionCounterDateTimeParameter, LastConfigDateTimeParameter lastConfigDateTimeParameter, LastCalibrationDateTimeParameter lastCalibrationDateTimeParameter, LastTariffScheduleActivationDateTimeParameter lastTariffScheduleActivationDateTimeParameter, LastTimeSetDateTimeParameter lastTimeSetDateTimeParameter, LastSoftwareChangeDateTimeParameter lastSoftwareChangeDateTimeParameter)
         : base(runtime, version, localizer, localizer["LastSettingsChageDateTimes"], correctionCounterDateTimeParameter, lastConfigDateTimeParameter, lastCalibrationDateTimeParameter, lastTariffScheduleActivationDateTimeParameter, lastTimeSetDateTimeParameter, lastSoftwareChangeDateTimeParameter)
        { }
    }
}

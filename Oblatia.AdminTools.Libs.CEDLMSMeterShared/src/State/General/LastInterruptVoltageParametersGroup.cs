/*
 * Groups four parameters for the last voltage interruption (value, start date, end date and
 * duration) under one localized caption.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.DataModel.Common.UILib;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.General
{
    public class LastInterruptVoltageParametersGroup : StateGroupCommon
    {
        /// <summary>
        /// Passes the caption and the four parameters to the base constructor in this order; with
        /// no override here, reading behaviour comes entirely from StateGroupCommon.
        /// </summary>
        public LastInterruptVoltageParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer, LastInterruptVoltageParameters lastInterruptVoltageParameters, LastInterruptVoltageStartDateParameters lastInterruptVoltageStartDateParameters, LastInterruptVoltageEndDateParameters lastInterruptVoltageEndDateParameters, LastInterruptVoltageDurationDateParameters lastInterruptVoltageDurationDateParameters)
         : base(runtime, version, localizer, localizer["LasVoltageInterrupt"], lastInterruptVoltageParameters, lastInterruptVoltageStartDateParameters, lastInterruptVoltageEndDateParameters, lastInterruptVoltageDurationDateParameters)
        { }
    }
}

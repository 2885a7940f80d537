/*
 * Bundles the average and maximum reactive power factor parameters into one captioned section. The
 * constructor forwards the runtime, the device version, the localizer, the localized caption and
 * both parameters, average first, to StateGroupCommon, and the class adds no behaviour of its own.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;


namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.NetworkQualityParameters
{
    public class ReactivePowerFactorParametersGroup : StateGroupCommon
    {
        public ReactivePowerFactorParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer,
            ReactivePowerFactorAvgParameter reactivePowerFactorAvgParameter,
            ReactivePowerFactorMaxParameter reactivePowerFactorMaxParameter) : base(runtime, version, localizer, localizer[nameof(Resources.ReactivePowerFactor)], new CommonOperationParameter[]
        {
            reactivePowerFactorAvgParameter,
            reactivePowerFactorMaxParameter
        })
        {
        }
    }
}

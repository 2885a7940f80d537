/*
 * Groups the breach-duration and breach-count parameters under one captioned section. The
 * constructor passes StateGroupCommon the runtime, the device version, the localizer, the
 * localized caption and a two-element array holding both parameters, duration first.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;


namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.NetworkQualityParameters
{
    public class BreachDurationAndCountParametersGroup : StateGroupCommon
    {
        public BreachDurationAndCountParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer,
            BreachDurationParameter breachDurationParameter,
            BreachCount breachCount) : base(runtime, version, localizer, localizer[nameof(Resources.DurationAndNumberBreachForBillingPeriod)], new CommonOperationParameter[]
        {
            breachDurationParameter,
            breachCount
        })
        {
        }
    }
}

/*
 * Gathers four daily active-power parameters under one captioned section and adds no logic of its
 * own. The constructor hands StateGroupCommon the runtime, the device version, the localizer, the
 * localized caption and an array of the by-day, by-day peak, average and average peak parameters,
 * in that order.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;


namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.NetworkQualityParameters
{
    public class DailyMaxPowerActiveOnIntegrationIntervalParametersGroup : StateGroupCommon
    {
        public DailyMaxPowerActiveOnIntegrationIntervalParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer,
            DailyActivePowerByDayParameter dailyActivePowerByDayParameter,
            DailyActivePowerByDayPeakParameter dailyActivePowerByDayPeakParameter,
            DailyActivePowerAvgParameter dailyActivePowerAvgParameter,
            DailyActivePowerAvgPeakParameter dailyActivePowerAvgPeakParameter) : base(runtime, version, localizer,
            localizer[nameof(Resources.DailyActivePowerOnIntegrationInterval)], new CommonOperationParameter[]
            {
                dailyActivePowerByDayParameter,
                dailyActivePowerByDayPeakParameter,
                dailyActivePowerAvgParameter,
                dailyActivePowerAvgPeakParameter
            })
        {
        }
    }
}

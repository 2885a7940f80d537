/*
 * Builds the parameter group for the active power fixation interval. The caption is looked up
 * through the localizer, and the two injected parameters go to the base in a fixed array, with the
 * threshold first and the peak-load threshold second.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.NetworkControl
{
    /// <summary>
    /// Pairs the active power threshold with its peak-load threshold. Reading and writing come from
    /// ParametersGroup.
    /// </summary>
    public class ActivePowerIntervalNetworkGroup : ParametersGroup
    {
        /// <summary>
        /// Every argument goes straight to the base constructor, and the class keeps no state of
        /// its own. To change which parameters the group holds, or their order, edit only the array
        /// built here.
        /// </summary>
        public ActivePowerIntervalNetworkGroup(ICEStringLocalizer localizer
            , Runtime runtime
            , DeviceVersion version
            , ActivePowerThresholdParameter activePowerThresholdParameter
            , ActivePowerThresholdPeakLoadParameter activePowerThresholdPeakLoadParameter)
            : base(localizer, runtime, version, localizer["AT_ACTIVE_POWER_FIXATION_INTERVAL_NETWORK"], new Parameter[] { activePowerThresholdParameter, activePowerThresholdPeakLoadParameter }) { }
    }
}

/*
 * Groups the integration-interval settings and chooses the member list by device model when
 * constructed.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.NetworkControl
{
    public class IntegrationIntervalsParametersGroup : ParametersGroup
    {
        /// <summary>
        /// If version.Symbol contains CE401, only the integration-interval parameter is included,
        /// so such a device shows no maximum-power integration period. Any other symbol gets both
        /// parameters in that order. Reading and writing come from the ParametersGroup base.
        /// </summary>
        public IntegrationIntervalsParametersGroup(ICEStringLocalizer localizer
            , Runtime runtime
            , DeviceVersion version
            , IntegrationIntervalNetworkParameter integrationIntervalNetworkParameter
            , MaximumPowerIntegrationPeriodParameter maximumPowerIntegrationPeriodParameter)
            : base(localizer, runtime, version, localizer["AT_INTEGRATION_INTERVALS"], version.Symbol.Contains("CE401")
                  ? new Parameter[] { integrationIntervalNetworkParameter }
                  : new Parameter[] { integrationIntervalNetworkParameter, maximumPowerIntegrationPeriodParameter })
        { }
    }
}

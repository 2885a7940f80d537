/*
 * Builds a group from three injected power-limit parameters under one caption resolved through the
 * localizer. The class has no members beyond this constructor.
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
    /// Groups the power-limit source, limit value and filtering time, and handles them in that
    /// order. Reading and writing come from ParametersGroup.
    /// </summary>
    public class InstantaneousPowerLimitExceededGroup : ParametersGroup
    {
        /// <summary>
        /// The array built here is the only place that sets the order: source first, then value,
        /// then filtering time. Reordering the array changes the order, while the order of the
        /// constructor arguments has no effect on it. Runtime and version go to the base unchanged.
        /// </summary>
        public InstantaneousPowerLimitExceededGroup(ICEStringLocalizer localizer
            , Runtime runtime
            , DeviceVersion version
            , ActivePowerLimitSourceParameter powerLimitSourceParameter
            , ActivePowerLimitValueParameter activePowerLimitValueParameter
            , PowerLimitFilteringTimeParameter powerLimitFilteringTimeParameter)
            : base(localizer, runtime, version, localizer["AT_INSTANTANEOUS_POWER_LIMIT_EXCEEDED"],
                   new Parameter[] { powerLimitSourceParameter, activePowerLimitValueParameter, powerLimitFilteringTimeParameter })
        { }
    }
}

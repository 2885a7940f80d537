/*
 * Groups the reactive power factor threshold and its filtration time under one localized caption.
 * The class holds no state and defines only a constructor.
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
    /// Pairs the reactive power factor threshold with its filtration time. Reading and writing come
    /// from ParametersGroup.
    /// </summary>
    public class ReactivePowerParametersGroup : ParametersGroup
    {
        /// <summary>
        /// The array handed to the base has the threshold first and the filtration time second. The
        /// caption key is resolved through the localizer indexer when the group is created. Runtime
        /// and version are forwarded unchanged.
        /// </summary>
        public ReactivePowerParametersGroup(ICEStringLocalizer localizer
            , Runtime runtime
            , DeviceVersion version
            , ReactivePowerFactorThresholdParameter reactivePowerFactorThresholdParameter
            , ReactivePowerFactorFiltrationTimeParameter reactivePowerFactorFiltrationTimeParameter)
            : base(localizer, runtime, version, localizer["AT_REACTIVE_POWER_FACTOR"],
                   new Parameter[] { reactivePowerFactorThresholdParameter, reactivePowerFactorFiltrationTimeParameter }) { }
    }
}

/*
 * Wraps the single PQIM monitoring interval parameter in a power-quality table group with its own
 * caption and two localized column captions.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core;
using Abstractions = Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.PowerQualityControl;

public class PQIMMonitoringIntervalParameterGroup : PowerQualityParametersCommonGroup
{
    /// <summary>
    /// All behaviour comes from the base: Load and Save reach the parameter only if its type
    /// carries an AtLibraryKey attribute, and Handle only if it is a checked
    /// ValueControlCommonParameter.
    /// </summary>
    public PQIMMonitoringIntervalParameterGroup(
        ICEStringLocalizer localizer,
        Abstractions.Runtime runtime,
        DeviceVersion version,

        PowerQualityIndicatorMeterMonitoringIntervalParameter parameter) :

        base(

        localizer,
        runtime,
        version,

        "ST_POWER_QUALITY_INDICATOR_METER_MONITORING_INTERVAL",
        new string[] { "ST_PQIM_MONITORING_INTERVAL_IntervalAccounting", "AT_POWER_QUALITY_CONTROL_Value" },
        new Parameter[] { parameter }
        )
    {
    }
}

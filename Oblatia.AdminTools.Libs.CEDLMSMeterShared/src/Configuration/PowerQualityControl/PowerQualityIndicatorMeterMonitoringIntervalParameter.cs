/*
 * Declares a ushort value-control parameter for the power quality indicator monitoring interval.
 * Its attributes supply a settings-store key, a caption key and a HES state key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.PowerQualityControl;

/// <summary>
/// If this parameter sits in a PowerQualityParametersCommonGroup, that group loads and saves it
/// under this library key.
/// </summary>
[AtLibraryKey("AT_POWER_QUALITY_INDICATOR_METER_MONITORING_INTERVAL")]
[AtCaptionLocalizationKey("ST_POWER_QUALITY_INDICATOR_METER_MONITORING_INTERVAL_IntegrationTime")]
[AtMeta<string>("HES_STATE_KEY", "ST_POWER_QUALITY_INDICATOR_METER_MONITORING_INTERVAL")]
public class PowerQualityIndicatorMeterMonitoringIntervalParameter : ValueControlCommonParameter
{
    /// <summary>
    /// ushort value from 0 to 365 with an enable checkbox. Zero is read as "disabled".
    /// </summary>
    public PowerQualityIndicatorMeterMonitoringIntervalParameter(
     ICEStringLocalizer localizer
        ) :
     base(
     localizer,
     typeof(ushort),
     0,
     365,
     true)
    {
    }
}

/*
 * Defines an integer voltage interruption threshold parameter, 0 to 255, shown with an enabling
 * checkbox.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.PowerQualityControl;

/// <summary> Краткоременное прерывание напряжения питания </summary>
[AtLibraryKey("AT_POWER_QUALITY_VOLTAGE_INTERRUPTION")]
[AtCaptionLocalizationKey("AT_POWER_QUALITY_VOLTAGE_INTERRUPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_VOLTAGE_MISSING_THRESHOLD")]
public class VoltageInterruptionParameter : ValueControlCommonParameter
{
    /// <summary>
    /// The final true adds the checkbox column: a reading of 0 unchecks the box and locks the
    /// number, and a user uncheck resets the number to 0.
    /// </summary>
    public VoltageInterruptionParameter(
        ICEStringLocalizer localizer
        ) :
        base(
        localizer,
        typeof(int),
        0,
        255,
        true)
    {
    }
}

/*
 * Declares the voltage dip parameter as an int value-control parameter. Its attributes pair the
 * store key AT_POWER_QUALITY_VOLTAGE_DIP with the HES state key ST_VOLTAGE_SAG_THRESHOLD, so "dip"
 * here matches "sag" in the meter state name.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.PowerQualityControl;

/// <summary>
/// The library key and the caption key are the same string.
/// </summary>
[AtLibraryKey("AT_POWER_QUALITY_VOLTAGE_DIP")]
[AtCaptionLocalizationKey("AT_POWER_QUALITY_VOLTAGE_DIP")]
[AtMeta<string>("HES_STATE_KEY", "ST_VOLTAGE_SAG_THRESHOLD")]
public class VoltageDipParameter : ValueControlCommonParameter
{
    /// <summary>
    /// Integer from 0 to 255 with an enable checkbox. Unticking the checkbox resets the value to 0.
    /// </summary>
    public VoltageDipParameter(
        ICEStringLocalizer localizer) :
        base(

        localizer,
        typeof(int),
        0,
        255,
        true)
    {
    }
}

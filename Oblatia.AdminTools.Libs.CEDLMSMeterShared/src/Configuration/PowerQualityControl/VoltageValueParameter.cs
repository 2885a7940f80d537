/*
 * Declares the agreed supply voltage parameter as a float value-control parameter. It has the same
 * 0..300000 range as the asymmetry coefficient threshold, but it also passes true as a fifth base
 * argument.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.PowerQualityControl;

/// <summary>
/// The library, caption and HES state keys share one stem. The common group's Load and Save use the
/// library key for the settings store.
/// </summary>
[AtLibraryKey("AT_POWER_QUALITY_AGREED_VOLTAGE_POWER_SUPPLY")]
[AtCaptionLocalizationKey("AT_POWER_QUALITY_AGREED_VOLTAGE_POWER_SUPPLY")]
[AtMeta<string>("HES_STATE_KEY", "ST_AGREED_VOLTAGE_POWER_SUPPLY")]
public class VoltageValueParameter : ValueControlCommonParameter
{
    /// <summary>
    /// Float value from 0 to 300000 with an enable checkbox. Reading 0 from the meter clears the
    /// checkbox.
    /// </summary>
    public VoltageValueParameter(
        ICEStringLocalizer localizer) :
        base(
        localizer,
        typeof(float),
        0,
        300000,
        true)
    {

    }
}

/*
 * Defines an integer overvoltage threshold parameter, 0 to 255, with an enabling checkbox in front
 * of the number.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.PowerQualityControl;

[AtLibraryKey("AT_POWER_QUALITY_VOLTAGE_OVERVOLTAGE")]
[AtCaptionLocalizationKey("AT_POWER_QUALITY_VOLTAGE_OVERVOLTAGE")]
[AtMeta<string>("HES_STATE_KEY", "ST_VOLTAGE_SWELL_THRESHOLD")]
public class VoltageOvervoltageParameter : ValueControlCommonParameter
{
    /// <summary>
    /// Checking the box sets the number to 1 and makes it editable, and a nonzero reading from the
    /// meter checks the box.
    /// </summary>
    public VoltageOvervoltageParameter(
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

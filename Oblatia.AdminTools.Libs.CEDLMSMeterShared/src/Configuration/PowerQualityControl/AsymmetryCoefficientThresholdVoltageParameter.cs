/*
 * Defines a floating-point voltage asymmetry threshold parameter with a 0 to 300000 range and no
 * enabling checkbox.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.PowerQualityControl;

[AtLibraryKey("AT_VOLTAGE_ASYMMETRY_COEFFICIENT_THRESHOLD")]
[AtCaptionLocalizationKey("AT_POWER_QUALITY_VOLTAGE_ASYMMETRY_COEFFICIENT_THRESHOLD")]
[AtMeta<string>("HES_STATE_KEY", "ST_VOLTAGE_ASYMMETRY_COEFFICIENT_THRESHOLD")]
public class AsymmetryCoefficientThresholdVoltageParameter : ValueControlCommonParameter
{
    public AsymmetryCoefficientThresholdVoltageParameter(
     ICEStringLocalizer localizer) :
     base(

     localizer,
     typeof(float),
      0,
      300000)
    {

    }
}

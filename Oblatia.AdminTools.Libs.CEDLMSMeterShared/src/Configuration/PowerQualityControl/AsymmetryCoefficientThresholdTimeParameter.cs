/*
 * Defines an integer power-quality threshold parameter edited between 0 and 255 with no enabling
 * checkbox, so its only value column holds the number.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.PowerQualityControl;

[AtLibraryKey("AT_TIME_ASYMMETRY_COEFFICIENT_THRESHOLD")]
[AtCaptionLocalizationKey("AT_POWER_QUALITY_TIME_ASYMMETRY_COEFFICIENT_THRESHOLD")]
[AtMeta<string>("HES_STATE_KEY", "ST_TIME_ASYMMETRY_COEFFICIENT_THRESHOLD")]
public class AsymmetryCoefficientThresholdTimeParameter : ValueControlCommonParameter
{
    /// <summary>
    /// Passing typeof(int) makes the base cast the bounds to long for an integer editor and parse
    /// meter readings with Convert.ToInt32.
    /// </summary>
    public AsymmetryCoefficientThresholdTimeParameter(
     ICEStringLocalizer localizer) :
     base(

     localizer,
     typeof(int),
      0,
      255)
    {

    }
}

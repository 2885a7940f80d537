/*
 * Defines a floating-point frequency deviation threshold parameter, edited between 0 and 2.5 in a
 * single number column without a checkbox.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using CoreException = Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.AdminTools.DataModel.Common.UILib;
using System.Runtime.CompilerServices;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.PowerQualityControl;

[AtLibraryKey("AT_POWER_QUALITY_FREQUENCY_DEVIATION_THRESHOLD")]
[AtCaptionLocalizationKey("AT_POWER_QUALITY_FREQUENCY_DEVIATION_THRESHOLD")]
[AtMeta<string>("HES_STATE_KEY", "ST_FREQUENCY_DEVIATION_THRESHOLD")]
public class FrequencyDeviationThresholdParameter : ValueControlCommonParameter
{
    /// <summary>
    /// As a float type the bounds reach the double editor as decimals, so 2.5 stays exact; with an
    /// integer type the base would cast it to long and the upper bound would become 2.
    /// </summary>
    public FrequencyDeviationThresholdParameter(
     ICEStringLocalizer localizer) :
     base(

     localizer,
     typeof(float),
     0,
     2.5f)
    {
    }
}

/*
 * Maps the PoorNetworkQuality condition item onto the inherited combo box, which converts between
 * enum text and a one-item DisplayConditionsDTO.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other;

/// <summary>
/// Display condition for the poor network quality sign, shown as prohibited or allowed.
/// </summary>
[AtLibraryKey("AT_INDICATION_POWER_QUALITY_INDICATOR_PARAMETER")]
[AtCaptionLocalizationKey("AT_INDICATION_POWER_QUALITY_INDICATOR_PARAMETER_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_DISPLAY_CONDITION_POWER_QUALITY_INDICATOR")]
public class IndicationPoorNetworkQualitySignParameter : IndicationProhibitedAllowCommonParameter
{
    /// <summary>
    /// SetValue accepts "Enabled" or "1" alike, because the base parses with Enum.TryParse. Text
    /// matching neither marks the state as not actual.
    /// </summary>
    public IndicationPoorNetworkQualitySignParameter(ICEStringLocalizer localizer) : base(localizer, DisplayConditionItem.PoorNetworkQuality, IdicationParameterValuesType.ProhibitedAllow)
    {
    }
}

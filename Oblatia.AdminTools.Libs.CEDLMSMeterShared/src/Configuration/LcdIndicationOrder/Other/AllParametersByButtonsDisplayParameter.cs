/*
 * Binds the AllParameters display-condition item to the inherited prohibit/allow combo box.
 * Parsing and JSON packing are all done in IndicationProhibitedAllowCommonParameter.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other;

/// <summary>
/// Display condition for showing all parameters by buttons, shown as prohibited or allowed.
/// </summary>
[AtLibraryKey("AT_INDICATION_ALL_PARAMETERS_BY_BUTTON_DISPLAY_PARAMETER")]
[AtCaptionLocalizationKey("AT_INDICATION_ALL_PARAMETERS_BY_BUTTON_DISPLAY_PARAMETER_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_DISPLAY_CONDITION_ALL_PARAMETERS_BY_BUTTON_DISPLAY")]
public class AllParametersByButtonsDisplayParameter : IndicationProhibitedAllowCommonParameter
{
    /// <summary>
    /// The base packs the selection as a DisplayConditionsDTO holding only AllParameters, for
    /// example (AllParameters, Disabled) when the Prohibited item is selected.
    /// </summary>
    public AllParametersByButtonsDisplayParameter(ICEStringLocalizer localizer) : base(localizer, DisplayConditionItem.AllParameters, IdicationParameterValuesType.ProhibitedAllow)
    {
    }
}

/*
 * Attaches the ByButton condition item to the inherited combo box with the list/group captions.
 * SpodesIndicationAutoscrollEnableParameter uses the same values type with a different item.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other;

/// <summary>
/// Button-scroll display condition. Disabled is shown as "by groups" and Enabled as "by list".
/// </summary>
[AtLibraryKey("AT_INDICATION_SPODES_BUTTON_SCROLL_ENABLE_PARAMETER")]
[AtCaptionLocalizationKey("AT_INDICATION_SPODES_BUTTONSCROLL_ENABLE_PARAMETER_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_DISPLAY_CONDITION_SPODES_INDICATION_BUTTONSCROLL_ENABLE")]
public class SpodesIndicationButtonScrollEnableParameter : IndicationProhibitedAllowCommonParameter
{
    /// <summary>
    /// Every subclass produces the same JSON shape, so the ByButton item is what sets this output
    /// apart, for example (ByButton, Disabled) when "by groups" is picked.
    /// </summary>
    public SpodesIndicationButtonScrollEnableParameter(ICEStringLocalizer localizer) : base(localizer, DisplayConditionItem.ByButton, IdicationParameterValuesType.ByListByGroup)
    {
    }
}

/*
 * Autoscroll-enable display condition parameter that reuses the two-state base with the AtuoScroll
 * condition item and the by-list/by-group captions, so Disabled shows as by groups and Enabled as
 * by list.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other;

[AtLibraryKey("AT_INDICATION_SPODES_AUTOSCROLL_ENABLE_PARAMETER")]
[AtCaptionLocalizationKey("AT_INDICATION_SPODES_AUTOSCROLL_ENABLE_PARAMETER_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_DISPLAY_CONDITION_SPODES_INDICATION_AUTOSCROLL_ENABLE")]
public class SpodesIndicationAutoscrollEnableParameter : IndicationProhibitedAllowCommonParameter
{
    public SpodesIndicationAutoscrollEnableParameter(ICEStringLocalizer localizer) : base(localizer, DisplayConditionItem.AtuoScroll, IdicationParameterValuesType.ByListByGroup)
    {
    }
}

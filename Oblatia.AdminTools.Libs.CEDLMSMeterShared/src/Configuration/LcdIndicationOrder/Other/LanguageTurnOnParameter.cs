/*
 * Reuses the inherited display-condition combo box for the ByLanguage item, with language captions
 * in place of prohibit/allow.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other;

/// <summary>
/// Display language condition. Disabled is shown as Ru and Enabled as En.
/// </summary>
[AtLibraryKey("AT_INDICATION_ENGLISH_LANGUAGE_TURN_ON_PARAMETER")]
[AtCaptionLocalizationKey("AT_INDICATION_ENGLISH_LANGUAGE_TURN_ON_PARAMETER_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_DISPLAY_CONDITION_ENGLISH_LANGUAGE_TURN_ON")]
public class LanguageTurnOnParameter : IndicationProhibitedAllowCommonParameter
{
    /// <summary>
    /// Choosing En packs (ByLanguage, Enabled) into DisplayConditionsDTO. The stored value is still
    /// the enum, so only the captions differ from the other conditions.
    /// </summary>
    public LanguageTurnOnParameter(ICEStringLocalizer localizer) : base(localizer, DisplayConditionItem.ByLanguage, IdicationParameterValuesType.Language)
    {
    }
}

/*
 * Connects the ByTimeSynchronization condition item to the inherited prohibit/allow combo box,
 * which handles value parsing and JSON packing.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other;

/// <summary>
/// Display condition for time synchronization from the buttons, shown as prohibited or allowed.
/// </summary>
[AtLibraryKey("AT_INDICATION_SYNCHRONIZATION_TIME_FROM_BUTTON_PARAMETER")]
[AtCaptionLocalizationKey("AT_INDICATION_SYNCHRONIZATION_TIME_FROM_BUTTON_PARAMETER_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_DISPLAY_CONDITION_SYNCHRONIZATION_TIME_FROM_BUTTON")]
public class SynchronizationTimeFromButtonsParameter : IndicationProhibitedAllowCommonParameter
{
    /// <summary>
    /// GetValue returns null while the base holds text that does not parse as an
    /// IndicationConditionOperation. Otherwise it sends a DisplayConditionsDTO with only this item,
    /// for example (ByTimeSynchronization, Enabled).
    /// </summary>
    public SynchronizationTimeFromButtonsParameter(ICEStringLocalizer localizer) : base(localizer, DisplayConditionItem.ByTimeSynchronization, IdicationParameterValuesType.ProhibitedAllow)
    {
    }
}

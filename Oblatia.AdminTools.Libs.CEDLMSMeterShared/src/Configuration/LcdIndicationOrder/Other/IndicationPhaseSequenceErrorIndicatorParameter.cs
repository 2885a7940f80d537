/*
 * Ties the PhaseSequenceError condition item to the inherited prohibit/allow combo box. Value
 * parsing and JSON packing come unchanged from IndicationProhibitedAllowCommonParameter.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other;

/// <summary>
/// Display condition for the phase sequence error indicator, shown as prohibited or allowed.
/// </summary>
[AtLibraryKey("AT_INDICATION_PHASE_SEQUENCE_ERROR_INDICATOR_PARAMETER")]
[AtCaptionLocalizationKey("AT_INDICATION_PHASE_SEQUENCE_ERROR_INDICATOR_PARAMETER_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_DISPLAY_CONDITION_INCORRECT_PHASE_ROTATION")]
public class IndicationPhaseSequenceErrorIndicatorParameter : IndicationProhibitedAllowCommonParameter
{
    /// <summary>
    /// ProhibitedAllow puts Disabled under the Prohibited caption and Enabled under Allow. When
    /// Allow is selected, GetValue sends (PhaseSequenceError, Enabled).
    /// </summary>
    public IndicationPhaseSequenceErrorIndicatorParameter(ICEStringLocalizer localizer) : base(localizer, DisplayConditionItem.PhaseSequenceError, IdicationParameterValuesType.ProhibitedAllow)
    {
    }
}

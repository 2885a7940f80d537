/*
 * Base combo box for two-state display conditions whose two items always map to Disabled and
 * Enabled. The captions come from a value-type selector: prohibited/allowed, by groups/by list, or
 * Ru/En. SetValue takes a plain enum name, unlike the sibling parameters that take JSON. GetValue
 * wraps the choice, together with the DisplayConditionItem fixed at construction, into a
 * DisplayConditionsDTO JSON string. SpodesIndicationAutoscrollEnableParameter fixes that item to
 * autoscroll.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other;

public class IndicationProhibitedAllowCommonParameter : ComboBoxCommonParameter<IndicationConditionOperation>
{
    /// <summary>
    /// Identifies which display condition the serialized DTO refers to; it is set once in the
    /// constructor.
    /// </summary>
    private DisplayConditionItem _displayConditionItem;
    public IndicationProhibitedAllowCommonParameter(ICEStringLocalizer localizer, DisplayConditionItem displayConditionItem, IdicationParameterValuesType parameterValuesType) : base(GetParameterValuesByType(parameterValuesType, localizer))
    {
        _displayConditionItem = displayConditionItem;
    }

    private static ParameterItem[] GetParameterValuesByType(IdicationParameterValuesType parameterValuesType, ICEStringLocalizer localizer)
    {
        // Any other value type passes an empty item array to the base.
        return parameterValuesType switch
        {
            IdicationParameterValuesType.ProhibitedAllow => [
                new(IndicationConditionOperation.Disabled.ToString(), "0", localizer["INDICATION_Prohibited"]),
                new(IndicationConditionOperation.Enabled.ToString(), "1", localizer["INDICATION_Allow"]),
            ],
            IdicationParameterValuesType.ByListByGroup => [
                new(IndicationConditionOperation.Disabled.ToString(), "0", localizer["INDICATION_ByGroups"]),
                new(IndicationConditionOperation.Enabled.ToString(), "1", localizer["INDICATION_ByList"]),
            ],
            IdicationParameterValuesType.Language => [
                new(IndicationConditionOperation.Disabled.ToString(), "0", localizer["INDICATION_Ru"]),
                new(IndicationConditionOperation.Enabled.ToString(), "1", localizer["INDICATION_En"]),
            ],
            _ => [],
        };
    }

    public override void SetValue(string? val, bool setState = true)
    {
        // Accepts an enum name such as "Enabled"; Enum.TryParse also accepts numeric text, so "1"
        // parses to the member whose value is 1. Null or unknown text marks the state not actual.
        if(Enum.TryParse<IndicationConditionOperation>(val, out var values))
        {  
            base.SetValue(values.ToString(), setState);
        } 
        else
        {
            SetState(false);
        }
    }

    /// <summary>
    ///  Упаковывает состояние параметра в формат DisplayConditionsDTO. Если не может упаковать, то возвращает null
    /// </summary>
    public override string? GetValue()
    {   
        if (Enum.TryParse<IndicationConditionOperation>(base.GetValue(), out var values))
        {   
            return JsonSerializer.Serialize(new DisplayConditionsDTO(new DisplayCondition(_displayConditionItem, values)));
        }
        else
        {
            return null;
        }
    }
}

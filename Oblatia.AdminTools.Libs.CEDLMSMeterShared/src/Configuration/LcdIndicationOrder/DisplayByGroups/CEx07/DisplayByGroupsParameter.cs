/*
 * Defines one row of a group-placement table: an item of type T with two checkbox values. Its tag
 * comes from the given HES symbol, and its symbol and relation key tie it to its list.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.DisplayByGroups.CEx07;

/// <summary>
/// Параметр по размещению парамтеров по группам.
/// </summary>
public class DisplayByGroupsParameter<T> : CommonParameter
{
    /// <summary>
    /// Символ элемента в перечислении.
    /// </summary>
    public readonly T ItemSymbol;

    /// <summary>
    /// Конструктор.
    /// </summary>
    public DisplayByGroupsParameter(T itemSymbol, string listSymbol, string hesSymbolForTag, string caption, bool editable = true)
        : base(null, [CommonMethods.GetTagObis(hesSymbolForTag)])
    {
        ItemSymbol = itemSymbol;
        Visible = true;
        State = ParameterState.NotSelected;
        ParameterAccessLevel = ParameterAccessLevel.AccessAnywhere;
        Editable = true;

        // With listSymbol "DisplayByGroups_1" and an item named X, Symbol becomes
        // "AT_DisplayByGroups_1_X" and RelationKey becomes "AT_DisplayByGroups_1". The relation
        // key is shared by all rows of that list.
        Symbol = $"AT_{listSymbol}_{itemSymbol}";
        RelationKey = $"AT_{listSymbol}";
        Caption = caption;

        // The editable flag reaches only these two values; the row itself stays Editable. Both
        // values start null, so they hold no checkbox state until a read fills them.
        Values =
        [
            new ParameterValue
                {
                    Editable = editable,
                    Editor = Editor.CreateCheckbox(),
                    Value = null
                },
                new ParameterValue
                {
                    Editable = editable,
                    Editor = Editor.CreateCheckbox(),
                    Value = null
                }
        ];

    }
}

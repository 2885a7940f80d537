using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.DisplayByGroups.CEx08.InButtonMode;

/// <summary>
/// One item of the button-mode groups table: Group1 and GroupN flags and the group number 0..15 (the
/// meter keeps it in four bits), in the order of the group's column captions.
/// </summary>
public class InButtonModeItemParameter : CommonParameter
{
    public readonly IndicationInGroupsCEx08 ItemSymbol;

    public InButtonModeItemParameter(IndicationInGroupsCEx08 itemSymbol, string listSymbol, string caption, bool editable = true)
    {
        ItemSymbol = itemSymbol;
        Visible = true;
        Editable = true;
        // As the list items: the symbol joins list and member, the relation key ties the rows.
        Symbol = $"AT_{listSymbol}_{itemSymbol}";
        RelationKey = "AT_" + listSymbol;
        Caption = caption;
        Values =
        [
            new ParameterValue { Editable = editable, Editor = Editor.CreateCheckbox(), Value = null },
            new ParameterValue { Editable = editable, Editor = Editor.CreateCheckbox(), Value = null },
            new ParameterValue
            {
                Editable = editable,
                Editor = Editor.CreateCommonComboBoxObjectValue(Enumerable.Range(0, 16).Select(x => (object)new ParameterItem(x.ToString(), x.ToString(), x.ToString())).ToArray()),
                Value = null
            },
        ];
    }
}

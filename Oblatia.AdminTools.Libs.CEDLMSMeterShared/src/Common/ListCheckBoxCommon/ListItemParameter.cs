/*
 * Defines one checkbox item of an enum-based list and keeps its enum member so the owning group
 * can match it against stored values.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Common.ListCheckBoxCommon
{
    public class ListItemParameter<T> : CommonParameter
    {
        public readonly T ItemSymbol;
        public ListItemParameter(T itemSymbol, string listSymbol, string hesSymbolForTag, string caption, bool editable = true) :
            base(tags: new[]
            {
                CommonMethods.GetTagObis(hesSymbolForTag)
            }
            )
        {
            ItemSymbol = itemSymbol;

            Visible = true;
            State = ParameterState.Unknown;
            ParameterAccessLevel = ParameterAccessLevel.AllowedAll;
            // The parameter itself is always editable, and the editable argument only controls the
            // checkbox value.
            Editable = true;

            // Each item gets its own symbol, so list X and member Foo give AT_X_Foo, while all
            // items of one list share the relation key AT_X.
            Symbol = $"AT_{listSymbol}_{itemSymbol}";
            RelationKey = "AT_" + listSymbol;

            Caption = caption;

            // The value starts null, so writing before a read or an edit makes the group flag this
            // item as a value error.
            Values = new()
            {
                new()
                {
                    Editable = editable,
                    Editor = Editor.CreateCheckbox(),
                    Value = null
                }
            };
        }
    }
}

/*
 * Base for the current and voltage ratio parameters: one non-editable number value limited to
 * 1–255, starting null and Off. OtherPage reads it but never writes it.
 */
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Confiugration.Other;

/// <summary>
/// Параметр ТР
/// </summary>
public class TransformationRatioParameter : Parameter
{
    /// <summary>
    /// Параметр ТР
    /// </summary>
    public TransformationRatioParameter()
    {
        Visible = true;
        ParType = ParTypes.Value;
        State = ParStates.Off;
        Values =
        [
            new ParValue
            {
                Editable = false,
                EditorObj = Editor.CreateCommonNumberEditorIntValue(1, 255),
                Value = null
            }
        ];
    }
}

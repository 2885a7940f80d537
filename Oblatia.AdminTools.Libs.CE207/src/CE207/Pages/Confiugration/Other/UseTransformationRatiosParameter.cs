using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Confiugration.Other;

/// <summary>
/// Использовать КТР при расчёте энергии 
/// </summary>
[AtLibraryKey("AT_DEVICE_USING_KTR")]
[AtCaptionLocalizationKey("AT_DEVICE_USING_KTR_CAPTION")]
public class UseTransformationRatiosParameter : Parameter
{
    /// <summary>
    /// Конструктор параметра "Использовании КТР при расчёте энергии"
    /// </summary>
    public UseTransformationRatiosParameter()
    {
        Visible = true;
        ParType = ParTypes.Value;
        // Off by default. When on, it is read and written as a bool through KtrExchanger.
        State = ParStates.Off;
        Values =
        [
            new ParValue
            {
                Editable = true,
                EditorObj = Editor.CreateCheckbox(),
                Value = null
            }
        ];
    }
}

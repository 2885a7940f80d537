/*
 * Defines the abstract base for the master-meter page parameter. It holds three combo-box values,
 * each starting as null: a mode selector, then two port selectors that offer the same three
 * localized entries. The only concrete class shown, MasterMeterParameters, adds just a library key
 * and inherits this layout unchanged.
 */
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Confiugration.MasterMeter;

/// <summary>
/// Параметр страницы "ВС"
/// </summary>
public abstract class MasterMeterParameter : Parameter
{
    /// <summary>
    /// Параметр страницы "ВС"
    /// </summary>
    public MasterMeterParameter()
    {
        Visible = true;
        // The parameter starts Off but is visible and editable.
        State = ParStates.Off;
        ParType = ParTypes.Value;
        Editable = true;
        // The order is fixed: index 0 is the off/on mode, and indexes 1 and 2 are the two ports.
        Values = [
            new ParValue
            {
                // Режим работы
                EditorObj =
                    Editor.CreateCommonComboBox(
                        Main.GetString("MASTER_METER_MODE_OFF"),
                        Main.GetString("MASTER_METER_MODE_ON")),
                Value = null
            },
            new ParValue
            {
                // Порт ВС
                EditorObj = 
                    Editor.CreateCommonComboBox(
                        Main.GetString("PORT_OPTO"),
                        Main.GetString("PORT_COM1"),
                        Main.GetString("PORT_COM2")),
                Value = null
            },
            new ParValue 
            {
                // Порт СС
                EditorObj =
                    Editor.CreateCommonComboBox(
                        Main.GetString("PORT_OPTO"),
                        Main.GetString("PORT_COM1"),
                        Main.GetString("PORT_COM2")),
                Value = null
            }
        ];
    }
}

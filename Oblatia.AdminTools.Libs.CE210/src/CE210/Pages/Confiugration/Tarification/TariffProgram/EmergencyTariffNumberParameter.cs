/*
 * Defines the emergency tariff number parameter. It is visible and synchronized from construction
 * and holds one editable value, initially null. That value is edited through a combo box of four
 * localized tariff entries, which is built fresh for each instance.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE210.Pages.Confiugration.Tarification.TariffProgram;

[AtLibraryKey("AT_EMERGENCY_TARIFF_NUMBER")]
[AtCaptionLocalizationKey("AT_EMERGENCY_TARIFF_NUMBER_CAPTION")]
public class EmergencyTariffNumberParameter : Parameter
{
    public EmergencyTariffNumberParameter()
    {
        Visible = true;
        ParType = ParTypes.Parameter;
        State = ParStates.Synchronized;
        Values = new ObservableCollection<ParValue>()
        {
            new ParValue()
            {
                // The collection expression supplies the items in order, tariff 1 through tariff
                // 4, so this order is the order the user sees.
                Editable = true,
                EditorObj = Editor.CreateCommonComboBox(
                [
                    Main.GetString("AT_EMERGENCY_TARIFF_NUMBER_Tariff_1"),
                    Main.GetString("AT_EMERGENCY_TARIFF_NUMBER_Tariff_2"),
                    Main.GetString("AT_EMERGENCY_TARIFF_NUMBER_Tariff_3"),
                    Main.GetString("AT_EMERGENCY_TARIFF_NUMBER_Tariff_4"),
                ]),
                Value = null
            }
        };
    }
}

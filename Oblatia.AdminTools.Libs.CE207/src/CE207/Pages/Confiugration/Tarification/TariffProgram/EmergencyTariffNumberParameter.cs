/*
 * Declares the emergency tariff number parameter: a visible editor parameter with one editable
 * value whose combo box lists four localized tariff entries, none selected at start.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Confiugration.Tarification.TariffProgram
{
    [AtLibraryKey("AT_EMERGENCY_TARIFF_NUMBER")]
    [AtCaptionLocalizationKey("AT_EMERGENCY_TARIFF_NUMBER_CAPTION")]
    public class EmergencyTariffNumberParameter : Parameter
    {
        public EmergencyTariffNumberParameter()
        {
            Visible = true;
            ParType = ParTypes.Editor;
            State = ParStates.Normal;
            Values = new ObservableCollection<ParValue>(
                new List<ParValue>
                {
                    new ParValue(null)
                    {
                        // The four choices, Tariff_1 to Tariff_4, are built inline for each new
                        // instance, and their texts are fetched from Main.GetString at
                        // construction time. Value is null, so no tariff is chosen until one is
                        // loaded or picked.
                        Editable = true,
                        EditorObj = Editor.CreateCommonComboBox(new object[]
                        {
                            Main.GetString("AT_EMERGENCY_TARIFF_NUMBER_Tariff_1"),
                            Main.GetString("AT_EMERGENCY_TARIFF_NUMBER_Tariff_2"),
                            Main.GetString("AT_EMERGENCY_TARIFF_NUMBER_Tariff_3"),
                            Main.GetString("AT_EMERGENCY_TARIFF_NUMBER_Tariff_4"),
                        }),
                        Value = null,
                    }
                });
        }
    }
}

/*
 * Declares the schedule-based tarification switch as a visible editor parameter with a single
 * editable value and a two-entry combo box. TurnOff is listed first and TurnOn second.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Confiugration.Tarification.TariffProgram
{
    [AtLibraryKey("AT_TARIFFING_ACCORDING_SCHEDULE")]
    [AtCaptionLocalizationKey("AT_TARIFFING_ACCORDING_SCHEDULE_CAPTION")]
    public class TariffingAccordingScheduleParameter : Parameter
    {
        public TariffingAccordingScheduleParameter()
        {
            Visible = true;
            ParType = ParTypes.Editor;
            State=ParStates.Normal;
            Values = new ObservableCollection<ParValue>(
                new List<ParValue>(){
                    new ParValue(null)
                    {
                        // Value starts null, so neither the off entry nor the on entry is selected
                        // until one is loaded or chosen. The entry order above fixes the position
                        // of each choice in the combo box.
                        Editable = true,
                        EditorObj = Editor.CreateCommonComboBox(new object []
                        {
                            Main.GetString("TARIFFING_ACCORDING_SCHEDULE_TurnOff"),
                            Main.GetString("TARIFFING_ACCORDING_SCHEDULE_TurnOn"),
                        }),
                        Value = null,
                    }
                    }
            );
        }
    }
}

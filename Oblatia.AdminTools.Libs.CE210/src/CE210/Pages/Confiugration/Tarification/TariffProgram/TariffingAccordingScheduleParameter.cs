/*
 * Defines an on/off parameter for tariffing by schedule. It holds one editable value, initially
 * null, edited through a two-entry combo box, and is marked visible and synchronized at
 * construction.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE210.Pages.Confiugration.Tarification.TariffProgram;

[AtLibraryKey("AT_TARIFFING_ACCORDING_SCHEDULE")]
[AtCaptionLocalizationKey("AT_TARIFFING_ACCORDING_SCHEDULE_CAPTION")]
public class TariffingAccordingScheduleParameter : Parameter
{
    public TariffingAccordingScheduleParameter()
    {
        Visible = true;
        ParType = ParTypes.Parameter;
        State = ParStates.Synchronized;
        Values = new ObservableCollection<ParValue>()
        {
            new ParValue()
            {
                // Turn-off is listed before turn-on; swapping these entries changes which choice
                // appears first in the editor.
                Editable = true,
                EditorObj = Editor.CreateCommonComboBox(
                    [
                        Main.GetString("TARIFFING_ACCORDING_SCHEDULE_TurnOff"),
                        Main.GetString("TARIFFING_ACCORDING_SCHEDULE_TurnOn")
                    ]),
                Value = null
            }
        };
    }
}

/*
 * Base for parameters that pick one event control mode through a single editable combo box that
 * starts with no value. The combo lists 13 localized entries. Positions 0 to 6 use key suffixes 0
 * to 6, and position 7 onward jumps to suffixes 129 to 134, so a list position matches its key
 * suffix only for the first seven entries.
 */
using ParType = Oblatia.AdminTools.Libs.AtDataModel.ParTypes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.Common;

public abstract class RelayControlMode : AtDataModel.Parameter
{
    public RelayControlMode()
    {
        State = AtDataModel.ParStates.Active;
        ParType = ParType.ArbitratorEditor;
        Values = new System.Collections.ObjectModel.ObservableCollection<AtDataModel.ParValue>()
        {
            new(null) { EditorObj=AtDataModel.Editor.CreateCommonComboBox(Main.GetString("SPODES_EVENT_CONTROL_MODE_0"),Main.GetString("SPODES_EVENT_CONTROL_MODE_1"),Main.GetString("SPODES_EVENT_CONTROL_MODE_2"),Main.GetString("SPODES_EVENT_CONTROL_MODE_3"),Main.GetString("SPODES_EVENT_CONTROL_MODE_4"),Main.GetString("SPODES_EVENT_CONTROL_MODE_5"),Main.GetString("SPODES_EVENT_CONTROL_MODE_6"),Main.GetString("SPODES_EVENT_CONTROL_MODE_129"),Main.GetString("SPODES_EVENT_CONTROL_MODE_130"),Main.GetString("SPODES_EVENT_CONTROL_MODE_131"),Main.GetString("SPODES_EVENT_CONTROL_MODE_132"),Main.GetString("SPODES_EVENT_CONTROL_MODE_133"),Main.GetString("SPODES_EVENT_CONTROL_MODE_134")), Editable = true, Value = null }
        };
    }
}

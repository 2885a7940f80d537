/*
 * Builds the input for the direct access command as four values in a fixed order. The command page
 * reads them by index: 0 is the action, 1 the slave interface, 2 the inter-byte interval and 3 the
 * inactivity time.
 */
using System.Collections.ObjectModel;

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Properties;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Commands.DirectAccess.DirectAccessCommand;

[AtLibraryKey("AT_DIRECT_ACCESS_ACTION")]
[AtCaptionLocalizationKey("AT_LIB_NODE_DIRECT_ACCESS_TO_INTERFACES")]
public class ActionParameter : DataModel.Parameter
{
    public ActionParameter()
    {
        // A new GUID per instance keeps the symbol unique when several of these parameters exist.
        Symbol = $"ActionParameter_{Guid.NewGuid()}";

        Visible = true;
        State = ParameterState.Normal;
        ParameterAccessLevel = ParameterAccessLevel.Service;
        Editable = true;

        // The number editors bound index 2 to 0–65535, which fits the UInt16 it is later converted
        // to, and index 3 to 10–1200 with a default of 180.
        Values = new ObservableCollection<DataModel.ParameterValue>
        {
            new()
            {
                // A combo value is the selected index: 0 opens and 1 closes access, and the
                // interface combo maps 0, 1 and 2 to its listed entries in order.
                Editable = true,
                Editor = DataModel.Editor.CreateCommonComboBox(values:
                [
                    Main.GetString("DIRECT_ACCESS_ACTION_Open_direct_access"),
                    Main.GetString("DIRECT_ACCESS_ACTION_Close_direct_access")
                ]),
                Value = 0
            },
            new()
            {
                Editable = true,
                Editor = DataModel.Editor.CreateCommonComboBox(values:
                [
                    Main.GetString("DIRECT_ACCESS_SLAVE_INTERFACE_RS_485_1"),
                    Main.GetString("DIRECT_ACCESS_SLAVE_INTERFACE_RS_485_2"),
                    Main.GetString("DIRECT_ACCESS_SLAVE_INTERFACE_Communication_module")
                ]),
                Value = 0
            },
            new()
            {
                Editable = true,
                Editor = DataModel.Editor.CreateCommonNumberEditorIntValue(0, 65535),
                Value = 0
            },
            new()
            {
                Editable = true,
                Editor = DataModel.Editor.CreateCommonNumberEditorIntValue(10, 1200),
                Value = 180
            }
        };
    }
}

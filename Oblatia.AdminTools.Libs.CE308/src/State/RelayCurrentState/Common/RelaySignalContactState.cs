/*
 * Defines a visible integer parameter with one non-editable value, shown as a combo box of two
 * localized labels: disconnected and connected. The value starts null, and the relay page writes 0
 * or 1 into it after reading.
 */
using Oblatia.AdminTools.DataModel;
using static Oblatia.AdminTools.DataModel.ParValue;

namespace Oblatia.AdminTools.Libs.CE308.Pages.State.RelayCurrentState.Common;

public class RelaySignalContactState : Parameter
{
    public RelaySignalContactState()
    {
        Visible = true;
        ParType = ParTypes.Integer;
        State = default;
        Values = [new ParValue()
        {
            Editable = false,
            EditorObj = Editor.CreateCommonComboBox(
            [
                Main.GetString(LocalizationKeys.RelaySignalContactState_Disconnected),
                Main.GetString(LocalizationKeys.RelaySignalContactState_Connected)
            ]),
            Value = null,
        }];
    }
}

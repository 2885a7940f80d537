/*
 * Defines a visible integer parameter whose one non-editable value is shown as a disconnected or
 * connected combo box. The relay page stores 1 for a true switch state and 0 for false.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE308.Pages.State.RelayCurrentState.Common;

public class RelayState : Parameter
{
    public RelayState()
    {
        Visible = true;
        ParType = ParTypes.Integer;
        State = default;
        Values = [new ParValue()
        {
            Editable = false,
            EditorObj = Editor.CreateCommonComboBox(
            [
                Main.GetString(LocalizationKeys.LoadRelaySwitchState_Disconnected),
                Main.GetString(LocalizationKeys.LoadRelaySwitchState_Connected)
            ]),
            Value = null
        }];
    }
}

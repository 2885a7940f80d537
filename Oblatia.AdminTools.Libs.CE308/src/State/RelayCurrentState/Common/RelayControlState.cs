/*
 * Defines a visible integer parameter with one non-editable value, shown through a combo box of
 * three localized switch control labels: off, on and enabled. The value starts null, and the relay
 * page writes the parsed control state into it.
 */
using Oblatia.AdminTools.DataModel;
using static Oblatia.AdminTools.DataModel.ParValue;

namespace Oblatia.AdminTools.Libs.CE308.Pages.State.RelayCurrentState.Common;

public class RelayControlState : Parameter
{
    public RelayControlState()
    {
        Visible = true;
        ParType = ParTypes.Integer;
        State = default;
        Values = [new ParValue()
        {
            Editable = false,
            EditorObj = Editor.CreateCommonComboBox(
            [
                Main.GetString(LocalizationKeys.LoadRelayControlState_SwitchOff),
                Main.GetString(LocalizationKeys.LoadRelayControlState_SwitchOn),
                Main.GetString(LocalizationKeys.LoadRelayControlState_SwitchEnabled)
            ]),
            Value = null,
        }];
    }
}

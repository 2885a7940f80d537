/*
 * Defines a visible integer parameter with one non-editable value, shown through a combo box of
 * three localized switch positions: auto, always on and always off. The value stays null until the
 * relay page stores the parsed position.
 */
using Oblatia.AdminTools.DataModel;
using static Oblatia.AdminTools.DataModel.ParValue;

namespace Oblatia.AdminTools.Libs.CE308.Pages.State.RelayCurrentState.Common;

public class RelaySwitchPosition : Parameter
{
    public RelaySwitchPosition()
    {
        Visible = true;
        ParType = ParTypes.Integer;
        State = default;
        Values = [new ParValue()
        {
            Editable = false,
            EditorObj = Editor.CreateCommonComboBox(
            [
                Main.GetString(LocalizationKeys.SwitchPositionRelay_Auto),
                Main.GetString(LocalizationKeys.SwitchPositionRelay_AlwaysOn),
                Main.GetString(LocalizationKeys.SwitchPositionRelay_AlwaysOff)
            ]),
            Value = null,
        }];
    }
}

/*
 * Defines a visible integer parameter with one non-editable value, shown through a combo box of
 * three localized signal relay modes: discrete output, telemetry and by events. It stays null
 * until the relay page stores the read mode as an integer.
 */
using Oblatia.AdminTools.DataModel;
using static Oblatia.AdminTools.DataModel.ParValue;
namespace Oblatia.AdminTools.Libs.CE308.Pages.State.RelayCurrentState.Common;

public class RelaySignalTelemetryMode : Parameter
{
    public RelaySignalTelemetryMode()
    {
        Visible = true;
        ParType = ParTypes.Integer;
        State = default;
        Values = [new ParValue()
        {
            Editable = false,
            EditorObj = Editor.CreateCommonComboBox(
            [
                Main.GetString(LocalizationKeys.RELAY_SIGNAL_MODE_DiscreteOutput),
                Main.GetString(LocalizationKeys.RELAY_SIGNAL_MODE_Telemetry),
                Main.GetString(LocalizationKeys.RELAY_SIGNAL_MODE_ByEvents)
            ]),
            Value = null,
        }];
    }
}

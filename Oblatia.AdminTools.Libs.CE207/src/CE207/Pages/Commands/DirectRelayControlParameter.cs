/*
 * Shared base for relay-control command rows. The constructor stores a relay key and fills Values
 * with a read-only caption for that key, followed by a value whose combo box depends on the key.
 */
using Oblatia.AdminTools.DataModel;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Commands;

public abstract class DirectRelayControlParameter : Parameter
{
    public string RelayType { get; }

    /// <summary>
    /// Two choices, turn on and turn off, used only when the key equals RELAY_DIRECT_CONTROL_LOAD.
    /// </summary>
    private Editor _commandsLoadRelay = Editor.CreateCommonComboBox(
                       Main.GetString("RELAY_REMOTE_TurnOn"),
                       Main.GetString("RELAY_REMOTE_TurnOff")
                       );

    private Editor _commandSignalRelay = Editor.CreateCommonComboBox(
                   Main.GetString("RELAY_REMOTE_TurnOnByEvents"),
                   Main.GetString("RELAY_REMOTE_TurnOffByEvents"),
                   Main.GetString("RELAY_REMOTE_CloseContacts"),
                   Main.GetString("RELAY_REMOTE_OpenContacts")
                   );

    public DirectRelayControlParameter(string relayType)
    {
        RelayType = relayType;
        Visible = true;
        State = ParStates.Success;
        ParType = ParTypes.List;
        Editable = true;

        // Any other key gets the four-choice signal box. For example,
        // RELAY_DIRECT_CONTROL_SIGNAL_2 fails the equality test, so index 1 shows the event and
        // contact choices.
        ObservableCollection<ParValue> values = new()
        {
            new ParValue()
            {
                EditorObj = Editor.CreateCommonTextEditor(),
                Editable = false,
                Value = Main.GetString(relayType)
            },
            new ParValue() { EditorObj = (relayType == "RELAY_DIRECT_CONTROL_LOAD") ? _commandsLoadRelay : _commandSignalRelay, Value = null }
        };

        Values = values;
    }
}

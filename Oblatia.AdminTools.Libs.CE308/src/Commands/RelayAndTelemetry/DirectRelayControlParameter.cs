/*
 * Builds one row of the relay command table: a read-only localized relay name and a combo box of
 * commands. The relay-type key passed by each subclass sets both the displayed name and which
 * command list the row offers.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.AdminTools.Libs.CE308.Pages.Commands.RelayAndTelemetry.Command;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Commands.RelayAndTelemetry
{
    /// <summary>
    /// Values[1].Value holds the chosen command, which CommandPage.Exchange compares against the
    /// keys of meta attributes.
    /// </summary>
    public abstract class DirectRelayControlParameter : Parameter
    {
        public string RelayType { get; }
        private Editor _commandsLoadRelay;
        private Editor _commandSignalRelay;


        public DirectRelayControlParameter(string relayType)
        {
            // The load relay list has two choices (turn on, turn off), and the signal relay list
            // has four.
            _commandsLoadRelay = Editor.CreateCommonComboBox(Main.GetString("RELAY_REMOTE_TurnOn"),
                                                             Main.GetString("RELAY_REMOTE_TurnOff"));
            _commandSignalRelay = Editor.CreateCommonComboBox(Main.GetString("RELAY_REMOTE_TurnOnByEvents"),
                                                              Main.GetString("RELAY_REMOTE_TurnOffByEvents"),
                                                              Main.GetString("RELAY_REMOTE_CloseContacts"),
                                                              Main.GetString("RELAY_REMOTE_OpenContacts"));
            RelayType = relayType;

            Visible = true;
            // A new row starts NotActive, and Exchange acts only on rows whose state is Applied.
            State = ParStates.NotActive;
            ParType = ParTypes.List;
            Editable = true;
          
            // There are exactly two values in this order, because the table captions and
            // Exchange's Values[1] lookup both rely on it. The second value starts with no
            // selection and gets the load list only when the key is exactly
            // RELAY_DIRECT_CONTROL_LOAD.
            Values = [
                new ParValue
                {
                    EditorObj = Editor.CreateCommonTextEditor(),
                    Editable = false,
                    Value = Main.GetString(relayType)
                },
                new ParValue
                {
                    EditorObj = relayType == "RELAY_DIRECT_CONTROL_LOAD" ? _commandsLoadRelay : _commandSignalRelay,
                    Value = null,
                }
            ];
        }
    }

    /// <summary>
    /// Each subclass carries the same library key as the matching CommandPage constructor parameter
    /// and passes its own relay-type key to the base class.
    /// </summary>
    [AtLibraryKey("AT_COMMAND_DIRECT_LOAD_RELAY")]
    public class DirectLoadRelayControlParameter : DirectRelayControlParameter
    {
        public DirectLoadRelayControlParameter() : base("RELAY_DIRECT_CONTROL_LOAD")
        {
        }
    }

    [AtLibraryKey("AT_COMMAND_DIRECT_SIGNAL1_RELAY")]
    public class DirectSignal1RelayControlParameter : DirectRelayControlParameter
    {
        public DirectSignal1RelayControlParameter() : base("RELAY_DIRECT_CONTROL_SIGNAL_1")
        {
        }
    }

    [AtLibraryKey("AT_COMMAND_DIRECT_SIGNAL2_RELAY")]
    public class DirectSignal2RelayControlParameter : DirectRelayControlParameter
    {
        public DirectSignal2RelayControlParameter() : base("RELAY_DIRECT_CONTROL_SIGNAL_2")
        {
        }
    }

    [AtLibraryKey("AT_COMMAND_DIRECT_SIGNAL3_RELAY")]
    public class DirectSignal3RelayControlParameter : DirectRelayControlParameter
    {
        public DirectSignal3RelayControlParameter() : base("RELAY_DIRECT_CONTROL_SIGNAL_3")
        {
        }
    }
}

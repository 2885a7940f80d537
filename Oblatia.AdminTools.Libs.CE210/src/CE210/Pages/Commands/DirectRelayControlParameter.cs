/*
 * Defines direct relay control parameters with a read-only label row naming the relay and a combo
 * box row for the command to send. The abstract base picks the two-option load list when the relay
 * key is exactly RELAY_DIRECT_CONTROL_LOAD, and the four-option signal list for any other key. The
 * subclasses only fix the key and their AtLibraryKey value.
 */
using Oblatia.AdminTools.DataModel;
using System.Text;

namespace Oblatia.AdminTools.Libs.CE210.Pages.Commands
{
    public abstract class DirectRelayControlParameter : Parameter
    {
        /// <summary>
        /// Both combo boxes are built by field initializers before the constructor body runs, so
        /// each instance holds both even though only one is attached to Values[1].
        /// </summary>
        private Editor _commandsLoadRelay = Editor.CreateCommonComboBox(Main.GetString("RELAY_REMOTE_TurnOn"),
                                                                            Main.GetString("RELAY_REMOTE_TurnOff"));
        private Editor _commandSignalRelay = Editor.CreateCommonComboBox(Main.GetString("RELAY_REMOTE_TurnOnByEvents"),
                                                                            Main.GetString("RELAY_REMOTE_TurnOffByEvents"),
                                                                            Main.GetString("RELAY_REMOTE_CloseContacts"),
                                                                            Main.GetString("RELAY_REMOTE_OpenContacts"));

        public string RelayType { get; }

        public DirectRelayControlParameter(string relayType)
        {
            RelayType = relayType;

            Visible = true;
            State = Oblatia.AdminTools.DataModel.ParStates.NotInitialized;
            ParType = Oblatia.AdminTools.DataModel.ParTypes.Device;
            Editable = true;
            // Values[0] shows the relay name as fixed text; Values[1].Value starts null, so no
            // command is selected at construction.
            Values = new System.Collections.ObjectModel.ObservableCollection<Oblatia.AdminTools.DataModel.ParValue>()
            {
                new ParValue()
                {
                    EditorObj = Editor.CreateCommonTextEditor(),
                    Editable = false,
                    Value = Main.GetString(relayType)
                },
                new ParValue()
                {
                    EditorObj = relayType == "RELAY_DIRECT_CONTROL_LOAD" ? _commandsLoadRelay : _commandSignalRelay,
                    Value = null
                }
            };
        }
    }

    [Oblatia.AdminTools.Libs.CEDevice.Attrubutes.AtLibraryKey("AT_COMMAND_DIRECT_LOAD_RELAY")]
    public class DirectLoadRelayControlParameter : DirectRelayControlParameter
    {
        public DirectLoadRelayControlParameter()
            : base("RELAY_DIRECT_CONTROL_LOAD") { }
    }

    [Oblatia.AdminTools.Libs.CEDevice.Attrubutes.AtLibraryKey("AT_COMMAND_DIRECT_SIGNAL1_RELAY")]
    public class DirectSignal1RelayControlParameter : DirectRelayControlParameter
    {
        /// <summary>
        /// All three signal relays get the same four options; only the label in Values[0] tells
        /// them apart.
        /// </summary>
        public DirectSignal1RelayControlParameter()
            : base("RELAY_DIRECT_CONTROL_SIGNAL_1") { }
    }

    [Oblatia.AdminTools.Libs.CEDevice.Attrubutes.AtLibraryKey("AT_COMMAND_DIRECT_SIGNAL2_RELAY")]
    public class DirectSignal2RelayControlParameter : DirectRelayControlParameter
    {
        public DirectSignal2RelayControlParameter()
            : base("RELAY_DIRECT_CONTROL_SIGNAL_2") { }
    }

    [Oblatia.AdminTools.Libs.CEDevice.Attrubutes.AtLibraryKey("AT_COMMAND_DIRECT_SIGNAL3_RELAY")]
    public class DirectSignal3RelayControlParameter : DirectRelayControlParameter
    {
        public DirectSignal3RelayControlParameter()
            : base("RELAY_DIRECT_CONTROL_SIGNAL_3") { }
    }
}

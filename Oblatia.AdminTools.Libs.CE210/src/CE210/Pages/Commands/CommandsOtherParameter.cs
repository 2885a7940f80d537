/*
 * Defines device command parameters that each show two values: a read-only row naming the command,
 * and a second row whose editor depends on the command key. The abstract base builds both rows in
 * its constructor from the key and an optional version. The subclasses only pass fixed keys, and
 * each carries its own AtLibraryKey value. The three editors come from field initializers, which
 * run before the constructor body, so every instance creates all of them while attaching at most
 * one.
 */
using Oblatia.AdminTools.DataModel;
using System.Text;

namespace Oblatia.AdminTools.Libs.CE210.Pages.Commands
{
    public abstract class CommandsOtherParameter : Parameter
    {
        /// <summary>
        /// Holds the command key exactly as passed in, not the shown text; the constructor uses the
        /// key both to fill the label row and to pick the editor.
        /// </summary>
        public string CommandType { get; }

        /// <summary>
        /// Two-entry list box, attached only when the command key is
        /// COMMAND_VIOLATION_COUNER_RESET.
        /// </summary>
        private Editor _commandViolationCounterReset = Editor.CreateCommonListBox(Main.GetString("COMMAND_VIOLATION_COUNER_RESET_Duration"), Main.GetString("COMMAND_VIOLATION_COUNER_RESET_Count"));
        
        /// <summary>
        /// Fourteen-entry list, used for the initiative-message reset only when the version
        /// argument is exactly "v2"; its entries are the first fourteen of the list below, in the
        /// same order.
        /// </summary>
        private Editor _commandInitiativeMessages = Editor.CreateCommonListBox(Main.GetString("INITIATIVE_MESSAGE_SELF_DIAGNOSTIC_LOG_EVENT"),
                                                                Main.GetString("INITIATIVE_MESSAGE_VOLTAGE_INTERRUPTION"),
                                                                Main.GetString("INITIATIVE_MESSAGE_NETWORK_QUALITY_PARAMETERS_LOG_EVENT"),
                                                                Main.GetString("INITIATIVE_MESSAGE_MAGNETIC_FIELD_EFFECT"),
                                                                Main.GetString("INITIATIVE_MESSAGE_TERMINAL_COVER_OPEN"),
                                                                Main.GetString("INITIATIVE_MESSAGE_CASE_OPEN"),
                                                                Main.GetString("INITIATIVE_MESSAGE_ACTIVE_POWER_LIMIT_EXCEED"),
                                                                Main.GetString("INITIATIVE_MESSAGE_RELAY_OPERATION_AT_MAXIMUM_CURRENT"),
                                                                Main.GetString("INITIATIVE_MESSAGE_RELAY_OPERATION_AT_MAGNETIC_FIELD"),
                                                                Main.GetString("INITIATIVE_MESSAGE_RELAY_OPERATION_AT_MAXIMUM_VOLTAGE"),
                                                                Main.GetString("INITIATIVE_MESSAGE_RELAY_OPERATION_BY_CURRENT_IMBALANCE"),
                                                                Main.GetString("INITIATIVE_MESSAGE_RELAY_OPERATION_AT_TEMPERATURE_EXCEEDED"),
                                                                Main.GetString("INITIATIVE_MESSAGE_CHANGE_STATE_DIGITAL_INPUTS"),
                                                                Main.GetString("INITIATIVE_MESSAGE_THE_PROGRAMMING_LOG_EVENT"));

        /// <summary>
        /// Eighteen-entry list for every other version of the initiative-message reset: the same
        /// fourteen entries followed by four more, so positions 0 to 13 hold the same items in both
        /// lists.
        /// </summary>
        private Editor _commandInitiativeMessagesV4 = Editor.CreateCommonListBox(Main.GetString("INITIATIVE_MESSAGE_SELF_DIAGNOSTIC_LOG_EVENT"),
                                                                Main.GetString("INITIATIVE_MESSAGE_VOLTAGE_INTERRUPTION"),
                                                                Main.GetString("INITIATIVE_MESSAGE_NETWORK_QUALITY_PARAMETERS_LOG_EVENT"),
                                                                Main.GetString("INITIATIVE_MESSAGE_MAGNETIC_FIELD_EFFECT"),
                                                                Main.GetString("INITIATIVE_MESSAGE_TERMINAL_COVER_OPEN"),
                                                                Main.GetString("INITIATIVE_MESSAGE_CASE_OPEN"),
                                                                Main.GetString("INITIATIVE_MESSAGE_ACTIVE_POWER_LIMIT_EXCEED"),
                                                                Main.GetString("INITIATIVE_MESSAGE_RELAY_OPERATION_AT_MAXIMUM_CURRENT"),
                                                                Main.GetString("INITIATIVE_MESSAGE_RELAY_OPERATION_AT_MAGNETIC_FIELD"),
                                                                Main.GetString("INITIATIVE_MESSAGE_RELAY_OPERATION_AT_MAXIMUM_VOLTAGE"),
                                                                Main.GetString("INITIATIVE_MESSAGE_RELAY_OPERATION_BY_CURRENT_IMBALANCE"),
                                                                Main.GetString("INITIATIVE_MESSAGE_RELAY_OPERATION_AT_TEMPERATURE_EXCEEDED"),
                                                                Main.GetString("INITIATIVE_MESSAGE_CHANGE_STATE_DIGITAL_INPUTS"),
                                                                Main.GetString("INITIATIVE_MESSAGE_THE_PROGRAMMING_LOG_EVENT"),
                                                                Main.GetString("INITIATIVE_MESSAGE_CURRENT_IMBALANCE_LIMIT_EXCEED"),
                                                                Main.GetString("INITIATIVE_MESSAGE_RELAY_OPERATION_BY_EVENT_MATRIX"),
                                                                Main.GetString("INITIATIVE_MESSAGE_RELAY_TO_CLOSED_STATE"),
                                                                Main.GetString("INITIATIVE_MESSAGE_VOLTAGE_INTERRUPTION_MORE_10_HOURS"));

        /// <summary>
        /// version defaults to "v2", so only a caller passing some other string, as the V4 subclass
        /// does with "v4", reaches the longer list.
        /// </summary>
        public CommandsOtherParameter(string commandType, string version = "v2")
        {
            CommandType = commandType;

            Visible = true;
            State = Oblatia.AdminTools.DataModel.ParStates.NotInitialized;
            ParType = Oblatia.AdminTools.DataModel.ParTypes.Device;
            Editable = true;
            // Values[0] is the label and Values[1] the entry the user edits; Values[1].Value
            // starts null, so nothing is selected at construction. For Values[1], the switch
            // matches the key first. The violation counter reset gets its list. The initiative
            // reset takes the fourteen-entry list only when version is "v2" and otherwise the
            // eighteen-entry one, because the unguarded arm catches any version. Any other key,
            // such as COMMAND_CURRENT_CAPTURE, gets a null editor.
            Values = new System.Collections.ObjectModel.ObservableCollection<Oblatia.AdminTools.DataModel.ParValue>()
            {
                new ParValue()
                {
                    // The label row is a text editor locked with Editable = false, even though the
                    // parameter itself is marked editable above.
                    EditorObj = Editor.CreateCommonTextEditor(),
                    Editable = false,
                    Value = Main.GetString(commandType)
                },
                new ParValue()
                {
                    EditorObj = commandType switch
                    {
                        "COMMAND_VIOLATION_COUNER_RESET" => _commandViolationCounterReset,
                        "COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES" when version == "v2" => _commandInitiativeMessages,
                        "COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES" => _commandInitiativeMessagesV4,
                        _ => null
                    },
                    Value = null
                }
            };
        }
    }

    [Oblatia.AdminTools.Libs.CEDevice.Attrubutes.AtLibraryKey("AT_COMMAND_VIOLATION_COUNER_RESET")]
    public class CommandViolationCounterResetParameter : CommandsOtherParameter
    {
        public CommandViolationCounterResetParameter()
            : base("COMMAND_VIOLATION_COUNER_RESET") { }
    }

    [Oblatia.AdminTools.Libs.CEDevice.Attrubutes.AtLibraryKey("AT_COMMAND_CURRENT_CAPTURE")]
    public class CommandCurrentCaptureParameter : CommandsOtherParameter
    {
        /// <summary>
        /// Passes a key that has no arm in the base switch, so its second value has no editor; the
        /// same holds for the clearing-magnetic-field and crimp-electronic-seals commands.
        /// </summary>
        public CommandCurrentCaptureParameter()
            : base("COMMAND_CURRENT_CAPTURE") { }
    }

    [Oblatia.AdminTools.Libs.CEDevice.Attrubutes.AtLibraryKey("AT_COMMAND_CLEARING_MAGNETIC_FIELD")]
    public class CommandClearMagneticFieldParameter : CommandsOtherParameter
    {
        public CommandClearMagneticFieldParameter()
            : base("COMMAND_CLEARING_MAGNETIC_FIELD") { }
    }

    [Oblatia.AdminTools.Libs.CEDevice.Attrubutes.AtLibraryKey("AT_COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES")]
    public class CommandResetInitiativeMessagesParameter : CommandsOtherParameter
    {
        /// <summary>
        /// Uses the default version "v2" and so gets the fourteen-entry list.
        /// </summary>
        public CommandResetInitiativeMessagesParameter()
            : base("COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES") { }
    }


    [Oblatia.AdminTools.Libs.CEDevice.Attrubutes.AtLibraryKey("AT_COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES_V4")]
    public class CommandResetInitiativeMessagesParameterV4 : CommandsOtherParameter
    {
        /// <summary>
        /// Passing "v4" skips the guarded arm and selects the eighteen-entry list; this class has a
        /// different attribute key from the plain reset class but the same command key.
        /// </summary>
        public CommandResetInitiativeMessagesParameterV4()
            : base("COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES", "v4") { }
    }

    [Oblatia.AdminTools.Libs.CEDevice.Attrubutes.AtLibraryKey("AT_COMMAND_CRIMP_ELECTRONIC_SEALS")]
    public class CommandCrimpElectronicSealsParameter : CommandsOtherParameter
    {
        public CommandCrimpElectronicSealsParameter()
            : base("COMMAND_CRIMP_ELECTRONIC_SEALS") { }
    }
}

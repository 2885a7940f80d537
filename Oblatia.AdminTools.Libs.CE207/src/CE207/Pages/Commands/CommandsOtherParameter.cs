/*
 * Shared base for command rows built from a command key. A subclass passes its key, plus a version
 * for the initiative-message reset. The constructor marks the parameter visible, editable and in
 * the success state. It then fills Values with a read-only caption for the key and an input whose
 * list box is chosen by the key. The candidate list boxes are instance fields, so each instance
 * builds its own set.
 */
using Oblatia.AdminTools.DataModel;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Commands;

public abstract class CommandsOtherParameter : Parameter
{
    /// <summary>
    /// Two-item list, duration then count, attached only for the exact key
    /// COMMAND_VIOLATION_COUNER_RESET.
    /// </summary>
    private Editor _commandViolationCounterReset = Editor.CreateCommonListBox(
                       Main.GetString("COMMAND_VIOLATION_COUNER_RESET_Duration"),
                       Main.GetString("COMMAND_VIOLATION_COUNER_RESET_Count"));

    /// <summary>
    /// Fourteen items, used only when the version is exactly "v2"; the V4 list starts with the same
    /// keys in the same order, so positions 0 to 13 name the same items in both.
    /// </summary>
    private Editor _commandInitiativeMessages = Editor.CreateCommonListBox(
                       Main.GetString("INITIATIVE_MESSAGE_SELF_DIAGNOSTIC_LOG_EVENT"),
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
                       Main.GetString("INITIATIVE_MESSAGE_THE_PROGRAMMING_LOG_EVENT")
                       );

    /// <summary>
    /// Eighteen items for any version other than "v2", such as "v4": the fourteen above, plus four
    /// more at positions 14 to 17.
    /// </summary>
    private Editor _commandInitiativeMessagesV4 = Editor.CreateCommonListBox(
                   Main.GetString("INITIATIVE_MESSAGE_SELF_DIAGNOSTIC_LOG_EVENT"),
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
                   Main.GetString("INITIATIVE_MESSAGE_VOLTAGE_INTERRUPTION_MORE_10_HOURS")
                   );

    public string CommandType { get; }

    /// <summary>
    /// Field initializers run before this body, so the list boxes already exist when the switch
    /// reads them. The version is read only for the reset key; other subclasses keep "v2", and it
    /// has no effect for them.
    /// </summary>
    public CommandsOtherParameter(string commandType, string version = "v2")
    {
        CommandType = commandType;
        Visible = true;
        State = ParStates.Success;
        ParType = ParTypes.List;
        Editable = true;
        // Index 0 is the caption and index 1 is the input, whose Value starts null for every key.
        // The current-capture, crimp-seals and magnetic-field keys, and any key the switch does
        // not list, get a null editor. For example, the V4 subclass passes the reset key with
        // "v4", which fails the "v2" test, so index 1 gets the eighteen-item list.
        Values = new ObservableCollection<ParValue>
        {
            new ParValue()
            {
                // Not editable and filled from Main.GetString of the key, so the v2 and V4 reset
                // rows show the same caption.
                EditorObj = Editor.CreateCommonTextEditor(),
                Editable = false,
                Value = Main.GetString(commandType)
            },
            new ParValue()
            {
                EditorObj = commandType switch
                {
                    "COMMAND_VIOLATION_COUNER_RESET" => _commandViolationCounterReset,
                    "COMMAND_CURRENT_CAPTURE" => null,
                    "COMMAND_CRIMP_ELECTRONIC_SEALS" => null,
                    "COMMAND_CLEARING_MAGNETIC_FIELD" => null,
                    "COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES" => version == "v2" ? _commandInitiativeMessages : _commandInitiativeMessagesV4,
                    _ => null,
                },
                Value = null
            }
        };
    }
}

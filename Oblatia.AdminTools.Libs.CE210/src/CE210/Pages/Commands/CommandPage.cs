/*
 * Builds a CE210 meter's commands page, with relay control commands in one table and other
 * commands in a second, and sends the commands marked for execution to the device session. The
 * constructor places the injected Parameter objects into the two groups and also keeps each one in
 * a private field. Exchange finds those fields by reflection, so the fields, not the groups,
 * decide what can be sent. For each parameter in the EditFromDevice state, it takes a function
 * name and an argument from the parameter type's meta attributes and its selected values. It then
 * invokes that function on the session and records the outcome in ExecState.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Extension;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.Commands;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Collections.ObjectModel;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CE210.Pages.Commands;
using Oblatia.AdminTools.DataModel.Descriptors;
using System.Linq;
using System.Reflection;

[AtLibraryKey("AT_COMMANDS_PAGE")]
[AtNode("AT_LIB_NODE_COMMANDS", NodesTypes.Root)]
public class CommandPage : Page
{
    /// <summary>
    /// Used only to log an error when a command that needs selected values has none.
    /// </summary>
    private Runtime _runtime;
    /// <summary>
    /// Exchange picks up every non-public instance field whose type is assignable to Parameter.
    /// Adding, removing or retyping such a field therefore changes which commands can be executed.
    /// </summary>
    private readonly Parameter _COMMAND_DIRECT_LOAD_RELAY;
    private readonly Parameter _COMMAND_DIRECT_SIGNAL1_RELAY;
    private readonly Parameter _COMMAND_DIRECT_SIGNAL2_RELAY;
    private readonly Parameter _COMMAND_DIRECT_SIGNAL3_RELAY;
    private readonly Parameter _COMMAND_VIOLATION_COUNER_RESET;
    private readonly Parameter _COMMAND_CURRENT_CAPTURE;
    private readonly Parameter _COMMAND_CLEARING_MAGNETIC_FIELD;
    private readonly Parameter _COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES;
    /// <summary>
    /// Both reset variants are stored, and Exchange scans both, although the constructor puts only
    /// one of them into the group.
    /// </summary>
    private readonly Parameter _COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES_V4;
    private readonly Parameter _COMMAND_CRIMP_ELECTRONIC_SEALS;
    /// <summary>
    /// Compared by exact string equality with DeviceVersion.Symbol; any other symbol selects the V4
    /// reset parameter.
    /// </summary>
    private const string Version_2 = "CE210 (SPODES v2)";

    public CommandPage(
        Runtime runtime,
        DeviceVersion version,
        [AtLibraryKey("AT_COMMAND_DIRECT_LOAD_RELAY")] Parameter COMMAND_DIRECT_LOAD_RELAY,
        [AtLibraryKey("AT_COMMAND_DIRECT_SIGNAL1_RELAY")] Parameter COMMAND_DIRECT_SIGNAL1_RELAY,
        [AtLibraryKey("AT_COMMAND_DIRECT_SIGNAL2_RELAY")] Parameter COMMAND_DIRECT_SIGNAL2_RELAY,
        [AtLibraryKey("AT_COMMAND_DIRECT_SIGNAL3_RELAY")] Parameter COMMAND_DIRECT_SIGNAL3_RELAY,
        [AtLibraryKey("AT_COMMAND_VIOLATION_COUNER_RESET")] Parameter COMMAND_VIOLATION_COUNER_RESET,
        [AtLibraryKey("AT_COMMAND_CURRENT_CAPTURE")] Parameter COMMAND_CURRENT_CAPTURE,
        [AtLibraryKey("AT_COMMAND_CLEARING_MAGNETIC_FIELD")] Parameter COMMAND_CLEARING_MAGNETIC_FIELD,
        [AtLibraryKey("AT_COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES")] Parameter COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES,
        [AtLibraryKey("AT_COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES_V4")] Parameter COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES_V4,
        [AtLibraryKey("AT_COMMAND_CRIMP_ELECTRONIC_SEALS")] Parameter COMMAND_CRIMP_ELECTRONIC_SEALS)
    {

        // The page as a whole is read-only, while each group below sets Editable to true so its
        // table can be edited.
        Editable = false;

        // The second group holds exactly one reset parameter. If the version symbol equals
        // Version_2 it is the plain one, otherwise the V4 one.
        Groups = new ObservableCollection<Group>(){
            new Group()
            {
                Caption = Main.GetString("RELAY_DIRECT_CONTROL"),
                ParValueCaptions = new System.Collections.Generic.List<string>(2)
                {
                    Main.GetString("RELAY_TYPE"),
                    Main.GetString("RELAY_COMMAND_TYPE"),
                },
                Editable = true,
                Visible = true,
                ShowTable = true,
                Parameters = new ObservableCollection<Parameter>(){
                    COMMAND_DIRECT_LOAD_RELAY,
                    COMMAND_DIRECT_SIGNAL1_RELAY,
                    COMMAND_DIRECT_SIGNAL2_RELAY,
                    COMMAND_DIRECT_SIGNAL3_RELAY,
                }
            },
            new Group()
            {
                Caption = Main.GetString("COMMANDS_OTHER"),
                ParValueCaptions = new System.Collections.Generic.List<string>(2){
                    Main.GetString("COMMAND_OTHER_TYPE"),
                    Main.GetString("COMMAND_OTHER_PARAMETERS"),
                },
                Editable = true,
                Visible = true,
                ShowTable = true,
                Parameters = new ObservableCollection<Parameter>(){
                    COMMAND_VIOLATION_COUNER_RESET,
                    COMMAND_CURRENT_CAPTURE,
                    COMMAND_CLEARING_MAGNETIC_FIELD,
                    version.Symbol == Version_2 ? COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES : COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES_V4,
                    COMMAND_CRIMP_ELECTRONIC_SEALS
                }
            }
        };

        _runtime = runtime;

        _COMMAND_DIRECT_LOAD_RELAY = COMMAND_DIRECT_LOAD_RELAY;
        _COMMAND_DIRECT_SIGNAL1_RELAY = COMMAND_DIRECT_SIGNAL1_RELAY;
        _COMMAND_DIRECT_SIGNAL2_RELAY = COMMAND_DIRECT_SIGNAL2_RELAY;
        _COMMAND_DIRECT_SIGNAL3_RELAY = COMMAND_DIRECT_SIGNAL3_RELAY;
        _COMMAND_VIOLATION_COUNER_RESET = COMMAND_VIOLATION_COUNER_RESET;
        _COMMAND_CURRENT_CAPTURE = COMMAND_CURRENT_CAPTURE;
        _COMMAND_CLEARING_MAGNETIC_FIELD = COMMAND_CLEARING_MAGNETIC_FIELD;
        _COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES = COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES;
        _COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES_V4 = COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES_V4;
        _COMMAND_CRIMP_ELECTRONIC_SEALS = COMMAND_CRIMP_ELECTRONIC_SEALS;
    }

    public async override Task Exchange(
        PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Reflection replaces a hand-written list of fields. Every Parameter field is visited,
        // including whichever reset variant is not shown in the groups.
        var fields = this.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
            .Where(x => x.FieldType.IsAssignableTo(typeof(Parameter)));
        foreach (var fi in fields)
        {
            if(fi.GetValue(this) is Parameter parameter)
            {
                // Only parameters in the EditFromDevice state are executed; all others are left
                // untouched, including their ExecState.
                if(parameter.State == ParStates.EditFromDevice)
                {
                    Parameter para = (fi.GetValue(this) as Parameter)!;
                    ArgumentNullException.ThrowIfNull(para);
                    // The HES_STATE_KEY meta value on the parameter's runtime type is the default
                    // function argument; it is null when the attribute or its value is missing.
                    var meta = para.GetType().GetCustomAttributes<AtMetaAttribute<string>>().FirstOrDefault(x => x.Key == "HES_STATE_KEY");
                    object? funcParameter = meta != null && meta.Value != null ? meta.Value : null;
                    // For relay parameters, these attributes act as a lookup table from the
                    // selected command to a session function name.
                    var functions = parameter.GetType().GetCustomAttributes<AtMetaAttribute<string>>();
                    if (parameter is DirectRelayControlParameter relay && relay != null)
                    {
                        // The key is the string form of Values[1]. For example, if Values[1] holds
                        // a value whose ToString equals an attribute's Key, that attribute's Value
                        // becomes the function name.
                        var cmd = functions.FirstOrDefault(x => x.Key == parameter.Values?[1]?.Value?.ToString());
                        // A relay command needs both a matching function and a HES_STATE_KEY
                        // argument; without either, it is marked as not executed and the loop
                        // moves on.
                        if (cmd == null || cmd.Value == null || funcParameter == null)
                        {
                            para.ExecState = ParExecStates.No;
                            continue;
                        }
                        var funcName = cmd.Value;
                        try
                        {
                            // This call passes no cancellation token, unlike the invocations for
                            // the other commands.
                            await context.Session.Invoke(funcName, funcParameter);
                            para.ExecState = ParExecStates.Yes;
                        }
                        catch (Exception)
                        {
                            para.ExecState = ParExecStates.No;
                            // The exception is rethrown after recording the failure, which ends
                            // Exchange. Parameters later in the scan are not executed and keep
                            // their previous ExecState.
                            throw;
                        }
                    }
                    else if (parameter is CommandsOtherParameter other && other != null)
                    {
                        var metafuncName = para.GetType().GetCustomAttributes<AtMetaAttribute<string>>().FirstOrDefault(x => x.Key == nameof(FunctionNameKeys.HES_FUNC_NAME));
                        // A missing HES_FUNC_NAME attribute skips the parameter without changing
                        // its ExecState.
                        if (metafuncName == null || metafuncName.Value == null)
                            continue;
                        var funcName = metafuncName.Value;

                        object[]? selectedCommands = null;

                        if (other.Values[1] != null)
                        {
                            // If Values[1] holds anything other than an object array,
                            // selectedCommands stays null, which the commands below treat as an
                            // empty selection.
                            selectedCommands = other.Values[1].Value as object[];
                        }

                        switch (other.CommandType)
                        {
                            case "COMMAND_VIOLATION_COUNER_RESET":
                                // Keeps only the selected items whose string form names a
                                // ViolationCounter member, then casts each kept item to that enum.
                                var vc = Array.Empty<ViolationCounter>();
                                if (selectedCommands != null)
                                    vc = selectedCommands
                                    .Where(s => Enum.TryParse<ViolationCounter>(s.ToString(), out var outCmd))
                                    .Select(s => (ViolationCounter)s).ToArray();

                                // An empty selection is logged, with the localized command name
                                // inserted into the resource message, and marked as not executed
                                // instead of being sent.
                                if (!vc.Any())
                                {
                                    _runtime.LogError(string.Format(Main.GetString(CEDlmsMeterCommon.Properties.Resources.Log_NeedToSelectValues), Main.GetString(other.CommandType!)));
                                    para.ExecState = ParExecStates.No;
                                    continue;
                                }

                                funcParameter = new ViolationCountersDTO(vc);
                                break;
                            // These three commands keep the HES_STATE_KEY value, or null, as their
                            // argument.
                            case "COMMAND_CURRENT_CAPTURE":

                            case "COMMAND_CLEARING_MAGNETIC_FIELD":

                            case "COMMAND_CRIMP_ELECTRONIC_SEALS":
                                break;
                            case "COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES":
                                // Selected items are mapped in two steps by name: first to the
                                // private InitiativeOutputMessage enum, then to the exchange
                                // InitiativeOutputCurrentState enum.
                                var im = Array.Empty<Oblatia.Cloud.Primitives.Exchange.InitiativeOutputCurrentState>();
                                if (selectedCommands != null)
                                {
                                    var outCmds = selectedCommands
                                        .Where(s => Enum.TryParse<InitiativeOutputMessage>(s.ToString(), out var outCmd))
                                        .Select(s => (InitiativeOutputMessage)s).ToArray();

                                    // A message is kept only if a member with the same name exists
                                    // in InitiativeOutputCurrentState. For example, CASE_OPEN
                                    // survives only when both enums define it, and any name
                                    // missing there is silently dropped.
                                    im = outCmds.Where(s => Enum.TryParse<Oblatia.Cloud.Primitives.Exchange.InitiativeOutputCurrentState>(s.ToString(), out var outCmd))
                                        .Select(s => Enum.Parse<Oblatia.Cloud.Primitives.Exchange.InitiativeOutputCurrentState>(s.ToString()!)).ToArray();
                                }

                                if (!im.Any())
                                {

                                    _runtime.LogError(string.Format(Main.GetString(CEDlmsMeterCommon.Properties.Resources.Log_NeedToSelectValues), Main.GetString(other.CommandType!)));
                                    para.ExecState = ParExecStates.No;
                                    continue;
                                }

                                funcParameter = new Oblatia.Cloud.Primitives.Exchange.InitiativeOutputMessagesDTO(im);
                                break;
                            default:
                                // Any CommandType not listed above throws. This ends Exchange
                                // without setting this parameter's ExecState.
                                throw new ArgumentException();
                        }

                        try
                        {
                            // With no argument, the overload that takes only the function name and
                            // the token is used.
                            if (funcParameter == null)
                                await context.Session.Invoke(funcName, cancellationToken);
                            else
                                await context.Session.Invoke(funcName, funcParameter, cancellationToken);
                            // Success is recorded only after the session call completes without
                            // throwing.
                            para.ExecState = ParExecStates.Yes;
                        }
                        catch (Exception)
                        {
                            para.ExecState = ParExecStates.No;
                            throw;
                        }
                    }
                    else
                        throw new ArgumentException($"Тип команды {parameter.GetType()} не поддерживается");
                }
            }
        }
    }

    /// <summary>
    /// Only the member names matter, because Exchange converts to and from this enum by name.
    /// Renaming a member changes which selected messages reach the device.
    /// </summary>
    private enum InitiativeOutputMessage
    {
        SELF_DIAGNOSTIC_LOG_EVENT,
        VOLTAGE_INTERRUPTION,
        NETWORK_QUALITY_PARAMETERS_LOG_EVENT,
        MAGNETIC_FIELD_EFFECT,
        TERMINAL_COVER_OPEN,
        CASE_OPEN,
        ACTIVE_POWER_LIMIT_EXCEED,
        RELAY_OPERATION_AT_MAXIMUM_CURRENT,
        RELAY_OPERATION_AT_MAGNETIC_FIELD,
        RELAY_OPERATION_AT_MAXIMUM_VOLTAGE,
        RELAY_OPERATION_BY_CURRENT_IMBALANCE,
        RELAY_OPERATION_AT_TEMPERATURE_EXCEEDED,
        CHANGE_STATE_DIGITAL_INPUTS,
        THE_PROGRAMMING_LOG_EVENT,
        CURRENT_IMBALANCE_LIMIT_EXCEED,
        RELAY_OPERATION_BY_EVENT_MATRIX,
        RELAY_TO_CLOSED_STATE,
        VOLTAGE_INTERRUPTION_MORE_10_HOURS
    }
}

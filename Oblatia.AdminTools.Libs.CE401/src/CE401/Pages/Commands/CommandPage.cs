/*
 * Runs meter commands from a page of command parameters. The constructor puts the registration
 * command in a read-only group and the five other commands in an editable group, and stores each
 * one in a field. Exchange finds those fields by reflection. For each parameter in the
 * PROFILE_READ state it builds an optional argument from the user's selection and calls
 * context.Session.Invoke. It takes the function name from the class's HES_FUNC_NAME attribute, or
 * uses a fixed name for registration. Each result goes into ExecState, and the first failing call
 * ends the exchange.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.Commands;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Oblatia.AdminTools.Libs.CE401.Pages.Commands
{

    [AtLibraryKey("AT_COMMANDS_PAGE")]
    [AtNode("AT_LIB_NODE_COMMANDS", NodesTypes.PAGE)]
    public class CommandPage : Page
    {
        /// <summary>
        /// Within this page it is used only for error logging in Exchange.
        /// </summary>
        private Runtime _runtime;

        /// <summary>
        /// Exchange finds the commands only through private instance fields of a Parameter type, so
        /// a new command must also be stored in one.
        /// </summary>
        private readonly Parameter _COMMAND_VIOLATION_COUNER_RESET;
        private readonly Parameter _COMMAND_CURRENT_CAPTURE;
        private readonly Parameter _COMMAND_CLEARING_MAGNETIC_FIELD;
        private readonly Parameter _COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES;
        private readonly Parameter _COMMAND_CRIMP_ELECTRONIC_SEALS;
        private readonly Parameter _COMMAND_MEASURING_MODULES_REGISTRATION;

        /// <summary>
        /// Each Parameter argument carries an AtLibraryKey equal to the key on its parameter class,
        /// e.g. AT_COMMAND_CURRENT_CAPTURE on CommandCurrentCaptureParameter.
        /// </summary>
        public CommandPage(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer,
                          [AtLibraryKey("AT_COMMAND_VIOLATION_COUNER_RESET")] Parameter COMMAND_VIOLATION_COUNER_RESET,
                          [AtLibraryKey("AT_COMMAND_CURRENT_CAPTURE")] Parameter COMMAND_CURRENT_CAPTURE,
                          [AtLibraryKey("AT_COMMAND_CLEARING_MAGNETIC_FIELD")] Parameter COMMAND_CLEARING_MAGNETIC_FIELD,
                          [AtLibraryKey("AT_COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES")] Parameter COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES,
                          [AtLibraryKey("AT_COMMAND_CRIMP_ELECTRONIC_SEALS")] Parameter COMMAND_CRIMP_ELECTRONIC_SEALS,
                          [AtLibraryKey("AT_COMMAND_MEASURING_MODULES_REGISTRATION")] Parameter COMMAND_MEASURING_MODULES_REGISTRATION
            )
        {
            Editable = false;

            Groups = new ObservableCollection<Group>
            {
                new Group()
                {
                    // The second group's two ParValueCaptions label the two ParValues each
                    // CommandsOtherParameter holds: the command name and the selection.
                    Caption = localizer["COMMAND_MEASURING_MODULES_REGISTRATION"],
                    Editable = false,
                    Visible = true,
                    ShowTable = true,
                    Parameters = new ObservableCollection<Parameter>()
                    {
                        COMMAND_MEASURING_MODULES_REGISTRATION
                    },
                },
                new Group()
                {
                    Caption = localizer["COMMANDS_OTHER"],
                    Editable = true,
                    Visible = true,
                    ShowTable = true,
                    Parameters = new ObservableCollection<Parameter>()
                    {
                        COMMAND_VIOLATION_COUNER_RESET,
                        COMMAND_CURRENT_CAPTURE,
                        COMMAND_CLEARING_MAGNETIC_FIELD,
                        COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES,
                        COMMAND_CRIMP_ELECTRONIC_SEALS
                    },
                    ParValueCaptions = new List<string>{
                        localizer["COMMAND_OTHER_TYPE"],
                        localizer["COMMAND_OTHER_PARAMETERS"]
                    }
                }
            };

            _runtime = runtime;
            _COMMAND_VIOLATION_COUNER_RESET = COMMAND_VIOLATION_COUNER_RESET;
            _COMMAND_CURRENT_CAPTURE = COMMAND_CURRENT_CAPTURE;
            _COMMAND_CLEARING_MAGNETIC_FIELD = COMMAND_CLEARING_MAGNETIC_FIELD;
            _COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES = COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES;
            _COMMAND_CRIMP_ELECTRONIC_SEALS = COMMAND_CRIMP_ELECTRONIC_SEALS;
            _COMMAND_MEASURING_MODULES_REGISTRATION = COMMAND_MEASURING_MODULES_REGISTRATION;
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Takes every non-public instance field assignable to Parameter. Reflection does not
            // guarantee field order, so commands need not run in declaration order.
            var fields = this.GetType()
                             .GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                             .Where(x => x.FieldType.IsAssignableTo(typeof(Parameter)));

            foreach (var fi in fields)
            {
                if (fi.GetValue(this) is Parameter parameter)
                {
                    // Parameters in any other state are skipped, and their ExecState is not
                    // changed.
                    if (parameter.State == ParStates.PROFILE_READ)
                    {
                        object funcParameter = null;
                        Parameter para = fi.GetValue(this) as Parameter;
                        ArgumentNullException.ThrowIfNull(para, nameof(para));

                        if (parameter is CommandsOtherParameter other)
                        {
                            // Reads HES_FUNC_NAME from the concrete class, e.g.
                            // FUNC_VIOLATION_COUNTERS_RESET for
                            // CommandViolationCounterResetParameter. If the attribute or its value
                            // is missing, the parameter is skipped silently with ExecState
                            // unchanged.
                            var metafuncName = para.GetType().GetCustomAttributes<AtMetaAttribute<string>>().FirstOrDefault(x => x.Key == "HES_FUNC_NAME");
                            if (metafuncName == null || metafuncName.Value == null) continue;

                            var funcName = metafuncName.Value;

                            // Получаем выбранные значения и преобразуем их в массив
                            var selectedCommands = other.Values[1]?.Value as object[];

                            // These strings must match the ones CommandsOtherParameter uses to
                            // pick its editor. Other types, such as COMMAND_CURRENT_CAPTURE, fall
                            // to default and are sent with no argument.
                            switch (other.CommandType)
                            {
                                case "COMMAND_VIOLATION_COUNER_RESET":
                                    // Keeps entries whose string form parses as ViolationCounter
                                    // and casts them. If Values[1].Value is not an object array,
                                    // the result is an empty array.
                                    var vc = selectedCommands?.Where(s => Enum.TryParse(s.ToString(), out ViolationCounter _))
                                                            .Select(s => (ViolationCounter)s)
                                                            .ToArray()
                                                            ?? [];
                                    // With nothing selected the command is not sent:
                                    // Log_NeedToSelectValues is logged with the command type,
                                    // ExecState becomes BAD and the loop moves on without
                                    // throwing.
                                    if (!vc.Any())
                                    {
                                        _runtime.LogError(string.Format(Main.GetString(Resources.Log_NeedToSelectValues), Main.GetString(other.CommandType)));
                                        para.ExecState = ParExecStates.BAD;
                                        continue;
                                    }

                                    funcParameter = new ViolationCountersDTO(vc);
                                    break;

                                case "COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES":
                                    // Keeps entries whose string form parses as the private
                                    // InitiativeOutputMessage enum below.
                                    var inner = selectedCommands?.Where(s => Enum.TryParse(s.ToString(), out InitiativeOutputMessage _))
                                                                            .Select(s => (InitiativeOutputMessage)s)
                                                                            .ToArray();
                                    // Maps each message to InitiativeOutputCurrentState by member
                                    // name, so CASE_OPEN becomes the member of that name. Names
                                    // with no match are dropped, and a null selection gives an
                                    // empty array.
                                    var im = inner?.Where(s => Enum.TryParse<InitiativeOutputCurrentState>(s.ToString(), out var _))
                                                   .Select(s =>  Enum.Parse<InitiativeOutputCurrentState>(s.ToString())).ToArray() ?? [];

                                    // Empty selection is handled as in the violation counter case.
                                    if (!im.Any())
                                    {
                                        _runtime.LogError(string.Format(Main.GetString(Resources.Log_NeedToSelectValues), Main.GetString(other.CommandType)));
                                        para.ExecState = ParExecStates.BAD;
                                        continue;
                                    }

                                    // Формируем параметр
                                    funcParameter = new InitiativeOutputMessagesDTO(im);
                                    break;

                                default:
                                    break;
                            }

                            try
                            {
                                // A null funcParameter selects the Invoke overload without an
                                // argument.
                                if (funcParameter == null) await context.Session.Invoke(funcName, cancellationToken);
                                else await context.Session.Invoke(funcName, funcParameter, cancellationToken);

                                para.ExecState = ParExecStates.GOOD;
                            }
                            catch (Exception e)
                            {
                                // The parameter is marked BAD and the error is logged with its
                                // caption, then rethrown. Fields not yet visited are therefore not
                                // run in this exchange.
                                para.ExecState = ParExecStates.BAD;
                                _runtime.LogError(string.Format(Main.GetString(Resources.Log_CommandError), parameter.Caption, e.Message));
                                throw;
                            }
                            finally
                            {
                                funcParameter = null;
                            }
                        }
                        else if (parameter is CommandsRegistrationParameter registration)
                        {
                            // The registration class has no HES_FUNC_NAME attribute, so the name
                            // is fixed here.
                            var funcName = "FUNC_MEASURING_MODULES_REGISTRATION";

                            try
                            {
                                // funcParameter is still null from its initialization, so this
                                // branch always invokes without an argument.
                                if (funcParameter == null) await context.Session.Invoke(funcName, cancellationToken);
                                else await context.Session.Invoke(funcName, funcParameter, cancellationToken);

                                para.ExecState = ParExecStates.GOOD;

                            }
                            catch (Exception e)
                            {
                                para.ExecState = ParExecStates.BAD;
                                _runtime.LogError(string.Format(Main.GetString(Resources.Log_CommandError), parameter.Caption, e.Message));
                                throw;
                            }
                            finally
                            {
                                funcParameter = null;
                            }
                        }
                        else
                        {
                            // Any other Parameter type in the PROFILE_READ state aborts the
                            // exchange.
                            throw new ArgumentException();
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Its nine members, 0 to 8, follow the order of the nine initiative message items that
        /// CommandsOtherParameter puts in its list box. Exchange uses only their names, to match
        /// InitiativeOutputCurrentState members.
        /// </summary>
        private enum InitiativeOutputMessage
        {
            SELF_DIAGNOSTIC_LOG_EVENT = 0,
            VOLTAGE_INTERRUPTION = 1,
            NETWORK_QUALITY_PARAMETERS_LOG_EVENT = 2,
            MAGNETIC_FIELD_EFFECT = 3,
            TERMINAL_COVER_OPEN = 4,
            CASE_OPEN = 5,
            ACTIVE_POWER_LIMIT_EXCEED = 6,
            THE_PROGRAMMING_LOG_EVENT = 7,
            VOLTAGE_INTERRUPTION_MORE_10_HOURS = 8
        };
    }
}

/*
 * Groups the miscellaneous meter commands into one editable table and, on an execute action, sends
 * each flagged command to the device. The constructor takes command parameters that are already
 * built, adds the tilt sensor reset only for CE210 or CE310 versions, attaches every row to this
 * group and, for SMPM v1, hides all rows but the first. Handle maps each flagged row to a device
 * function name from its state key, builds a DTO argument for the two commands that take a
 * selection, and invokes the function. Results go into each row's ExecState; a device error marks
 * the row and is rethrown, so the remaining rows are not run.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.Commands;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other;

public class OtherParametersGroup : GroupEx
{
    private readonly Runtime _runtime;
    private readonly DeviceVersion _version;
    private readonly ICEStringLocalizer _localizer;

    public OtherParametersGroup(Runtime runtime, DeviceVersion version,
        ICEStringLocalizer localizer,
        CommandViolationCounterResetParameter commandViolationCounterResetParameter,
        CommandCurrentCaptureParameter commandCurrentCaptureParameter,
        CommandClearMagneticFieldParameter commandClearMagneticFieldParameter,
        CommandResetInitiativeMessagesParameter commandResetInitiativeMessagesParameter,
        CommandCrimpElectronicSealsParameter commandCrimpElectronicSealsParameter,
        CommandDelayedCrimpElectronicSealsParameter commandDelayedCrimpElectronicSealsParameter,
        CommandResetSavingsBlockParameter commandResetSavingsBlockParameter,
        CommandRegisterMonitorEventsResetParameter commandRegisterMonitorEventsResetParameter,
        CommandTiltSensorAngelLimitResetParameter commandTiltSensorAngelLimitResetParameter)
    {
        _runtime = runtime;
        _version = version;
        _localizer = localizer;
        Caption = localizer["COMMANDS_OTHER"];
        ParameterCaptionColumnName = localizer["COMMAND_OTHER_TYPE"];
        // There is a single value column, so each row's input is read from Values[0] in Handle.
        ParValueCaptions = [localizer["COMMAND_OTHER_PARAMETERS"]];
        ShowTable = true;
        Visible = true;
        Editable = true;
        Parameters = new ObservableCollection<Parameter>
        {
            commandViolationCounterResetParameter,
            commandCurrentCaptureParameter,
            commandClearMagneticFieldParameter,
            commandResetInitiativeMessagesParameter,
            commandCrimpElectronicSealsParameter,
            commandDelayedCrimpElectronicSealsParameter,
            commandResetSavingsBlockParameter,
            commandRegisterMonitorEventsResetParameter
        };
        // A substring match on the version symbol decides whether the tilt sensor reset row is
        // offered.
        if (version.Symbol.Contains("CE210") || version.Symbol.Contains("CE310"))
            Parameters.Add(commandTiltSensorAngelLimitResetParameter);

        // Every row needs GroupObj set to this group. This runs after the optional add, so the
        // tilt sensor row is included.
        foreach (var parameter in Parameters)
        {
            parameter.GroupObj = this;
        }

        if (version.Symbol.Contains("SMPM v1"))
        {
            // Starting at index 1 hides every row except the first, the violation counter reset;
            // with eight rows, seven are hidden.
            for (var i = 1; i < Parameters.Count; i++)
                Parameters[i].Visible = false;
        }
    }

    /// <summary>
    /// Выполнить Execute всех команд, по итогом обработки состояние параметра проставляется в Parameter.ExecState - у которого выставлены флаги для выполнения
    /// </summary>
    /// <param name="context"> Контекст выполнения команды, содержит <see cref="DeviceActionType"/> для понимания типа действия </param>
    /// <param name="cancellationToken">Может быть отменено, тогда операция прервется в состоянии <see cref="ParameterState.Initial"/></param>
    public async override Task Handle(PageExchangeContext context,
        CancellationToken cancellationToken)
    {
        if (context.DeviceActionType != DeviceActionType.Execute)
        {
            return;
        }


        // Only CommonParameter rows are considered; other Parameter types in the collection are
        // skipped.
        foreach (var para in Parameters.OfType<CommonParameter>())
        {
            if (para is CommonParameter { State: ParameterState.Execute } p)
            {
                string funcName;
                object funcParameter = null;
                if (p is CommandsOtherParameter parameter &&
                    (Parameter)parameter != null)
                {
                    // The row's state key is used directly as the device function name. A row
                    // without a key is skipped and its ExecState is left unchanged.
                    string key = para.GetStateKey();
                    if (key == null)
                        continue;
                    funcName = key;
                    object[] par = null;
                    // The selected values are expected as an object array in the first value.
                    // Anything else leaves par null, which the selection commands below treat as
                    // an empty selection.
                    if (parameter.Values[0] != null) par = parameter.Values[0].Value as object[];
                    switch (parameter.CommandType)
                    {
                        case "COMMAND_VIOLATION_COUNER_RESET":
                            // Keeps entries whose text parses as a ViolationCounter name and
                            // unboxes each one to the enum. A null or fully filtered selection
                            // gives an empty array.
                            var tst = par?.Where(s => Enum.TryParse(s.ToString(), out ViolationCounter a))
                                .Select(s => (ViolationCounter)s).ToArray() ?? [];

                            // An empty selection is not sent: a warning naming the command is
                            // logged and the row is marked Failure.
                            if (!tst.Any())
                            {
                                _runtime.LogWarning(
                                    string.Format(_localizer["Log_NeedToSelectValues"],
                                        _localizer[parameter.CommandType]));
                                p.ExecState = ParameterExecutionState.Failure;
                                continue;
                            }

                            funcParameter = new ViolationCountersDTO(tst);
                            break;
                        case "COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES":
                            // Entries must be ParameterItem objects. Null items and symbols that
                            // are not InitiativeOutputCurrentState names are dropped, and the rest
                            // are parsed by their symbol.
                            var mes = par?.Cast<ParameterItem>()
                                .Where(s => s != null &&
                                            Enum.TryParse(s.Symbol, out InitiativeOutputCurrentState a))
                                .Select(s => Enum.Parse<InitiativeOutputCurrentState>(s.Symbol)).ToArray() ??
                                [];

                            if (!mes.Any())
                            {
                                _runtime.LogWarning(
                                    string.Format(_localizer["Log_NeedToSelectValues"],
                                        _localizer[parameter.CommandType]));
                                p.ExecState = ParameterExecutionState.Failure;
                                continue;
                            }

                            funcParameter = new InitiativeOutputMessagesDTO(mes);
                            break;
                        // These commands take no argument, so funcParameter stays null and the
                        // Invoke overload without an argument is used.
                        case "COMMAND_CRIMP_ELECTRONIC_SEALS":
                        case "COMMAND_CURRENT_CAPTURE":
                        case "COMMAND_CLEARING_MAGNETIC_FIELD":
                        case "COMMAND_DELAYED_CRIMP_ELECTRONIC_SEALS":
                        case "COMMAND_RESET_SAVINGS_BLOCK":
                        case "COMMAND_REGISTER_MONITOR_EVENTS_RESET":
                        case "COMMAND_TILT_SENSOR_ANGEL_LIMIT_RESET":
                            break;
                        // An unknown command type throws out of Handle, so rows after it are not
                        // executed.
                        default: throw new ArgumentException();
                    }

                    try
                    {
                        if (funcParameter == null)
                        {
                            await context.Session.Invoke(funcName, cancellationToken);
                        }
                        else
                        {
                            await context.Session.Invoke(funcName, funcParameter, cancellationToken);
                        }

                        p.ExecState = ParameterExecutionState.Success;
                    }
                    catch (OperationCanceledException) // отмена операции - установим начальное состояние
                    {
                        // Cancellation is rethrown without changing ExecState.
                        throw;
                    }
                    catch (
                        Exception) // нужно выставить статус ошибки (покажем по какой команде ошибка) Before По каждой процедуре присвоить статус и throw если критическая ошибка
                    {
                        // Any other failure marks this row as Failure and is rethrown, so later
                        // flagged rows are not run.
                        p.ExecState = ParameterExecutionState.Failure;
                        throw;
                    }

                    continue;
                }

                // Reached only for a flagged CommonParameter that is not a CommandsOtherParameter.
                throw new ArgumentException($"Тип команды {p.GetType()} не поддерживается");
            }
        }
    }
}

/*
 * Shows direct control rows for the load relay and three signal relays and, on an execute action,
 * sends the chosen relay command to the device. For each flagged row, both the device function
 * name and its argument come from AtMeta attributes on the row's type. The HES_STATE_KEY entry
 * gives the argument, and the entry keyed by the selected value gives the function. Load relay
 * commands are preceded by a hardware switch position check and followed by a three second pause;
 * signal relays are sent directly. Each outcome goes to the row's ExecState, and a device error
 * marks the row and is rethrown.
 */
using System.Collections.ObjectModel;
using System.Reflection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.RelayAndTelemetry;

public class RelayAndTelemetryParametersGroup : GroupEx
{
    private readonly Runtime _runtime;
    private readonly DeviceVersion _version;
    private readonly ICEStringLocalizer _localizer;

    public RelayAndTelemetryParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer,
        DirectLoadRelayControlParameter directLoadRelayControlParameter,
        DirectSignal1RelayControlParameter directSignal1RelayControlParameter,
        DirectSignal2RelayControlParameter directSignal2RelayControlParameter,
        DirectSignal3RelayControlParameter directSignal3RelayControlParameter)
    {
        _runtime = runtime;
        _version = version;
        _localizer = localizer;
        Caption = localizer["RELAY_DIRECT_CONTROL"];
        ParameterCaptionColumnName = _localizer["RELAY_TYPE"];
        ParValueCaptions = [_localizer["RELAY_COMMAND_TYPE"]];
        ShowTable = true;
        Visible = true;
        Editable = true;
        Parameters = new ObservableCollection<Parameter>
        {
            directLoadRelayControlParameter,
            directSignal1RelayControlParameter,
            directSignal2RelayControlParameter, 
            directSignal3RelayControlParameter
        };
        // Each row is tied back to this group through GroupObj.
        foreach (var parameter in Parameters)
        {
            parameter.GroupObj = this;
        }
    }

    /// <summary>
    /// Выполнить Execute всех команд, по итогом обработки состояние параметра проставляется в Parameter.ExecState - у которого выставлены флаги для выполнения
    /// </summary>
    /// <param name="context"> Контекст выполнения команды, содержит <see cref="DeviceActionType"/> для понимания типа действия </param>
    /// <param name="cancellationToken">Может быть отменено, тогда операция прервется в состоянии <see cref="ParameterState.Initial"/></param>
    public async override Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
        if (context.DeviceActionType != DeviceActionType.Execute)
        {
            return;
        }

        foreach (var parameter in Parameters)
        {
            if (parameter.State != ParameterState.Execute) continue;
            object funcParameter = null;
            // The HES_STATE_KEY metadata value is passed to the device function as its argument;
            // without it, funcParameter stays null.
            var attribute = parameter.GetType().GetCustomAttributes<AtMetaAttribute<string>>()
                .FirstOrDefault(x => x.Key == "HES_STATE_KEY");
            if (attribute != null && attribute.Value != null)
            {
                funcParameter = attribute.Value;
            }

            // All string metadata of the row's type, searched below by the selected value.
            var metas = parameter.GetType().GetCustomAttributes<AtMetaAttribute<string>>();
            // A row with no selected value gets a warning with its caption and is marked Failure
            // without contacting the device.
            if (parameter.Values?[0]?.Value == null)
            {
                _runtime.LogWarning(string.Format(_localizer["Log_NeedToSelectValues"], parameter.Caption));
                parameter.ExecState = ParameterExecutionState.Failure;
                continue;
            }

            if (parameter is DirectRelayControlParameter con && con is not null)
            {
                var funcMeta = metas.FirstOrDefault(x => x.Key == con.Values[0]?.Value?.ToString()); // значение релле связанное с именем функции, Open, Close, Auto
                // A missing function mapping, or a missing HES_STATE_KEY value just below, returns
                // from Handle itself, so this row and all later rows are left unprocessed.
                if (funcMeta == null || funcMeta.Value == null)
                {
                    return;
                }

                if (funcParameter == null)
                {
                    return;
                }

                string funcName = funcMeta.Value;

                try
                {
                    // A load relay command runs the switch position check first. After success it
                    // logs a wait message and pauses 3000 ms, and that pause can be cancelled.
                    if (parameter is DirectLoadRelayControlParameter)
                    {
                        await CheckRelayPosition(context, cancellationToken);
                        await context.Session.Invoke(funcName, funcParameter); // Общее обращение к сессии екземпляра объекта
                        parameter.ExecState = ParameterExecutionState.Success;
                        _runtime.LogInfo(_localizer["Log_WaitAfterRelayCommand"]);
                        await Task.Delay(3000, cancellationToken);
                    }
                    else
                    {
                        await context.Session.Invoke(funcName, funcParameter); // Общее обращение к сессии екземпляра объекта
                        parameter.ExecState = ParameterExecutionState.Success;
                    }
                }
                catch (CommandCantBeExecutedException e)
                {
                    // A device refusal is marked ExecuteProcessErr when execution may continue and
                    // Failure otherwise, then rethrown.
                    parameter.ExecState = e.CanContinueExecute
                        ? ParameterExecutionState.ExecuteProcessErr
                        : ParameterExecutionState.Failure;
                    throw;
                }
                catch (OperationCanceledException) // отмена операции - установим начальное состояние
                {
                    throw;
                }
                catch (Exception) // нужно выставить статус ошибки (покажем по какой команде ошибка) Before По каждой процедуре присвоить статус и throw если критическая ошибка
                {
                    parameter.ExecState = ParameterExecutionState.Failure;
                    throw;
                }
            }
            else
            {
                throw new ArgumentException($"Тип команды {parameter.GetType()} не поддерживается");
            }
        }
    }

    /// <summary>
    /// Returns true only when the hardware switch position reads SwiRelOff. A read or parse failure
    /// is swallowed and leaves the position unknown, which returns false with no warning. Any other
    /// known position logs a warning and raises an error-level notification.
    /// </summary>
    private async Task<bool> CheckRelayPosition(PageExchangeContext context, CancellationToken cancellation)
    {
        SwitchPositionRelay? switchRelayPosition = null;
        try
        {
            // The state text must match a SwitchPositionRelay member name to be parsed.
            if (Enum.TryParse(
                    await context.Session.ReadState("ST_DIO_HW_SWITCH_POSITION_RELAY", cancellation),
                    out SwitchPositionRelay value))
            {
                switchRelayPosition = value;
            }
        }
        catch
        {
            
        }

        if (switchRelayPosition is not null && switchRelayPosition is not SwitchPositionRelay.SwiRelOff)
        {
            var mes = _localizer["Log_RelayControlUnavailableReasoSwitchMode"];
            _runtime.LogWarning(mes);
            _runtime.Notify(new SimpleNotification(() => mes, CeLogLevel.Error));
        }

        return switchRelayPosition is not null && switchRelayPosition is SwitchPositionRelay.SwiRelOff;
    }
}

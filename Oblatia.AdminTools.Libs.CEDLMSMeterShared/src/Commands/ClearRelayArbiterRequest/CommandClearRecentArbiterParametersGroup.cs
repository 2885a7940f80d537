/*
 * Builds a read-only table with one row per relay type. On an execute action it asks the device to
 * reset the arbitrator for each row the user flagged. The constructor encodes each relay type into
 * the row symbol, and Handle strips the shared prefix off again and parses the rest into
 * RelayType, which becomes the argument of the reset function. Rows are processed in order and
 * each outcome is written to the row's ExecState. A device error is rethrown after the row is
 * marked, so rows after it are left untouched.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.ClearRelayArbiterRequest;

public class CommandClearRecentArbiterParametersGroup : GroupEx
{
    private readonly Runtime _runtime;
    private readonly DeviceVersion _version;
    private readonly ICEStringLocalizer _localizer;
    /// <summary>
    /// Prefix of every row symbol and localization key. Handle depends on the exact
    /// "{_symbol}_{name}" form built in the constructor to recover the relay type.
    /// </summary>
    private readonly string _symbol = "COMMAND_CLEAR_RECENT_ARBITER_REQUESTS";
    /// <summary>
    /// Device function invoked once per flagged row, with the parsed RelayType as its argument.
    /// </summary>
    private readonly string _funcSymbol = "FUNC_RESET_ARBITRATOR";

    public CommandClearRecentArbiterParametersGroup(Runtime runtime, DeviceVersion version,
        ICEStringLocalizer localizer)
    {
        _runtime = runtime;
        _version = version;
        _localizer = localizer;
        Caption = localizer[_symbol];
        Tags = new ObservableCollection<Tag>();
        ParameterCaptionColumnName = _localizer["RELAY_TYPE"];
        ShowTable = true;
        Visible = true;
        // Distinct collapses enum members that share a numeric value, so each distinct value
        // yields one row. For a member named X, the row symbol becomes
        // COMMAND_CLEAR_RECENT_ARBITER_REQUESTS_X and the tag is looked up as ST_ARBITRATOR_X.
        foreach (var par in Enum.GetValues<RelayType>().Distinct())
        {
            var symbol = $"{_symbol}_{par}";
            var tag = CommonMethods.GetTagObis("ST_ARBITRATOR_" + par.ToString().ToUpper());
            Parameters.Add(new Parameter
            {
                Symbol = symbol,
                GroupObj = this,
                Editable = false,
                ParameterAccessLevel = ParameterAccessLevel.Read,
                Tags = new ObservableCollection<Tag> { tag },
                Caption = localizer[symbol]
            });
            // The group's own tag list mirrors the per-row tags in the same order.
            Tags.Add(tag);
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
            // Removing the prefix leaves the enum member name, e.g.
            // COMMAND_CLEAR_RECENT_ARBITER_REQUESTS_X becomes X.
            var type = parameter.Symbol.Replace(_symbol + "_", "");
            if (type == null) continue;
            // A name that does not parse is logged, recorded through
            // SetExecutionResultState(false), and skipped without contacting the device.
            if (!Enum.TryParse(type, out RelayType relayType))
            {
                _runtime.LogError("Log_ParameterNotSupported: " + parameter.Caption);
                parameter.SetExecutionResultState(false);
                continue;
            }

            try
            {
                await context.Session.Invoke(_funcSymbol, relayType, cancellationToken);
                parameter.ExecState = ParameterExecutionState.Success;
            }
            catch (CommandCantBeExecutedException e)
            {
                // A device refusal is marked ExecuteProcessErr when the exception says execution
                // may continue, and Failure otherwise. Either way it is rethrown, which ends the
                // loop over the remaining rows.
                parameter.ExecState = e.CanContinueExecute
                    ? ParameterExecutionState.ExecuteProcessErr
                    : ParameterExecutionState.Failure;
                throw;
            }
            catch (OperationCanceledException) // отмена операции - установим начальное состояние
            {
                // Cancellation is rethrown without changing ExecState.
                throw;
            }
            catch (Exception) // нужно выставить статус ошибки (покажем по какой команде ошибка) Before По каждой процедуре присвоить статус и throw если критическая ошибка
            {
                parameter.ExecState = ParameterExecutionState.Failure;
                throw;
            }
        }
    }
}

/*
 * Presents the device's logging settings, two checkboxes and an off date-time, and moves their
 * values to or from the device. Exchange walks the group in order and, for each ticked parameter,
 * passes a write/read command pair to a helper. The helper picks one command by DeviceActionType
 * and calls it by name through the session. The answer is written back into the same Parameter
 * objects the fields hold. ExecuteAsync records the outcome on every parameter of the group,
 * ExecuteAsyncParam only on the one passed.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.GeneralParameters;

public class LoggingGroup : GroupWrapperBase
{
    private Parameter? _gatewayNero3Parameter { get; set; }
    private Parameter? _firmwareExchangeParameter { get; set; }
    private Parameter? _dateTimeOffParameter { get; set; }

    public LoggingGroup(Hes.Exchanger.Core.Abstractions.Runtime runtime)
    {
        _runtime = runtime;

        // Each field is assigned inside the initializer and that same value is added to the list,
        // so the field and the list entry are one object; list order is the order in which
        // Exchange handles them.
        var g = new Group
        {
            Caption = Main.GetString(nameof(LoggingGroup)),
            Symbol = "ConfigurationPage_LoggingGroup",
            Parameters = new ObservableCollection<Parameter>
            {
                (Parameter)(_gatewayNero3Parameter =
                    new ReadWriteRelationParameter(
                        "CEAR_LOGGING_PARAMETERS_NERO_3",
                        nameof(LoggingGroup),
                        Editor.CreateCheckbox(),
                        null)),
                (Parameter)(_firmwareExchangeParameter =
                    new ReadWriteRelationParameter(
                        "CEAR_LOGGING_PARAMETERS_EXCHANGE",
                        nameof(LoggingGroup),
                        Editor.CreateCheckbox(),
                        null)),
                (Parameter)(_dateTimeOffParameter =
                    new ReadWriteParameter(
                        "CEAR_LOGGING_PARAMETERS_DATETIME_OFF",
                        Editor.CreateCommonDateTimeSelector()))
            }
        };

        group = g;
    }

    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        foreach (var parameter in group.Parameters)
        {
            // Only the ticked parameters are exchanged. Any other state skips the parameter, and
            // its value stays as it was.
            if (parameter.State != ParameterState.Checked)
                continue;

            // An exception from one exchange ends the loop, so a failure on NERO_3 leaves a ticked
            // DATETIME_OFF unprocessed.
            switch (parameter.Symbol)
            {
                case "CEAR_LOGGING_PARAMETERS_NERO_3":
                    // Both checkboxes share one LoggingSettings model, so this case exchanges and
                    // refreshes both of them; a null answer sets both values to null.
                    var modelSettings = await LoggingParametersExchange(
                        new[] { "WriteLoggingParameters", "ReadLoggingParameters" },
                        parameter,
                        context,
                        ct);
                    _gatewayNero3Parameter?.Values[0].Value = modelSettings?.Nero3Router;
                    _firmwareExchangeParameter?.Values[0].Value = modelSettings?.UpperLevelExchange;
                    break;
                case "CEAR_LOGGING_PARAMETERS_DATETIME_OFF":
                    var offDateTime = await LoggingOffDateTImeExchange(
                        new[] { "WriteLoggingOffDateTime", "ReadLoggingOffDateTime" },
                        parameter,
                        context,
                        ct);
                    // The device time is treated as UTC and shown in local time: at UTC+3, a
                    // returned 09:00 whose Kind is Utc or Unspecified becomes 12:00.
                    _dateTimeOffParameter?.Values[0].Value = offDateTime.ToLocalTime();
                    break;
            }
        }
    }

    /// <summary>
    /// commands[0] is the write command and commands[1] the read one; the token is the last
    /// argument in both branches.
    /// </summary>
    private async Task<Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.LoggingSettings?>
        LoggingParametersExchange(
            string[] commands,
            Parameter tableParameter,
            PageExchangeContext context,
            CancellationToken ct)
    {
        string command;
        object[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            // Convert.ToBoolean turns a null value into false, so an unset checkbox is written as
            // off.
            var settings = new Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.LoggingSettings
            {
                Nero3Router = Convert.ToBoolean(_gatewayNero3Parameter?.Values[0].Value),
                UpperLevelExchange = Convert.ToBoolean(_firmwareExchangeParameter?.Values[0].Value)
            };

            command = commands[0];
            args = [settings, ct];
        }
        else
        {
            command = commands[1];
            args = [ct];
        }

        return
            await ExecuteAsync<Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.LoggingSettings>(
                context,
                command,
                args);
    }

    private async Task<DateTime> LoggingOffDateTImeExchange(
        string[] commands,
        Parameter tableParameter,
        PageExchangeContext context,
        CancellationToken ct)
    {
        string command;
        object[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            // A null value becomes DateTime.MinValue; a Local or Unspecified time is shifted to
            // UTC, the reverse of the ToLocalTime in Exchange.
            var offDateTime = Convert.ToDateTime(_dateTimeOffParameter?.Values[0].Value).ToUniversalTime();

            command = commands[0];
            args = [offDateTime, ct];
        }
        else
        {
            command = commands[1];
            args = [ct];
        }

        return await ExecuteAsyncParam<DateTime>(
                tableParameter,
                context,
                command,
                args);
    }

    /// <summary>
    /// Awaits the Task&lt;T&gt; returned by the named session method and marks every parameter of
    /// the group, not just one, with the outcome.
    /// </summary>
    private async Task<T> ExecuteAsync<T>(PageExchangeContext context, string method, object[] args)
    {
        try
        {
            var result = await context.Session.Invoke<Task<T>>(method, args);

            foreach (var parameter in group.Parameters)
                parameter.ExecState = ParameterExecutionState.None;

            return result;
        }
        catch (TimeoutException)
        {
            // The message tells a silent device (channel connected) from a missing connection;
            // this catch runs before the general one, so ExecState stays unchanged on a timeout.
            throw new TimeoutException(
                context.Session.Channel?.ConnectionState == ConnectionStates.Connected
                    ? Main.GetString("Error_DeviceNotResponding")
                    : Main.GetString("Error_ConnectionNotEstablished"));
        }
        catch (Exception ex)
        {
            foreach (var parameter in group.Parameters)
                parameter.ExecState = ParameterExecutionState.Error;

            // When an inner exception is present, it is rethrown instead of its wrapper.
            throw ex.InnerException ?? ex;
        }
    }

    /// <summary>
    /// Same flow as ExecuteAsync, but only the given parameter's ExecState changes.
    /// </summary>
    private static async Task<T> ExecuteAsyncParam<T>(
        Parameter parameter,
        PageExchangeContext context,
        string method,
        object[] args)
    {
        try
        {
            var result = await context.Session.Invoke<Task<T>>(method, args);

            parameter.ExecState = ParameterExecutionState.None;

            return result;
        }
        catch (TimeoutException)
        {
            throw new TimeoutException(
                context.Session.Channel?.ConnectionState == ConnectionStates.Connected
                    ? Main.GetString("Error_DeviceNotResponding")
                    : Main.GetString("Error_ConnectionNotEstablished"));
        }
        catch (Exception ex)
        {
            parameter.ExecState = ParameterExecutionState.Error;

            throw ex.InnerException ?? ex;
        }
    }
}

/*
 * Wraps the single registration parameter in a visible, editable table group and sends its command
 * to the device. On construction the group sets its captions and makes itself the parameter's
 * GroupObj. Handle runs only for a Get action, and only when the parameter is Modified and yields
 * a state key. It then invokes that key on the session and records the execution state on the
 * parameter.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.ModuleRegistration;

public class CommandsRegistrationParameterGroup : GroupEx
{
    private readonly Runtime _runtime;
    private readonly DeviceVersion _version;
    private readonly ICEStringLocalizer _localizer;
    private readonly CommandsRegistrationParameter _commandsRegistrationParameter;


    public CommandsRegistrationParameterGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer, CommandsRegistrationParameter commandsRegistrationParameter)
    {
        _runtime = runtime;
        _version = version;
        _localizer = localizer;
        Caption = localizer["COMMAND_MEASURING_MODULES_REGISTRATION"];
        ParameterCaptionColumnName = localizer["COMMAND_OTHER_TYPE"];
        ParValueCaptions = [localizer["COMMAND_OTHER_PARAMETERS"]];
        ShowTable = true;
        Visible = true;
        Editable = true;
        Parameters = new ObservableCollection<Parameter> { commandsRegistrationParameter };
        // Gives each parameter a back-reference to this group through GroupObj.
        foreach (var parameter in Parameters)
        {
            parameter.GroupObj = this;
        }

        _commandsRegistrationParameter = commandsRegistrationParameter;
    }

    public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
        if (context.DeviceActionType != DeviceActionType.Get)
        {
            return;
        }


        var vgc = _commandsRegistrationParameter;
        if (vgc.State != ParameterState.Modified)
        {
            return;
        }

        // If the extension yields no state key there is nothing to invoke, so the method returns
        // with ExecState left unchanged.
        var key = vgc.GetStateKey();
        if (key == null)
        {
            return;
        }

        try
        {
            // The cancellation token is passed as the single argument of the invoked command.
            await context.Session.Invoke(key, [cancellationToken]);
            vgc.ExecState = ParameterExecutionState.Executed;
        }
        catch (OperationCanceledException)
        {
            // Cancellation propagates without marking the parameter as failed and without logging.
            throw;
        }
        catch (Exception e)
        {
            // Any other failure marks the parameter Error and logs its caption with the exception
            // message. The rethrow still hands the exception to the caller.
            vgc.ExecState = ParameterExecutionState.Error;
            this._runtime.LogError(string.Format(_localizer["Log_CommandError"], vgc.Caption, e.Message));
            throw;
        }
    }
}

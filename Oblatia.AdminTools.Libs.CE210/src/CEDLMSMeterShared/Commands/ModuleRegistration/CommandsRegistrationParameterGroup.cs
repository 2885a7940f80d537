/*
 * Table group that holds the single modules-registration command and runs it when the page writes.
 * Handle acts only on a write pass when the parameter is EDITED and a state key can be obtained.
 * It then invokes that key on the session and records SUCCESS or ERROR in the parameter's
 * ExecState. A failure is also logged through the runtime and rethrown to the caller.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.ModuleRegistration;

public class CommandsRegistrationParameterGroup : GroupEx
{
    private readonly Runtime _runtime;
    private readonly DeviceVersion _version;
    private readonly ICEStringLocalizer _localizer;
    private readonly CommandsRegistrationParameter _commandsRegistrationParameter;

    public CommandsRegistrationParameterGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer,
        CommandsRegistrationParameter commandsRegistrationParameter)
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
        Parameters = new ObservableCollection<Parameter>
        {
            commandsRegistrationParameter
        };
        // Sets the back-reference from each parameter to its owning group.
        foreach (var parameter in Parameters)
        {
            parameter.GroupObj = this;
        }

        _commandsRegistrationParameter = commandsRegistrationParameter;
    }

    public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Reads and other action types leave the command untouched.
        if (context.DeviceActionType != DeviceActionType.Write)
        {
            return;
        }

        var para = _commandsRegistrationParameter;
        // Only a parameter the user has changed is sent.
        if (para.State != ParameterState.EDITED)
        {
            return;
        }

        // A null key means there is nothing to invoke, so the method returns without touching
        // ExecState.
        var key = para.GetStateKey();
        if (key == null)
        {
            return;
        }

        try
        {
            await context.Session.Invoke(key, cancellationToken);
            para.ExecState = ParameterExecutionState.SUCCESS;
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception e)
        {
            para.ExecState = ParameterExecutionState.ERROR;
            // Log_CommandError is a format string taking the parameter caption as {0} and the
            // exception message as {1}.
            _runtime.LogError(string.Format(_localizer["Log_CommandError"], para.Caption, e.Message));

            throw;
        }
    }
}

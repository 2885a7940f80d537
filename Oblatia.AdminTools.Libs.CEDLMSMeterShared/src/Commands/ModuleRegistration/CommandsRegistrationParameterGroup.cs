/*
 * Wraps a single CommandsRegistrationParameter in a table group and runs it during a page
 * exchange. Handle acts only on a write action, and only when the parameter's state is ToWrite. It
 * then invokes the session with the parameter's state key and records success or failure in the
 * parameter's execution state.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.ModuleRegistration
{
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

            // Each parameter is pointed back at this group through GroupObj.
            Parameters = new ObservableCollection<Parameter>() { commandsRegistrationParameter };
            foreach (var p in Parameters)
            {
                p.GroupObj = this;
            }

            _commandsRegistrationParameter = commandsRegistrationParameter;
        }

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            if (context.DeviceActionType != DeviceActionType.Write)
            {
                return;
            }

            var commandsRegistrationParameter = _commandsRegistrationParameter;

            if (commandsRegistrationParameter.State != ParameterState.ToWrite)
            {
                return;
            }

            var stateKey = commandsRegistrationParameter.GetStateKey();

            // A parameter without a state key is skipped silently: there is no invoke and no
            // change to ExecState.
            if (stateKey == null)
            {
                return;
            }

            try
            {
                await context.Session.Invoke(stateKey, cancellationToken);
                commandsRegistrationParameter.ExecState = ParameterExecutionState.Success;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                commandsRegistrationParameter.ExecState = ParameterExecutionState.Failed;
                // Log_CommandError is a format string that gets the parameter caption as {0} and
                // the error message as {1}. The exception is then rethrown to the caller.
                _runtime.LogError(string.Format(_localizer["Log_CommandError"], commandsRegistrationParameter.Caption, e.Message));
                throw;
            }
        }
    }
}

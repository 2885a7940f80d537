/*
 * Reads the load relay's current state into a non-editable table: its position, control state and
 * hardware switch position and, except on SMPM versions, its open counter and arbitrator last
 * result. Handle passes only read actions to Read. For each parameter, Read resolves a state key
 * for the load relay, asks the session for the value and routes the reply by parameter type. Some
 * errors are handed to SetExecutionResultState for the group's parameters and the loop goes on,
 * while others mark one parameter and abort.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Exceptions;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Common;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;


namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelayLoadCurrentState
{
    public class RelayLoadCurrentStateParametersGroup : GroupEx
    {
        private readonly Runtime _runtime;
        private readonly DeviceVersion _version;
        private readonly ICEStringLocalizer _localizer;

        public RelayLoadCurrentStateParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer,
            DIO_LOADRELAY1 DIO_LOADRELAY1,
            DIO_LOADRELAY1_CONTROLSTATE DIO_LOADRELAY1_CONTROLSTATE,
            DIO_HW_SWITCH_POSITION_RELAY DIO_HW_SWITCH_POSITION_RELAY,
            DIO_LOADRELAY1_OPEN_COUNTER DIO_LOADRELAY1_OPEN_COUNTER,
            DIO_LOADRELAY1_ARBITR_LAST_RESULT DIO_LOADRELAY1_ARBITR_LAST_RESULT)
        {
            _runtime = runtime;
            _version = version;
            _localizer = localizer;

            Caption = localizer[nameof(Resources.RELAY_LOAD_CURRENT_STATE)];
            ShowTable = true;
            Visible = true;
            Editable = false;

            Parameters.Add(DIO_LOADRELAY1);
            Parameters.Add(DIO_LOADRELAY1_CONTROLSTATE);
            Parameters.Add(DIO_HW_SWITCH_POSITION_RELAY);

            // Versions whose symbol contains SMPM get only the first three parameters.
            if (!version.Symbol.Contains("SMPM"))
            {
                Parameters.Add(DIO_LOADRELAY1_OPEN_COUNTER);
                Parameters.Add(DIO_LOADRELAY1_ARBITR_LAST_RESULT);
            }

            // Each parameter receives a back reference to this group through GroupObj.
            foreach (var parameter in Parameters)
            {
                parameter.GroupObj = this;
            }
        }

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            if (context.DeviceActionType != DeviceActionType.Read)
            {
                return;
            }

            await Read(context, cancellationToken);
        }

        /// <summary>
        /// With the default arguments only checked parameters are read, and the relay is expected
        /// to read on. Setting ignoreState to true reads unchecked parameters too.
        /// </summary>
        public async Task Read(PageExchangeContext context, CancellationToken cancellationToken,
            bool ignoreState = false,
            RelayCommand command = RelayCommand.None)
        {
            foreach (var para in Parameters.OfType<CommonOperationParameter>())
            {
                if (para.State != ParameterState.Checked && !ignoreState)
                {
                    continue;
                }

                var stateKey = para.GetStateKey();

                if (stateKey == null)
                {
                    continue;
                }

                // The key is passed to GetHesSymbolByPrefix with the RELAY name and the upper-case
                // enum name LOAD; an empty or blank result skips the parameter.
                stateKey = CommonMethods.GetHesSymbolByPrefix(stateKey, "RELAY", RelayType.Load.ToString().ToUpper());

                if (string.IsNullOrWhiteSpace(stateKey))
                {
                    continue;
                }

                // Failed is the state applied to this parameter if an unexpected exception escapes
                // below; the dash branch changes it first.
                var execState = ParameterExecutionState.Failed;

                try
                {
                    var state = await context.Session.ReadState(stateKey, cancellationToken
                    );

                    // A dash reply means the relays are unavailable. It is raised as an
                    // AtException whose localized message names the load relay, and the catch
                    // below sets CannotContinueExecute across the group's parameters without
                    // stopping the loop.
                    if (string.Equals(state, "-"))
                    {
                        execState = ParameterExecutionState.CannotContinueExecute;

                        var message =
                            string.Format(_localizer[nameof(Resources.Log_RelaysUnavailable)],
                                _localizer[nameof(DIO_LOADRELAY1)]);
                        throw new AtException(MessageType.Error, message);
                    }

                    switch (para)
                    {
                        case DIO_LOADRELAY1 Dio:
                        {
                            // A null from Apply means the reply gave no position, so no warning
                            // check is made.
                            bool? value = Dio.Apply(state);

                            if (!value.HasValue)
                            {
                                continue;
                            }

                            // A warning is logged and shown when the relay reads off with no
                            // command, or reads on after an Off command. For example, command None
                            // with a false reply warns, while command Off with a false reply does
                            // not; other command values never warn.
                            if (command == RelayCommand.None && !value.Value ||
                                command == RelayCommand.Off && value.Value)
                            {
                                _runtime.LogWarning(
                                    _localizer[Resources.Log_ResultRelayCommandWarning]);
                                _runtime.Notify(new SimpleNotification(
                                    () => _localizer[Resources.Log_ResultRelayCommandWarning], CeLogLevel.Warning));
                                continue;
                            }

                            break;
                        }
                        case DIO_LOADRELAY1_CONTROLSTATE DioControlstate:
                            // The remaining parameter types hand the raw reply to their own
                            // SetValue.
                            DioControlstate.SetValue(state, true);
                            break;
                        case DIO_HW_SWITCH_POSITION_RELAY DioControlstate:
                            DioControlstate.SetValue(state, true);
                            break;
                        case DIO_LOADRELAY1_OPEN_COUNTER DioControlstate:
                            DioControlstate.SetValue(state, true);
                            break;

                        case DIO_LOADRELAY1_ARBITR_LAST_RESULT DioControlstate:
                            DioControlstate.SetValue(state, true);
                            break;
                    }
                }

                catch (OperationCanceledException)
                {
                    // Cancellation propagates unchanged and leaves parameter states as they are.
                    throw;
                }
                catch (Exception exception)
                {
                    switch (exception)
                    {
                        // SetExecutionResultState gets CannotContinueExecute when the exception's
                        // CanContinueExecute is true, and Failed otherwise. Like the AtException
                        // case, this exception is not rethrown, so the loop moves on to the next
                        // parameter.
                        case CommandCantBeExecutedException cantBeExecutedException:
                        {
                            Parameters.SetExecutionResultState(
                                cantBeExecutedException.CanContinueExecute
                                    ? ParameterExecutionState.CannotContinueExecute
                                    : ParameterExecutionState.Failed);
                            break;
                        }
                        case AtException:
                        {
                            Parameters.SetExecutionResultState(ParameterExecutionState.CannotContinueExecute);
                            break;
                        }
                        default:
                        {
                            // Any other exception marks only the current parameter with execState
                            // and rethrows, so the remaining parameters are not read.
                            para.SetState(execState);
                            throw;
                        }
                    }
                }
            }
        }
    }
}

/*
 * Shows one signal relay's current state as a read-only table and fills it from the device session
 * when the page runs a Read. The constructor collects the parameters, relates the relay ones to
 * each other and makes the group their owner. Handle first asks the session whether the relay is
 * present. It then reads the telemetry mode, and that mode decides whether the control and contact
 * states are read or shown as "-". The arbitrator result is read last. Failures are logged and
 * rethrown.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelaySignalCurrentState
{
    public class RelaySignalCurrentStateParametersGroup : GroupEx
    {

        private readonly ICEStringLocalizer _localizer;
        private readonly Runtime _runtime;
        private readonly string _relayType;

        private readonly DIO_SIGNALRELAY_TELEMETRY_MODE _telemetryModeParameter;
        private readonly DIO_SIGNALRELAY_CONTROLSTATE _controlStateParameter;
        private readonly DIO_SIGNALRELAY_CONTACTSTATE _contactStateParameter;
        private readonly RelayArbitrLastResult _arbitrLasResult;

        public RelaySignalCurrentStateParametersGroup(ICEStringLocalizer localizer, Runtime runtime, DeviceVersion version, string relayType, DIO_SIGNALRELAY_TELEMETRY_MODE telemetryModeParameter, DIO_SIGNALRELAY_CONTROLSTATE controlParameter, DIO_SIGNALRELAY_CONTACTSTATE contactParameter, RelayArbitrLastResult arbitrLasResult)
        {
            _localizer = localizer;
            _runtime = runtime;
            _relayType = relayType;
            // For relay name "SIGNAL2", the caption is looked up under "SIGNAL2_CURRENT_STATE".
            Caption = localizer[(relayType + "_CURRENT_STATE")];
            ShowTable = true;
            Visible = true;
            Editable = false;

            Parameters = new ObservableCollection<Parameter>
            {
                telemetryModeParameter,
                controlParameter,
                contactParameter  
            };

            // The arbitrator result is added only when the device version symbol does not contain
            // "SMPM".
            if (!version.Symbol.Contains("SMPM")) Parameters.Add(arbitrLasResult);

            // Only the relay parameters are related under RelaySignalState, because
            // ParametersWithRalation filters out RelayArbitrLastResult.
            ParametersEx.MakeRelation(CodeConstants.RelaySignalState, ParametersWithRalation.ToArray()); // State

            _telemetryModeParameter = telemetryModeParameter;
            _contactStateParameter = contactParameter;
            _controlStateParameter = controlParameter;
            _arbitrLasResult = arbitrLasResult;
            // GroupObj is set after the optional arbitrator item has been added, so every
            // parameter that ends up in the table points back to this group.
            foreach (var parameter in Parameters) parameter.GroupObj = this;
        }

        // Коллекция параметров только реле
        private List<CommonOperationParameter> ParametersWithRalation => Parameters.Where(w => !(w is RelayArbitrLastResult)).OfType<CommonOperationParameter>().ToList();

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {

            // Only read actions are handled; any other action type leaves the parameters
            // untouched.
            if (context.DeviceActionType != DeviceActionType.Read)
                return;

            // When no parameter is waiting to be read, nothing is sent to the session.
            if (!Parameters.Where(x => x.State == ParameterState.Read).Any())
                return;

            CommonOperationParameter? para = null;
            try
            {
                var checkRelayTask = context.Session.Invoke<Task<bool>>("FUNC_CHECK_RELAY", _relayType, cancellationToken);
                // If the session returns no task, the presence check is skipped and the reads go
                // ahead.
                if (checkRelayTask != null)
                {
                    var resultCheckRelay = await checkRelayTask;
                    if (!resultCheckRelay)
                    {
                        // An absent relay marks every parameter in the table, the arbitrator
                        // result included, as NotSupported.
                        ParametersEx.SetExecutionResultState(Parameters, ParameterExecutionState.NotSupported);
                        return;
                    }
                }



                // The telemetry mode must be read first, because its Mode decides how the control
                // and contact states are filled.
                if (ParametersWithRalation.Any(w => w.State == ParameterState.Read))
                {
                    para = _telemetryModeParameter;
                    string? key = _telemetryModeParameter.GetStateKey();
                    // A missing state key marks only the telemetry mode as failed. It also ends
                    // Handle, so the arbitrator read below is skipped too.
                    if (key == null) { _telemetryModeParameter.SetState(false); return; }

                    string? code = CommonMethods.GetHesSymbolByPrefix(key, "RELAY", _relayType);
                    // An empty resolved symbol also ends Handle, but without changing any
                    // parameter state.
                    if (string.IsNullOrWhiteSpace(code)) return;

                    string? val = await context.Session.ReadState(code, cancellationToken);
                    // SetValue both stores the raw value and returns it as a typed DTO. A null
                    // result stops all further reads.
                    RelaySignalOperationDTO? regime = _telemetryModeParameter.SetValue<RelaySignalOperationDTO>(val);

                    if (regime == null) return;
                    // para moves forward before each read, so the catch block knows which
                    // parameter failed.
                    para = _controlStateParameter;

                    // The control state is read from the device only in Control mode. In every
                    // other mode it is set to "-".
                    if (regime!.Mode == RelaySignalOperation_Mode.Control)
                    {
                        key = _controlStateParameter.GetStateKey();
                        if (key == null)

                            return;
                        code = CommonMethods.GetHesSymbolByPrefix(key, "RELAY", _relayType);
                        if (string.IsNullOrWhiteSpace(code)) return;

                        val = await context.Session.ReadState(code, cancellationToken);
                        _controlStateParameter.SetValue(val);
                    }
                    else _controlStateParameter.SetValue("-");
                    para = _contactStateParameter;

                    // The contact state is read in Automatic and Control modes and set to "-" in
                    // Telemetry mode. Any other mode leaves its previous value.
                    if (regime!.Mode == RelaySignalOperation_Mode.Automatic || regime.Mode == RelaySignalOperation_Mode.Control)
                    {
                        // This key is not resolved per relay, so every signal relay reads the same
                        // ST_DISCRETE_OUTPUT symbol.
                        key = "ST_DISCRETE_OUTPUT";
                        val = await context.Session.ReadState(key, cancellationToken);
                        _contactStateParameter.SetValue(val);
                    }
                    else if (regime.Mode == RelaySignalOperation_Mode.Telemetry) _contactStateParameter.SetValue("-");
                }

                // The arbitrator result is checked separately from the relay block, so it is read
                // even when no relay parameter is pending.
                if (_arbitrLasResult.State == ParameterState.Read)
                {
                    para = _arbitrLasResult;

                    string? key = _arbitrLasResult.GetStateKey();
                    if (key == null) { _arbitrLasResult.SetState(false); return; }

                    string? code = CommonMethods.GetHesSymbolByPrefix(key, "RELAY", _relayType);
                    if (string.IsNullOrWhiteSpace(code)) return;

                    string? val = await context.Session.ReadState(code, cancellationToken);
                    _arbitrLasResult.SetValue(val, true);
                }

            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown before the general handler, so parameter states are not
                // marked failed and no error is logged.
                throw;
            }
            catch (Exception ex)
            {
                if (para != null)
                {
                    // A failure while reading the arbitrator result fails only that parameter. Any
                    // other failure marks every parameter still in the Read state as failed.
                    if (para is RelayArbitrLastResult) { para.SetState(false); }
                    else ParametersEx.SetExecutionResultState(Parameters.Where(x => x.State == ParameterState.Read), false);
                }
                var message = string.Format(_localizer["Log_ReadError"], Caption, ex.Message);
                _runtime.LogError(message);
                // The error is logged with the group caption and then rethrown, so the caller also
                // sees it.
                throw;
            }


        }
    }
}

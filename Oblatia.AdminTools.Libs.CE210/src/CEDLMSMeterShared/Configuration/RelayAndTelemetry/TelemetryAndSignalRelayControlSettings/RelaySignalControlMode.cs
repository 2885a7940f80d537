/*
 * Wrapper parameters and two groups that move signal relay 1 settings between parameter values and
 * named device states through context.Session. Each group's constructor builds a one-parameter
 * collection and points the parameter's GroupObj back at itself. HandleAction then delegates to a
 * private exchange method that either reads or writes one state. The operation-mode group
 * round-trips a JSON-serialized RelaySignalOperationDTO spread over two values, while the
 * control-mode group round-trips a DioControlMode name as a plain string. Both do nothing unless
 * the parameter's State is Ok, and both mark ExecState Fault before rethrowing any exception.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.ParValueTypes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.Json;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel.UILib;
using System.Threading;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryNAndSignalRelayControlSettings;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayControlSettings
{
    /// <summary>
    /// This caption key is the one RelaySignalControlModeGroup reads for its own caption, so
    /// changing it here means changing it there too.
    /// </summary>
    [AtLibraryKey("AT_RELAY_SIGNAL_1_SPODES_EVENT_CONTROL_MODE")]
    [AtCaptionLocalizationKey("AT_SPODES_EVENT_CONTROL_MODE_CAPTION")]
    public class RelaySignal1ControlModeParameter : RelayControlMode
    {
        public RelaySignal1ControlModeParameter(ICEStringLocalizer localizer) : base(localizer) { }
    }

    /// <summary>
    /// This caption key is also read by RelaySignalControlWorkGroup for its caption.
    /// </summary>
    [AtLibraryKey("AT_RELAY_SIGNAL_1_OPERATION_MODE")]
    [AtCaptionLocalizationKey("AT_RELAY_SIGNAL_1_OPERATION_MODE_CAPTION")]
    public class RelaySignalModeParameter : RelaySignalMode
    {
        public RelaySignalModeParameter(ICEStringLocalizer localizer) : base(localizer) { }
    }

    public class RelaySignalControlWorkGroup : GroupEx
    {
        Runtime? _runtime;

        private readonly ICEStringLocalizer _localizer;
        private readonly RelaySignalModeParameter _RELAY_SIGNAL_1_OPERATION_MODE;

        public RelaySignalControlWorkGroup(Runtime runtime, ICEStringLocalizer localizer, RelaySignalModeParameter RELAY_SIGNAL_1_OPERATION_MODE)
        {
            Caption = localizer["AT_RELAY_SIGNAL_1_OPERATION_MODE_CAPTION"];
            Visible = true;
            Editable = true;
            ShowTable = true;

            // Caption order follows value order: index 0 is the mode and index 1 is the telemetry
            // type, the same indexes the exchange method reads and writes.
            ParValueCaptions = new List<string>
            {
                localizer["RELAY_OPERATION_MODE"],
                localizer["RELAY_OPERATION_TELEMETRY_TYPE"]
            };

            Parameters = new ObservableCollection<Parameter>
            {
                RELAY_SIGNAL_1_OPERATION_MODE,
            };

            _runtime = runtime;
            _localizer = localizer;
            _RELAY_SIGNAL_1_OPERATION_MODE = RELAY_SIGNAL_1_OPERATION_MODE;

            foreach (var par in Parameters)
                par.GroupObj = this;
        }

        private async Task RelaySignalOperationModeExchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Any State other than Ok returns before the session is touched, so ExecState keeps
            // whatever value it had.
            if (_RELAY_SIGNAL_1_OPERATION_MODE.State != ParStates.Ok)
                return;

            switch (context.Action)
            {
                case Actions.Read:
                    try
                    {
                        // If the state comes back null, neither the values nor ExecState change.
                        // Malformed JSON makes Deserialize throw, which lands in the catch below.
                        var json = await context.Session.ReadState("ST_TELEMETRY_MODE1", cancellationToken);
                        var res = json?.ToString();
                        if (res != null)
                        {
                            var settings = JsonSerializer.Deserialize<RelaySignalOperationDTO>(res);
                            if (settings != null)
                            {
                                // Both enums are stored as ints. On write they come back through
                                // ToString and Enum.TryParse, which accepts numeric text, so a
                                // stored 1 is read back as "1".
                                _RELAY_SIGNAL_1_OPERATION_MODE.Values[0].Value = (int)settings.Mode;
                                _RELAY_SIGNAL_1_OPERATION_MODE.Values[1].Value = (int)settings.TelemetryType;
                                _RELAY_SIGNAL_1_OPERATION_MODE.ExecState = ParExecStates.Ok;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Fault is recorded before rethrowing, so the parameter shows the failure
                        // while the caller still receives the exception.
                        _RELAY_SIGNAL_1_OPERATION_MODE.ExecState = ParExecStates.Fault;
                        throw;
                    }
                    break;

                case Actions.Write:
                    try
                    {
                        var modeValue = _RELAY_SIGNAL_1_OPERATION_MODE.Values[0].Value;
                        var telemetryValue = _RELAY_SIGNAL_1_OPERATION_MODE.Values[1].Value;
                        // If either value is null or fails to parse, nothing is sent and ExecState
                        // stays unchanged.
                        if (modeValue != null && telemetryValue != null)
                        {
                            if (Enum.TryParse<RelaySignalOperation_Mode>(modeValue.ToString(), out var mode) &&
                            Enum.TryParse<RelaySignalOperation_TelemetryType>(telemetryValue.ToString(), out var telemetry))
                            {
                                var control = new RelaySignalOperationDTO(mode, telemetry);
                                // The boolean result from WriteState maps directly to ExecState Ok
                                // or Fault.
                                var res = await context.Session.WriteState("ST_TELEMETRY_MODE1", JsonSerializer.Serialize(control), cancellationToken);
                                _RELAY_SIGNAL_1_OPERATION_MODE.ExecState = res ? ParExecStates.Ok : ParExecStates.Fault;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        _RELAY_SIGNAL_1_OPERATION_MODE.ExecState = ParExecStates.Fault;
                        throw;
                    }
                    break;
            }
        }

        /// <summary>
        /// Only Read and Write do any work; every other action falls through the switch with no
        /// effect.
        /// </summary>
        public override async Task HandleAction(PageExchangeContext context, CancellationToken cancellationToken)
        {
            await RelaySignalOperationModeExchange(context, cancellationToken);
        }
    }

    public class RelaySignalControlModeGroup : GroupEx
    {
        Runtime? _runtime;

        private readonly ICEStringLocalizer _localizer;
        private readonly RelaySignal1ControlModeParameter _SPODES_EVENT_CONTROL_MODE;

        public RelaySignalControlModeGroup(Runtime runtime, ICEStringLocalizer localizer, RelaySignal1ControlModeParameter SPODES_EVENT_CONTROL_MODE)
        {
            Caption = localizer["AT_SPODES_EVENT_CONTROL_MODE_CAPTION"];
            Visible = true;
            Editable = true;

            Parameters = new ObservableCollection<Parameter>
            {
                SPODES_EVENT_CONTROL_MODE,
            };

            _runtime = runtime;
            _localizer = localizer;
            _SPODES_EVENT_CONTROL_MODE = SPODES_EVENT_CONTROL_MODE;

            foreach (var par in Parameters)
                par.GroupObj = this;
        }

        private async Task EventControlModeExchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            if (_SPODES_EVENT_CONTROL_MODE.State != ParStates.Ok)
                return;

            switch (context.Action)
            {
                case Actions.Read:
                    try
                    {
                        var state = await context.Session.ReadState("ST_DIO_SIGNALRELAY1_CONTROL_MODE", cancellationToken);
                        {
                            var res = state?.ToString();
                            // Called with a string, Enum.IsDefined matches member names only and
                            // is case-sensitive, so numeric or differently cased text from the
                            // device is ignored instead of being stored.
                            if (res != null && Enum.IsDefined(typeof(DioControlMode), res) &&
                                Enum.TryParse<DioControlMode>(res, out var mode))
                            {
                                // The parsed member is stored as its int value in the parameter's
                                // single value slot.
                                _SPODES_EVENT_CONTROL_MODE.Values[0].Value = (int)mode;
                                _SPODES_EVENT_CONTROL_MODE.ExecState = ParExecStates.Ok;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        _SPODES_EVENT_CONTROL_MODE.ExecState = ParExecStates.Fault;
                        throw;
                    }
                    break;

                case Actions.Write:
                    try
                    {
                        var val = _SPODES_EVENT_CONTROL_MODE.Values[0].Value;
                        var res = val?.ToString();
                        // The stored int goes through ToString, and TryParse accepts the numeric
                        // text. For example, a stored 2 becomes "2" and then (DioControlMode)2.
                        if (res != null && Enum.TryParse<DioControlMode>(res, out var mode))
                        {
                            // The mode is sent as its enum name rather than its number, which is
                            // the form the read path's IsDefined check accepts.
                            var w = await context.Session.WriteState("ST_DIO_SIGNALRELAY1_CONTROL_MODE", mode.ToString(), cancellationToken);
                            _SPODES_EVENT_CONTROL_MODE.ExecState = w ? ParExecStates.Ok : ParExecStates.Fault;
                        }
                    }
                    catch (Exception)
                    {
                        _SPODES_EVENT_CONTROL_MODE.ExecState = ParExecStates.Fault;
                        throw;
                    }
                    break;
            }
        }

        /// <summary>
        /// Each call performs one exchange for the single parameter, and exceptions from it reach
        /// the caller after ExecState has been set to Fault.
        /// </summary>
        public override async Task HandleAction(PageExchangeContext context, CancellationToken cancellationToken)
        {
            await EventControlModeExchange(context, cancellationToken);
        }
    }
}

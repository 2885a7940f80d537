/*
 * Exchanges one relay operation-mode parameter with the device as a visible, editable table group.
 * The constructor derives the caption from the relay type and attaches the parameter. Handle then,
 * for a read-all or write-all action, resolves a symbol from the parameter's state key and the
 * relay type, reads or writes the value through the session, and records the outcome on the
 * parameter. A parameter whose state is not Uninitialized is left alone.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Functional;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayCommon
{
    public class RelaySignalControlWorkGroup : GroupEx
    {
        private Runtime _runtime;
        private readonly ICEStringLocalizer _localizer;
        private readonly string _relayType;

        private readonly RelaySignalMode _relaySignalMode;

        public RelaySignalControlWorkGroup(Runtime runtime, ICEStringLocalizer localizer, string relayType, RelaySignalMode relaySignalMode)
        {
            // The caption key is built from the relay type: for example "SIGNAL_RELAY2" gives
            // "AT_SIGNAL_RELAY2_OPERATION_MODE_CAPTION".
            this.Caption = localizer["AT_" + relayType + "_OPERATION_MODE_CAPTION"];
            this.Visible = true;
            this.Editable = true;
            this.ShowTable = true;
            this.ParValueCaptions = new List<string>(2) { localizer["RELAY_OPERATION_MODE"], localizer["RELAY_OPERATION_TELEMETRY_TYPE"] };
            this.Parameters = new System.Collections.ObjectModel.ObservableCollection<Parameter>() { relaySignalMode };

            _runtime = runtime;
            _localizer = localizer;
            _relayType = relayType;
            _relaySignalMode = relaySignalMode;

            // Back-links each parameter to this group through GroupObj. The collection was just
            // filled with the mode parameter alone, so that is the only one linked.
            foreach (var item in Parameters)
            {
                item.GroupObj = this;
            }
        }

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            var para = _relaySignalMode;
            // Only an Uninitialized parameter is exchanged. In any other state the call returns at
            // once, so a value already read or written is not exchanged again until its state goes
            // back to Uninitialized.
            if (para == null || para.State != ParameterState.Uninitialized) return;

            var key = para.GetStateKey();
            if (key == null) return;

            // A null state key or a null symbol ends the call quietly, without changing the
            // parameter state.
            var symbol = CommonMethods.GetHesSymbolByPrefix(key, "RELAY", _relayType);
            if (symbol == null) return;

            // Only ReadAllData and WriteAllData do anything; any other action type leaves the
            // parameter untouched.
            switch (context.DeviceActionType)
            {
                case DeviceActionType.ReadAllData:
                    {
                        try
                        {
                            // If the session does not implement IDeviceDataReader, this cast
                            // throws, and the generic catch below marks the parameter failed
                            // before rethrowing.
                            var value = await ((IDeviceDataReader)context.Session).ReadState(symbol, cancellationToken);
                            para.SetValue(value, true);
                        }
                        catch (OperationCanceledException) { throw; }
                        catch (Exception)
                        {
                            // Cancellation is rethrown before reaching here, so the state stays as
                            // it was. Any other error sets the state to false and then reaches the
                            // caller.
                            para.SetState(false);
                            throw;
                        }
                    }
                    break;
                case DeviceActionType.WriteAllData:
                    {
                        try
                        {
                            var value = para.GetValue();
                            // A null value skips the write entirely, so the parameter keeps its
                            // Uninitialized state.
                            if (value != null)
                            {
                                var r = await ((IDeviceDataWriter)context.Session).WriteState(symbol, value, cancellationToken);
                                // The boolean result of WriteState becomes the parameter state, so
                                // a refused write is recorded without an exception.
                                para.SetState(r);
                            }
                        }
                        catch (OperationCanceledException) { throw; }
                        catch (Exception)
                        {
                            // As with reads, a failed write or a failed cast to IDeviceDataWriter
                            // sets the state to false before the exception propagates.
                            para.SetState(false);
                            throw;
                        }
                    }
                    break;
            }
        }
    }
}

/*
 * Exposes the telemetry mode of the first signal relay as a titled table group. The group holds
 * the single TelemetryMode parameter. Handle runs the same loop for reads and writes over every
 * CommonReadWriteParameter. A parameter is used only if its state key is non-empty and resolves
 * for TELEMETRY_1, and only if it is Enabled. On Read, the session text goes into the parameter's
 * SetValue. On Write, the parameter's GetValue text is sent, and the outcome is recorded with
 * SetState. Any non-cancellation error marks the parameter failed and is rethrown.
 */
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.Telemetry
{
    public class TelemetryGroup : GroupEx
    {
        /// <summary>
        /// This field refers to the same object placed in Parameters; the exchange loop reaches it
        /// only through Parameters.
        /// </summary>
        private readonly TelemetryMode _telemetryMode;
        private Runtime _runtime;
        private readonly ICEStringLocalizer _localizer;
        public TelemetryGroup(Runtime runtime, ICEStringLocalizer localizer, TelemetryMode telemetryMode)
        {
            this.Editable = true;
            this.Visible = true;
            this.ShowTable = true;
            this.ShowTitle = true;

            this.Caption = localizer["AT_SIGNALRELAY_OPERATION_MODE_TELEMETRY_CAPTION"];
            // There is one value-column caption, matching the one ParameterValue that
            // TelemetryMode exposes.
            this.ParValueCaptions = new List<string>(1) { localizer["RELAY_OPERATION_TELEMETRY_TYPE"]};
            this.Parameters = new System.Collections.ObjectModel.ObservableCollection<Parameter>()
                    {
                        telemetryMode,
                    };
            this._telemetryMode = telemetryMode;
            this._runtime = runtime;
            this._localizer = localizer;

            // Each parameter gets a back-reference to this group.
            foreach (Parameter par in this.Parameters)
            {
                par.GroupObj = this;
            }
        }

        /// <summary>
        /// The work is delegated to Action, which performs both the read and the write paths.
        /// </summary>
        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            await Action(context, cancellationToken);
        }


        private async Task Action(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // OfType keeps only the CommonReadWriteParameter entries; TelemetryMode is one of
            // them.
            var outputParameters = this.Parameters.OfType<CommonReadWriteParameter>();
            foreach (var para in outputParameters)
            {
                if (para == null)
                    continue;

                try
                {
                    string hesKye = para.GetStateKey();
                    // An empty key becomes null and is skipped below. A non-empty key has its
                    // RELAY prefix resolved against Telemetry_1 in upper case ("TELEMETRY_1"), so
                    // the template key from TelemetryMode targets the first telemetry relay.
                    hesKye = string.IsNullOrEmpty(hesKye) ? null : CommonMethods.GetHesSymbolByPrefix(hesKye, "RELAY", RelayType.Telemetry_1.ToString().ToUpper());
    
                    if (hesKye == null) continue;
                    // The key is checked before the Enabled state, so a parameter with no key is
                    // skipped whatever its state.
                    if (para.State != ParameterState.Enabled) continue;
    
                    switch (context.DeviceActionType)
                    {
                        case DeviceActionType.Read:
                            {
                                // The raw text is handed to SetValue. For TelemetryMode, SetValue
                                // deserializes the JSON and sets ExecState to SuccessRead or
                                // FailRead.
                                string txt = await context.Session.ReadState(hesKye, cancellationToken);
                                para.SetValue(txt);
                            }
                            break;
                        case DeviceActionType.Write:
                            {
                                var txt = para.GetValue();
                                // GetValue returns null when nothing is selected or the index
                                // can't be mapped. In that case the parameter is marked failed and
                                // nothing is written for it.
                                if (txt == null)
                                {
                                    ((CommonOperationParameter)para).SetState(false);
                                    continue;
                                }
                                // The session's write result is passed straight to SetState, so
                                // the parameter reflects the device's answer.
                                var result = await context.Session.WriteState(hesKye, txt, cancellationToken);

                                ((CommonOperationParameter)para).SetState(result);
                            }
                            break;
                    }

                }
                catch (OperationCanceledException)
                {
                    // Cancellation is rethrown without touching the parameter's state.
                    throw;
                }
                catch (Exception)
                {
                    ((CommonOperationParameter)para).SetState(false);
                    // Any other error marks the parameter failed and then propagates, so the
                    // remaining parameters in the loop are not processed.
                    throw;
                }

            }
        }
    
    }
}

/*
 * Reads or writes the general settings of one signal relay: a control-mode parameter and a
 * contact-state parameter. Handle returns at once if no parameter is Enabled. Otherwise it
 * processes each Enabled CommonReadWriteParameter that has a state key. Keys of RelayControlMode
 * parameters have their RELAY prefix resolved with this group's relay type, and other keys are
 * used as they are. Reads feed SetValue, writes send GetValue text and record the result with
 * SetState, and errors mark the parameter failed and are rethrown.
 */
using System;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;


namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayCommon
{
  public class RelaySignalOtherGroup : GroupEx
  {
    private Runtime _runtime;
    private readonly ICEStringLocalizer _localizer;
    /// <summary>
    /// This is the upper-cased relay name supplied by the subclass, for example "TELEMETRY_1".
    /// </summary>
    private readonly string _relayType;

    private readonly RelayControlMode _SPODES_EVENT_CONTROL_MODE;
    /// <summary>
    /// Despite the field name, this holds whichever contact-state parameter the subclass passes in.
    /// </summary>
    private readonly RelaySignalContactState _DIO_SIGNALRELAY1_CONTACTSTATE;


    public RelaySignalOtherGroup(Runtime runtime,
        ICEStringLocalizer localizer,
        string relayType,
        RelayControlMode SPODES_EVENT_CONTROL_MODE,
        RelaySignalContactState DIO_SIGNALRELAY1_CONTACTSTATE)
    {
            this.Caption = localizer["AT_LIB_NODE_RELAY_AND_TELEMETRY_GENERAL"];
            this.Visible = true;
            this.Editable = true;

            //SetParameters
            this.Parameters = new System.Collections.ObjectModel.ObservableCollection<Parameter>()
            {
                SPODES_EVENT_CONTROL_MODE,
                DIO_SIGNALRELAY1_CONTACTSTATE,
            };
      this._runtime = runtime;
      this._localizer = localizer;
      this._relayType = relayType;
      this._SPODES_EVENT_CONTROL_MODE = SPODES_EVENT_CONTROL_MODE;
      this._DIO_SIGNALRELAY1_CONTACTSTATE = DIO_SIGNALRELAY1_CONTACTSTATE;

      // Each parameter gets a back-reference to this group.
      foreach (var par in this.Parameters)
      {
        par.GroupObj = this;
      }

    }

    public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
            // Exits early when no parameter is Enabled, so nothing touches the session.
            if (!this.Parameters.Where(w => w.State == ParameterState.Enabled).Any()) { return; };

            foreach (var commonPar in this.Parameters.OfType<CommonReadWriteParameter>())
            {
                if (commonPar == null) continue;
                if (commonPar.State != ParameterState.Enabled) continue;
                var stateKey = commonPar.GetStateKey();
                if (stateKey == null) continue;
                string hesKey = "";
                // Only control-mode keys are templated. For example, a RELAY-prefixed key is
                // resolved with "TELEMETRY_1", while the contact-state key is already concrete.
                if (commonPar is RelayControlMode)
                {
                    hesKey = CommonMethods.GetHesSymbolByPrefix(stateKey, "RELAY", this._relayType);
                }
                else
                {
                    hesKey = stateKey;
                }
                // A blank resolved key skips the parameter instead of sending an empty key to the
                // session.
                if (string.IsNullOrWhiteSpace(hesKey)) continue;


                switch (context.DeviceActionType)
                {
                    case DeviceActionType.Read:
                        try
                        {
                            string txt = await context.Session.ReadState(hesKey, cancellationToken);
                            commonPar.SetValue(txt);
                        }
                        catch (Exception e)
                        {
                            // Every exception here, cancellation included, marks the parameter
                            // failed before rethrowing.
                            commonPar.SetState(false);
                            throw;
                        }
                        break;
                    case DeviceActionType.Write:
                        try
                        {
                            var txt = commonPar.GetValue();
                            // A null value marks the parameter failed without any write, as in
                            // TelemetryGroup.
                            if (txt != null)
                            {
                                var result = await context.Session.WriteState(hesKey, txt, cancellationToken);
                                commonPar.SetState(result);
                            }
                            else
                            {
                                commonPar.SetState(false);
                            }
                        }
                        catch (Exception e)
                        {
                            // Write errors mark the parameter failed and then propagate, which
                            // stops the rest of the loop.
                            commonPar.SetState(false);
                            throw;
                        }
                        break;
                }
            }
    }
  }
}

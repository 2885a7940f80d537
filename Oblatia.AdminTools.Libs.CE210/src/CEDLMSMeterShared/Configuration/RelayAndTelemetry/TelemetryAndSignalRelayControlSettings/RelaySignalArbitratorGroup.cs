/*
 * Gathers the manual and seven local-limit arbitrator parameters into one editable table and
 * exchanges their settings with the device as a single JSON state, ST_ARBITRATOR_RELAY_SIGNAL_1.
 * HandleAction passes every exchange to ArbitratorExchange. That method finds the parameters by
 * reflection over this instance's non-public fields, keeps the visible ones and maps each one to a
 * DioControlEventType. A read spreads the deserialized ArbitratorDTO into each parameter's Values
 * slots, and a write collects those slots into an ArbitratorWriteDTO. SetState then gives every
 * collected parameter the same Ok or NotOk result.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.RelayLoadControlSettings;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Cloud.Primitives.Exchange.Arbitrator;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Reflection;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayControlSettings
{
    public class RelaySignalArbitratorGroup : GroupEx
    {
        Runtime _runtime;
        readonly ICEStringLocalizer _localizer;

        /// <summary>
        /// ArbitratorExchange finds these fields by reflection, not by name, so any non-public
        /// field here that holds a visible ArbitratorParameter takes part in the exchange.
        /// </summary>
        readonly ArbitrManualParameter _ARBITR_MANUAL;
        readonly ArbitrLocalLimit1Parameter _ARBITR_LOCAL_1;
        readonly ArbitrLocalLimit2Parameter _ARBITR_LOCAL_2;
        readonly ArbitrLocalLimit3Parameter _ARBITR_LOCAL_3;
        readonly ArbitrLocalLimit4Parameter _ARBITR_LOCAL_4;
        readonly ArbitrLocalLimit5Parameter _ARBITR_LOCAL_5;
        readonly ArbitrLocalLimit6Parameter _ARBITR_LOCAL_6;
        readonly ArbitrLocalLimit7Parameter _ARBITR_LOCAL_7 ;


        public RelaySignalArbitratorGroup(Runtime runtime, 
            ICEStringLocalizer localizer,
            RelaySignal1ControlModeParameter SPODES_EVENT_CONTROL_MODE,
            RelaySignalModeParameter RELAY_SIGNAL_1_OPERATION_MODE,
            [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_MANUAL")] ArbitrManualParameter ARBITR_MANUAL,
            [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_1")] ArbitrLocalLimit1Parameter ARBITR_LOCAL_1,
            [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_2")] ArbitrLocalLimit2Parameter ARBITR_LOCAL_2,
            [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_3")] ArbitrLocalLimit3Parameter ARBITR_LOCAL_3,
            [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_4")] ArbitrLocalLimit4Parameter ARBITR_LOCAL_4,
            [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_5")] ArbitrLocalLimit5Parameter ARBITR_LOCAL_5,
            [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_6")] ArbitrLocalLimit6Parameter ARBITR_LOCAL_6,
            [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_7")] ArbitrLocalLimit7Parameter ARBITR_LOCAL_7)
        {
            Caption = localizer["AT_ARBITRATOR_CAPTION"];
            Visible = true;
            ShowTable = true;
            Editable = true;

            // There is one caption per Values slot. Slot 0 is the number, slots 1 and 2 are the
            // disconnect and connect permissions, slots 3 and 4 are the disconnect and connect
            // weights, and slot 5 is the last request.
            ParValueCaptions =
            [
                localizer["ARBITRATOR_Number"],
                localizer["ARBITRATOR_DisconnectionPermission"],
                localizer["ARBITRATOR_ConnectionPermission"],
                localizer["ARBITRATOR_DisconnectionWeight"],
                localizer["ARBITRATOR_ConnectionWeight"],
                localizer["ARBITRATOR_LastRequest"]
            ];

            Parameters =
            [
                ARBITR_MANUAL,
                ARBITR_LOCAL_1,
                ARBITR_LOCAL_2,
                ARBITR_LOCAL_3,
                ARBITR_LOCAL_4,
                ARBITR_LOCAL_5,
                ARBITR_LOCAL_6,
                ARBITR_LOCAL_7
                ];

            _runtime = runtime;
            _localizer = localizer;

            _ARBITR_MANUAL = ARBITR_MANUAL;
            _ARBITR_LOCAL_1 = ARBITR_LOCAL_1;
            _ARBITR_LOCAL_2 = ARBITR_LOCAL_2;
            _ARBITR_LOCAL_3 = ARBITR_LOCAL_3;
            _ARBITR_LOCAL_4 = ARBITR_LOCAL_4;
            _ARBITR_LOCAL_5 = ARBITR_LOCAL_5;
            _ARBITR_LOCAL_6 = ARBITR_LOCAL_6;
            _ARBITR_LOCAL_7 = ARBITR_LOCAL_7;
            // Gives each parameter a back-reference to this group.
            foreach (Parameter par in this.Parameters) { par.GroupObj = this; };

        }
        private async Task ArbitratorExchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // The query is deferred, so each later use of fields reruns the reflection and
            // rechecks Visible. The runtime and localizer fields drop out at the type test.
            var fields = this.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).
                Where(x => x.FieldType.IsAssignableTo(typeof(Parameter)) && x.GetValue(this) is ArbitratorParameter p && p != null && p.Visible).
                Select(s => new
                {
                    Field = s,
                    CurrentParam = s.GetValue(this) as ArbitratorParameter
                });

            // Unless at least one parameter's State is Visible, the method returns early: nothing
            // is read or written and no ExecState changes.
            var check = fields.Where(w => w.CurrentParam?.State == ParStates.Visible);
            if (!check.Any()) { return; }
            switch (context.Action)
            {
                case Actions.Read:
                    try
                    {

                        bool ok = true;
                        // A null reply leaves ok true and skips everything, so ExecState stays as
                        // it was.
                        string? json = await context.Session.ReadState("ST_ARBITRATOR_RELAY_SIGNAL_1", cancellationToken);
                        if (json != null)
                        {
                            // A JSON null deserializes to null, which sets ok false and marks
                            // every parameter NotOk.
                            ArbitratorDTO? result = JsonSerializer.Deserialize<ArbitratorDTO?>(json);
                            if (result != null)
                            {
                                {
                                    foreach (var fi in fields)
                                    {
                                        var para = fi.CurrentParam;
                                        if (para == null) { continue; }
                                        // For example, ARBITR_Manual becomes Manual and is tried
                                        // as a DioControlEventType. A name that fails to parse
                                        // stops the loop and marks the whole group NotOk.
                                        string arbitr = para.Arbitr.Replace("ARBITR_", "");
                                        if (Enum.TryParse(arbitr, out DioControlEventType e))
                                        {
                                            // Each section is optional per event type. Where a
                                            // section is present, its inner dictionary must hold
                                            // both Disconnect and Connect, or the indexer throws
                                            // and the catch marks the group NotOk before
                                            // rethrowing.
                                            if (result.Permissions.ContainsKey(e))
                                            {
                                                para.Values[1].Value = result.Permissions[e][ActionType.Disconnect];
                                                para.Values[2].Value = result.Permissions[e][ActionType.Connect];
                                            }
                                            if (result.Weights.ContainsKey(e))
                                            {
                                                // A weight is stored as its position in
                                                // Enum.GetValues, which is sorted by underlying
                                                // value, not as the numeric value itself. A weight
                                                // at position 2 in that list is stored as 2.
                                                if (Enum.TryParse(result.Weights[e][ActionType.Disconnect].ToString(), out ArbitratorWeigh wDis))
                                                {
                                                    int i = Array.IndexOf(Enum.GetValues(wDis.GetType()), wDis);
                                                    para.Values[3].Value = i;
                                                }
                                                if (Enum.TryParse(result.Weights[e][ActionType.Connect].ToString(), out ArbitratorWeigh wCon))
                                                {
                                                    int i = Array.IndexOf(Enum.GetValues(wCon.GetType()), wCon);
                                                    para.Values[4].Value = i;
                                                }
                                            }
                                            if (result.LastRequest.ContainsKey(e))
                                            {
                                                var boolDisconnect = result.LastRequest[e][ActionType.Disconnect];
                                                var boolConnect = result.LastRequest[e][ActionType.Connect];
                                                // Disconnect takes precedence when both flags are
                                                // true. The code is 0 for a disconnect request, 1
                                                // for a connect request and 2 for neither.
                                                para.Values[5].Value = result.LastRequest[e][ActionType.Disconnect] ? 0 :
                                                    result.LastRequest[e][ActionType.Connect] ? 1 : 2;
                                            }
                                            // This runs after every event type that parses and
                                            // marks all parameters Ok. A later parse failure still
                                            // overrides it at the check after the loop.
                                            SetState(fields.Select(s => s.Field), true);
                                        }
                                        else { ok = false; break; }
                                    }
                                }
                            }
                            else ok = false;
                        };

                        // This overwrites any Ok set inside the loop, so one bad parameter fails
                        // the whole group.
                        if (!ok) { SetState(fields.Select(s => s.Field), false); }
                    }
                    catch { SetState(fields.Select(s => s.Field), false); throw; }
                    break;
                case Actions.Write:
                    try
                    {
                        // Both maps are keyed by the event type's position in Enum.GetValues. That
                        // int is cast directly to DioControlEventType when the DTO is built.
                        Dictionary<int, Dictionary<ActionType, bool>> permissions = new();
                        Dictionary<int, Dictionary<ActionType, ArbitratorWeigh>> weights = new();
                        bool writeOk = true;
                        foreach (var fi in fields)
                        {
                            var para = fi.CurrentParam;
                            if (para == null) { continue; }
                            string arbitr = para.Arbitr.Replace("ARBITR_", "");

                            if (Enum.TryParse(arbitr, out DioControlEventType e))
                            {
                                var ei = Array.IndexOf(Enum.GetValues(e.GetType()), e);
                                var permissDisconnect = para.Values[1].Value;
                                var permissConnect = para.Values[2].Value;
                                // A missing value stops the loop with writeOk false. Nothing is
                                // sent and ExecState is left unchanged.
                                if (permissDisconnect == null || permissConnect == null) { writeOk = false; break; }
                                // Only the value 1 counts as permitted; 0, 2 or any other number
                                // gives false. Add throws if two parameters map to the same event
                                // type, and the catch reports that as NotOk.
                                permissions.Add(ei, new() {
                                    { ActionType.Disconnect, Convert.ToInt32(permissDisconnect) == 1 },
                                    { ActionType.Connect, Convert.ToInt32(permissConnect) == 1
                                } });


                                var weightDisconnect = para.Values[3].Value;
                                var weightConnect = para.Values[4].Value;
                                if (weightDisconnect == null || weightConnect == null) { writeOk = false; break; }
                                // Slots 3 and 4 hold list positions, which are turned back into
                                // weights here. A position past the end of the enum throws and the
                                // catch reports NotOk.
                                var wco = Enum.GetValues(typeof(ArbitratorWeigh)).GetValue(Convert.ToInt32(weightConnect));
                                var wdo = Enum.GetValues(typeof(ArbitratorWeigh)).GetValue(Convert.ToInt32(weightDisconnect));
                                if (wco == null || wdo == null) { writeOk = false; break; }
                                // Each weight is converted to its name and parsed back into a
                                // typed ArbitratorWeigh. A failure aborts the write in the same
                                // way as a missing value.
                                if (Enum.IsDefined(typeof(ArbitratorWeigh), wco) && Enum.IsDefined(typeof(ArbitratorWeigh), wdo) &&
                                    Enum.TryParse(wco.ToString(), out ArbitratorWeigh wc) && Enum.TryParse(wdo.ToString(), out ArbitratorWeigh wd))
                                {
                                    weights.Add(ei, new() {
                                        { ActionType.Disconnect, wd },
                                        { ActionType.Connect ,wc }
                                    });

                                }
                                else { writeOk = false; break; }

                            }
                            else { writeOk = false; break; }
                        };
                        if (writeOk)
                        {
                            var p = permissions.ToDictionary(d => (DioControlEventType)d.Key, d => d.Value);
                            var w = weights.ToDictionary(d => (DioControlEventType)d.Key, d => d.Value);

                            // If no visible parameter produced entries, nothing is sent and
                            // ExecState is untouched.
                            if (p.Any() || w.Any())
                            {
                                // An empty map is sent as null rather than as an empty object.
                                ArbitratorWriteDTO write = new(p.Any() ? p : null, w.Any() ? w : null);
                                // This uses the same state key as the read path. The session's
                                // boolean reply decides Ok or NotOk for every parameter.
                                bool res = await context.Session.WriteState("ST_ARBITRATOR_RELAY_SIGNAL_1", JsonSerializer.Serialize(write), cancellationToken);
                                SetState(fields.Select(s => s.Field), res);
                            }
                        }
                    }
                    catch { SetState(fields.Select(s => s.Field), false); throw; }
                    break;
            }
        }

        /// <summary>
        /// Each field's value is read again, so the method works with the deferred query. Fields
        /// that no longer hold a Parameter are skipped.
        /// </summary>
        private void SetState(IEnumerable<FieldInfo> fields, bool res)
        {
            foreach (var field in fields)
            {
                if (field.GetValue(this) is not Parameter p)
                { continue; }
                p.ExecState = res ? ParExecStates.Ok : ParExecStates.NotOk;
            }
        }

        /// <summary>
        /// Every action is passed on, but only Read and Write have an effect in ArbitratorExchange.
        /// </summary>
        public override async Task HandleAction(PageExchangeContext context, CancellationToken cancellationToken)
        {
            await ArbitratorExchange(context, cancellationToken);
        }
    }
}

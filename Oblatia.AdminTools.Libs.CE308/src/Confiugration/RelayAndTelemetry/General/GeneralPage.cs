/*
 * Shows, in one group, which relays respond to terminal block cover opening and to case cover
 * opening, and syncs that choice with the device state named ST_EVENTS_FILTER. The constructor
 * receives both list-box parameters by key, keeps them in fields and links each to its group.
 * Exchange hands off to one routine. On read it parses the state as JSON, maps the two events to
 * sets of relays and fills each parameter's first value. On write it rebuilds the JSON from both
 * selections and writes it back. Both parameters always end with the same exec state.
 */
using System.Text.Json;
using Oblatia.AdminTools.Libs.AtDataModel;
using Oblatia.AdminTools.Libs.AtDataModel.UILib;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.RegisterMonitor;
using ParType = Oblatia.AdminTools.Libs.AtDataModel.ParTypes;
using KeyAttribute = Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes.AtLibraryKeyAttribute;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.General
{
    [KeyAttribute("AT_RELAY_AND_TELEMETRY_RELAY_LOAD_GENERAL_PAGE")]
    [AtNodeAttribute("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_RELAY_AND_TELEMETRY/AT_LIB_NODE_RELAY_AND_TELEMETRY_GENERAL", NodesTypes.Page)]
    public class GeneralPage : Page
    {
        /// <summary>
        /// The fields let the exchange reach each parameter directly, without searching Groups. The
        /// two parameters are always read and written together.
        /// </summary>
        private readonly Parameter _TERMINAL_BLOCK_COVER_OPENING;
        private readonly Parameter _CASE_COVER_OPENING;
        public GeneralPage([KeyAttribute("AT_EVENT_RELAY_RESPONCE_TERMINAL_BLOCK_COVER_OPENING")] Parameter TERMINAL_BLOCK_COVER_OPENING, [KeyAttribute("AT_EVENT_RELAY_RESPONCE_CASE_COVER_OPENING")] Parameter CASE_COVER_OPENING)
        {
            Editable = true;
            Groups = new List<Group>(1){ new Group(){Caption = Main.GetString("AT_LIB_NODE_EVENT_RELAY_RESPONCE"), Visible = true, Editable = true, Parameters = new System.Collections.ObjectModel.ObservableCollection<Parameter>(){TERMINAL_BLOCK_COVER_OPENING, CASE_COVER_OPENING}}};
            _TERMINAL_BLOCK_COVER_OPENING = TERMINAL_BLOCK_COVER_OPENING;
            _CASE_COVER_OPENING = CASE_COVER_OPENING;

            // Each parameter gets a back-reference to the group that holds it, which here is the
            // single group built above.
            foreach (Group group in Groups)
                foreach (Parameter parameter in group.Parameters)
                {
                    parameter.GroupObj = group;
                }
        }

        /// <summary>
        /// Exceptions raised inside the read or write try blocks reach the caller only after both
        /// parameters are marked failed.
        /// </summary>
        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            await EventRelayResponceExchange(context, cancellationToken);
        }

        private async Task EventRelayResponceExchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // The exchange is skipped only when both parameters are inactive. If just one is
            // active, both are still read or written.
            if (_TERMINAL_BLOCK_COVER_OPENING.State != ParStates.Active && _CASE_COVER_OPENING.State != ParStates.Active)
                return;
            switch (context.Action)
            {
                case Actions.Read:
                    try
                    {
                        bool ok = false;
                        // The session must implement IDeviceDataReader. Otherwise the cast throws
                        // inside the try, both parameters are marked failed, and the exception is
                        // rethrown.
                        var state = await ((IDeviceDataReader)context.Session).ReadState("ST_EVENTS_FILTER", cancellationToken);
                        var json = state?.ToString();
                        if (json != null)
                        {
                            var Monitor = JsonSerializer.Deserialize<MonitorEventsReactionDTO>(json);
                            if (Monitor != null)
                            {
                                // Both keys are seeded up front, so the TryGetValue calls below
                                // always succeed. Each parameter therefore gets an array, which is
                                // empty when no relay reacts to that event.
                                Dictionary<MonitorEvent, HashSet<RelayType>> eventToRelaysMap = new Dictionary<MonitorEvent, HashSet<RelayType>>
                                {
                                [MonitorEvent.BlockOpen] = new HashSet<RelayType>(),
                                [MonitorEvent.CaseOpen] = new HashSet<RelayType>()
                                };
                                foreach (var relayMonitorEvents in Monitor.MonitorEventsReaction)
                                {
                                    // A relay with an empty event list still counts as a valid
                                    // entry.
                                    if (!relayMonitorEvents.MonitorEventTypes.Any())
                                    {
                                        ok = true;
                                        continue;
                                    }
                                    // Events are recorded until the first one that is neither of
                                    // the two; the rest of that relay's list is skipped.
                                    foreach (var e in relayMonitorEvents.MonitorEventTypes)
                                        if (eventToRelaysMap.ContainsKey(e))
                                        {
                                            eventToRelaysMap[e].Add(relayMonitorEvents.Relay);
                                            ok = true;
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    // ok is shared across relays and never reset, so the outer
                                    // loop stops only when nothing has counted as valid so far.
                                    // After any relay matched or had an empty list, later relays
                                    // are still scanned.
                                    if (!ok)
                                    {
                                        break;
                                    }
                                }
                                // Relays are stored as boxed ints, so a set holding relays with
                                // values 1 and 3 becomes [1, 3]. The write path parses these back.
                                _TERMINAL_BLOCK_COVER_OPENING.Values[0].Value = eventToRelaysMap.TryGetValue(MonitorEvent.BlockOpen, out var relaysBlockOpen) ? relaysBlockOpen.Select(s => (object)(int)s).ToArray() : null;
                                _TERMINAL_BLOCK_COVER_OPENING.ExecState = ok ? ParExecStates.Success : ParExecStates.Failed;
                                _CASE_COVER_OPENING.Values[0].Value = eventToRelaysMap.TryGetValue(MonitorEvent.CaseOpen, out var relaysCaseOpen) ? relaysCaseOpen.Select(s => (object)(int)s).ToArray() : null;
                                _CASE_COVER_OPENING.ExecState = ok ? ParExecStates.Success : ParExecStates.Failed;
                                // This break leaves the switch. The failure marking below
                                // therefore runs only when the state was null or deserialized to
                                // null.
                                break;
                            }
                        }

                        _CASE_COVER_OPENING.ExecState = ParExecStates.Failed;
                        _TERMINAL_BLOCK_COVER_OPENING.ExecState = ParExecStates.Failed;

                    }
                    catch
                    {
                        _CASE_COVER_OPENING.ExecState = ParExecStates.Failed;
                        _TERMINAL_BLOCK_COVER_OPENING.ExecState = ParExecStates.Failed;
                        throw;
                    }
                    break;
                case Actions.Write:
                    try
                    {

                        // Each list box is expected to hold an object array. Any other value,
                        // including null, yields no relays for that event.
                        var terminalBlock = _TERMINAL_BLOCK_COVER_OPENING.Values[0].Value as object[];
                        var cover = _CASE_COVER_OPENING.Values[0].Value as object[];
                        List<(RelayType Relay, MonitorEvent Event)> relayEvents = new List<(RelayType Relay, MonitorEvent Event)>();
                        if (terminalBlock != null && terminalBlock.Any())
                        {
                            foreach (var i in terminalBlock)
                            {
                                // Enum.TryParse accepts both member names and numeric strings, so
                                // the ints stored by a read parse back. Elements that fail to
                                // parse are dropped.
                                if (Enum.TryParse(i.ToString(), out RelayType parsedValue))
                                {
                                    relayEvents.Add((parsedValue, MonitorEvent.BlockOpen));
                                }
                            }
                        }
                        if (cover != null && cover.Any())
                        {
                            foreach (var i in cover)
                            {
                                if (Enum.TryParse(i.ToString(), out RelayType parsedValue))
                                {
                                    relayEvents.Add((parsedValue, MonitorEvent.CaseOpen));
                                }
                            }
                        }
                        // Pairs are grouped per relay with duplicate events removed. For example,
                        // block [1, 2] and case [2] give relay 1 with BlockOpen, and relay 2 with
                        // BlockOpen and CaseOpen.
                        var monitorEventsReactions = relayEvents
                        .GroupBy(g => g.Relay)  
                        .Select(s => new MonitorEventsReaction(
                            s.Key, 
                                s.Select(p => p.Event)
                                .Distinct()
                                .ToList()
                            ));
                        if (monitorEventsReactions != null)
                        {
                            MonitorEventsReactionDTO Monitor = new MonitorEventsReactionDTO(monitorEventsReactions);
                            // The session must also implement IDeviceDataWriter, and the returned
                            // flag sets both exec states. With nothing selected, the DTO carries
                            // no reactions and is still written.
                            var res = await ((IDeviceDataWriter)context.Session).WriteState("ST_EVENTS_FILTER", JsonSerializer.Serialize(Monitor), cancellationToken);
                            _CASE_COVER_OPENING.ExecState = res ? ParExecStates.Success : ParExecStates.Failed;
                            _TERMINAL_BLOCK_COVER_OPENING.ExecState = res ? ParExecStates.Success : ParExecStates.Failed;
                        }
                    }
                    catch
                    {
                        _CASE_COVER_OPENING.ExecState =AtDataModel.ParExecStates.Failed;
                        _TERMINAL_BLOCK_COVER_OPENING.ExecState = AtDataModel.ParExecStates.Failed;
                        throw;
                    }
                    break;
            }
        }
    }


    /// <summary>
    /// Terminal block cover parameter, bound by its key to the page constructor's first argument.
    /// All of its setup comes from the base class.
    /// </summary>
    [KeyAttribute("AT_EVENT_RELAY_RESPONCE_TERMINAL_BLOCK_COVER_OPENING")]
    [AtCaptionLocalizationKeyAttribute("EVENTS_RELAY_RESPONCE_TerminalBlockCoverOpening")]
    public class ArbitrManualParameter : EventsRelayResponseParameter
    {
        public ArbitrManualParameter()
        {
        }
    }

    /// <summary>
    /// Case cover parameter, bound by its key to the page constructor's second argument, with setup
    /// from the base class only.
    /// </summary>
    [KeyAttribute("AT_EVENT_RELAY_RESPONCE_CASE_COVER_OPENING")]
    [AtCaptionLocalizationKeyAttribute("EVENTS_RELAY_RESPONCE_CaseCoverOpening")]
    public class ArbitrLocalLimit1Parameter : EventsRelayResponseParameter
    {
        public ArbitrLocalLimit1Parameter()
        {
        }
    }

    /// <summary>
    /// Shared setup for both event parameters: one editable list box offering four relay choices
    /// and starting empty. The page reads and writes this value as an object array of relay values.
    /// </summary>
    public abstract class EventsRelayResponseParameter : Parameter
    {
        public EventsRelayResponseParameter()
        {
            State = ParStates.Active;
            ParType = ParTypes.ArbitratorEditor;
            Values = new System.Collections.ObjectModel.ObservableCollection<ParValue>
            {
                new ParValue(null)
                {
                    EditorObj=Editor.CreateCommonListBox(Main.GetString("LIMITER_RELAY_RelayLoad"), Main.GetString("LIMITER_RELAY_RelaySignal1"), Main.GetString("LIMITER_RELAY_RelaySignal2"), Main.GetString("LIMITER_RELAY_RelaySignal3")),
                    Editable = true, Value = null
                }
            };
        }
    }
}

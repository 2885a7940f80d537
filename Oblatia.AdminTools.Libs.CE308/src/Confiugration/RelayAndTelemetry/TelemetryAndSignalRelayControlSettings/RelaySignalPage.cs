/*
 * Builds a configuration page for the first signal relay and moves its settings to and from a
 * device session through named state keys. The page has three groups: the event control mode, the
 * operation mode with its telemetry type, and a table of eight arbitrator entries. Exchange runs
 * three steps in a fixed order. Each step does nothing unless its parameters are Loaded, then
 * branches on Read or Write. Reads turn session text (an enum name or JSON) into integer parameter
 * values, writes turn those integers back into enum members and JSON, and every step records its
 * outcome in ExecState, marking ExecError and rethrowing on exceptions.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.UILib;

using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.Arbitrator;
using Oblatia.Cloud.Primitives.Exchange.DioControl;

using System.Reflection;
using System.Text.Json;

using DioControlMode = Oblatia.Cloud.Primitives.Exchange.MaximumHours.DioControlMode;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.TelemetryAndSignalRelayControlSettings;

[AtLibraryKey("AT_RELAY_AND_TELEMETRY_RELAY_SIGNAL_1_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_RELAY_AND_TELEMETRY/AT_LIB_NODE_RELAY_SIGNAL_1",NodesTypes.Specialized)]
public class RelaySignalPage : Page
{
    /// <summary>
    /// The fields keep the injected parameters for the exchange methods. ArbitratorExchange finds
    /// the _ARBITR_ fields by reflection over non-public instance fields, not by name. A field made
    /// public or static, or given a type not assignable to Parameter, would drop out of the
    /// arbitrator read and write.
    /// </summary>
    private readonly Parameter _SPODES_EVENT_CONTROL_MODE;
    private readonly Parameter _RELAY_SIGNAL_1_OPERATION_MODE;
    private readonly Parameter _ARBITR_MANUAL;
    private readonly Parameter _ARBITR_LOCAL_1;
    private readonly Parameter _ARBITR_LOCAL_2;
    private readonly Parameter _ARBITR_LOCAL_3;
    private readonly Parameter _ARBITR_LOCAL_4;
    private readonly Parameter _ARBITR_LOCAL_5;
    private readonly Parameter _ARBITR_LOCAL_6;
    private readonly Parameter _ARBITR_LOCAL_7;

    /// <summary>
    /// The same Parameter objects go into both the groups and the private fields, so the values
    /// edited through the groups are the ones the exchange methods read and write.
    /// </summary>
    public RelaySignalPage(
        [AtLibraryKey("AT_RELAY_SIGNAL_1_SPODES_EVENT_CONTROL_MODE")]Parameter SPODES_EVENT_CONTROL_MODE,
        [AtLibraryKey("AT_RELAY_SIGNAL_1_OPERATION_MODE")] Parameter RELAY_SIGNAL_1_OPERATION_MODE,
        [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_MANUAL")]Parameter ARBITR_MANUAL,
        [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_1")] Parameter ARBITR_LOCAL_1,
        [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_2")] Parameter ARBITR_LOCAL_2,
        [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_3")] Parameter ARBITR_LOCAL_3,
        [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_4")] Parameter ARBITR_LOCAL_4,
        [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_5")] Parameter ARBITR_LOCAL_5,
        [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_6")] Parameter ARBITR_LOCAL_6,
        [AtLibraryKey("AT_RELAY_SIGNAL_1_ARBITR_LOCAL_7")] Parameter ARBITR_LOCAL_7
        )
    {
        Editable = false;
        // In the second and third groups, the order of ParValueCaptions follows the Values indices
        // used below. For the operation mode, 0 is the mode and 1 the telemetry type. For each
        // arbitrator entry, 1 and 2 are the disconnection and connection permissions, 3 and 4 the
        // weights stored as positions, and 5 the last request; index 0 is never set by this class.
        Groups = new()
        {   
            new()
            {
                Caption = Main.GetString("AT_SPODES_EVENT_CONTROL_MODE_CAPTION"),
                Visible=true,
                Editable=true,
                Parameters = new()
                {
                    SPODES_EVENT_CONTROL_MODE
                }                                
            },
            new()
            {
                Caption = Main.GetString("AT_RELAY_SIGNAL_1_OPERATION_MODE_CAPTION"),
                Visible = true,
                Editable=true,
                ShowTable = true,
                ParValueCaptions = new()
                {
                    Main.GetString("RELAY_OPERATION_MODE"),
                    Main.GetString("RELAY_OPERATION_TELEMETRY_TYPE")
                },
                Parameters = new()
                    {
                        RELAY_SIGNAL_1_OPERATION_MODE
                    }
            },
            new()
            {
                Caption = Main.GetString("AT_ARBITRATOR_CAPTION"),
                Visible = true,
                ShowTable = true,
                Editable=true,
                ParValueCaptions = new()
                {
                    Main.GetString("ARBITRATOR_Number"),
                    Main.GetString("ARBITRATOR_DisconnectionPermission"),
                    Main.GetString("ARBITRATOR_ConnectionPermission"),
                    Main.GetString("ARBITRATOR_DisconnectionWeight"),
                    Main.GetString("ARBITRATOR_ConnectionWeight"),
                    Main.GetString("ARBITRATOR_LastRequest"),
                },
                Parameters = new()
                {
                   ARBITR_MANUAL,
                   ARBITR_LOCAL_1,
                   ARBITR_LOCAL_2,
                   ARBITR_LOCAL_3,
                   ARBITR_LOCAL_4,
                   ARBITR_LOCAL_5,
                   ARBITR_LOCAL_6,
                   ARBITR_LOCAL_7
                }
            }
        };
        _SPODES_EVENT_CONTROL_MODE = SPODES_EVENT_CONTROL_MODE;
        _RELAY_SIGNAL_1_OPERATION_MODE = RELAY_SIGNAL_1_OPERATION_MODE;
        _ARBITR_MANUAL = ARBITR_MANUAL;
        _ARBITR_LOCAL_1 = ARBITR_LOCAL_1;
        _ARBITR_LOCAL_2 = ARBITR_LOCAL_2;
        _ARBITR_LOCAL_3 = ARBITR_LOCAL_3;
        _ARBITR_LOCAL_4 = ARBITR_LOCAL_4;
        _ARBITR_LOCAL_5 = ARBITR_LOCAL_5;
        _ARBITR_LOCAL_6 = ARBITR_LOCAL_6;
        _ARBITR_LOCAL_7 = ARBITR_LOCAL_7;
        // Gives each parameter a back-reference to the group that holds it. This has to run after
        // Groups is built so that every parameter, the eight arbitrator ones included, receives
        // one.
        foreach (Group item in Groups)
        {
            foreach (Parameter par in item.Parameters)
            {
                par.GroupObj = item;
            }
        }
    }

    /// <summary>
    /// The steps run one after another. Each step rethrows after marking ExecError, so an exception
    /// in an earlier step skips the later ones; a step that returns early because it is not Loaded
    /// does not affect the others.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        await this.EventControlModeExchange(context,cancellationToken);
        await this.RelaySignalOperationModeExchange(context, cancellationToken);
        await this.ArbitratorExchange(context, cancellationToken);
    }

    private async Task EventControlModeExchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // For any state other than Loaded, nothing is read or written and ExecState keeps its
        // previous value. Actions other than Read and Write fall through the switch with no
        // effect.
        if (_SPODES_EVENT_CONTROL_MODE.State != ParStates.Loaded) return;
        switch (context.Action)
        {
            case Actions.Read:
                try
                {
                    var state = await context.Session.ReadState("ST_DIO_SIGNALRELAY1_CONTROL_MODE", cancellationToken);
                    var res = state?.ToString();
                    // Enum.IsDefined with a string accepts only an exact member name. A numeric or
                    // differently cased reply is ignored, and ExecState is left unchanged rather
                    // than set to an error.
                    if (res != null && Enum.IsDefined(typeof(DioControlMode), res))
                    {
                        if(Enum.TryParse(res, out DioControlMode mode))
                        {
                            // The parameter holds the member's underlying integer, not its name.
                            _SPODES_EVENT_CONTROL_MODE.Values[0].Value = (int)mode;
                            _SPODES_EVENT_CONTROL_MODE.ExecState = ParExecStates.Executed;
                        }
                    }
                }
                catch(Exception)
                {
                    _SPODES_EVENT_CONTROL_MODE.ExecState = ParExecStates.ExecError;
                    throw;
                }
                break;
            case Actions.Write:
                try
                {
                    var val = _SPODES_EVENT_CONTROL_MODE.Values[0].Value;
                    // Enum.TryParse accepts both names and numeric strings, so a stored 2 becomes
                    // the member whose underlying value is 2, and mode.ToString() sends that
                    // member's name. A null or unparseable value sends nothing and leaves
                    // ExecState unchanged.
                    var res = val?.ToString();
                    if (res != null && Enum.TryParse(res, out DioControlMode mode))
                    {
                        var writeState = await context.Session.WriteState("ST_DIO_SIGNALRELAY1_CONTROL_MODE", mode.ToString(), cancellationToken);
                        // The boolean from WriteState chooses between Executed and ExecError. Any
                        // exception, cancellation included, is marked ExecError and rethrown.
                        _SPODES_EVENT_CONTROL_MODE.ExecState = writeState ? ParExecStates.Executed : ParExecStates.ExecError;
                    }
                }
                catch (Exception)
                {
                    _SPODES_EVENT_CONTROL_MODE.ExecState = ParExecStates.ExecError;
                    throw;
                }
                break;
        }
    }

    private async Task RelaySignalOperationModeExchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        if (_RELAY_SIGNAL_1_OPERATION_MODE.State != ParStates.Loaded) return;
        switch (context.Action)
        {
            case Actions.Read:
                try
                {                    
                    // The reply is JSON carrying both fields; a malformed payload makes
                    // Deserialize throw JsonException, which the catch handles. A null reply or a
                    // JSON null leaves the values and ExecState unchanged.
                    var json = await context.Session.ReadState("ST_TELEMETRY_MODE1", cancellationToken);
                    var res = json?.ToString();
                    if (res != null)
                    {
                        var result = System.Text.Json.JsonSerializer.Deserialize<RelaySignalOperationDTO>(res);
                        if (result != null)
                        {
                            _RELAY_SIGNAL_1_OPERATION_MODE.Values[0].Value = (int)result.Mode;
                            _RELAY_SIGNAL_1_OPERATION_MODE.Values[1].Value = (int)result.TelemetryType;
                            _RELAY_SIGNAL_1_OPERATION_MODE.ExecState = ParExecStates.Executed;
                        }
                    }
                }
                catch (Exception)
                {
                    _RELAY_SIGNAL_1_OPERATION_MODE.ExecState = ParExecStates.ExecError;
                    throw;
                }
                break;
            case Actions.Write:
                try
                {
                    var controlModeValue = _RELAY_SIGNAL_1_OPERATION_MODE.Values[0].Value;
                    var controlTelemetryTypeValue = _RELAY_SIGNAL_1_OPERATION_MODE.Values[1].Value;
                    // Both values must be present and must parse, each by name or number, before
                    // anything is sent. The two always travel together as one JSON object, so
                    // changing only one of them still sends the other's current value.
                    if (controlModeValue != null && controlTelemetryTypeValue!=null)
                    {
                        if (Enum.TryParse(controlModeValue.ToString(),out RelaySignalOperation_Mode modeValue)
                            && Enum.TryParse(controlTelemetryTypeValue.ToString(), out RelaySignalOperation_TelemetryType telemetryValue))
                        {
                            var data = new RelaySignalOperationDTO(modeValue, telemetryValue);
                            var json = System.Text.Json.JsonSerializer.Serialize(data);
                            var res = await context.Session.WriteState("ST_TELEMETRY_MODE1", json, cancellationToken);                           
                            _RELAY_SIGNAL_1_OPERATION_MODE.ExecState = res ? ParExecStates.Executed : ParExecStates.ExecError;
                        }
                    }
                }
                catch (Exception)
                {
                    _RELAY_SIGNAL_1_OPERATION_MODE.ExecState = ParExecStates.ExecError;
                    throw;
                }
                break;
        }
    }

    private async Task ArbitratorExchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // The query is deferred: Any, both foreach loops and every SetState call re-run the
        // reflection and the GetValue calls. It keeps only fields whose current value is an
        // ArbitratorParameter with Visible true, so a field declared as Parameter that holds
        // another subtype is skipped.
        var fields = this.GetType()
            .GetFields(BindingFlags.NonPublic|BindingFlags.Instance)
            .Where(x => x.FieldType.IsAssignableTo(typeof(Parameter)))
            .Where(x => x.GetValue(this) is ArbitratorParameter w && w?.Visible == true)
            .Select(s => new { Field = s, CurrentParam = s.GetValue(this) as ArbitratorParameter });
        // The whole block runs when at least one visible entry is Loaded. From then on every
        // visible entry is read or written, including entries that are not Loaded.
        var check = fields.Where(w => w.CurrentParam?.State == ParStates.Loaded);
        if (!check.Any())
            return;
        switch (context.Action)
        {
            case Actions.Read:
                try
                {
                    bool result_ok = true;
                    // A null reply leaves result_ok true, so no values change and no ExecState is
                    // set.
                    var json = await context.Session.ReadState("ST_ARBITRATOR_RELAY_SIGNAL_1", cancellationToken);
                    if (json != null)
                    {
                        var arbitr_dto = System.Text.Json.JsonSerializer.Deserialize<ArbitratorDTO>(json);
                        if(arbitr_dto!=null)
                        {
                            foreach(var fi in fields)
                            {
                                var para= fi.CurrentParam;
                                if (para == null)
                                    continue;
                                // Arbitr is mapped to a DioControlEventType by dropping "ARBITR_"
                                // and parsing the rest; for example, "ARBITR_LOCAL_3" becomes
                                // "LOCAL_3", which must be a member name or a number of that enum.
                                // One entry that fails to parse stops the loop and marks every
                                // entry ExecError.
                                var name = para.Arbitr.Replace("ARBITR_", "");
                                if (Enum.TryParse(name, out DioControlEventType arbitrType))
                                {
                                    if (arbitr_dto.Permissions.ContainsKey(arbitrType))
                                    {
                                        // A key missing from Permissions, Weights or LastRequest
                                        // leaves those columns as they were without counting as a
                                        // failure. A missing ActionType inside an inner dictionary
                                        // throws KeyNotFoundException, which the catch turns into
                                        // ExecError.
                                        para.Values[1].Value = arbitr_dto.Permissions[arbitrType][ActionType.Deactivation];
                                        para.Values[2].Value = arbitr_dto.Permissions[arbitrType][ActionType.Activation];
                                    }
                                    if (arbitr_dto.Weights.ContainsKey(arbitrType))
                                    {
                                        if (Enum.TryParse(arbitr_dto.Weights[arbitrType][ActionType.Deactivation].ToString(),out ArbitratorWeigh wDis))
                                        {
                                            // The weight column stores the member's position in
                                            // Enum.GetValues order, which is sorted by underlying
                                            // value, not the value itself. The Write branch maps
                                            // the position back the same way.
                                            var idx = Array.IndexOf(Enum.GetValues(wDis.GetType()), wDis);
                                            para.Values[3].Value = idx;
                                        }
                                        if(Enum.TryParse(arbitr_dto.Weights[arbitrType][ActionType.Activation].ToString(), out ArbitratorWeigh wAct))
                                        {
                                            var idx = Array.IndexOf(Enum.GetValues(wAct.GetType()), wAct);
                                            para.Values[4].Value = idx;
                                        }
                                    }
                                    if (arbitr_dto.LastRequest.ContainsKey(arbitrType))
                                    {
                                        // The last request is encoded as 0 when Deactivation is
                                        // true, 1 when only Activation is true and 2 when neither
                                        // is; when both are true the result is 0.
                                        para.Values[5].Value = arbitr_dto.LastRequest[arbitrType][ActionType.Deactivation]?0: arbitr_dto.LastRequest[arbitrType][ActionType.Activation]?1:2;
                                    }
                                    // This marks all entries Executed after each successful entry.
                                    // A later failure overrides it through the result_ok check, so
                                    // the final state is Executed only if every entry parsed.
                                    SetState(fields.Select(s => s.Field), true);
                                }
                                else
                                {
                                    result_ok = false;
                                    break;
                                }
                                    
                            }
                        }
                        else result_ok = false;
                    }
                    if(!result_ok)
                    {
                        SetState(fields.Select(s => s.Field), false);
                    }
                }
                catch
                {
                    SetState(fields.Select(s => s.Field), false);
                    throw;
                }                
                break;
            case Actions.Write:
                try
                {
                    // Both dictionaries are keyed by the event type's position in Enum.GetValues,
                    // and that position is later cast straight to DioControlEventType. Two entries
                    // with the same event type make Add throw ArgumentException, which ends in
                    // ExecError for all entries.
                    Dictionary<int, Dictionary<ActionType, bool>> permissions = new();
                    Dictionary<int, Dictionary<ActionType, ArbitratorWeigh>> weights = new();
                    // Any missing or unusable value clears writeOk and stops the loop; nothing is
                    // then sent and every entry keeps its previous ExecState.
                    bool writeOk = true;
                    foreach (var fi in fields)
                    {
                        var para = fi.CurrentParam;                        
                        if (para == null)
                            continue;
                        var name=para.Arbitr.Replace("ARBITR_", "");
                        if(Enum.TryParse(name,out DioControlEventType arbitrType))
                        {
                            var type_nomer = Array.IndexOf(Enum.GetValues(arbitrType.GetType()), arbitrType);
                            var permissDisconnect = para.Values[1].Value;
                            var permissConnect = para.Values[2].Value;
                            if (permissDisconnect == null || permissConnect == null)
                            {
                                writeOk = false;
                                break;
                            }
                            // A permission is true only when its value converts to exactly 1, so
                            // 0, 2 or any other number gives false. A value that Convert.ToInt32
                            // cannot handle throws, and the catch marks ExecError.
                            permissions.Add(type_nomer, new Dictionary<ActionType, bool>
                            {
                                {ActionType.Deactivation, Convert.ToInt32(permissDisconnect)==1},
                                {ActionType.Activation, Convert.ToInt32(permissConnect)==1}
                            });
                            var weightDisconnect = para.Values[3].Value;
                            var weightConnect = para.Values[4].Value;
                            if(weightDisconnect == null || weightConnect == null)
                            {
                                writeOk = false;
                                break;
                            }
                            // The stored weights are positions into Enum.GetValues; index 0 yields
                            // the lowest-valued ArbitratorWeigh member. An index outside the array
                            // makes GetValue throw IndexOutOfRangeException, which ends in
                            // ExecError.
                            var wco = Enum.GetValues(typeof(ArbitratorWeigh)).GetValue(Convert.ToInt32(weightConnect));
                            var wdo = Enum.GetValues(typeof(ArbitratorWeigh)).GetValue(Convert.ToInt32(weightDisconnect));
                            if(wco==null||wdo==null)
                            {
                                writeOk = false;
                                break;
                            }
                            // Elements of Enum.GetValues are defined members, so for any in-range
                            // index these checks pass, and the round trip through the name yields
                            // typed ArbitratorWeigh values.
                            if (Enum.IsDefined(typeof(ArbitratorWeigh), wco) 
                                && Enum.IsDefined(typeof(ArbitratorWeigh), wdo) 
                                && Enum.TryParse(wco.ToString(),out ArbitratorWeigh wc) 
                                && Enum.TryParse(wdo.ToString(),out ArbitratorWeigh wd)
                                )
                            {                                
                                weights.Add(type_nomer, new Dictionary<ActionType, ArbitratorWeigh>
                                {
                                    {ActionType.Deactivation, wd },
                                    {ActionType.Activation, wc }
                                });
                            }
                            else
                            {
                                writeOk = false;
                                break;
                            }
                        }
                        else
                        {
                            writeOk = false;
                            break;
                        }
                    }
                    if (writeOk)
                    {
                        var p = permissions.ToDictionary(d => (DioControlEventType)d.Key, d => d.Value);
                        var w = weights.ToDictionary(d => (DioControlEventType)d.Key, d => d.Value);
                        // Each successful entry adds to both dictionaries, so either both are
                        // filled or nothing is sent; an empty one would go into ArbitratorWriteDTO
                        // as null.
                        if(p.Any()||w.Any())
                        {
                            var write = new ArbitratorWriteDTO(p.Any() ? p : null, w.Any() ? w : null);
                            var json = System.Text.Json.JsonSerializer.Serialize(write);
                            var res = await context.Session.WriteState("ST_ARBITRATOR_RELAY_SIGNAL_1", json, cancellationToken);
                            // The single WriteState result sets ExecState for every visible
                            // arbitrator entry at once.
                            SetState(fields.Select(s => s.Field), res);
                        }
                        
                    }
                }
                catch
                {
                    SetState(fields.Select(s => s.Field), false);
                    throw;
                }
                break;
        }
    }    

    /// <summary>
    /// Gives a set of entries one shared outcome. A field whose current value is not a Parameter,
    /// null included, is skipped.
    /// </summary>
    private void SetState(IEnumerable<FieldInfo> fields, bool res)
    {
        foreach (var f in fields)
        {
            if (f.GetValue(this) is not Parameter par)
                continue;
            par.ExecState = res? ParExecStates.Executed : ParExecStates.ExecError;
        }
    }
}

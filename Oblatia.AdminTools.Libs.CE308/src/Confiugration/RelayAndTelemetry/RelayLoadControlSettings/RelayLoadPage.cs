/*
 * Builds an admin page of nine injected parameters and moves their values between the page and the
 * exchange session. Exchange runs two steps in a fixed order. The first reads or writes one
 * control-mode value as an enum member name under one state key. The second reads or writes a
 * table of arbitrator rows as JSON under another key. The table rows are found at run time by
 * reflecting over this class's private fields, and each step records success or failure on the
 * parameters' ExecState, rethrowing any exception after marking failure.
 */
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.Common;
using Oblatia.Cloud.Primitives.Exchange.Arbitrator;
using Oblatia.Cloud.Primitives.Exchange.MaximumHours;
using System.Reflection;
using System.Text.Json;
using static Oblatia.AdminTools.DataModel.Localizer;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.RelayLoadControlSettings
{
    /// <summary>
    /// Each injected parameter is kept in a private field because the arbitrator step finds its
    /// rows by reflecting over those fields. Any further private Parameter field that holds a
    /// visible ArbitratorParameter joins every arbitrator read and write.
    /// </summary>
    [AtNode(nodePath: "AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_RELAY_AND_TELEMETRY/AT_LIB_NODE_RELAY_LOAD",
            nodeType: NodesTypes.PAGE)]
    [AtLibraryKey("AT_RELAY_AND_TELEMETRY_RELAY_LOAD_PAGE")]
    public class RelayLoadPage : Page
    {
        /// <summary>
        /// The control-mode value is stored in Values[0] as the enum's numeric value, not its name.
        /// </summary>
        private readonly Parameter _SPODES_EVENT_CONTROL_MODE;

        /// <summary>
        /// The eight arbitrator fields are never read by name; ArbitratorExchange and SetState
        /// reach them only through reflection.
        /// </summary>
        private readonly Parameter _ARBITR_MANUAL;
        private readonly Parameter _ARBITR_LOCAL_1;
        private readonly Parameter _ARBITR_LOCAL_2;
        private readonly Parameter _ARBITR_LOCAL_3;
        private readonly Parameter _ARBITR_LOCAL_4;
        private readonly Parameter _ARBITR_LOCAL_5;
        private readonly Parameter _ARBITR_LOCAL_6;
        private readonly Parameter _ARBITR_LOCAL_7;

        public RelayLoadPage(
            [AtLibraryKey("AT_RELAY_LOAD_SPODES_EVENT_CONTROL_MODE")] Parameter SPODES_EVENT_CONTROL_MODE,
            [AtLibraryKey("AT_RELAY_LOAD_ARBITR_MANUAL")] Parameter ARBITR_MANUAL,
            [AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_1")] Parameter ARBITR_LOCAL_1,
            [AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_2")] Parameter ARBITR_LOCAL_2,
            [AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_3")] Parameter ARBITR_LOCAL_3,
            [AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_4")] Parameter ARBITR_LOCAL_4,
            [AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_5")] Parameter ARBITR_LOCAL_5,
            [AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_6")] Parameter ARBITR_LOCAL_6,
            [AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_7")] Parameter ARBITR_LOCAL_7
            )
        {
            // Editing is off at page level, and each group below sets its own Editable flag to
            // true.
            Editable = false;
            // The six table captions line up with Values[0] to Values[5] of each arbitrator row;
            // ArbitratorExchange fills indexes 1 to 5 and never touches index 0.
            Groups = [
                new()
                {
                    Caption = Main.GetString("AT_SPODES_EVENT_CONTROL_MODE_CAPTION"),
                    Visible = true,
                    Editable = true,
                    Parameters = [SPODES_EVENT_CONTROL_MODE]
                },
                new()
                {
                    Caption = Main.GetString("AT_ARBITRATOR_CAPTION"),
                    Visible = true,
                    ParValueCaptions = [
                        Main.GetString("ARBITRATOR_Number"),
                        Main.GetString("ARBITRATOR_DisconnectionPermission"),
                        Main.GetString("ARBITRATOR_ConnectionPermission"),
                        Main.GetString("ARBITRATOR_DisconnectionWeight"),
                        Main.GetString("ARBITRATOR_ConnectionWeight"),
                        Main.GetString("ARBITRATOR_LastRequest")
                        ],
                    ShowTable = true,
                    Editable = true,
                    Parameters = [ARBITR_MANUAL, ARBITR_LOCAL_1, ARBITR_LOCAL_2, ARBITR_LOCAL_3, ARBITR_LOCAL_4, ARBITR_LOCAL_5, ARBITR_LOCAL_6, ARBITR_LOCAL_7]
                },
            ];

            _SPODES_EVENT_CONTROL_MODE = SPODES_EVENT_CONTROL_MODE;

            _ARBITR_MANUAL = ARBITR_MANUAL;
            _ARBITR_LOCAL_1 = ARBITR_LOCAL_1;
            _ARBITR_LOCAL_2 = ARBITR_LOCAL_2;
            _ARBITR_LOCAL_3 = ARBITR_LOCAL_3;
            _ARBITR_LOCAL_4 = ARBITR_LOCAL_4;
            _ARBITR_LOCAL_5 = ARBITR_LOCAL_5;
            _ARBITR_LOCAL_6 = ARBITR_LOCAL_6;
            _ARBITR_LOCAL_7 = ARBITR_LOCAL_7;

            // Gives every parameter a back-reference to the group holding it; this must run after
            // Groups is assigned, since the loop reads that list.
            foreach (var group in Groups)
            {
                foreach (var par in group.Parameters)
                {
                    par.GroupObj = group;
                }
            }
        }

        /// <summary>
        /// The control-mode step runs first, and both steps rethrow their exceptions, so a failure
        /// there skips the arbitrator step for this call.
        /// </summary>
        public async override Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            await EventControlModeExchange(context, cancellationToken);
            await ArbitratorExchange(context, cancellationToken);
        }

        private async Task EventControlModeExchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // A parameter not in ST_DISPLAY is neither read nor written, and its ExecState keeps
            // its previous value.
            if (_SPODES_EVENT_CONTROL_MODE.State != ParStates.ST_DISPLAY) return;

            switch (context.Action)
            {
                case Actions.READ:
                    try
                    {
                        string? state = await context.Session.ReadState("ST_DIO_LOADRELAY1_CONTROL_MODE", cancellationToken);
                        var res = state?.ToString();
                        // IsDefined with a string checks member names only, so a numeric reply
                        // such as "2" is rejected even though TryParse alone would accept it. Text
                        // that names no member changes neither the value nor ExecState.
                        if (res is not null
                            && Enum.IsDefined(typeof(DioControlMode), res)
                            && Enum.TryParse<DioControlMode>(res, out var mode))
                        {
                            _SPODES_EVENT_CONTROL_MODE.Values[0].Value = (int)mode;

                            _SPODES_EVENT_CONTROL_MODE.ExecState = ParExecStates.EXEC_RES_OK;
                        }
                    }
                    catch (Exception)
                    {
                        // Any session or parse exception is recorded as failure and then passed on
                        // to Exchange's caller.
                        _SPODES_EVENT_CONTROL_MODE.ExecState = ParExecStates.EXEC_RES_FAIL;
                        throw;
                    }
                    break;
                case Actions.WRITE:
                    try
                    {
                        // TryParse accepts a member name or any number, so a stored int of 1
                        // parses to the member valued 1. A number with no matching member still
                        // parses and is then sent as its digits by ToString.
                        var val = _SPODES_EVENT_CONTROL_MODE.Values[0].Value;
                        var res = val?.ToString();
                        if (res is not null
                            && Enum.TryParse<DioControlMode>(res, out var mode))
                        {
                            var writeRes = await context.Session.WriteState("ST_DIO_LOADRELAY1_CONTROL_MODE", mode.ToString(), cancellationToken);
                            // A null or unparseable value sends nothing and leaves ExecState
                            // unchanged; otherwise the bool from WriteState becomes OK or FAIL.
                            _SPODES_EVENT_CONTROL_MODE.ExecState = writeRes
                                ? ParExecStates.EXEC_RES_OK
                                : ParExecStates.EXEC_RES_FAIL;
                        }
                    }
                    catch (Exception)
                    {
                        _SPODES_EVENT_CONTROL_MODE.ExecState = ParExecStates.EXEC_RES_FAIL;
                        throw;
                    }
                    break;
            }
        }

        /// <summary>
        /// The field query below is deferred, so each enumeration of fields, including every
        /// SetState call, runs the reflection again and rechecks Visible.
        /// </summary>
        private async Task ArbitratorExchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // все значимые параметры
            var fields = GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(x => x.FieldType.IsAssignableTo(typeof(Parameter))
                    && x.GetValue(this) is ArbitratorParameter par && par is not null
                    && par.Visible)
                .Select(s => (Field: s, CurrentParam: s.GetValue(this) as ArbitratorParameter));

            // првоерка, что хоать один параметр отображен на странице
            var check = fields.Where(w => w.CurrentParam?.State == ParStates.ST_DISPLAY);
            // The step stops only when no visible row is displayed; once one row is displayed, all
            // visible rows are read or written together.
            if (!check.Any()) return;

            switch (context.Action)
            {
                case Actions.READ:
                    try
                    {
                        // Starts true, so a null reply leaves every ExecState untouched. It turns
                        // false on a null DTO or an unrecognised row name.
                        bool res = true;
                        // чтение
                        string? respons = await context.Session.ReadState("ST_ARBITRATOR", cancellationToken);
                        if (respons is not null)
                        {
                            // Malformed JSON throws here and reaches the catch below, which marks
                            // every row failed.
                            var result = JsonSerializer.Deserialize<ArbitratorDTO>(respons);
                            if (result is not null)
                            {
                                foreach (var fi in fields)
                                {
                                    var para = fi.CurrentParam;
                                    if (para is null) continue;

                                    // Every occurrence of "ARBITR_" is removed, so
                                    // "ARBITR_LOCAL_1" becomes "LOCAL_1". The result must then
                                    // parse as a DioControlEventType name.
                                    var arbitr = para.Arbitr.Replace("ARBITR_", "");

                                    if (Enum.TryParse<DioControlEventType>(arbitr, out var e))
                                    {
                                        // An event absent from one of the three dictionaries keeps
                                        // its old cells for that part. A present event missing
                                        // either inner action key throws KeyNotFoundException,
                                        // which the catch below handles.
                                        if (result.Permissions.ContainsKey(e))
                                        {
                                            para.Values[1].Value = result.Permissions[e][ActionType.DISCONNECT];
                                            para.Values[2].Value = result.Permissions[e][ActionType.CONNECT];
                                        }
                                        if (result.Weights.ContainsKey(e))
                                        {
                                            // Cells 3 and 4 hold the weight's position in
                                            // Enum.GetValues, which lists members in ascending
                                            // order of their unsigned values. With members valued
                                            // 0, 5 and 10, a weight of 5 is stored as 1.
                                            if (Enum.TryParse<ArbitratorWeigh>(result.Weights[e][ActionType.DISCONNECT].ToString(), out var wDis))
                                            {
                                                int i = Array.IndexOf(Enum.GetValues(wDis.GetType()), wDis);
                                                para.Values[3].Value = i;
                                            }
                                            if (Enum.TryParse<ArbitratorWeigh>(result.Weights[e][ActionType.CONNECT].ToString(), out var wCon))
                                            {
                                                int i = Array.IndexOf(Enum.GetValues(wCon.GetType()), wCon);
                                                para.Values[4].Value = i;
                                            }
                                        }
                                        // Stores 0 when the disconnect flag is set, else 1 when
                                        // the connect flag is set, else 2. With both flags true,
                                        // disconnect wins and 0 is stored.
                                        if (result.LastRequest.ContainsKey(e)) para.Values[5].Value
                                                = result.LastRequest[e][ActionType.DISCONNECT]
                                                ? 0
                                                : result.LastRequest[e][ActionType.CONNECT]
                                                  ? 1
                                                  : 2;

                                        // Runs after each recognised row and marks every row OK,
                                        // not only this one. A later unrecognised row turns all of
                                        // them to FAIL through the check below.
                                        SetState(fields.Select(s => s.Field), res);
                                    }
                                    else
                                    {
                                        // Stops at the first unrecognised name. Rows before it
                                        // keep the values just read, and rows after it keep their
                                        // old values.
                                        res = false;
                                        break;
                                    }
                                }
                            }
                            else res = false;
                        }
                        if (!res)
                        {
                            SetState(fields.Select(s => s.Field), false);
                        }
                    }
                    catch
                    {
                        // Any exception, including a missing inner key, marks every row failed
                        // before it is rethrown.
                        SetState(fields.Select(s => s.Field), false);
                        throw;
                    }
                    break;
                case Actions.WRITE:
                    try
                    {
                        // Rows are collected first and sent in one write, so one bad row blocks
                        // the whole table.
                        var permissions = new Dictionary<int, Dictionary<ActionType, bool>>();
                        var weights = new Dictionary<int, Dictionary<ActionType, ArbitratorWeigh>>();
                        bool writeOk = true;

                        // Проверка корректности атрибутов
                        foreach (var fi in fields)
                        {
                            var para = fi.CurrentParam;
                            if (para is null) continue;

                            var arbitr = para.Arbitr.Replace("ARBITR_", "");

                            if (Enum.TryParse<DioControlEventType>(arbitr, out var e))
                            {
                                // Both maps are keyed by the event's position in Enum.GetValues,
                                // not by the enum value. The cast back to DioControlEventType
                                // further down gives the same member only when the enum's values
                                // run 0, 1, 2 in order.
                                var ei = Array.IndexOf(Enum.GetValues(e.GetType()), e);

                                // Запись в permissions
                                object? permissDisconnect = para.Values[1].Value;
                                object? permissConnect = para.Values[2].Value;
                                // Any row with a missing value stops the loop and nothing is
                                // written. Rows already collected are discarded, and all fields
                                // are marked failed.
                                if (permissDisconnect is null || permissConnect is null)
                                {
                                    writeOk = false;
                                    break;
                                }
                                // A cell equal to exactly 1 means permitted, and any other number,
                                // such as 0 or 2, means not permitted. Two rows that map to the
                                // same event make Add throw, and the catch then marks every row
                                // failed.
                                permissions.Add(ei,
                                    new Dictionary<ActionType, bool> { 
                                        { ActionType.DISCONNECT, Convert.ToInt32(permissDisconnect) == 1},
                                        { ActionType.CONNECT, Convert.ToInt32(permissConnect) == 1}
                                    });

                                // Запись в weights
                                object? weightDisconnect = para.Values[3].Value;
                                object? weightConnect = para.Values[4].Value;
                                if (weightDisconnect is null || weightConnect is null)
                                {
                                    writeOk = false;
                                    break;
                                }
                                // The cells hold positions, so GetValue turns a position back into
                                // a member. With members valued 0, 5 and 10, a cell of 1 gives the
                                // member valued 5. A position past the end throws
                                // IndexOutOfRangeException, and every row is marked failed.
                                var wco = Enum.GetValues(typeof(ArbitratorWeigh)).GetValue(Convert.ToInt32(weightConnect));
                                var wdo = Enum.GetValues(typeof(ArbitratorWeigh)).GetValue(Convert.ToInt32(weightDisconnect));
                                if (wco is null || wdo is null)
                                {
                                    writeOk = false;
                                    break;
                                }
                                // The name round trip through IsDefined and TryParse turns the
                                // boxed members into typed ArbitratorWeigh values.
                                if (Enum.IsDefined(typeof(ArbitratorWeigh), wco)
                                    && Enum.IsDefined(typeof(ArbitratorWeigh), wdo)
                                    && Enum.TryParse<ArbitratorWeigh>(wco.ToString(), out var wc)
                                    && Enum.TryParse<ArbitratorWeigh>(wdo.ToString(), out var wd))
                                {
                                    weights.Add(ei,
                                        new Dictionary<ActionType, ArbitratorWeigh> {
                                            { ActionType.DISCONNECT, wd },
                                            { ActionType.CONNECT, wc }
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

                        // A write failure found by validation skips WriteState and marks all
                        // fields failed.
                        if (writeOk)
                        {
                            // Turns the int keys back into event keys for the DTO.
                            var p = permissions.ToDictionary(d => (DioControlEventType)d.Key, d => d.Value);
                            var w = weights.ToDictionary(d => (DioControlEventType)d.Key, d => d.Value);
                            // A weights entry is added for each permissions entry, so when
                            // validation passes the two maps are both empty or both filled. With
                            // both empty, nothing is sent and ExecState is unchanged.
                            if (p.Any() || w.Any())
                            {
                                // запись
                                var write = new ArbitratorWriteDTO(p.Any() ? p : null, w.Any() ? w : null);


                                // One JSON write carries every collected row, and its bool result
                                // sets OK or FAIL on all rows at once.
                                var res = await context.Session.WriteState(
                                    "ST_ARBITRATOR",
                                    JsonSerializer.Serialize(write), cancellationToken);

                                SetState(fields.Select(s => s.Field), res);
                            }
                        }
                        else
                        {
                            SetState(fields.Select(s => s.Field), false);
                        }
                    }
                    catch
                    {
                        // Failed conversions, duplicate keys, out-of-range weights and session
                        // errors all end here.
                        SetState(fields.Select(s => s.Field), false);
                        throw;
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets one shared outcome on every listed field whose current value is a Parameter and
        /// skips other fields. Each call reads the field values again through reflection.
        /// </summary>
        private void SetState(IEnumerable<FieldInfo> fields, bool res)
        {
            foreach (var fi in fields)
            {
                if (fi.GetValue(this) is not Parameter para || para is null) continue;
                para.ExecState = res ? ParExecStates.EXEC_RES_OK : ParExecStates.EXEC_RES_FAIL;
            }
        }
    }
}

/*
 * Shows a meter's load relay and its limiters as three parameter groups, and exchanges them with
 * the device through the session in `PageExchangeContext`. `Exchange` runs the relay step first
 * and the limiter step second, and each step acts only on the context actions it handles. Both
 * steps find their parameters by reflecting over the private `Parameter` fields set in the
 * constructor, so those fields and the `Groups` layout must hold the same objects. Reads fill
 * `Values` and set `ExecState` per parameter. Writes and commands report failures through
 * `_runtime` and then rethrow.
 */
using System.Reflection;
using System.Text.Json;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.AdminTools.Libs.CE308.Pages.LoadControl.Limits;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;
using Oblatia.Cloud.Primitives.Exchange.MaximumHours;
using Oblatia.Hes.Exchanger.Core.Abstractions;
// ReSharper disable ReturnTypeCanBeNotNullable

namespace Oblatia.AdminTools.Libs.CE308.Pages.LoadControl;

/// <summary>
/// Holds four relay parameters and six limiter parameters, all injected through the constructor and
/// later reached by reflection on field type.
/// </summary>
[AtLibraryKey("AT_LIB_NODE_LOAD_MANAGEMENT_PAGE")]
[AtNode("AT_LIB_NODE_LOAD_MANAGEMENT", NodesTypes.Curve)]
public class LoadRelayPage : Page
{
    /// <summary>
    ///     Объект для параметра DIO_ST_LOADRELAY1
    /// </summary>
    private readonly Parameter _DIO_LOADRELAY1;

    /// <summary>
    ///     Объект для параметра DIO_LOADRELAY1_ControlState
    /// </summary>
    private readonly Parameter _DIO_LOADRELAY1_CONTROLSTATE;

    /// <summary>
    ///     Объект для параметра DIO_HW_SWITCH_POSITION_RELAY
    /// </summary>
    private readonly Parameter _DIO_HW_SWITCH_POSITION_RELAY;

    /// <summary>
    ///     Объект для параметра _switchDioLoadRelayCommandParameter
    /// </summary>
    private readonly Parameter _switchDioLoadRelayCommandParameter;

    /// <summary>
    ///     Объект для параметра LimiterPowerActiveParameter
    /// </summary>
    private readonly Parameter _limiterPowerActiveParameter;

    /// <summary>
    ///     Объект для параметра LimiterCurrentParameter
    /// </summary>
    private readonly Parameter _limiterCurrentParameter;

    /// <summary>
    ///     Объект для параметра LimiterVoltageParameter
    /// </summary>
    private readonly Parameter _limiterVoltageParameter;

    /// <summary>
    ///     Объект для параметра LimitImbalanceParameter
    /// </summary>
    private readonly Parameter _limitImbalanceParameter;

    /// <summary>
    ///     Объект для параметра LimitMagneticFieldPresentParameter
    /// </summary>
    private readonly Parameter _limitMagneticFieldPresentParameter;

    /// <summary>
    ///     Объект для параметра LimitTemperatureParameter
    /// </summary>
    private readonly Parameter _limitTemperatureParameter;

    /// <summary>
    /// Used only to write info and error log lines.
    /// </summary>
    private readonly Runtime _runtime;

    /// <summary>
    /// Each injected parameter is chosen by the key in its `AtLibraryKey` attribute; the six
    /// limiter keys are the names of the limiter parameter classes.
    /// </summary>
    public LoadRelayPage(
        DeviceVersion version,
        Runtime runtime,
        [AtLibraryKey("AT_DIO_LOADRELAY1_STATE_PARAMETER")]
        Parameter DIO_LOADRELAY1,
        [AtLibraryKey("AT_DIO_LOADRELAY1_CONTROLSTATE_PARAMETER")]
        Parameter DIO_LOADRELAY1_CONTROLSTATE,
        [AtLibraryKey("AT_DIO_LOADRELAY1_SWITCH_POSITION_PARAMETER")]
        Parameter DIO_HW_SWITCH_POSITION_RELAY,
        [AtLibraryKey("AT_SWITCH_DIO_LOAD_RELAY_COMMAND_PARAMETER")]
        Parameter SWITCH_DIO_LOAD_RELAY_COMMAND_PARAMETER,
        [AtLibraryKey(nameof(LimiterPowerActiveParameter))]
        Parameter limiterPowerActiveParameter,
        [AtLibraryKey(nameof(LimiterCurrentParameter))]
        Parameter limiterCurrentParameter,
        [AtLibraryKey(nameof(LimiterVoltageParameter))]
        Parameter limiterVoltageParameter,
        [AtLibraryKey(nameof(LimitImbalanceParameter))]
        Parameter limitImbalanceParameter,
        [AtLibraryKey(nameof(LimitMagneticFieldPresentParameter))]
        Parameter limitMagneticFieldPresentParameter,
        [AtLibraryKey(nameof(LimitTemperatureParameter))]
        Parameter limitTemperatureParameter
    )
    {
        // These fields are what `DioState`, `Limiters` and `SetState` enumerate by reflection, so
        // a parameter held only in `Groups` would never be read or written.
        _DIO_LOADRELAY1 = DIO_LOADRELAY1;
        _DIO_LOADRELAY1_CONTROLSTATE = DIO_LOADRELAY1_CONTROLSTATE;
        _DIO_HW_SWITCH_POSITION_RELAY = DIO_HW_SWITCH_POSITION_RELAY;
        _switchDioLoadRelayCommandParameter = SWITCH_DIO_LOAD_RELAY_COMMAND_PARAMETER;

        _limiterPowerActiveParameter = limiterPowerActiveParameter;
        _limiterCurrentParameter = limiterCurrentParameter;
        _limiterVoltageParameter = limiterVoltageParameter;
        _limitImbalanceParameter = limitImbalanceParameter;
        _limitMagneticFieldPresentParameter = limitMagneticFieldPresentParameter;
        _limitTemperatureParameter = limitTemperatureParameter;

        _runtime = runtime;

        // Group 0 is a read-only table of relay state, group 1 holds the relay command without a
        // table, and group 2 is the editable limits table. Its seven captions line up with
        // `Values` indices 0 to 6 that `Limiters` reads and writes.
        Groups =
        [
            new()
            {
                Caption = Main.GetString("RELAY_LOAD_CURRENT_STATE"),
                ShowTable = true,
                Visible = true, Editable = false,
                Parameters =
                    [DIO_LOADRELAY1, DIO_LOADRELAY1_CONTROLSTATE, DIO_HW_SWITCH_POSITION_RELAY]
            },
            new()
            {
                Caption = Main.GetString("Direct_Control"),
                ShowTable = false,
                Parameters = [SWITCH_DIO_LOAD_RELAY_COMMAND_PARAMETER]
            },
            
            new()
            {
                Caption = Main.GetString("AT_LIB_NODE_LIMITS"),
                ParValueCaptions = 
                [
                    Main.GetString("LIMITER_Type"),
                    Main.GetString("LIMITER_MonitoredValue"),
                    Main.GetString("LIMITER_ThresholdNormal_Value"),
                    Main.GetString("LIMITER_MinOverThresholdDuration"),
                    Main.GetString("LIMITER_MinUnderThresholdDuration"),
                    Main.GetString("LIMITER_ActionOver"),
                    Main.GetString("LIMITER_ActionUnder")
                ],
                
                Visible = true,
                ShowTable = true,
                Editable = true,
                Parameters =
                [
                    limiterPowerActiveParameter,
                    limiterCurrentParameter,
                    limiterVoltageParameter,
                    limitImbalanceParameter,
                    limitMagneticFieldPresentParameter,
                    limitTemperatureParameter
                ]
            }
        ];

        // Only the first limits parameter, the active power limiter, is changed here: its
        // `Values[1]` (monitored value) is locked for one exact device symbol and editable
        // otherwise. When it is locked, the write path sends an empty monitored value.
        var group = Groups[2];
        for (var paramIndex = 0; paramIndex < group.Parameters.Count; paramIndex++)
        {
            var parameter = group.Parameters[paramIndex];
            if (paramIndex != 0) continue;
            var values = parameter.Values;
            var value1 = values[1];
            if (version.Symbol == "CE308 (SPODES v2)") value1.Editable = false;
            else value1.Editable = true;
        }
    }

    /// <summary>
    /// `DioState` handles Read and Set, and `Limiters` handles Read and Write, so a Set action
    /// never touches the limiters and a Write never touches the relay.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        await DioState(context, cancellationToken);
        await Limiters(context, cancellationToken);
    }

    /// <summary>
    /// With `ignoreState` true, Read refreshes every parameter whatever its `State`; only the
    /// re-read after a relay command passes it.
    /// </summary>
    private async Task DioState(PageExchangeContext context, CancellationToken cancellationToken = default,
        bool ignoreState = false)
    {
        // This query is lazy, so it is rerun each time it is enumerated, including inside the
        // catch. It covers every private `Parameter` field, the limiter fields included.
        IEnumerable<FieldInfo> fieldInfos = GetType()
            .GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
            .Where(x => x.FieldType.IsAssignableTo(typeof(Parameter)));

        switch (context.Action)
        {
            case Actions.Read:
                try
                {
                    foreach (var fieldInfo in fieldInfos)
                    {
                        var parameter = fieldInfo.GetValue(this) as Parameter;
                        ArgumentNullException.ThrowIfNull(parameter);

                        // Parameters not in View state are skipped unless `ignoreState` is set.
                        if (parameter.State != ParStates.View && !ignoreState) continue;


                        // The `HES_STATE_KEY` attribute on the parameter's runtime type supplies
                        // the state key for `ReadState`; parameters without it, or with a null
                        // value, are left untouched.
                        var attribute = parameter.GetType()
                            .GetCustomAttributes<AtMetaAttribute<string>>().FirstOrDefault(x => x.Key == "HES_STATE_KEY");

                        if (attribute == null) continue;
                        if (attribute.Value == null) continue;

                        // The state is read before the `Values` null check, so a parameter without
                        // values still costs one session read.
                        var state = await context.Session.ReadState(attribute.Value, cancellationToken);
                        if (parameter.Values == null) continue;

                        switch (fieldInfo.Name)
                        {
                            // `bool.TryParse` accepts "True" or "False" in any case; true is
                            // stored as 1 and false as 0, and any other text marks the parameter
                            // Incorrect.
                            case "_DIO_LOADRELAY1":
                            {
                                var state1 = false;
                                var parseCorrect = state != null && bool.TryParse(state.ToString(), out state1);
                                if (parseCorrect)
                                {
                                    parameter.Values[0].Value = state1 ? 1 : 0;
                                    parameter.ExecState = ParExecStates.Correct;
                                }
                                else parameter.ExecState = ParExecStates.Incorrect;

                                break;
                            }

                            // `Enum.TryParse` accepts a member name or a numeric string; the
                            // parsed member is stored as its integer value.
                            case "_DIO_LOADRELAY1_CONTROLSTATE":
                            {
                                SwitchControlState control = default;
                                var parseCorrect = state != null && Enum.TryParse(state.ToString(),
                                    out control);
                                if (parseCorrect)
                                {
                                    parameter.Values[0].Value = (int)control;
                                    parameter.ExecState = ParExecStates.Correct;
                                }
                                else parameter.ExecState = ParExecStates.Incorrect;

                                break;
                            }

                            case "_DIO_HW_SWITCH_POSITION_RELAY":
                            {
                                SwitchPositionRelay position = default;
                                var parseCorrect =
                                    state != null &&
                                    Enum.TryParse(state.ToString(), out position);
                                if (parseCorrect)
                                {
                                    parameter.Values[0].Value = (int)position;
                                    parameter.ExecState = ParExecStates.Correct;
                                }
                                else parameter.ExecState = ParExecStates.Incorrect;

                                break;
                            }

                            // Any other field that reaches this point has its first value cleared
                            // without a change to `ExecState`.
                            default:
                                parameter.Values[0].Value = null;
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Every `Parameter` field is marked Incorrect, including ones already set
                    // Correct earlier in this loop, before the error is logged and rethrown.
                    SetState(fieldInfos, false);
                    _runtime.LogError(string.Format(
                        Main.GetString(Resources.Log_ReadError),
                        Main.GetString(Resources.RELAY_LOAD_CURRENT_STATE), e.Message));
                    throw;
                }

                break;

            // The command's first value, as a string, selects the meta attribute whose key matches
            // it. That attribute's value is the function name invoked with `ST_DIO_LOADRELAY1`.
            // When no attribute matches, nothing is sent and nothing is re-read.
            case Actions.Set:
                try
                {
                    var functions = _switchDioLoadRelayCommandParameter.GetType()
                        .GetCustomAttributes<AtMetaAttribute<string>>();

                    var cmd = functions.FirstOrDefault(x =>
                        x.Key == _switchDioLoadRelayCommandParameter.Values?[0]?.Value?.ToString());
                    if (cmd == null) break;
                    if (cmd.Value == null) break;
                    await context.Session.Invoke(cmd.Value, ["ST_DIO_LOADRELAY1"]);
                    _runtime.LogInfo(Resources.Log_WaitAfterRelayCommand);
                    // Waits 3000 ms before reading the relay back. Cancellation during the wait
                    // throws into the catch below and is logged as a command error.
                    await Task.Delay(3000, cancellationToken);
                    // The re-read runs with Read and `ignoreState` true. A failure there is logged
                    // by the read path and then a second time by this catch, as a command error.
                    await DioState(context with
                    {
                        Action = Actions.Read
                    }, cancellationToken, ignoreState: true);
                }
                catch (Exception e)
                {
                    _runtime.LogError(string.Format(
                        Main.GetString(Resources.Log_CommandError),
                        _switchDioLoadRelayCommandParameter.Caption, e.Message));
                    throw;
                }

                break;
        }
    }

    /// <summary>
    /// Acts only on fields holding a visible `LimiterParameter`. If none of them is in View state,
    /// it returns before any session call.
    /// </summary>
    private async Task Limiters(PageExchangeContext context, CancellationToken cancellationToken)
    {
        IEnumerable<FieldInfo> limiterParameterGroup = GetType()
            .GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
            .Where(x => x.FieldType.IsAssignableTo(typeof(Parameter))
                        && x.GetValue(this) is LimiterParameter { Visible: true });

        // Also lazy, so `SetState` re-evaluates each field's `State` when it marks results.
        var monitoredParameters = limiterParameterGroup.Where(x =>
            x.GetValue(this) is LimiterParameter { State: ParStates.View });

        if (!monitoredParameters.Any()) return;

        var command = context.Action;

        switch (command)
        {
            case Actions.Read:
                try
                {
                    const string key = "ST_LIMITERS";
                    // A result that is not a string, or that is blank, is turned into an
                    // exception, which the catch then reports.
                    var res = await context.Session.ReadState(key, cancellationToken) as string ??
                              throw new Exception($"Read {key} fail");
                    if (string.IsNullOrWhiteSpace(res)) throw new Exception($"Read {key} fail");

                    // Malformed JSON throws into the catch. A literal JSON null yields null, which
                    // is handled per parameter below by marking it Incorrect.
                    var limitersDto = JsonSerializer.Deserialize<LimiterDTO>(res);

                    foreach (var fieldInfo in limiterParameterGroup)
                    {
                        if (fieldInfo.GetValue(this) is not LimiterParameter para) continue;
                        if (para.State != ParStates.View) continue;
                        if (limitersDto == default)
                        {
                            para.ExecState = ParExecStates.Incorrect;
                            continue;
                        }

                        // A device limiter is paired with a parameter by comparing the
                        // `LimiterType` enum name with the parameter's `LimiterType` string. An
                        // unmatched parameter is marked Incorrect.
                        var limiter =
                            limitersDto.limiters.FirstOrDefault(x => x.LimiterType.ToString() == para.LimiterType);

                        if (limiter == default)
                        {
                            para.ExecState = ParExecStates.Incorrect;
                            continue;
                        }

                        LimiterPowerMonitoredValue monitoredValue = default;
                        // The device sends the monitored value with a `PHT_` prefix: "PHT_"
                        // followed by a member name is stripped to that name and then parsed.
                        // Missing or unparseable values clear `Values[1]`.
                        var powerParseSuccessfully = limiter.MonitoredValue != default &&
                                                     Enum.TryParse(limiter.MonitoredValue.Replace("PHT_", ""),
                                                         out monitoredValue);
                        if (powerParseSuccessfully)
                            para.Values[1].Value = (int)monitoredValue;
                        else
                            para.Values[1].Value = null;
                        para.Values[2].Value = limiter.ThresholdNormal?.Value;
                        para.Values[3].Value = limiter.MinOverThresholdDuration;
                        para.Values[4].Value = limiter.MinUnderThresholdDuration;
                        para.Values[5].Value = (int)limiter.ActionOver;
                        // A default `ActionUnder` is stored as 0.
                        para.Values[6].Value = limiter.ActionUnder == default ? 0 : (int)limiter.ActionUnder;
                        para.ExecState = ParExecStates.Correct;
                    }
                }
                catch (Exception e)
                {
                    // Only the View-state limiters are marked Incorrect here, unlike the relay
                    // read, which marks every field.
                    SetState(monitoredParameters, false);
                    _runtime.LogError(string.Format(
                        Main.GetString(Resources.Log_ReadError),
                        Main.GetString(Resources.AT_LIB_NODE_LIMITS), e.Message));
                    throw;
                }

                break;

            // Builds one `Limiter` per visible View-state parameter and sends them all in one
            // call, so a single failure affects every limiter.
            case Actions.Write:
                var limiters = new List<Limiter>();
                // ReSharper disable once PossibleMultipleEnumeration
                foreach (var fieldInfo in limiterParameterGroup)
                {
                    if (fieldInfo.GetValue(this) is not LimiterParameter para) continue;
                    if (para.State != ParStates.View) continue;
                    string power = "";
                    var pValue = para.Values[1].Value;
                    LimiterPowerMonitoredValue monitoredValue = default;
                    // The monitored value is sent only when its cell is editable and parses as a
                    // member. It then gets back the `PHT_` prefix that the read path strips, and
                    // otherwise it is sent as an empty string.
                    var parseSuccessfulPower = para.Values[1].Editable
                                               && pValue != null &&
                                               Enum.TryParse(pValue.ToString(),
                                                   out monitoredValue);
                    if (parseSuccessfulPower)
                    {
                        power = monitoredValue.ToString();
                        power = "PHT_" + power;
                    }

                    // `Enum.Parse` throws when the parameter's type string is not a `LimiterType`
                    // member. Empty cells fall back to "0", so the threshold defaults to "0", both
                    // durations to 0, and both actions to 0 cast to `RelayTypeForAction`.
                    var limiter = new Limiter(Enum.Parse<LimiterType>(para.LimiterType),
                        power,
                        new ThresholdValue(para.Values[2].Value?.ToString() ?? "0", ""),
                        Convert.ToUInt32(para.Values[3].Value ?? "0"),
                        Convert.ToUInt32(para.Values[4].Value ?? "0"),
                        (RelayTypeForAction)Convert.ToInt32(para.Values[5].Value ?? "0"),
                        (RelayTypeForAction)Convert.ToInt32(para.Values[6].Value ?? "0")
                    );


                    limiters.Add(limiter);
                }

                if (limiters.Count == 0) break;
                var dto = new LimiterDTO(limiters);
                try
                {
                    // A successful call marks every View-state limiter Correct. On failure they
                    // are all marked Incorrect, and the error is logged and rethrown.
                    await context.Session.Invoke("FUNC_SET_LIMITERS", dto);
                    SetState(monitoredParameters, true);
                }
                catch (Exception e)
                {
                    SetState(monitoredParameters, false);
                    _runtime.LogError(string.Format(
                        Main.GetString(Resources.Log_WriteError),
                        Main.GetString(Resources.AT_LIB_NODE_LIMITS), e.Message));
                    throw;
                }

                break;
        }
    }


    /// <summary>
    /// Sets `ExecState` to Correct or Incorrect on every given field that holds a `Parameter`, and
    /// skips fields that hold anything else or null.
    /// </summary>
    private void SetState(IEnumerable<FieldInfo> fields, bool res)
    {
        foreach (var fieldInfo in fields)
        {
            if (fieldInfo.GetValue(this) is not Parameter para) continue;
            para.ExecState = res ? ParExecStates.Correct : ParExecStates.Incorrect;
        }
    }
}

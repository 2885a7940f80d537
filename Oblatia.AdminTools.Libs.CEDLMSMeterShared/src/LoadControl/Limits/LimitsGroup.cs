/*
 * Shows six device limiters (active power, current, voltage, imbalance, magnetic field and
 * temperature) as one editable table group, and moves their settings between the table and the
 * device session. The constructor uses the device version symbol to set the column captions and to
 * choose which of the six value columns are visible. Handle then picks a read or write path for
 * the changed rows. Devices other than SMPM v1 exchange each limiter separately through a state
 * key found on the parameter's type. SMPM v1 devices read all limiters from one ST_LIMITERS state
 * and write them in one batch. Every path uses the same column order: monitored value, normal
 * threshold, over and under durations, then over and under relay actions.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Reflection;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.LoadControl.Limits;

/// <summary>
/// Представляет группу для управления лимитерами и пороговыми значениями устройства.
/// </summary>
/// <param name="runtime">Глобальный рантайм</param>
/// <param name="localizer">Локализатор текста</param>
/// <param name="version">Версия устройства</param>
/// <param name="limiterPowerActiveParameter">Параметр лимитера активной мощности</param>
/// <param name="limiterCurrentParameter">Параметр лимитера по току</param>
/// <param name="limiterVoltageParameter">Параметр лимитера по напряжению</param>
/// <param name="limitImbalanceParameter">Параметр лимитера по небалансу</param>
/// <param name="limitMagneticFieldPresentParameter">Параметр лимитера по магнитному полю</param>
/// <param name="limitTemperatureParameter">Параметр лимитера по температурной погрешности</param>
[AtCaptionLocalizationKey("AT_LIB_NODE_LIMITS")]
public class LimitsGroup : GroupEx
{
    /// <summary>
    /// Константа для идентификации устройства SMPM версии 1
    /// </summary>
    private const string SMPMv1 = "(SMPM v1)";
    /// <summary>
    /// Константа для идентификации устройства CE401
    /// </summary>
    private const string CE401 = "CE401";
    /// <summary>
    /// Глобальный рантайм приложения для управления ресурсами и логированием.
    /// </summary>
    private readonly Runtime _runtime;
    /// <summary>
    /// Локализатор.
    /// </summary>
    private readonly ICEStringLocalizer _localizer;
    /// <summary>
    /// Параметры версии устройства.
    /// </summary>
    private readonly DeviceVersion _version;

    /// <summary>
    /// Конструктор группы лимитеров и пороговых значений
    /// </summary>
    public LimitsGroup(Runtime runtime,
        ICEStringLocalizer localizer,
        DeviceVersion version,
        [AtLibraryKey("LimiterPowerActiveParameter")] LimiterParameter limiterPowerActiveParameter,
        [AtLibraryKey("LimiterCurrentParameter")] LimiterParameter limiterCurrentParameter,
        [AtLibraryKey("LimiterVoltageParameter")] LimiterParameter limiterVoltageParameter,
        [AtLibraryKey("LimitImbalanceParameter")] LimiterParameter limitImbalanceParameter,
        [AtLibraryKey("LimitMagneticFieldPresentParameter")] LimiterParameter limitMagneticFieldPresentParameter,
        [AtLibraryKey("LimitTemperatureParameter")] LimiterParameter limitTemperatureParameter)
    {
        // This is a substring match on the version symbol, and the SMPM v1 test runs first, so a
        // symbol that matches both markers gets the SMPM layout. Caption slots line up by index
        // with each parameter's Values list, and a null caption marks a column this variant does
        // not use.
        if (version.Symbol.Contains(SMPMv1))
        {
            ParValueCaptions =new List<string?>()
            {
                null,
                localizer["LIMITER_ThresholdNormal_Value"],
                null,
                localizer["LIMITER_MinUnderThresholdDuration"],
                null,
                null,
            };
        }
        else if (version.Symbol.Contains(CE401))
        {
            // CE401 devices have no over and under actions, so the last two captions are null and
            // those columns are hidden below.
            ParValueCaptions =
            [
                localizer["LIMITER_MonitoredValue"],
                localizer["LIMITER_ThresholdNormal_Value"],
                localizer["LIMITER_MinOverThresholdDuration"],
                localizer["LIMITER_MinUnderThresholdDuration"],
                null,
                null,
            ];
        }
        else
        {
            // Any other version shows all six columns.
            ParValueCaptions =
            [
                localizer["LIMITER_MonitoredValue"],
                localizer["LIMITER_ThresholdNormal_Value"],
                localizer["LIMITER_MinOverThresholdDuration"],
                localizer["LIMITER_MinUnderThresholdDuration"],
                localizer["LIMITER_ActionOver"],
                localizer["LIMITER_ActionUnder"],
            ];
        }

        // The table rows follow the order of these Add calls. Every parameter must carry at least
        // six values, because the loops below index Values up to 5.
        Parameters.Add(limiterPowerActiveParameter);
        Parameters.Add(limiterCurrentParameter);
        Parameters.Add(limiterVoltageParameter);
        Parameters.Add(limitImbalanceParameter);
        Parameters.Add(limitMagneticFieldPresentParameter);
        Parameters.Add(limitTemperatureParameter);

        Visible = true;
        ShowTable = true;
        Editable = true;

        Caption = localizer["AT_LIB_NODE_LIMITS"];
        ParameterCaptionColumnName = localizer["LIMITER_Type"];

        _runtime = runtime;
        _localizer = localizer;
        _version = version;

        // Only the active power row lets the user edit the monitored value, and only when the
        // symbol contains v4. Both write paths check this flag before sending a monitored value.
        limiterPowerActiveParameter.Values[0].Editable = version.Symbol.Contains("v4");
        // Hiding runs after the parameters are added so that it covers all six rows. SMPM v1 keeps
        // only the threshold and under-threshold duration columns, which match the non-null
        // captions above.
        if (version.Symbol.Contains(SMPMv1))
        {
            foreach (var parameter in Parameters)
            {
                parameter.Values[0].Visible = false;
                parameter.Values[2].Visible = false;
                parameter.Values[4].Visible = false;
                parameter.Values[5].Visible = false;
            }
        }
        else if (version.Symbol.Contains(CE401))
        {
            foreach (var parameter in Parameters)
            {
                parameter.Values[4].Visible = false;
                parameter.Values[5].Visible = false;
            }
        }
    }

    /// <summary>
    /// Only limiter rows whose State is Changed take part. The check is a deferred query, so each
    /// later enumeration filters Parameters again by their current State. Routing matches the
    /// substring SMPM v1, and action types other than Read and Write do nothing.
    /// </summary>
    public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
        var check = Parameters.Where(w => (w is LimiterParameter { State: ParameterState.Changed }));
        if (!check.Any())
        {
            // Nothing has changed, so no session call is made.
            return;
        }
        switch (context.DeviceActionType)
        {
            case DeviceActionType.Read:
                if (_version.Symbol.Contains("SMPM v1"))
                {
                    await ReadLimitersSmpm(context, check, cancellationToken);
                }
                else
                {
                    await ReadLimiters(context, check, cancellationToken);
                }
                break;
            case DeviceActionType.Write:
                if (_version.Symbol.Contains("SMPM v1"))
                {
                    await WriteLimitersSmpm(context, check);    
                }
                else
                {
                    await WriteLimiters(context, check);
                }
                break;
        }
    }

    /// <summary>
    /// Reads each changed limiter separately, using the state key from the HES_STATE_KEY meta
    /// attribute on its type, and fills its six values. Rows whose type has no such attribute are
    /// skipped and keep their execution state. The first empty or null reply stops the loop, so
    /// later rows stay unread.
    /// </summary>
    private async Task ReadLimiters(PageExchangeContext context, IEnumerable<Parameter> check, CancellationToken cancellationToken)
    {
        var err = string.Empty;
        LimiterParameter? parameter = null;
        try
        {
            foreach (var para in check.OfType<LimiterParameter>())
            {
                if (para is { State: ParameterState.Changed })
                {
                    var hs = para.GetType().GetCustomAttributes<AtMetaAttribute<string>>().FirstOrDefault(x => x.Key == "HES_STATE_KEY");
                    if (hs?.Value != null)
                    {
                        // The row is remembered so that the catch below can mark the row being
                        // processed when an exception escapes.
                        parameter = para;
                        var r = await context.Session.ReadState(hs.Value, cancellationToken);
                        if (string.IsNullOrWhiteSpace(r))
                        {
                            para.ExecState = ParameterExecutionState.Fail;
                            err = string.Format(_localizer["Log_ReadError"], para.Caption, "null");
                            break;
                        }
                        // A reply that deserializes to JSON null ends up here, while malformed
                        // JSON throws and goes to the catch instead.
                        var limits = JsonSerializer.Deserialize<Limiter>(r);
                        if (limits == null)
                        {
                            para.ExecState = ParameterExecutionState.Fail;
                            err = string.Format(_localizer["Log_ReadError"], para.Caption, "Deserialize");
                            break;
                        }

                        // The device reports names as PHT_ followed by an enum name. The prefix is
                        // stripped and the enum is stored as its int, and a missing or unknown
                        // name clears the cell to null.
                        para.Values[0].Value = limits.MonitoredValue != null && Enum.TryParse<LimiterPowerMonitoredValue>(limits.MonitoredValue.Replace("PHT_",""), out var term) ? (int)term : null;
                        
                        if (float.TryParse(limits.ThresholdNormal?.Value, out var thresholdNormalValue))
                        {
                            // The threshold is parsed with the current culture, and active power
                            // is divided by 1000 for display, so a device value of "2500" shows as
                            // 2.5. A threshold that does not parse leaves the cell's previous
                            // value in place.
                            para.Values[1].Value = para.LimiterType == "PowerActive" ? (thresholdNormalValue / 1000f) : thresholdNormalValue;
                        }

                        para.Values[2].Value = limits.MinOverThresholdDuration;
                        para.Values[3].Value = limits.MinUnderThresholdDuration;
                        para.Values[4].Value = (int)limits.ActionOver;
                        // A missing under action shows as 0.
                        para.Values[5].Value = limits.ActionUnder.HasValue ? (int)limits.ActionUnder : 0;
                        para.ExecState = ParameterExecutionState.Success;
                    }
                }
            }

            // Errors found in the loop are logged and then thrown. The catch below then marks the
            // last handled row failed, logs a second message that carries this text, and rethrows
            // to the caller.
            if (!string.IsNullOrWhiteSpace(err))
            {
                _runtime.LogError(err);
                throw new Exception(err);
            }
        }
        catch (OperationCanceledException)
        {
            // Cancellation passes through without changing any row state.
            throw;
        }
        catch (Exception ex)
        {
            if (parameter != null)
            {
                parameter.ExecState = ParameterExecutionState.Fail;
            }
            else
            {
                // No row had been reached yet, so every changed row is passed to
                // SetExecutionResultState with false.
                check.SetExecutionResultState(false);
            }
            _runtime.LogError(string.Format(_localizer["Log_ReadError"], parameter == null ? _localizer["AT_LIB_NODE_LIMITS"] : parameter.Caption, ex.Message));
            throw;
        }
    }

    /// <summary>
    /// Writes changed limiters one call at a time, each as a single-item LimiterDTO. Unlike the
    /// read path, it takes no cancellation token and reports a rejected write only through the row
    /// state and the log, not by throwing.
    /// </summary>
    private async Task WriteLimiters(PageExchangeContext context, IEnumerable<Parameter> check)
    {
        var err = string.Empty;
        foreach (var para in check.OfType<LimiterParameter>())
        {
            if (para == null || para.Values == null || para.State != ParameterState.Changed)
            {
                continue;
            }
            var hs = para.GetType().GetCustomAttributes<AtMetaAttribute<string>>().FirstOrDefault(x => x.Key == "HES_STATE_KEY");
            if (hs?.Value != null)
            {
                // Enum.Parse throws for a name that is not a LimiterType member. This line sits
                // outside the try below, so that exception leaves without a log entry or a row
                // state change.
                var limiterType = Enum.Parse<LimiterType>(para.LimiterType);
                var limiterMonitoredValue = "";
                var editableLimMonVal = para.Values[0].Value;
                // After a read, the cell holds the enum's int, and Enum.TryParse also accepts that
                // numeric text; the parsed name then gets the PHT_ prefix back. Otherwise an empty
                // string is sent.
                if (para.Values[0].Editable && editableLimMonVal != null && Enum.TryParse(editableLimMonVal.ToString(), out LimiterPowerMonitoredValue term))
                {
                    limiterMonitoredValue = term.ToString();
                    limiterMonitoredValue = "PHT_" + limiterMonitoredValue;
                }

                var isNump = float.TryParse(para.Values?[1].Value?.ToString(), out var thresholdNormal);
                // Magnetic field and temperature limiters may have a non-numeric threshold; for
                // them the failed parse leaves thresholdNormal at 0, which is sent as "0". For any
                // other type the loop stops here, so later changed rows are not written.
                if (!isNump && limiterType != LimiterType.BadMagneticFieldPresent && limiterType != LimiterType.TemperatureError)
                {
                    err = string.Format(_localizer["Log_WriteErrorIncorrectType"], para.Caption, para.GroupObj?.ParValueCaptions?[2]);
                    para.ExecState = ParameterExecutionState.Fail;
                    break;
                }

                // Active power is multiplied by 1000 again, so 2.5 is sent as "2500". Empty
                // duration and action cells become 0, and Convert throws for non-numeric text or a
                // negative duration, also outside the try.
                var limiters = new Limiter(
                    type: limiterType,
                    monitoredValue: limiterMonitoredValue,
                    thresholdNormal: new ThresholdValue(value: ((limiterType == LimiterType.PowerActive ? thresholdNormal * 1000f : thresholdNormal).ToString()!), unit: ""),
                    minOverThresholdDuration: Convert.ToUInt32(para.Values?[2].Value ?? "0"),
                    minUnderThresholdDuration: Convert.ToUInt32(para.Values?[3].Value ?? "0"),
                    actionOver: (RelayTypeForAction)Convert.ToInt32(para.Values?[4].Value ?? "0"),
                    actionUnder: (RelayTypeForAction)Convert.ToInt32(para.Values?[5].Value ?? "0")
                );
                
                try
                {
                    // Invoke is asked for a Task<bool>. A null result ends the loop without
                    // setting this row's state or logging anything.
                    var result = context.Session.Invoke<Task<bool>>("FUNC_SET_LIMITERS", new object[]
                    {
                        new LimiterDTO(new List<Limiter> { limiters })
                    });
                    if (result == null)
                    {
                        break;
                    }
                    // A true reply marks this row successful and moves on to the next one. A false
                    // reply stops the loop after recording the error for the log below.
                    if (await result)
                    {
                        para.ExecState = ParameterExecutionState.Success;
                        continue;
                    }
                    err = string.Format(_localizer["Log_WriteError"], para.Caption, string.Empty);
                    para.ExecState = ParameterExecutionState.Fail;
                    break;
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    // Unlike a false reply, an exception marks only this row failed and is then
                    // rethrown.
                    para.ExecState = ParameterExecutionState.Fail;
                    _runtime.LogError(string.Format(_localizer["Log_WriteError"], _localizer["AT_LIB_NODE_LIMITS"], ex.Message));
                    throw;
                }
            }
        }

        if (!string.IsNullOrWhiteSpace(err))
        {
            _runtime.LogError(err);
        }
    }

    /// <summary>
    /// Reads every limiter from the single ST_LIMITERS state, then matches rows by comparing each
    /// entry's LimiterType name with the row's LimiterType string.
    /// </summary>
    private async Task ReadLimitersSmpm(PageExchangeContext context, IEnumerable<Parameter> check, CancellationToken cancellationToken)
    {
        var parameter = "ST_LIMITERS";
        try
        {
            var r = await context.Session.ReadState(parameter, cancellationToken);
            if (string.IsNullOrWhiteSpace(r))
            {
                // An empty reply is turned into an exception so that the catch marks every changed
                // row failed and logs the error.
                throw new Exception("Read ST_LIMITERS fail");
            }

            var limiterDTO = JsonSerializer.Deserialize<LimiterDTO>(r);
            foreach (var para in check.OfType<LimiterParameter>())
            {
                if (para is { State: ParameterState.Changed })
                {
                    // A JSON null reply fails each changed row without throwing, so the caller
                    // sees no exception.
                    if (limiterDTO == null)
                    {
                        para.ExecState = ParameterExecutionState.Fail;
                        continue;
                    }
                    // When several entries share a type, only the first one is used. A row with no
                    // matching entry fails, while the other rows still load.
                    var limiterFirst = limiterDTO.limiters.FirstOrDefault(x => x.LimiterType.ToString() == para.LimiterType);
                    if (limiterFirst == null)
                    {
                        para.ExecState = ParameterExecutionState.Fail;
                        continue;
                    }
                    // The conversions are the same as in ReadLimiters, including stripping PHT_
                    // and dividing PowerActive by 1000.
                    para.Values[0].Value = limiterFirst.MonitoredValue != null && Enum.TryParse<LimiterPowerMonitoredValue>(limiterFirst.MonitoredValue.Replace("PHT_", ""), out var term) ? (int)term : null;

                    if (float.TryParse(limiterFirst.ThresholdNormal?.Value, out var thresholdNormalValue))
                    {
                        para.Values[1].Value = para.LimiterType == "PowerActive" ? (thresholdNormalValue / 1000f) : thresholdNormalValue;
                    }

                    para.Values[2].Value = limiterFirst.MinOverThresholdDuration;
                    para.Values[3].Value = limiterFirst.MinUnderThresholdDuration;
                    para.Values[4].Value = (int)limiterFirst.ActionOver;
                    para.Values[5].Value = limiterFirst.ActionUnder.HasValue ? (int)limiterFirst.ActionUnder : 0;
                    para.ExecState = ParameterExecutionState.Success;
                }
            }
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex)
        {
            check.SetExecutionResultState(false);
            _runtime.LogError(string.Format(_localizer["Log_ReadError"], _localizer["AT_LIB_NODE_LIMITS"], ex.Message));
            throw;
        }
    }

    /// <summary>
    /// Builds one Limiter per changed row and sends them all in a single FUNC_SET_LIMITERS call.
    /// The sent list tracks exactly the rows put in the batch, so only those rows are marked
    /// successful.
    /// </summary>
    private async Task WriteLimitersSmpm(PageExchangeContext context, IEnumerable<Parameter> check)
    {
        var limiters = new List<Limiter>();
        var sent = new List<Parameter>();
        foreach (var para in check.OfType<LimiterParameter>())
        {
            if (para is { State: ParameterState.Changed } && !(para == null || para.Values == null))
            {
                var limiterMonitoredValue = "";
                // The candidate monitored value is read from Values[1], while the gate is
                // Values[0].Editable. When the text parses as a LimiterPowerMonitoredValue, the
                // name gets the PHT_ prefix.
                var editableLimMonVal = para.Values[1]?.Value;
                if (para.Values[0].Editable && editableLimMonVal != null && Enum.TryParse(editableLimMonVal.ToString(), out LimiterPowerMonitoredValue term))
                {
                    limiterMonitoredValue = term.ToString();
                    limiterMonitoredValue = "PHT_" + limiterMonitoredValue;
                }
                var isNump = float.TryParse(para.Values?[1].Value?.ToString(), out var thresholdNormal);
                if (!isNump)
                {
                    // A limiter with a non-numeric threshold is left out of the batch and
                    // marked failed.
                    para.ExecState = ParameterExecutionState.Fail;
                    continue;
                }
                // Scaling and the zero defaults match WriteLimiters. Enum.Parse and Convert can
                // throw here before any call is made, and that exception leaves this method
                // without logging.
                var limiter = new Limiter(
                    type: Enum.Parse<LimiterType>(para.LimiterType),
                    monitoredValue: limiterMonitoredValue,
                    thresholdNormal: new ThresholdValue(value: (para.LimiterType == "PowerActive" ? thresholdNormal * 1000f : thresholdNormal).ToString(), unit: ""),
                    minOverThresholdDuration: Convert.ToUInt32(para.Values?[2].Value ?? "0"),
                    minUnderThresholdDuration: Convert.ToUInt32(para.Values?[3].Value ?? "0"),
                    actionOver: (RelayTypeForAction)Convert.ToInt32(para.Values?[4].Value ?? "0"),
                    actionUnder: (RelayTypeForAction)Convert.ToInt32(para.Values?[5].Value ?? "0")
                );
                limiters.Add(limiter);
                sent.Add(para);
            }
        }

        // If every changed row was left out for a non-numeric threshold, no call is made.
        if (limiters.Count == 0)
        {
            return;
        }

        var param = new LimiterDTO(limiters);
        try
        {
            await context.Session.Invoke("FUNC_SET_LIMITERS", new object[]
            {
                param
            });
            // The whole batch succeeds or fails together, so every sent parameter gets the same
            // result.
            sent.SetExecutionResultState(true);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex)
        {
            // A failed batch passes false for every changed row, including rows that had already
            // failed and were left out of the batch.
            check.SetExecutionResultState(false);
            _runtime.LogError(string.Format(_localizer["Log_WriteError"], _localizer["AT_LIB_NODE_LIMITS"], ex.Message));
            throw;
        }
    }
}

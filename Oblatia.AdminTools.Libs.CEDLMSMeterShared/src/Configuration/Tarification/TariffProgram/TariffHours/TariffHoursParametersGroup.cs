/*
 * Edits three tariff-hours parameters (big loads, morning maximum and evening maximum) as table
 * rows of calculation mode, start hour and end hour, and exchanges them with a device session as
 * JSON. The big-loads row is read and written alone under its own state key, while morning and
 * evening travel together in one document under a fixed key. Handlers on each row's mode cell call
 * PeriodUpdate, so the hour cells are editable only in the given-period mode, and reads call
 * PeriodUpdate too after loading values. SetTimePeriod and GetTimePeriod convert between a row's
 * three cells and a TimePeriod.
 */
using System.Collections.ObjectModel;
using System.Text.Json;
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Cloud.Primitives.Exchange.MaximumHours;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffProgram.TariffHours;

public class TariffHoursParametersGroup : GroupEx
{
    /// <summary>
    /// The parameters are also kept in fields so that the shared morning/evening exchange can reach
    /// both rows directly.
    /// </summary>
    private readonly BigLoadsHoursParameter _bigLoadsHoursParameter;
    private readonly MorningMaxHoursParameter _morningMaxHoursParameter;
    private readonly EveningMaxHoursParameter _eveningMaxHoursParameter;
    
    private readonly ICEStringLocalizer _localizer;
    private Runtime _runtime;
    
    /// <summary>
    /// These fields keep the handlers that are attached to each parameter's mode cell.
    /// </summary>
    private ParameterValueUpdatedDelegate _periodBigLoadUpdate;
    private ParameterValueUpdatedDelegate _periodMorningMaxHourUpdate;
    private ParameterValueUpdatedDelegate _periodEveningMaxHourUpdate;
    
    public TariffHoursParametersGroup(
        ICEStringLocalizer localizer,
        Runtime runtime,
        DeviceVersion version,
        BigLoadsHoursParameter bigLoadsHoursParameter,
        MorningMaxHoursParameter morningMaxHoursParameter,
        EveningMaxHoursParameter eveningMaxHoursParameter)
    {
        _runtime = runtime;
        _localizer = localizer;
        
        _bigLoadsHoursParameter = bigLoadsHoursParameter;
        _morningMaxHoursParameter = morningMaxHoursParameter;
        _eveningMaxHoursParameter = eveningMaxHoursParameter;

        Editable = true;

        CheckBoxShow = true;
        ShowTable = true;
        Caption = _localizer["AT_TARIFFING_HOURS"];
        
        // The column captions line up with the Values indices 0–2 used throughout: mode, from-hour
        // and until-hour.
        ParValueCaptions = new List<string>(3)
        {
            localizer["HOURS_MAX_Calculation"],
            localizer["HOURS_MAX_From"],
            localizer["HOURS_MAX_Until"]
        };

        // When a row's mode cell changes, its new value re-evaluates that same row's hour cells.
        _periodBigLoadUpdate = (RefreshView, Value) =>
        {
            PeriodUpdate(bigLoadsHoursParameter, Value.Value);
        };
        bigLoadsHoursParameter.Values[0].ValueUpdated = _periodBigLoadUpdate;

        _periodMorningMaxHourUpdate = (RefreshView, Value) =>
        {
            PeriodUpdate(morningMaxHoursParameter, Value.Value);
        };
        morningMaxHoursParameter.Values[0].ValueUpdated = _periodMorningMaxHourUpdate;

        _periodEveningMaxHourUpdate = (RefreshView, Value) =>
        {
            PeriodUpdate(eveningMaxHoursParameter, Value.Value);
        };
        eveningMaxHoursParameter.Values[0].ValueUpdated = _periodEveningMaxHourUpdate;
        
        Parameters = new ObservableCollection<Parameter>()
        { 
            bigLoadsHoursParameter,
            _morningMaxHoursParameter,
            _eveningMaxHoursParameter
        };

        foreach (var p in Parameters)
        {
            p.GroupObj = this;
        }
    }
    
    public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Parameters that share a RelationKey collapse to the first one in list order, and only
        // that one's state decides whether the group is handled. If morning and evening share a
        // key, the combined exchange below runs once; otherwise it runs once for each active one.
        var filteredParameters = Parameters
            .GroupBy(g => g.RelationKey)
            .Select(s => s.FirstOrDefault())
            .Where(w => w?.State == ParameterState.Active);
        
        if (!filteredParameters.Any())
            return;
        
        // Dispatch is by concrete type: big loads use their own key, while morning or evening
        // trigger the shared exchange.
        foreach (var ele in filteredParameters.OfType<TariffingHoursParameter>())
        {
            if (ele is BigLoadsHoursParameter)     
            {
                await ReadWriteMaximumHours(ele, context, cancellationToken);
            }
            else if (ele is MorningMaxHoursParameter || ele is EveningMaxHoursParameter)
            {
                await ReadWriteMorningEveningMaximumHours(context, cancellationToken);
            }
        }
    }

    private void SetTimePeriod(Parameter parameter, TimePeriod timePeriod)
    {
        // The mode is stored as its integer value, and only the hour part of the start and end
        // times is kept, so minutes are dropped.
        parameter.Values[0].Value = (int)timePeriod.CalculationMax;
        parameter.Values[1].Value = timePeriod.StartTime.Hour;
        parameter.Values[2].Value = timePeriod.EndTime.Hour;
    }

    private TimePeriod GetTimePeriod(Parameter parameter)
    {
        // The mode cell must hold a defined CalculationMaximums value; otherwise an exception is
        // thrown.
        var valueCalc = parameter.Values[0].Value;
        
        if (valueCalc != null && Enum.IsDefined(typeof(CalculationMaximums), valueCalc) &&
            Enum.TryParse<CalculationMaximums>(valueCalc.ToString(), out var eParameterCalculationMaximums))
        {
            // The day-start and month-start modes ignore the hour cells and always send 00:00 to
            // 00:00.
            if (eParameterCalculationMaximums == CalculationMaximums.ShowersFromBeginningOfCurrentDay ||
                eParameterCalculationMaximums == CalculationMaximums.ShowersFromBeginningOfCurrentMonth)
            {
                return new TimePeriod(eParameterCalculationMaximums, new TimeOnly(0, 0), new TimeOnly(0, 0));
            }
            else
            {
                // For any other mode both hours must be present, and each becomes a whole-hour
                // TimeOnly, so an hour outside 0–23 throws from the TimeOnly constructor. Example:
                // cells 8 and 11 give 08:00–11:00.
                if (parameter.Values[1].Value is not null &&  parameter.Values[2].Value is not null)
                    return new TimePeriod(eParameterCalculationMaximums,
                        new TimeOnly(Convert.ToInt32(parameter.Values[1].Value), 0),
                        new TimeOnly(Convert.ToInt32(parameter.Values[2].Value), 0));
                throw new Exception("Некоректное значение периода");
            }
        }
        
        throw new Exception("Некоректное значение типа интервала");
    }

    /// <summary>
    /// Чтение/запись максимумов для параметров 'Большие нагрузки' (интервалы)
    /// </summary>
    /// <param name="parameter"></param>
    /// <param name="context"></param>
    /// <param name="ct"></param>
    /// <exception cref="OperationCanceledException"></exception>
    private async Task ReadWriteMaximumHours(TariffingHoursParameter parameter, PageExchangeContext context, CancellationToken ct = default)
    {
        // A parameter without a state key is skipped.
        var key = parameter.GetStateKey();
        if (key is null) return;

        switch (context.DeviceActionType)
        {
            case DeviceActionType.Read:                                
                try
                {
                    BigLoadHoursDTO? bigLoadHoursDto = null;
                    var json = await context.Session.ReadState(key, ct);
                    // A null response, or a JSON literal null, leaves the DTO null, which marks
                    // the parameter failed without throwing. Malformed JSON throws and is handled
                    // by the catch below.
                    if (json != null)
                    {
                        var tmp = System.Text.Json.JsonSerializer.Deserialize<BigLoadHoursDTO>(json);
                        bigLoadHoursDto = tmp is null ? null : tmp;
                    }
                    if (bigLoadHoursDto != null)
                    {
                        // Values are stored before PeriodUpdate runs, so a given-period reading
                        // with real hours keeps those hours instead of having them reset.
                        SetTimePeriod(parameter, bigLoadHoursDto.BigLoads);
                        parameter.SetState(true);
                        PeriodUpdate(parameter, bigLoadHoursDto.BigLoads.CalculationMax);
                    }
                    else
                    {
                        parameter.SetState(false);
                    }
                }
                catch(OperationCanceledException) {
                    throw;
                }
                catch
                {
                    // A failure other than cancellation marks the parameter failed and propagates
                    // to the caller, while cancellation propagates and leaves the state untouched.
                    parameter.SetState(false);
                    throw;
                }
                break;
            case DeviceActionType.Write:
                try
                {
                    // GetTimePeriod throws for an incomplete row, and the catch turns that into a
                    // failed state before rethrowing, so nothing is sent.
                    var requestSer = System.Text.Json.JsonSerializer.Serialize(
                        new BigLoadHoursDTO(GetTimePeriod(parameter)));
                    
                    bool result = await context.Session.WriteState(
                        key,
                        requestSer,
                        ct);
                    parameter.SetState(result);
                }
                catch(OperationCanceledException) {
                    throw;
                }                
                catch
                {
                    parameter.SetState(false);
                    throw;
                }
                break;
        }
    }

    /// <summary>
    /// Чтение/запись утреннего и вечернего максимумов для параметров 'Большие нагрузки' (интервалы)
    /// </summary>
    /// <param name="context"></param>
    /// <param name="ct"></param>
    /// <exception cref="OperationCanceledException"></exception>
    private async Task ReadWriteMorningEveningMaximumHours(PageExchangeContext context, CancellationToken ct = default)
    {
        switch (context.DeviceActionType)
        {
            case DeviceActionType.Read:
                try
                {
                    // Morning and evening are read under one fixed key instead of either
                    // parameter's own state key, so both rows always get the same outcome.
                    var json = await context.Session.ReadState("ST_MORNING_EVENING_MAX_HOURS", ct);
                    MorningEveningMaxHoursDTO? morningEvening = null;

                    if (json != null)
                    {
                        morningEvening = System.Text.Json.JsonSerializer.Deserialize<MorningEveningMaxHoursDTO>(json);
                    }
                    if(morningEvening != null)
                    {
                        // Both rows are filled before either state is set, and then each row's
                        // hour cells are adjusted for its own mode.
                        SetTimePeriod(_morningMaxHoursParameter, morningEvening.Morning); 
                        SetTimePeriod(_eveningMaxHoursParameter, morningEvening.Evening);
                        
                        _morningMaxHoursParameter.SetState(true);
                        _eveningMaxHoursParameter.SetState(true);
                        
                        PeriodUpdate(_morningMaxHoursParameter, morningEvening.Morning.CalculationMax);
                        PeriodUpdate(_eveningMaxHoursParameter, morningEvening.Evening.CalculationMax);
                    }
                    else
                    {
                        _morningMaxHoursParameter.SetState(false);
                        _eveningMaxHoursParameter.SetState(false);
                    }
                }
                catch (OperationCanceledException) {
                    throw;
                }
                catch
                {
                    _morningMaxHoursParameter.SetState(false);
                    _eveningMaxHoursParameter.SetState(false);
                    throw;
                }
                break;
            
            case DeviceActionType.Write:
                try
                {
                    // Both periods are built before anything is sent, so an invalid morning or
                    // evening row aborts the write and marks both rows failed.
                    var morning = GetTimePeriod(_morningMaxHoursParameter);
                    var evening = GetTimePeriod(_eveningMaxHoursParameter);
                    var requestSer = System.Text.Json.JsonSerializer.Serialize(new MorningEveningMaxHoursDTO(morning, evening));
                    
                    bool result = await context.Session.WriteState(
                        "ST_MORNING_EVENING_MAX_HOURS",
                        requestSer, 
                        ct);
                    // The single write result applies to both rows.
                    _morningMaxHoursParameter.SetState(result);
                    _eveningMaxHoursParameter.SetState(result);
                }
                catch(OperationCanceledException) {
                    throw;
                }                
                catch
                {
                    _morningMaxHoursParameter.SetState(false);
                    _eveningMaxHoursParameter.SetState(false);
                    throw;
                }
                break;
        }        
    }

    /// <summary>
    /// Adjusts a row's hour cells to the given mode, which comes either from the mode cell handler
    /// or from a read. A value that doesn't parse as CalculationMaximums changes nothing.
    /// </summary>
    private void PeriodUpdate(TariffingHoursParameter parameterForChanged, object? valueFromOtherControl)
    {
        if (Enum.TryParse(valueFromOtherControl?.ToString(),
                out CalculationMaximums functionForRecalculatingEnergy))
        {
            // The hour cells are editable only in the given-period mode.
            parameterForChanged.Values[1].Editable = (functionForRecalculatingEnergy ==
                CalculationMaximums.ShowersFromGivenPeriod);
            parameterForChanged.Values[2].Editable = (functionForRecalculatingEnergy ==
                CalculationMaximums.ShowersFromGivenPeriod);
            if (functionForRecalculatingEnergy == CalculationMaximums.ShowersFromGivenPeriod)
            {
                if (int.TryParse(parameterForChanged.Values[1].Value?.ToString(), out int startInt) &&
                    int.TryParse(parameterForChanged.Values[2].Value?.ToString(), out int endInt))
                {
                    // Existing hours are kept unless both are 0 or either can't be parsed, in
                    // which case the end hour becomes 1. Example: switching from a row holding 0
                    // and 0 yields 0 to 1, a one-hour window.
                    if (startInt != 0 || endInt != 0)
                    {
                        return;
                    }
                }
                parameterForChanged.Values[2].Value = 1;
                return;
            }
            
            // Any other mode resets both hours to 0. For the day-start and month-start modes this
            // matches the 00:00 that GetTimePeriod sends.
            parameterForChanged.Values[1].Value = 0;
            parameterForChanged.Values[2].Value = 0;
        }
    }
}

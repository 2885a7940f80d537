/*
 * Groups a push channel's start and end delivery-time rows and moves them between the editor and
 * one device state, stored as JSON holding a Start and End pair. Each row uses seven values in the
 * order of ParValueCaptions: day number, day of week, month, every-month flag, year, every-year
 * flag and time. The constructor hooks CheckDateTime to every value's ValueUpdated, so an edit
 * locks or unlocks linked columns and caps the day to the month's length. Handle passes reads to
 * Read, which fills both rows from the stored object. It passes writes to Write, which validates
 * both rows, checks that end follows start and stores the pair.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Cloud.Primitives.Exchange.BillingPeriod;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionTime;

/// <summary>
/// Время доставки сообщения 
/// </summary>
public class TransmissionTimeParametersGroup : GroupEx
{
    /// <summary>
    /// This is both the group's tag and the key passed to ReadState and WriteState.
    /// </summary>
    private readonly string _symbol;
    private readonly Runtime _runtime;
    private readonly DeviceVersion _version;
    private readonly ICEStringLocalizer _localizer;
    private ParameterValueUpdatedDelegate _startCheckDateTime;
    private ParameterValueUpdatedDelegate _endCheckDateTime;

    public TransmissionTimeParametersGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version, string pushNumber, DeliveryMessageDateTimeStartParameter deliveryMessageDateTimeStartParameter, DeliveryMessageDateTimeEndParameter deliveryMessageDateTimeEndParameter)
    {
        _symbol = "ST_" + pushNumber + "_MESSAGE_TRANSMISSION_TIME";
        Tags = [CommonMethods.GetTagObis(_symbol)];

        _runtime = runtime;
        _version = version;
        _localizer = localizer;

        // The lambda's second argument is the value that changed. The row's day value Values[0] is
        // passed with it, so CheckDateTime can cap the day after any edit in that row.
        _startCheckDateTime = (RefreshView, Value) =>
        {
            CheckDateTime(deliveryMessageDateTimeStartParameter.Values[0], Value,
                    deliveryMessageDateTimeStartParameter);
        };
        foreach (var value in deliveryMessageDateTimeStartParameter.Values)
        {
            value.ValueUpdated = _startCheckDateTime;
        }

        _endCheckDateTime = (RefreshView, Value) =>
        {
            CheckDateTime(deliveryMessageDateTimeEndParameter.Values[0], Value,
            deliveryMessageDateTimeEndParameter);
        };
        foreach (var value in deliveryMessageDateTimeEndParameter.Values)
        {
            value.ValueUpdated = _endCheckDateTime;
        }

        Caption = localizer["AT_DELIVERY_MESSAGE_TIME"];
        // Caption positions match the Values indices of each row, and Write uses captions 0, 2, 4
        // and 6 to name the column whose check failed.
        ParValueCaptions = [localizer["DELIVERY_MESSAGE_TIME_Day"],
                localizer["DELIVERY_MESSAGE_TIME_DayOfMonth"],
                localizer["DELIVERY_MESSAGE_TIME_Month"],
                localizer["DELIVERY_MESSAGE_TIME_EveryMonth"],
                localizer["DELIVERY_MESSAGE_TIME_Year"],
                localizer["DELIVERY_MESSAGE_TIME_EveryYear"],
                localizer["DELIVERY_MESSAGE_TIME_Time"]];

        Visible = true;
        CheckBoxShow = true;
        Editable = true;
        ShowTable = true;

        Parameters =
        [
            deliveryMessageDateTimeStartParameter,
            deliveryMessageDateTimeEndParameter
        ];
        foreach (var p in Parameters)
            p.GroupObj = this;
    }

    /// <summary>
    /// Обработка контекста
    /// </summary>
    public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Nothing is exchanged, for a read as well as a write, unless at least one row is in the
        // Write state. Action types other than Read and Write are ignored.
        if (!Parameters.Where(w => w.State == ParameterState.Write).Any())
            return;

        switch (context.DeviceActionType)
        {
            case DeviceActionType.Read:
                await Read(context, cancellationToken);
                break;
            case DeviceActionType.Write:
                await Write(context, cancellationToken);
                break;
        }
    }

    /// <summary>
    /// Чтение данных
    /// </summary>
    public async Task Read(PageExchangeContext context, CancellationToken cancellationToken)
    {
        try
        {
            // A null state marks both rows failed and leaves their values untouched. Otherwise the
            // JSON is deserialized into the Start and End pair.
            var valuesFromDl = await context.Session.ReadState(_symbol, cancellationToken);
            MessageTransmissionDateTimeDTO messageTransmissionDateTime = valuesFromDl == null
                ? null
                : JsonSerializer.Deserialize<MessageTransmissionDateTimeDTO>(valuesFromDl)!;

            if (messageTransmissionDateTime == null)
            {
                Parameters.SetExecutionResultState(false);
                return;
            }
            foreach (var deliveryMessageDateTimeParameter in Parameters.OfType<DeliveryMessageDateTimeParameter>())
            {
                if (deliveryMessageDateTimeParameter is not null)
                {
                    MessageTransmissionDateTime controlDateTime;
                    // A row whose Point is neither Start nor End ends the whole read at once,
                    // leaving its own state unset.
                    if (deliveryMessageDateTimeParameter.Point == "Start")
                        controlDateTime = messageTransmissionDateTime.Start;
                    else if (deliveryMessageDateTimeParameter.Point == "End")
                        controlDateTime = messageTransmissionDateTime.End;
                    else
                        return;
                    var result = true;
                    //День или День недели
                    if (Enum.TryParse(controlDateTime.DayOfMonth.ToString(), out BillingDayOfMonth billingDayOfMonth))
                    {
                        if (billingDayOfMonth <= BillingDayOfMonth.Day31)
                        {
                            deliveryMessageDateTimeParameter.Values[0].Value = (int)billingDayOfMonth;
                            deliveryMessageDateTimeParameter.Values[1].Value = (int)Days.Skip;
                        }
                        else
                        {
                            //Преобразуем в день недели, с учетом интернационализации
                            if (Enum.TryParse(billingDayOfMonth.ToString(), out Days day))
                            {
                                deliveryMessageDateTimeParameter.Values[1].Value = (int)day;
                            }
                            else
                            {
                                result = false;
                            }
                        }
                    }
                    else
                    {
                        result = false;
                    }

                    if (result)
                    {
                        // Values[1] holds an int here, so bool.TryParse inside EditableEveryPeriod
                        // fails and the day column is set editable.
                        EditableEveryPeriod(deliveryMessageDateTimeParameter.Values[0], deliveryMessageDateTimeParameter.Values[1].Value);
                    }
                    //Месяц
                    if (Enum.TryParse(controlDateTime.MonthOfYear.ToString(), out BillingMonthOfYear billingMonthOfYear) &&
                        Enum.TryParse(billingMonthOfYear.ToString(), out Months month))
                    {
                        if (month == Months.EveryMonth)
                        {
                            deliveryMessageDateTimeParameter.Values[3].Value = true;
                        }
                        else
                        {
                            deliveryMessageDateTimeParameter.Values[2].Value = (int)month;
                            deliveryMessageDateTimeParameter.Values[3].Value = false;
                        }
                        EditableEveryPeriod(deliveryMessageDateTimeParameter.Values[2], deliveryMessageDateTimeParameter.Values[3].Value);
                    }
                    else
                    {
                        result = false;
                    }
                    //Год
                    deliveryMessageDateTimeParameter.Values[4].Value = controlDateTime.Year == 0 ? null : controlDateTime.Year;
                    deliveryMessageDateTimeParameter.Values[5].Value = controlDateTime.Year == 0;
                    //Время оиаладки
                    deliveryMessageDateTimeParameter.Values[6].Value = controlDateTime.BillingTime;
                    EditableEveryPeriod(deliveryMessageDateTimeParameter.Values[4], deliveryMessageDateTimeParameter.Values[5].Value);

                    // Each row gets its own state. A failed day or month check marks the row
                    // failed, but the later values are still filled.
                    deliveryMessageDateTimeParameter.SetState(result);
                }
            }
        }
        catch (OperationCanceledException) { throw; }
        catch (Exception)
        {
            // Cancellation passes through untouched; any other error marks both rows failed and is
            // rethrown.
            Parameters.SetExecutionResultState(false);
            throw;
        }
    }

    /// <summary>
    /// Запись данных
    /// </summary>
    private async Task Write(PageExchangeContext context, CancellationToken cancellationToken)
    {
        try
        {
            // noError is reset before each check, so after the loop it tells only whether the last
            // row processed passed all four checks.
            var noError = true;
            var controlGroupCaption = string.Empty;

            //Контролируем, что комбинация месяц-день введена корректно (в данной группе может быть две комбинации:
            //начало и конец интервала
            MessageTransmissionDateTime start = null!, end = null!;

            foreach (var deliveryMessageDateTimeParameter in Parameters.OfType<DeliveryMessageDateTimeParameter>())
            {
                noError = false;

                // The row caption plus a column caption is recorded before each check, so after a
                // break the log names where validation stopped.
                controlGroupCaption = deliveryMessageDateTimeParameter.Caption + ", " + ParValueCaptions?[0];
                //День
                BillingDayOfMonth billingDayOfMonth = default;
                // A weekday other than Skip is mapped by name to BillingDayOfMonth; otherwise the
                // day number is used, so Skip with 15 gives Day15. An unparseable Values[1] fails
                // the row even with a valid day number.
                if (Enum.TryParse(deliveryMessageDateTimeParameter.Values[1].Value?.ToString(), out Days day))
                {
                    if (day != Days.Skip &&
                        Enum.TryParse(day.ToString(), out billingDayOfMonth))
                        noError = true;
                    else if (byte.TryParse(deliveryMessageDateTimeParameter.Values[0].Value?.ToString(), out byte billingDay) &&
                        Enum.TryParse($"Day{billingDay}", out billingDayOfMonth))
                        noError = true;
                }
                if (!noError)
                    break;

                noError = false;
                controlGroupCaption = deliveryMessageDateTimeParameter.Caption + ", " + ParValueCaptions?[2];
                //Месяц
                var billingMonth = (BillingMonthOfYear)0;
                var monthValue = deliveryMessageDateTimeParameter.Values[2].Value;
                // A true every-month flag gives SpecialValueFF. A false flag requires Values[2] to
                // parse as Months, which is then mapped by name to BillingMonthOfYear. A flag that
                // is not a bool fails the check.
                if (bool.TryParse(deliveryMessageDateTimeParameter.Values[3].Value?.ToString(), out bool isBillingMonth))
                {
                    if (isBillingMonth)
                    {
                        billingMonth = BillingMonthOfYear.SpecialValueFF;
                        noError = true;
                    }
                    else if (Enum.TryParse(monthValue?.ToString(), out Months enteredMonth) &&
                        Enum.TryParse(enteredMonth.ToString(), out billingMonth))
                        noError = true;
                }
                if (!noError)
                    break;

                noError = false;
                controlGroupCaption = deliveryMessageDateTimeParameter.Caption + ", " + ParValueCaptions?[4];
                //Год
                var year = (ushort)0;
                var yearValue = deliveryMessageDateTimeParameter.Values[4].Value;

                // Every year leaves year at 0, the value Read takes as every year; otherwise the
                // year must parse as a non-zero ushort.
                if (bool.TryParse(deliveryMessageDateTimeParameter.Values[5].Value?.ToString(), out bool isBillingYear))
                {
                    if (isBillingYear)
                        noError = true;
                    else if (ushort.TryParse(yearValue?.ToString(), out year) && year != 0)
                        noError = true;
                }
                if (!noError)
                    break;

                noError = false;
                controlGroupCaption = deliveryMessageDateTimeParameter.Caption + ", " + ParValueCaptions?[6];
                //Время
                var timeOnly = TimeOnly.MinValue;
                // TimeOnly.FromTimeSpan throws for a negative span or one of a day or more, such
                // as "1.02:00", and the general catch below handles that.
                if (TimeSpan.TryParse(deliveryMessageDateTimeParameter.Values[6].Value?.ToString(), out TimeSpan timeSpan))
                {
                    timeOnly = TimeOnly.FromTimeSpan(timeSpan);
                    noError = true;
                }
                if (!noError)
                    break;


                if (noError)
                {
                    // An unknown Point ends Write with no log and no state change.
                    if (deliveryMessageDateTimeParameter.Point == "Start")
                        start = new MessageTransmissionDateTime(year, billingMonth, billingDayOfMonth,
                            timeOnly);
                    else if (deliveryMessageDateTimeParameter.Point == "End")
                        end = new MessageTransmissionDateTime(year, billingMonth, billingDayOfMonth,
                            timeOnly);
                    else
                        return;
                }
            }
            // Storing needs both rows built and the last check passed; otherwise the error is
            // logged with the last recorded caption.
            if (noError && start != null && end != null)
            {
                if (CheckSelectedPeriod(start, end))
                {
                    var currentPageValue = new MessageTransmissionDateTimeDTO(start, end);

                    // The write's boolean result becomes both rows' state.
                    var result = await context.Session.WriteState(_symbol, JsonSerializer.Serialize<MessageTransmissionDateTimeDTO>(currentPageValue), cancellationToken);
                    Parameters.SetExecutionResultState(result);
                    return;
                }
                else
                {
                    // A period whose end is not after its start logs a dedicated message instead
                    // of a column caption.
                    controlGroupCaption = _localizer["Log_DateStartLessDateEnd"];
                }
            }
            _runtime.LogError(string.Format(_localizer["Log_ChekingConfigurationError"], controlGroupCaption));
            Parameters.SetExecutionResultState(false);
        }
        catch (OperationCanceledException) { throw; }
        catch (Exception)
        {
            Parameters.SetExecutionResultState(false);
            throw;
        }
    }

    /// <summary>
    /// The linked control's value is read as a bool: true locks the target, while false or an
    /// unparseable value unlocks it, because a failed TryParse leaves result false. A locked Year
    /// value below MinLimit, with null counting as 0, is raised to MinLimit.
    /// </summary>
    private void EditableEveryPeriod(ParameterValue parameterForChanged, object? valueFromOtherControl)
    {
        var result = false;
        if (bool.TryParse(valueFromOtherControl?.ToString(), out result))
        {
            if (result)
            {
                //Если отметка "Каждый год" стоит, то возвращаем значение к минимуму
                if (parameterForChanged.Tag?.ToString() == ControlColumnDayMonthYearTime.Year.ToString())
                {
                    if (Convert.ToInt64(parameterForChanged.Value) < parameterForChanged.Editor?.MinLimit)
                    {
                        parameterForChanged.Value = parameterForChanged.Editor.MinLimit;
                    }
                }
            }
        }
        parameterForChanged.Editable = !result;
    }

    /// <summary>
    /// The target stays editable only while the day-of-week value is Skip or cannot be parsed as
    /// Days.
    /// </summary>
    private void EditableDayPeriod(ParameterValue parameterForChanged, object? valueFromOtherControl)
    {
        if (Enum.TryParse(valueFromOtherControl?.ToString(), out Days day))
        {
            parameterForChanged.Editable = day == Days.Skip;
        }
        else
        {
            parameterForChanged.Editable = true;
        }
    }

    private void CheckDateTime(ParameterValue parameterDay, ParameterValue parameterChanged, DeliveryMessageDateTimeParameter controlRow)
    {
        //Контроль ввода (28,30,31)
        byte month = 255;
        if (bool.TryParse(controlRow.Values[3].Value?.ToString(), out var isMonth) && !isMonth)
        {
            byte.TryParse(controlRow.Values[2].Value?.ToString(), out month);
        }
        //Блокировка ВыборВремениПериодический
        if (Enum.TryParse(parameterChanged?.Tag?.ToString(), out ControlColumnDayMonthYearTime changedColumn))
        {
            if (changedColumn == ControlColumnDayMonthYearTime.EveryYear || changedColumn == ControlColumnDayMonthYearTime.EveryMonth)
            {
                // The target is the value one position before the changed column. This relies on
                // the ControlColumnDayMonthYearTime numbers matching the Values indices, such as
                // EveryMonth pointing at the month in Values[2].
                EditableEveryPeriod(controlRow.Values[(int)changedColumn - 1], parameterChanged?.Value);
            }
            else if (changedColumn == ControlColumnDayMonthYearTime.DayOfMonth)
            {
                EditableDayPeriod(controlRow.Values[(int)changedColumn - 1], parameterChanged?.Value);
            }
        }

        byte day = Convert.ToByte(parameterDay.Value);
        // The month is treated as zero-based, so month 1 gets February's cap. Every month gets the
        // same cap so the day exists in every month, and days 29 to 31 become 28.
        if (isMonth || (!isMonth && month == 1))
        {
            if (day > 28 && day <= 31)
                parameterDay.Value = 28;
            return;
        }
        if (!isMonth && month != 1)
        {
            if (day <= 31)
            {
                try
                {
                    var x = DateTime.Now;
                    // The month is shifted by one for DateTime and tried in the current year. A
                    // day that does not exist there, such as 31 with month 3, or a day of 0,
                    // becomes 30.
                    _ = new DateTime(x.Year, month + 1, day);
                }
                catch
                {
                    parameterDay.Value = 30;
                }
            }
        }
    }

    /// <summary>
    /// Проверка объекта на правильность выбора даты
    /// </summary>
    /// <param name="start">Начальная дата выбоки сообщений</param>
    /// <param name="end">Конечная дата выбоки сообщений</param>
    private bool CheckSelectedPeriod(MessageTransmissionDateTime start, MessageTransmissionDateTime end)
    {
        // The end must be strictly later only when both ends form concrete dates; a period with
        // either end not a date, such as year 0, is accepted.
        var currentStart = PeriodIsDateTime(start);
        var currentEnd = PeriodIsDateTime(end);
        if (currentStart is not null && currentEnd is not null)
        {
            if (currentEnd > currentStart)
            {
                return true;
            }
            return false;
        }
        return true;
    }

    private DateTime? PeriodIsDateTime(MessageTransmissionDateTime dateTime)
    {
        try
        {
            var year = dateTime.Year;
            var month = dateTime.MonthOfYear;
            var day = dateTime.DayOfMonth;


            // Enum members are cast to their numbers. Any value the DateTime constructor rejects,
            // such as year 0, gives null, and seconds are dropped.
            return new DateTime((int)year, (int)month, (int)day, dateTime.BillingTime.Hour, dateTime.BillingTime.Minute, 0);
        }
        catch
        {
        }
        return null;
    }
}

/*
 * Edits the start and end of the push-message transmission window, which the device session holds
 * as a single JSON state. The constructor wires each parameter's every-year checkbox to clear or
 * unlock that parameter's year field. It also sets five column captions matching the day, month,
 * year, every-year and time values. Read deserializes the state once and fills both parameters.
 * Write validates both, builds one DTO from the two points, writes it back as one JSON string and
 * applies that one result to both parameters; HandleAction runs either only when a parameter is
 * selected.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Cloud.Primitives.Exchange.BillingPeriod;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Collections.ObjectModel;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.TransmissionTime;

public class TransmissionTimeParametersGroup : GroupEx
{
    /// <summary>
    /// Single state key holding both window points; Read and Write always exchange the whole
    /// structure under it.
    /// </summary>
    private const string symbol = "ST_PUSH_MESSAGE_TRANSMISSION_TIME";

    private readonly Runtime _runtime;
    private readonly DeviceVersion _version;
    private readonly ICEStringLocalizer _localizer;

    /// <summary>
    /// Handlers for each parameter's every-year value (index 3); each passes the new checkbox value
    /// to EditableYear for the same parameter's year value (index 2).
    /// </summary>
    private DelStateUpdated _deliveryTimeStartUpdate;
    private DelStateUpdated _deliveryTimeEndUpdate;

    public TransmissionTimeParametersGroup(Runtime runtime, ICEStringLocalizer localizer,
        DeviceVersion version, DeliveryMessageDateTimeStartParameter deliveryMessageDateTimeStartParameter, DeliveryMessageDateTimeEndParameter deliveryMessageDateTimeEndParameter)
    {
        _runtime = runtime;
        _version = version;
        _localizer = localizer;

        _deliveryTimeStartUpdate = (RefreshView, Value) =>
        {
            EditableYear(deliveryMessageDateTimeStartParameter.Values[2], Value.Value);
        };

        _deliveryTimeEndUpdate = (RefreshView, Value) =>
        {
            EditableYear(deliveryMessageDateTimeEndParameter.Values[2], Value.Value);
        };

        // ValueUpdated is assigned rather than combined, so any handler set earlier on these
        // values is replaced.
        deliveryMessageDateTimeStartParameter.Values[3].ValueUpdated = _deliveryTimeStartUpdate;
        deliveryMessageDateTimeEndParameter.Values[3].ValueUpdated = _deliveryTimeEndUpdate;

        Caption = localizer["AT_DELIVERY_MESSAGE_TIME"];

        // Caption order matches the Values indices used throughout: 0 day, 1 month, 2 year, 3
        // every-year flag, 4 time.
        ParValueCaptions = new List<string>(5)
        {
            localizer["DELIVERY_MESSAGE_TIME_Day"],
            localizer["DELIVERY_MESSAGE_TIME_Month"],
            localizer["DELIVERY_MESSAGE_TIME_Year"],
            localizer["DELIVERY_MESSAGE_TIME_EveryYear"],
            localizer["DELIVERY_MESSAGE_TIME_Time"]
        };

        Visible = true;
        CheckBoxShow = true;
        Editable = true;
        ShowTable = true;
        Parameters = new ObservableCollection<Parameter>
        {
            deliveryMessageDateTimeStartParameter,
            deliveryMessageDateTimeEndParameter
        };

        foreach (var p in Parameters)
            p.GroupObj = this;
    }

    public override async Task HandleAction(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // With nothing selected the action is skipped; unlisted actions do nothing.
        var check = Parameters.Where(w => w.State == ParStates.Selected);

        if (!check.Any())
            return;

        switch (context.Action)
        {
            case Actions.Read:
                await Read(context, cancellationToken);
                break;

            case Actions.Write:
                await Write(context, cancellationToken);
                break;
        }
    }

    public async Task Read(PageExchangeContext context, CancellationToken cancellationToken)
    {
        try
        {
            // Both points come from one read, so an unselected parameter is refreshed too. A null
            // response, or JSON that deserializes to null, marks every parameter failed.
            var json = await context.Session.ReadState(symbol, cancellationToken);
            var result = json == null
                ? null
                : System.Text.Json.JsonSerializer.Deserialize<MessageTransmissionDateTimeDTO>(json);

            if (result == null)
            {
                ParametersEx.SetExecutionResultState(Parameters, false);
                return;
            }

            foreach (var para in Parameters.OfType<DeliveryMessageDateTimeParameter>())
            {
                if (para == null)
                    continue;

                switch (para.Point)
                {
                    case "Start":
                        {
                            var point = result.Start;
                            // The device day is mapped to the UI enum by member name: its
                            // BillingDayOfMonth name is parsed as Days, and the Days int becomes
                            // the combo index. If either parse fails the cell keeps its previous
                            // value, and the month below follows the same rule.
                            if (Enum.TryParse(point.DayOfMonth.ToString(), out BillingDayOfMonth bDay))
                            {
                                if (Enum.TryParse(bDay.ToString(), out Days day))
                                {
                                    para.Values[0].Value = (int)day;
                                }
                            }

                            if (Enum.TryParse(point.MonthOfYear.ToString(), out BillingMonthOfYear bMonth))
                            {
                                if (Enum.TryParse(bMonth.ToString(), out Months month))
                                {
                                    para.Values[1].Value = (int)month;
                                }
                            }

                            // Year 0 is shown as every year. For example, Year 0 gives an empty
                            // year cell with the flag checked, while Year 2030 gives 2030 with the
                            // flag unchecked.
                            para.Values[2].Value = point.Year == 0 ? null : point.Year;
                            para.Values[3].Value = point.Year == 0;
                            para.Values[4].Value = point.BillingTime;
                            // Re-applies the year editability rule for the flag value just loaded,
                            // then marks the parameter read successfully.
                            EditableYear(para.Values[2], para.Values[3].Value);
                            para.SetState(true);
                        };
                        break;

                    case "End":
                        {
                            var point = result.End;
                            if (Enum.TryParse(point.DayOfMonth.ToString(), out BillingDayOfMonth bDay))
                            {
                                if (Enum.TryParse(bDay.ToString(), out Days day))
                                {
                                    para.Values[0].Value = (int)day;
                                }
                            }

                            if (Enum.TryParse(point.MonthOfYear.ToString(), out BillingMonthOfYear bMonth))
                            {
                                if (Enum.TryParse(bMonth.ToString(), out Months month))
                                {
                                    para.Values[1].Value = (int)month;
                                }
                            }

                            para.Values[2].Value = point.Year == 0 ? null : point.Year;
                            para.Values[3].Value = point.Year == 0;
                            para.Values[4].Value = point.BillingTime;
                            EditableYear(para.Values[2], para.Values[3].Value);
                            para.SetState(true);
                        };
                        break;

                    // A parameter whose Point is neither Start nor End ends the read, leaving any
                    // later parameters unchanged.
                    default:
                        return;
                }
            }
        }
        catch
        {
            ParametersEx.SetExecutionResultState(Parameters, false);
            throw;
        }
    }

    private async Task Write(PageExchangeContext context, CancellationToken cancellationToken)
    {
        try
        {
            var mes = string.Empty;

            // Each is filled only when that point passes every check; the DTO is written only if
            // both are filled.
            MessageTransmissionDateTime? pointStart = null;
            MessageTransmissionDateTime? pointEnd = null;

            foreach (var para in Parameters.OfType<DeliveryMessageDateTimeParameter>())
            {
                var ok = true;
                // Reverses Read's mapping: the combo index is parsed as Days and its name as
                // BillingDayOfMonth. A failing field clears ok but checking goes on, so the
                // remaining fields are still parsed.
                BillingDayOfMonth bDay = 0;
                var fDay = para.Values[0].Value;

                if (
                    fDay != null &&
                    Enum.TryParse(fDay.ToString(), out Days day) &&
                    Enum.TryParse(day.ToString(), out bDay)
                    )
                {
                }
                else
                {
                    ok = false;
                    mes = para.Caption;
                }

                BillingMonthOfYear bMonth = 0;
                var fMonth = para.Values[1].Value;
                if (
                    fMonth != null &&
                    Enum.TryParse(fMonth.ToString(), out Months month) &&
                    Enum.TryParse(month.ToString(), out bMonth)
                    )
                {
                }
                else
                {
                    ok = false;
                    mes = para.Caption;
                }

                ushort year = 0;
                var fYear = para.Values[2].Value;
                var fflag = para.Values[3].Value;

                // An empty or non-numeric year counts as 0.
                if (fYear == null || !ushort.TryParse(fYear.ToString(), out year))
                {
                    year = 0;
                }

                // With the flag unchecked a real year is required, so year 0 invalidates the
                // point. With it checked the year cell is normally null after EditableYear, so 0
                // is sent, which Read turns back into a checked flag. A flag that is missing or
                // not a bool also invalidates the point.
                if (fflag != null && bool.TryParse(fflag.ToString(), out var flag))
                {
                    if (!flag && year == 0)
                    {
                        ok = false;
                        mes = para.Caption;
                    }
                }
                else
                {
                    ok = false;
                    mes = para.Caption;
                }

                TimeOnly bTime = TimeOnly.MinValue;
                var fTime = para.Values[4].Value;
                // The time is parsed as a TimeSpan, for example "08:30:00", then converted to
                // TimeOnly. TimeOnly.FromTimeSpan throws for a span of a day or more, and the
                // catch turns that into a failed state.
                if (fTime != null && TimeSpan.TryParse(fTime.ToString(), out var time))
                    bTime = TimeOnly.FromTimeSpan(time);
                else
                {
                    ok = false;
                    mes = para.Caption;
                }

                if (ok)
                {
                    switch (para.Point)
                    {
                        case "Start":
                            {
                                pointStart = new MessageTransmissionDateTime(year, bMonth, bDay, bTime);
                            }
                            break;

                        case "End":
                            {
                                pointEnd = new MessageTransmissionDateTime(year, bMonth, bDay, bTime);
                            }
                            break;

                        // An unknown Point ends the write with nothing sent and no state change.
                        default:
                            return;
                    }
                }
            }

            // If either point failed validation nothing is written and both parameters are marked
            // failed; otherwise the WriteState result is applied to both.
            if (pointStart != default && pointEnd != default)
            {
                var tmp = new MessageTransmissionDateTimeDTO(pointStart, pointEnd);
                var res = await context.Session.WriteState(symbol, JsonSerializer.Serialize(tmp), cancellationToken);

                ParametersEx.SetExecutionResultState(Parameters, res);
            }
            else
            {
                ParametersEx.SetExecutionResultState(Parameters, false);
            }
        }
        catch
        {
            ParametersEx.SetExecutionResultState(Parameters, false);
            throw;
        }
    }

    /// <summary>
    /// редакирование времени DeliveryMessageDateTimeParameter
    /// </summary>
    /// <param name="parameterForChanged">параметр для изменения</param>
    /// <param name="valueFromOtherControl">значение контрола, который указывает редактировать ли парамтер</param>
    private void EditableYear(ParValue parameterForChanged, object? valueFromOtherControl)
    {
        var success = false;

        // A flag that is not a bool leaves the year untouched. When checked, the year is cleared
        // and locked. When unchecked, the year becomes editable and a value below the editor's
        // MinLimit is raised to it. A null year converts to 0, so with MinLimit 2000 an empty cell
        // becomes 2000; with no MinLimit the lifted comparison is false and nothing changes.
        if (bool.TryParse(valueFromOtherControl?.ToString(), out success))
        {
            if (success)
                parameterForChanged.Value = null;
            else if (Convert.ToInt64(parameterForChanged.Value) < parameterForChanged.EditorObj?.MinLimit)
                parameterForChanged.Value = parameterForChanged.EditorObj.MinLimit;

            parameterForChanged.Editable = success ? false : true;
        }
    }
}

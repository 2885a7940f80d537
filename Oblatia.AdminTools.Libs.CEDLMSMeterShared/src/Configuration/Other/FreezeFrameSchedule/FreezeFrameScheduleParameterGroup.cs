/*
 * Groups the freeze-frame flag and schedule parameters and moves them between the editor and a
 * device session. Handle picks only the edited parameters, and Read or Write sends each one
 * through its state key. CheckDateTime keeps the schedule row consistent in two ways. It locks or
 * unlocks the cells that the "every month", "every year" and day-type choices cover. It also pulls
 * the day of the month back into the range of the chosen month. It runs whenever a schedule cell
 * changes, through the handler installed in the constructor, and after each read from the device.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Cloud.Primitives;
using Oblatia.Cloud.Primitives.Exchange.FreezeFrameCurrentMeasurements;
using Oblatia.Hes.Exchanger.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.FreezeFrameSchedule
{
    public class FreezeFrameScheduleParameterGroup : GroupEx
    {
        private readonly FreezeFrameScheduleParameter _freezeFrameScheduleParameter;

        /// <summary>
        /// добавить в расписание
        /// </summary>
        private readonly FreezeFrameScheduleFlagParameter _freezeFrameScheduleFlagParameter;
        private readonly ICEStringLocalizer _localizer;
        private Oblatia.Hes.Exchanger.Core.Abstractions.Runtime _runtime;
        private ParameterValueUpdatedDelegate _timeUpdate;

        /// <summary>
        /// Проверка смены типа dayType. Ограничения обновления дней/месяца для месяцев/года
        /// </summary>
        /// <param name="localizer"></param>
        /// <param name="version"></param>
        /// <param name="runtime"></param>
        /// <param name="freezeFrameScheduleFlagParameter"></param>
        /// <param name="freezeFrameScheduleParameter"></param>
        public FreezeFrameScheduleParameterGroup(ICEStringLocalizer localizer, Oblatia.Hes.Exchanger.Core.Abstractions.Runtime runtime, DeviceVersion version, 
            FreezeFrameScheduleFlagParameter freezeFrameScheduleFlagParameter,
            FreezeFrameScheduleParameter freezeFrameScheduleParameter)
        {
            _runtime = runtime;
            _localizer = localizer;
            _freezeFrameScheduleFlagParameter = freezeFrameScheduleFlagParameter;
            _freezeFrameScheduleParameter = freezeFrameScheduleParameter;

            Editable = true;
            CheckBoxShow = true;
            // The same handler is attached to every schedule cell, so any edit passes the changed
            // cell to CheckDateTime and triggers the date check again.
            _timeUpdate = (RefreshView, Value) =>
            {
                CheckDateTime(_freezeFrameScheduleParameter, Value);
            };
            foreach (var v in _freezeFrameScheduleParameter.Values)
            {
                v.ValueUpdated = _timeUpdate;
            }
            Caption = localizer["CurrentValuesFreezeFrame"];

            List<string> ListControl = new List<string>
            {
                localizer["DELIVERY_MESSAGE_TIME_DayOfMonth"],
                localizer["DELIVERY_MESSAGE_TIME_Day"],
                localizer["DELIVERY_MESSAGE_TIME_Month"],
                localizer["DELIVERY_MESSAGE_TIME_EveryMonth"],
                localizer["DELIVERY_MESSAGE_TIME_Year"],
                localizer["DELIVERY_MESSAGE_TIME_EveryYear"],
                localizer["DELIVERY_MESSAGE_TIME_Time"],
            };

            ParValueCaptions = ListControl;
            // The switch has only a discard arm, so every runtime gets the flag parameter first
            // and the schedule parameter second, and Read and Write then handle them in that
            // order.
            Parameters = runtime switch
            {
                _ =>
                new ObservableCollection<Parameter>()
                {
                        _freezeFrameScheduleFlagParameter
                        , _freezeFrameScheduleParameter
                }
            };
        }

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Only parameters in the Edited state take part. When none are edited, Handle returns
            // without touching the session, and action types other than Read or Write are ignored.
            var check = Parameters.Where(w => w.State == ParameterState.Edited);
            if (!check.Any())
            {
                return;
            }

            switch (context.DeviceActionType)
            {
                case DeviceActionType.Read:
                    await Read(context, check, cancellationToken);
                    break;
                case DeviceActionType.Write:
                    await Write(context, check, cancellationToken);
                    break;
            }
        }

        private async Task Read(PageExchangeContext context, IEnumerable<Parameter> check, CancellationToken cancellationToken)
        {
            var readWriteParameters = check.OfType<CommonReadWriteParameter>();

            foreach (var para in readWriteParameters)
            {
                try
                {
                    var stateKey = para.GetStateKey();
                    // Parameters without a state key are skipped silently, and their state and
                    // execution state are left as they are.
                    if (stateKey == null) continue;

                    string value = await context.Session.ReadState(stateKey, cancellationToken);
                    // SetValue is called with its default setState, so a successful parse marks
                    // the parameter as done. A value read for the schedule parameter is checked
                    // again at once, because the device may return a day the editor would not
                    // allow.
                    para.SetValue(value);

                    if (para is FreezeFrameScheduleParameter freezeFrameScheduleParameter)
                    {
                        CheckDateTime(freezeFrameScheduleParameter);
                    }
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch
                {
                    // Cancellation passes through unchanged. Any other failure marks this
                    // parameter as an error and rethrows, which stops the loop, so later
                    // parameters are neither read nor marked.
                    para.ExecState = ParameterExecutionState.Error;
                    throw;
                }
            }
        }

        private async Task Write(PageExchangeContext context, IEnumerable<Parameter> check, CancellationToken cancellationToken)
        {
            var readWriteParameters = check.OfType<CommonReadWriteParameter>();

            foreach (var para in readWriteParameters)
            {
                try
                {
                    var stateKey = para.GetStateKey();
                    if (stateKey == null) continue;

                    var value = para.GetValue();
                    if (value == null)
                    {
                        // A null value is treated as a failed write and is never sent to the
                        // device.
                        para.SetState(false);
                        continue;
                    }

                    var ret = await context.Session.WriteState(stateKey, value, cancellationToken);
                    // The boolean returned by the session becomes the parameter state, so a write
                    // the device refuses shows as failed without throwing.
                    para.SetState(ret);
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch
                {
                    para.ExecState = ParameterExecutionState.Error;
                    throw;
                }
            }
        }

        private void CheckDateTime(FreezeFrameScheduleParameter controlRow, ParameterValue? parameterChanged = null)
        {
            // Ограничения обновления дней/месяца для месяцев/года
            if (parameterChanged != null)
            {
                if (Enum.TryParse(parameterChanged?.Tag?.ToString(), out ControlColumnDayWeekMonthYearTime controlColumnDayWeekMonthYearTime))
                {
                    var value = parameterChanged.Value;

                    if (controlColumnDayWeekMonthYearTime == ControlColumnDayWeekMonthYearTime.EveryYear ||
                        controlColumnDayWeekMonthYearTime == ControlColumnDayWeekMonthYearTime.EveryMonth)
                    {
                        // у свойства из controlColumnDayWeekMonthYearTime нумерация на элемент меньше
                        var coveredField = controlRow.Values[(Int32)controlColumnDayWeekMonthYearTime - 1];
                        bool checkboxEvery = false;
                        if (bool.TryParse(value?.ToString(), out checkboxEvery))
                        {
                            // When "every year" is switched on, a year below the editor minimum is
                            // raised to that minimum, so the locked cell still holds a value in
                            // range.
                            if (checkboxEvery && coveredField.Tag?.ToString() == ControlColumnDayWeekMonthYearTime.Year.ToString())
                            {
                                Int64 yearNumber = Convert.ToInt64(coveredField.Value);
                                if (yearNumber < coveredField.Editor?.MinLimit)
                                    coveredField.Value = coveredField.Editor.MinLimit;
                            }
                        }
                        // If the checkbox value does not parse, checkboxEvery stays false and the
                        // covered field becomes editable again.
                        coveredField.Editable = !checkboxEvery;
                    }
                    else if (controlColumnDayWeekMonthYearTime == ControlColumnDayWeekMonthYearTime.DayOfWeek)
                    {
                        if (Int32.TryParse(value?.ToString(), out Int32 dayTypeCode))
                        {
                            FreezeFrameDayType selectedDayType = (FreezeFrameDayType)dayTypeCode;
                            // The day-of-month cell can be edited only when the day type is
                            // DayOfMonth. A day type that cannot be parsed locks the cell as well.
                            controlRow.Values[(Int32)ControlColumnDayWeekMonthYearTime.DayOfMonth].Editable = selectedDayType == FreezeFrameDayType.DayOfMonth;
                        }
                        else
                        {
                            controlRow.Values[(Int32)ControlColumnDayWeekMonthYearTime.DayOfMonth].Editable = false;
                        }
                    }
                }
            }

            // Everything from here on runs for every call, including the call after a read where
            // no changed cell is given. It re-derives the whole row from the current cell values.
            var dateParameter = _freezeFrameScheduleParameter.Values[(Int32)ControlColumnDayWeekMonthYearTime.DayOfMonth];
            string timeString = string.Empty;

            FreezeFrameDayType? dayType = null;
            int dayWeekValue;
            if (Int32.TryParse(controlRow.Values[(Int32)ControlColumnDayWeekMonthYearTime.DayOfWeek].Value?.ToString(), out dayWeekValue))
            {
                dayType = (FreezeFrameDayType)dayWeekValue;
            }

            // 3: EveryMonth
            bool everymonth = false;
            var everyMonthValue = controlRow.Values[(Int32)ControlColumnDayWeekMonthYearTime.EveryMonth].Value?.ToString();
            // A missing or unparsable checkbox value counts as false, because TryParse leaves the
            // out value false.
            bool.TryParse(everyMonthValue, out everymonth);

            // 5: EveryYear
            bool everyYear = false;
            var everyYearValue = controlRow.Values[(Int32)ControlColumnDayWeekMonthYearTime.EveryYear].Value?.ToString();
            bool.TryParse(everyYearValue, out everyYear);

            // 2: Month
            byte? month = null;
            // Month is zero-based, as the probe date adds one to it. The value 1 therefore means
            // February, and a null month never equals 1 in the tests below.
            if (byte.TryParse(controlRow.Values[(Int32)ControlColumnDayWeekMonthYearTime.Month].Value?.ToString(), out byte monthValue))
            {
                month = monthValue;
            }

            // 4: Year
            ushort? year = null;
            if (ushort.TryParse(controlRow.Values[(Int32)ControlColumnDayWeekMonthYearTime.Year].Value?.ToString(), out ushort yearValue))
            {
                year = yearValue;
            }


            // Day и DayOfMonth вместе
            byte dateValue = Convert.ToByte(dateParameter.Value);
            if (dayType == FreezeFrameDayType.DayOfMonth)
            {
                //Для каждого месяца и для февраля: максимум — 28 (29 в високосный год).
                if ((everymonth == true || month == 1))
                {
                    if (dateValue > 28)
                    {
                        dateParameter.Value = (year != null && !everyYear && DateTime.IsLeapYear(year.Value)) ? 29 : 28;
                        return;
                    }
                }

                if ((everymonth == false && month != 1) && dateValue <= 31)
                {
                    // With no month and an empty day, the day defaults to 1.
                    if (!everymonth && !month.HasValue && dateParameter.Value == null)
                        dateParameter.Value = 1;
                    if (month != null)
                    {
                        try
                        {
                            // The probe date uses the current year when "every year" is on or no
                            // year is set. For example, month 3 (April) with day 31 makes the
                            // constructor throw, and the day is set to 30. A day of 0 also throws
                            // and is set to 30.
                            DateTime probeDate = new DateTime(everyYear || year == null ? DateTime.Now.Year : year.Value, month.Value + 1, (int)dateValue);
                        }
                        catch
                        {
                            dateParameter.Value = 30;
                        }
                    }
                }
            }
        }

        private void OnScheduleValueUpdated(ParameterValueUpdatedArg RefreshView, ParameterValue Value)
        {
            // Runs the same check as the handler from the constructor, passing the edited cell as
            // the changed value.
            CheckDateTime(_freezeFrameScheduleParameter, Value);
        }
    }
}

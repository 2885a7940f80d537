/*
 * Holds one clock-transition point as four editable cells (a month combo box, a day number, a
 * last-Sunday checkbox and an hour) and converts them to and from a JSON-serialized
 * DateTimeTransition. GetValue reads the cells by position, checks them and returns the JSON text.
 * It returns null when a cell is missing or the date cannot exist. SetValue does the reverse and
 * can also mark the parameter state. Both methods, and the group that owns these parameters,
 * depend on the fixed cell positions 0 to 3.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;
using System;
using System.Collections.ObjectModel;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time
{
    public class ClockTransitionParameter : CommonReadWriteParameter
    {
        public string TimeType { get; }
        public ClockTransitionParameter(ICEStringLocalizer localizer, string timeType)
        {
            TimeType = timeType;

            this.Visible = true;

            this.State = ParameterState.Unknown;

            this.ParameterAccessLevel = ParameterAccessLevel.AccessLevel1;

            this.Editable = true;

            // Cell order is fixed: index 0 is the month, 1 the day, 2 last Sunday and 3 the hour.
            // The month combo holds a zero-based index rather than the month number, as the plus
            // and minus one in GetValue and SetValue show.
            Values = new ObservableCollection<ParameterValue>()
            {
                new ParameterValue()
                {
                    Tag = ControlColumnMonthDayHour.Month.ToString(),
                    Editable = true,
                    Editor = Editor.CreateCommonComboBox([
                        localizer["MONTH_1"],
                        localizer["MONTH_2"],
                        localizer["MONTH_3"],
                        localizer["MONTH_4"],
                        localizer["MONTH_5"],
                        localizer["MONTH_6"],
                        localizer["MONTH_7"],
                        localizer["MONTH_8"],
                        localizer["MONTH_9"],
                        localizer["MONTH_10"],
                        localizer["MONTH_11"],
                        localizer["MONTH_12"],]),
                    Value = null,

                },
                new ParameterValue()
                {
                    Tag = ControlColumnMonthDayHour.Day.ToString(),
                    Editable = true,
                    Editor = Editor.CreateCommonNumberEditorIntValue(1, 31),
                    Value = null
                },
                new ParameterValue()
                {
                    Tag = ControlColumnMonthDayHour.LastSunday.ToString(),
                    Editable = true,
                    Editor = Editor.CreateCheckbox(),
                    Value = null
                },
                new ParameterValue()
                {
                    Tag = ControlColumnMonthDayHour.Hour.ToString(),
                    Editable = true,
                    Editor = Editor.CreateCommonNumberEditorIntValue(1, 23),
                    Value = null
                },
            };
        }

        public override string? GetValue()
        {
            // An unset checkbox (null) fails to parse, so no value is produced until the checkbox
            // holds true or false.
            if (!bool.TryParse(Values[2].Value?.ToString(), out bool lastSunday))
                return null;

            // LastSunday is the default, so a checked box ignores the day cell. Otherwise the day
            // text, e.g. "15", is parsed into the enum; Enum.TryParse accepts numeric strings this
            // way.
            TimeTransitionDayOfMonth dayOfMonth = TimeTransitionDayOfMonth.LastSunday;
            if (!lastSunday)
                if (!Enum.TryParse(Values[1].Value?.ToString(), out dayOfMonth))
                    return null;


            if (!Enum.TryParse(Values[0].Value?.ToString(), out MonthOfYear currentMonth))
                return null;


            if (!byte.TryParse(Values[3].Value?.ToString(), out var hour))
                return null;


            // The combo index is zero-based, so index 2 becomes month 3, the number that DateTime
            // reads as March below.
            MonthOfYear month = (MonthOfYear)((byte)currentMonth + 1);

            try
            {
                // Only days ordered at or before DaysAmount31 are checked. Building a DateTime
                // throws for impossible dates such as 31 April, and the catch turns them into
                // null. Year 1 is not a leap year, so 29 February is also rejected.
                if (dayOfMonth <= TimeTransitionDayOfMonth.DaysAmount31)
                {
                    int year = 1;//Workaround, такой же year передает и TimeHelper.UnfoldDateTimeTransition для year
                    new DateTime(year, (int)month, (int)dayOfMonth);
                }
            }
            catch
            {
                return null;
            }

            DateTimeTransition value = new DateTimeTransition(
                monthOfYear: month,
                dayOfMonth: dayOfMonth,
                hour: hour
            );

            // The JSON string is the form both the key-value store and the device session receive.
            return JsonSerializer.Serialize(value);
        }

        /// <summary>
        /// Null or empty input leaves the cells and the state untouched. JSON that fails to
        /// deserialize is caught and, when setState is true, marks the parameter invalid. Load
        /// passes false, so stored values only fill the cells.
        /// </summary>
        public override void SetValue(string? val, bool setState = true)
        {
            if (!string.IsNullOrEmpty(val))
            {
                try
                {
                    var value = JsonSerializer.Deserialize<DateTimeTransition>(val);
                    if (value != null)
                    {
                        // Turns the month number back into the combo's zero-based index, e.g. 10
                        // becomes 9.
                        Values[0].Value = (byte)value.MonthOfYear - 1;

                        // For last Sunday the day cell keeps its old content but is locked, in the
                        // same way the group's DayUpdate locks it.
                        if (value.DayOfMonth == TimeTransitionDayOfMonth.LastSunday)
                        {
                            Values[1].Editable = false;
                            Values[2].Value = true;
                        }
                        else
                        {
                            Values[1].Value = (byte)value.DayOfMonth;
                            Values[1].Editable = true;
                            Values[2].Value = false;
                        }

                        // Hour is copied as is; unlike GetValue, it is not range-checked here.
                        Values[3].Value = value.Hour;

                        if (setState)
                            SetState(true);
                    }
                }
                catch
                {
                    if (setState)
                        SetState(false);
                }
            }
        }
    }
}

/*
 * Converts a billing period end day between a two-column editor row and a JSON
 * BillingPeriodEndTimeDTO. BillingPeriodDate keeps a day number in its first column and a
 * last-day-of-month checkbox in its second. SetValue fills these columns from JSON, and GetValue
 * builds JSON for every month at midnight. The Days enum links the editor's integer to
 * BillingDayOfMonth by member name. BillingPeriodDateParameterGroup reads or writes its single
 * parameter through the session when that parameter is checked. For two version markers, the group
 * also locks the day column while the box is ticked.
 */
#nullable disable
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Cloud.Primitives.Exchange.BillingPeriod;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffProgram.BillingPeriodDate
{
    public class BillingPeriodDate : CommonReadWriteParameter
    {
        public DeviceVersion Version { get; }

        public BillingPeriodDate(ICEStringLocalizer localizer, DeviceVersion version)
        {
            Version = version;
            // Versions whose symbol contains either marker get the day range 2 to 28; all others
            // get 1 to 28.
            Editor editor = version.Symbol.Contains("SPODES v2") || version.Symbol.Contains("SMPM v1")
                ? Editor.CreateCommonNumberEditorIntValue(2, 28)
                : Editor.CreateCommonNumberEditorIntValue(1, 28);
            Visible = true;
            ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
            State = ParameterState.Init;
            // Both columns are created for every version, so LastDayColumnExists is true right
            // after construction. The group labels and wires the checkbox only for the two
            // markers.
            Values = new ObservableCollection<ParameterValue>()
            {
                new ParameterValue()
                {
                    Editable = true,
                    Editor = editor,
                    Value = null
                },
                new ParameterValue()
                {
                    Editable = true,
                    Editor = Editor.CreateCheckbox(),
                    Value = null
                }
            };
        }

        public override void SetValue(string val, bool setState = true)
        {
            // Malformed JSON makes the deserializer throw, and the exception leaves this method
            // without any state change. A null string or a JSON null gives a null DTO, which ends
            // in SetState(false).
            var modeDto = val == null ? null : JsonSerializer.Deserialize<BillingPeriodEndTimeDTO>(val.ToString());
            if (modeDto != null)
            {
                Days getDay;
                // The day is matched by text. Its name must be defined in BillingDayOfMonth, and
                // the same text must then parse as a Days member, either by name or as a number.
                if (Enum.IsDefined(typeof(BillingDayOfMonth), modeDto.Date.DayOfMonth.ToString()))
                {
                    if (Days.TryParse(modeDto.Date.DayOfMonth.ToString(), out getDay))
                    {
                        if (LastDayColumnExists())
                        {
                            // The last-day marker ticks the checkbox and leaves the day column
                            // unchanged. Any other day is stored as its integer, so Days.Day5
                            // stores 5, and the checkbox is cleared.
                            if (getDay == Days.DayLastDay)
                            {
                                Values[1].Value = true;
                            }
                            else
                            {
                                Values[0].Value = (int)getDay;
                                Values[1].Value = false;
                            }
                        }
                        else
                        {
                            // With no checkbox column, DayLastDay is stored as its integer 254,
                            // like any other day.
                            Values[0].Value = (int)getDay;
                        }

                        SetState(true);
                        return;
                    }
                }
            }

            SetState(false);
        }

        public override string GetValue()
        {
            var selectedDayValue = Values[0].Value;
            // A null checkbox value converts to false, so the day column decides the result unless
            // the box is ticked.
            bool endLastDay = LastDay();

            // A ticked box overrides the day column. The result is every month, last day of the
            // month, any weekday, at midnight, with no fixed year.
            if (endLastDay)
            {
                return JsonSerializer.Serialize(new BillingPeriodEndTimeDTO(
                        new BillingPeriodEndTimeDateDTO(
                        Year: null,
                        Month: BillingMonthOfYear.EveryMonth,
                        DayOfMonth: BillingDayOfMonth.LastDayOfMonth,
                        DayOfWeek: BillingDayOfWeek.Every,
                        Time: TimeOnly.MinValue)));
            }

            // The editor's integer 5 becomes "5", which parses to Days.Day5, and the name "Day5"
            // must then also be a BillingDayOfMonth name. A number such as 30 still parses, but
            // its text "30" is no defined name, so the method fails.
            if (selectedDayValue != null && Days.TryParse(selectedDayValue.ToString(), out Days selectedDay))
            {
                if (Enum.IsDefined(typeof(BillingDayOfMonth), selectedDay.ToString()))
                {

                    if (BillingDayOfMonth.TryParse(selectedDay.ToString(), out BillingDayOfMonth getBillingDay))
                    {
                        return JsonSerializer.Serialize(new BillingPeriodEndTimeDTO(
                            new BillingPeriodEndTimeDateDTO(
                            Year: null,
                            Month: BillingMonthOfYear.EveryMonth,
                            DayOfMonth: getBillingDay,
                            DayOfWeek: BillingDayOfWeek.Every,
                            Time: TimeOnly.MinValue)));
                    }
                }
            }

            // A null day, an unparsable value or a day with no matching billing name marks the
            // parameter failed and returns null.
            SetState(false);
            return null;
        }
        private bool LastDay()
        {
            if (!LastDayColumnExists()) return false;

            return Convert.ToBoolean(Values[1].Value);
        }
        private bool LastDayColumnExists()
        {
            return Values.Count > 1;
        }

        /// <summary>
        /// Holds days 1 to 28, whose names are matched by text against BillingDayOfMonth, plus
        /// DayLastDay, the only member outside that range.
        /// </summary>
        internal enum Days
        {
            Day1 = 1,
            Day2 = 2,
            Day3 = 3,
            Day4 = 4,
            Day5 = 5,
            Day6 = 6,
            Day7 = 7,
            Day8 = 8,
            Day9 = 9,
            Day10 = 10,
            Day11 = 11,
            Day12 = 12,
            Day13 = 13,
            Day14 = 14,
            Day15 = 15,
            Day16 = 16,
            Day17 = 17,
            Day18 = 18,
            Day19 = 19,
            Day20 = 20,
            Day21 = 21,
            Day22 = 22,
            Day23 = 23,
            Day24 = 24,
            Day25 = 25,
            Day26 = 26,
            Day27 = 27,
            Day28 = 28,
            /// <summary>
            /// SetValue compares the parsed day against this member to decide whether to tick the
            /// checkbox.
            /// </summary>
            DayLastDay = 254,
        }
    }
    public class BillingPeriodDateParameterGroup : GroupEx
    {
        private readonly BillingPeriodDateParameter _billingPeriodDateParameter;
        private readonly ICEStringLocalizer _localizer;

        private Runtime _runtime;

        /// <summary>
        /// This is non-null only for the two version markers. Handle uses it to decide whether to
        /// reapply the day column's editability after a read.
        /// </summary>
        private readonly ParameterValueUpdatedDelegate _daySelectUpdate;

        public BillingPeriodDateParameterGroup(ICEStringLocalizer localizer, Runtime runtime, DeviceVersion version, BillingPeriodDateParameter billingPeriodDateParameter)
        {
            _runtime = runtime;
            _localizer = localizer;
            _billingPeriodDateParameter = billingPeriodDateParameter;

            Editable = true;
            CheckBoxShow = true;

            ShowTable = true;
            Caption = _localizer["AT_BILLING_PERIOD_BEGINNING_DAY"];

            // The first caption labels the day column. The second caption, added only for the two
            // markers, labels the checkbox column.
            ParValueCaptions = new List<string> {
                    localizer["DELIVERY_MESSAGE_TIME_Day"]
                };
            if (version.Symbol.Contains("SPODES v2") || version.Symbol.Contains("SMPM v1"))
            {
                ParValueCaptions.Add(localizer["BILLING_PERIOD_StartNewMonth"]);

                // The handler passes the checkbox's new value to DaySelectedUpdate, which locks
                // the day column while the box is ticked.
                _daySelectUpdate =
                    (RefreshView, Value) =>
                    {
                        DaySelectedUpdate(billingPeriodDateParameter.Values[0], Value.Value);
                    };

                billingPeriodDateParameter.Values[1].ValueUpdated = _daySelectUpdate;
            }
            Parameters = new ObservableCollection<DataModel.Parameter>
            {
                billingPeriodDateParameter
            };
            foreach (var par in Parameters)
            {
                par.GroupObj = this;
            }
        }

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Does nothing unless at least one parameter is in the Checked state; null entries are
            // skipped.
            if (!Parameters.Where(w => w?.State == ParameterState.Checked).Any())
                return;

            var para = _billingPeriodDateParameter;

            if (para == null) return;
            try
            {
                var key = para.GetStateKey();
                // A null state key ends the call without changing the parameter's state.
                if (key == null) return;

                switch (context.DeviceActionType)
                {
                    case DeviceActionType.Read:
                        var val = await context.Session.ReadState(key, cancellationToken);
                        para.SetValue(val);
                        // Reapplies the day column's editability from the checkbox value just
                        // read, so the column matches the loaded data.
                        if (_daySelectUpdate != null)
                            DaySelectedUpdate(para.Values[0], para.Values[1].Value);
                        break;

                    case DeviceActionType.Write:

                        // A null from GetValue means no value could be built, so nothing is sent
                        // and the parameter is marked failed. Otherwise the session's result
                        // becomes the state. Any other action type does nothing.
                        var operation = para.GetValue();
                        if (operation != null)
                        {
                            var result = await context.Session.WriteState(key, operation, cancellationToken);
                            para.SetState(result);
                        }
                        else
                        {
                            para.SetState(false);
                        }
                        break;
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown and leaves the state unchanged. Any other exception
                // marks the parameter failed before it propagates.
                throw;
            }
            catch
            {
                para.SetState(false);
                throw;
            }
        }
        /// <summary>
        /// Only text that parses as a boolean changes anything: true makes the day column read-only
        /// and false makes it editable. Null or any other text leaves the column unchanged.
        /// </summary>
        private void DaySelectedUpdate(ParameterValue parameterForChanged, object? valueFromOtherControl)
        {
            bool lastDay;
            if (bool.TryParse(valueFromOtherControl?.ToString(), out lastDay))
            {
                parameterForChanged.Editable = !lastDay;
            }
        }
    }
}

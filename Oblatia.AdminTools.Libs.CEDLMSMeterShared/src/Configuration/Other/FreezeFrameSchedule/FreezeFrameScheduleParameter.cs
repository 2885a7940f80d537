/*
 * Edits a freeze-frame schedule as seven editor columns and converts between those columns and a
 * JSON-serialized BillingPeriodEndTimeDateDTO. The constructor builds the columns in the order
 * Day, DayValue, Month, EndOfBillingPeriod, Year, Active and Time. Both GetValue and SetValue
 * reach each column by casting its ControlColumnDayWeekMonthYearTime tag to an int index. GetValue
 * parses every column and returns null when any parse fails or the day or month cannot be
 * resolved; otherwise it serializes the DTO. SetValue deserializes such JSON, fills the columns,
 * enables or disables the dependent ones, and reports the outcome through SetState when asked.
 */
using Oblatia.Cloud.Primitives.Exchange.BillingPeriod;
using Oblatia.Cloud.Primitives.Exchange.FreezeFrameCurrentMeasurements;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using System;
using System.Collections.ObjectModel;
using System.Text.Json;
using Oblatia.Hes.Exchanger.Core;
using ExchangerProperties = Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties.Resources;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.FreezeFrameSchedule
{
    [AtLibraryKey("AT_FREEZE_FRAME_SCHEDULE")]
    [AtCaptionLocalizationKey("AT_FREEZE_FRAME_SCHEDULE_CAPTION")]
    public class FreezeFrameScheduleParameter : CommonReadWriteParameter
    {
        public FreezeFrameScheduleParameter(ICEStringLocalizer localizer) : base(null!, null)
        {
            Visible = true;
            State = ParameterState.NotExec;
            ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
            Editable = true;

            // Values are indexed by (int)Tag elsewhere, so each entry's position here must equal
            // the numeric value of its tag. Reordering this list without reordering the enum
            // breaks both conversions.
            Values = new ObservableCollection<ParameterValue>()
            {
                new ParameterValue()
                {
                    // The Day combo offers four choices. GetValue casts the stored int straight to
                    // FreezeFrameDayType, and reads DayValue only when that type is DayOfMonth.
                    Tag = ControlColumnDayWeekMonthYearTime.Day,
                    Editable = true,
                    Editor = Editor.CreateCommonComboBox(new object[]
                    {
                        localizer["BILLING_PERIOD_None"],
                        localizer["BILLING_PERIOD_Day"],
                        localizer["BILLING_PERIOD_DayPrevLast"],
                        localizer["BILLING_PERIOD_DayLast"]
                    }),
                    Value = null
                },

                new ParameterValue()
                {
                    Tag = ControlColumnDayWeekMonthYearTime.DayValue,
                    Editable = true,
                    Editor = Editor.CreateCommonNumberEditorIntValue(1,31),
                    Value = null
                },

                new ParameterValue()
                {
                    Tag = ControlColumnDayWeekMonthYearTime.Month,
                    Editable = true,
                    Editor = Editor.CreateCommonComboBox(new object[]
                    {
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
                        localizer["MONTH_12"]
                    }),
                    Value = null

                },

                new ParameterValue()
                {
                    Tag = ControlColumnDayWeekMonthYearTime.EndOfBillingPeriod,
                    Editable = true,
                    Editor = Editor.CreateCheckbox(),
                    Value = null
                },

                new ParameterValue()
                {
                    Tag = ControlColumnDayWeekMonthYearTime.Year,
                    Editable = true,
                    Editor = Editor.CreateCommonNumberEditorIntValue(2010,2100),
                    Value = null
                },

                new ParameterValue()
                {
                    Tag = ControlColumnDayWeekMonthYearTime.Active,
                    Editable = true,
                    Editor = Editor.CreateCheckbox(),
                    Value = null
                },
                new ParameterValue(new ()
                {
                    Validators.TimeValidator(() => localizer[ExchangerProperties.ERROR_MSG_TIME_FORMAT_SHORT])
                })
                {
                    Tag = ControlColumnDayWeekMonthYearTime.Time,
                    Editable = true,
                    Editor = Editor.CreateCommonTimespanEditor("99\\:99", "{0:HH\\:mm}"),
                    Value = null
                }
            };
        }

        /// <summary>
        /// A freshly built parameter returns null here. Its checkbox columns start with a null
        /// Value, bool.TryParse fails on that, and any parse failure leads to a null result.
        /// </summary>
        public override string? GetValue()
        {
            // errTag collects the names of the columns that failed to parse; the code below only
            // checks whether it is empty.
            string errTag = string.Empty;

            FreezeFrameDayType? dayType = null;
            if (Values[ (int)ControlColumnDayWeekMonthYearTime.Day ].Value != null)
            {
                if (int.TryParse(Values[(int)ControlColumnDayWeekMonthYearTime.Day].Value?.ToString(), out int _dayType))
                {
                    dayType = (FreezeFrameDayType)_dayType;
                }
                else
                {
                    errTag += ControlColumnDayWeekMonthYearTime.Day.ToString();
                }
            }

            BillingDayOfMonth? billingDay = null;
            // DayValue is parsed only for the DayOfMonth type and is cast through byte to
            // BillingDayOfMonth, while the other day types map to fixed members. A DayOfMonth with
            // an empty DayValue, or a null Day, leaves billingDay null, so the method returns
            // null.
            if (dayType == FreezeFrameDayType.DayOfMonth && Values[ (int)ControlColumnDayWeekMonthYearTime.DayValue ].Value != null)
            {
                if (int.TryParse(Values[(int)ControlColumnDayWeekMonthYearTime.DayValue].Value?.ToString(), out int _billingDay))
                {
                    billingDay = (BillingDayOfMonth)(byte)_billingDay;
                }
                else
                {
                    errTag += ControlColumnDayWeekMonthYearTime.DayValue.ToString();
                }
            }
            else if (dayType == FreezeFrameDayType.DayLast)
            {
                billingDay = BillingDayOfMonth.Last;
            }
            else if (dayType == FreezeFrameDayType.DayPrevLast)
            {
                billingDay = BillingDayOfMonth.Prevlast;
            }
            else if (dayType == FreezeFrameDayType.None)
            {
                billingDay = BillingDayOfMonth.Ignored;
            }


            bool ignreMonByte = false;

            // A checked EndOfBillingPeriod box sets ignreMonByte, which makes the month Ignored
            // whatever the Month combo holds.
            if (!bool.TryParse(Values[(int)ControlColumnDayWeekMonthYearTime.EndOfBillingPeriod].Value?.ToString(), out ignreMonByte))
            {
                errTag += ControlColumnDayWeekMonthYearTime.EndOfBillingPeriod.ToString();
            }

            BillingMonthOfYear? month = null;
            // The month is also Ignored when the box is clear but the Month combo is empty,
            // because both cases fall through to the else branch.
            if (!ignreMonByte && Values[(int)ControlColumnDayWeekMonthYearTime.Month].Value != null)
            {
                if (int.TryParse(Values[(int)ControlColumnDayWeekMonthYearTime.Month].Value?.ToString(), out int _month) && _month <= 12)
                {
                    // The combo value is zero-based while the month is one-based: index 0 gives 1
                    // and index 11 gives 12.
                    month = (BillingMonthOfYear)(byte)(_month + 1);
                }
                else
                {
                    errTag += ControlColumnDayWeekMonthYearTime.Month.ToString();
                }
            }
            else
            {
                month = BillingMonthOfYear.Ignored;
            }

            bool ignoreYear = false;

            // The Active box is read as ignoreYear. When it is checked, the Year column is never
            // parsed and year stays 0.
            if (!bool.TryParse(Values[(int)ControlColumnDayWeekMonthYearTime.Active].Value?.ToString(), out ignoreYear))
            {
                errTag += ControlColumnDayWeekMonthYearTime.Active.ToString();
            }

            ushort year = 0;
            if (!ignoreYear)
            {
                if (!ushort.TryParse(Values[(int)ControlColumnDayWeekMonthYearTime.Year].Value?.ToString(), out year))
                {
                    errTag += ControlColumnDayWeekMonthYearTime.Year.ToString();
                }
            }

            TimeOnly time = TimeOnly.MinValue;
            // The Time text must parse as a TimeSpan; for example, "23:30" becomes TimeOnly 23:30.
            // An empty or unparsable value adds the Time tag to errTag and so yields null.
            if (TimeSpan.TryParse(Values[(int)ControlColumnDayWeekMonthYearTime.Time].Value?.ToString(), out TimeSpan _time))
            {
                time = TimeOnly.FromTimeSpan(_time);
            }
            else
            {
                errTag += ControlColumnDayWeekMonthYearTime.Time.ToString();
            }


            if (!string.IsNullOrEmpty(errTag))
            {
                return null;
            }

            if (month == null || billingDay == null)
            {
                return null;
            }

            // Worked example: Day set to DayOfMonth, DayValue 15, EndOfBillingPeriod clear, Month
            // index 2, Active checked and Time "23:30". These serialize as year 0, month 3, day
            // 15, day of week Ignored and time 23:30.
            return JsonSerializer.Serialize(new BillingPeriodEndTimeDateDTO(ignoreYear == true ? (ushort)0 : year, month.Value, billingDay.Value, BillingDayOfWeek.Ignored, time));
        }

        /// <summary>
        /// An empty or null string leaves every column and the state untouched, and so does JSON
        /// that deserializes to null.
        /// </summary>
        public override void SetValue(string val, bool setState = true)
        {
            if (!string.IsNullOrEmpty(val))
            {
                try
                {
                    string errTag = string.Empty;

                    BillingPeriodEndTimeDateDTO? billingDTO = JsonSerializer.Deserialize<BillingPeriodEndTimeDateDTO?>(val, (JsonSerializerOptions?)null);
                    if (billingDTO != null)
                    {
                        // Any day value up to 31 is first shown as a numbered day: DayValue holds
                        // it and becomes editable. Day is set to 1, the zero-based position of
                        // BILLING_PERIOD_Day in the combo.
                        if ((int)billingDTO.DayOfMonth <= 31)
                        {
                            Values[(int)ControlColumnDayWeekMonthYearTime.DayValue].Value = (int)billingDTO.DayOfMonth;
                            Values[(int)ControlColumnDayWeekMonthYearTime.DayValue].Editable = true;
                            Values[(int)ControlColumnDayWeekMonthYearTime.Day].Value = 1;
                        }

                        // A month up to 12 is shown zero-based with EndOfBillingPeriod cleared, so
                        // month 3 becomes combo index 2. Any value above 12 empties and locks the
                        // Month combo and checks EndOfBillingPeriod instead.
                        if ((int)billingDTO.MonthOfYear <= 12)
                        {
                            Values[(int)ControlColumnDayWeekMonthYearTime.Month].Value = (int)billingDTO.MonthOfYear - 1;
                            Values[(int)ControlColumnDayWeekMonthYearTime.Month].Editable = true;

                            Values[(int)ControlColumnDayWeekMonthYearTime.EndOfBillingPeriod].Value = false;
                        }
                        else
                        {
                            Values[(int)ControlColumnDayWeekMonthYearTime.Month].Value = null;
                            Values[(int)ControlColumnDayWeekMonthYearTime.Month].Editable = false;

                            Values[(int)ControlColumnDayWeekMonthYearTime.EndOfBillingPeriod].Value = true;
                        }

                        // A missing or zero year is shown as a checked Active box with the Year
                        // column emptied and locked. This is the inverse of GetValue, which sends
                        // 0 when Active is checked.
                        if (billingDTO.Year != null && billingDTO.Year != 0)
                        {
                            Values[(int)ControlColumnDayWeekMonthYearTime.Year].Value = billingDTO.Year;
                            Values[(int)ControlColumnDayWeekMonthYearTime.Year].Editable = true;

                            Values[(int)ControlColumnDayWeekMonthYearTime.Active].Value = false;
                        }
                        else
                        {
                            Values[(int)ControlColumnDayWeekMonthYearTime.Year].Value = null;
                            Values[(int)ControlColumnDayWeekMonthYearTime.Year].Editable = false;

                            Values[(int)ControlColumnDayWeekMonthYearTime.Active].Value = true;
                        }

                        Values[(int)ControlColumnDayWeekMonthYearTime.Time].Value = billingDTO.Time;

                        // These checks come after the numbered-day branch so that, for the Last,
                        // Prevlast and Ignored markers, they overwrite any Day choice set there
                        // and lock DayValue.
                        if (billingDTO.DayOfMonth == BillingDayOfMonth.Last)
                        {
                            Values[(int)ControlColumnDayWeekMonthYearTime.Day].Value = (int)FreezeFrameDayType.DayLast;
                            Values[(int)ControlColumnDayWeekMonthYearTime.DayValue].Editable = false;
                        }
                        else if (billingDTO.DayOfMonth == BillingDayOfMonth.Prevlast)
                        {
                            Values[(int)ControlColumnDayWeekMonthYearTime.Day].Value = (int)FreezeFrameDayType.DayPrevLast;
                            Values[(int)ControlColumnDayWeekMonthYearTime.DayValue].Editable = false;
                        }
                        else if (billingDTO.DayOfMonth == BillingDayOfMonth.Ignored)
                        {
                            Values[(int)ControlColumnDayWeekMonthYearTime.Day].Value = (int)FreezeFrameDayType.None;
                            Values[(int)ControlColumnDayWeekMonthYearTime.DayValue].Editable = false;
                        }

                        if (setState)
                        {
                            // Nothing in this method appends to errTag, so any DTO that
                            // deserializes reports success.
                            SetState(string.IsNullOrEmpty(errTag));
                        }
                    }

                }
                catch (Exception)
                {
                    // Malformed JSON or any other exception reports failure, and columns assigned
                    // before the exception keep their new values.
                    if (setState)
                    {
                        SetState(false);
                    }
                }
            }
        }
    }
}

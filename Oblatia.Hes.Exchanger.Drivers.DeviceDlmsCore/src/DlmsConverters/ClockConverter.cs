/*
 * Translates the clock object's attributes between Gurux DLMS values and the platform's textual
 * settings. Reading turns time, deviation, status, daylight-saving transitions, the
 * daylight-saving flag and the clock base into strings, with transitions serialized as JSON
 * DateTimeTransition objects. Writing takes the same text forms back, rebuilding transitions as
 * GXDateTime values whose year and minutes are flagged as skipped. Deviation is negated in both
 * directions, so a value read and then written back reaches the device unchanged.
 */
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using System.Text.Json;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters
{
    using System;

    /// <summary>
    /// Конвертер для настроек времени устройства
    /// </summary>
    internal class ClockConverter :
        IDlmsStateConverterReaderWriter
    {
        /// <summary>
        /// Reader: the index selects how the raw Gurux value becomes text; unmatched indices return
        /// input.ToString().
        /// </summary>
        public string Parse(object input, int index, DataType dataType)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));

            switch (index)
            {
                case 2:
                    // Formats the DateTime part of the wrapped offset value using the current
                    // culture, so the offset is dropped.
                    if (input is GXDateTime tdate)
                        return tdate.Value.DateTime.ToString();
                    else return input.ToString();
                case 3:
                    if (short.TryParse(input.ToString(), out short deviation))
                    {
                        // Negates the device deviation, so 180 becomes "-180". Text that doesn't
                        // parse as a short returns null.
                        var intrez = (-1) * deviation;
                        return intrez.ToString();
                    }
                    else return null;
                case 4:
                    // The status text must parse as a ClockStatus name or number. Parse failures,
                    // and any value the switch doesn't map, return null.
                    if (Enum.TryParse(typeof(ClockStatus), input?.ToString(), out object parsedStatus))
                    {
                        ClockSettingsStatus? statu = parsedStatus is ClockStatus status
                            ? status switch
                            {
                                ClockStatus.Ok => ClockSettingsStatus.Ok,
                                ClockStatus.Invalid => ClockSettingsStatus.Invalid,
                                ClockStatus.DoubtfulValue => ClockSettingsStatus.DoubtfulValue,
                                ClockStatus.DifferentClockBase => ClockSettingsStatus.DifferentClockBase,
                                ClockStatus.InvalidClockStatus => ClockSettingsStatus.InvalidClockStatus,
                                ClockStatus.DaylightSavingActive => ClockSettingsStatus.DaylightSavingActive,
                                ClockStatus.Skipped => ClockSettingsStatus.Skipped,
                                _ => null,
                            }
                            : null;

                        if (statu != null)
                            return statu.ToString();
                    }
                    return null;
                case 5:
                case 6:
                    if (input is GXDateTime gXDate)
                    {
                        var day = 0;
                        // The last-day-of-month marker is stored as day 254, which the writer
                        // treats as a day above 31; otherwise the calendar day is used.
                        if (gXDate.Extra.HasFlag(DateTimeExtraInfo.LastDay))
                            day = 254;
                        else
                            day = gXDate.Value.Day;
                        // Example: a last-day GXDateTime in March at 03:00 becomes month March,
                        // day 254 and hour 3, then JSON.
                        var gurx = new DateTimeTransition((MonthOfYear)gXDate.Value.Month, (TimeTransitionDayOfMonth)day, (byte)gXDate.Value.Hour);

                        return JsonSerializer.Serialize(gurx);
                    }
                    else return null;
                case 8:
                    if (bool.TryParse(input?.ToString(), out bool daylightSavingsEnabled))
                        return daylightSavingsEnabled.ToString();
                    else return null;
                case 9:
                    // Recognized clock bases map to ClockSettingsSource names; unmapped or
                    // unparsable values fall back to the raw text.
                    if (Enum.TryParse(typeof(Gurux.DLMS.Objects.Enums.ClockBase), input?.ToString(), out object parsedClockBase))
                    {
                        if (parsedClockBase is Gurux.DLMS.Objects.Enums.ClockBase clockBase)
                        {
                            ClockSettingsSource? source = clockBase switch
                            {
                                Gurux.DLMS.Objects.Enums.ClockBase.None => ClockSettingsSource.None,
                                Gurux.DLMS.Objects.Enums.ClockBase.Crystal => ClockSettingsSource.Crystal,
                                Gurux.DLMS.Objects.Enums.ClockBase.Frequency50 => ClockSettingsSource.Frequency50,
                                Gurux.DLMS.Objects.Enums.ClockBase.Frequency60 => ClockSettingsSource.Frequency60,
                                Gurux.DLMS.Objects.Enums.ClockBase.GPS => ClockSettingsSource.Gps,
                                Gurux.DLMS.Objects.Enums.ClockBase.Radio => ClockSettingsSource.Radio,
                                _ => null,
                            };

                            if (source != null)
                                return source.ToString();
                        }
                        return input.ToString();
                    }
                    return input.ToString();
                default:
                    return input.ToString();
            }
        }

        /// <summary>
        /// Writer: converts platform values into what the Gurux clock object expects. Indices 4, 9
        /// and any other unmatched index pass the input through unchanged.
        /// </summary>
        object IDlmsStateConverterWriter.Parse(object input, int index, DataType dataType, Runtime rintime)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));

            switch (index)
            {
                case 2:
                    if (input is DateTimeOffset dateTimeOffset)
                    {
                        // Only the DateTime part is kept, so the offset is dropped.
                        return dateTimeOffset.DateTime;
                    }
                    return input;
                case 3:
                    if (short.TryParse(input.ToString(), out short deviation))
                    {
                        // Negates the value: 60 becomes -60 and -120 becomes 120. Math.Abs throws
                        // OverflowException for -32768.
                        return deviation > 0 ? (short)((-1) * deviation) : Math.Abs(deviation);
                    }
                    else return null;
                case 5:
                case 6:
                    var str = input?.ToString();
                    if (str != null)
                    {
                        var dateTransition = JsonSerializer.Deserialize<DateTimeTransition>(str) ?? null;

                        if (dateTransition != null)
                        {
                            // February days above 28 return null, which also rejects the last-day
                            // marker for February.
                            if (dateTransition.MonthOfYear == MonthOfYear.February &&
                                ((int)dateTransition.DayOfMonth) > 28)
                            {
                                return null;
                            }
                            try
                            {
                                var date = DateTime.Now;
                                // The current year only makes the DateTime constructible and is
                                // flagged as skipped below. Day values above 31 mean the last day,
                                // so the date is built on day 1 and the flag set below carries
                                // that meaning. Impossible dates such as April 31 make the
                                // constructor throw, and the catch turns that into null.
                                var gurux = new GXDateTime(new DateTime(date.Year, (int)dateTransition.MonthOfYear, ((int)dateTransition.DayOfMonth) > 31 ? 1 : (int)dateTransition.DayOfMonth, (int)dateTransition.Hour, 0, 0));
                                if (((int)dateTransition.DayOfMonth) > 31)
                                {
                                    gurux.Extra = DateTimeExtraInfo.LastDay;
                                    // Marks the transition as the last day of the month, with day
                                    // of week 7.
                                    gurux.DayOfWeek = 7;
                                }
                                // Flags year, minute, milliseconds and deviation as not specified
                                // in the sent value.
                                gurux.Skip |= DateTimeSkips.Year | DateTimeSkips.Minute | DateTimeSkips.Ms | DateTimeSkips.Deviation;
                                gurux.Status = ClockStatus.Skipped;
                                return gurux;
                            }
                            catch
                            {
                            }
                        }
                    }
                    return null;
                case 8:
                    if (bool.TryParse(input?.ToString(), out bool daylightSavingsEnabled))
                    {
                        // Returns the normalized "True" or "False" text rather than a bool.
                        return daylightSavingsEnabled.ToString();
                    }
                    else return null;
                default:
                    return input;
            }
        }
    }
}

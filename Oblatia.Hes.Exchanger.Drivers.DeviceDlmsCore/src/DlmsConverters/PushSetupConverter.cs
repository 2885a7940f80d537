/*
 * Converts push-setup attributes read from a device into text for the exchange layer, by attribute
 * index. The structured values, the transmission window at index 4 and the repetition delay at
 * index 7, become JSON of exchange DTOs. Service types, connection types and numbers become names
 * or digits. ParseDateTime turns a Gurux date with skipped fields into a
 * MessageTransmissionDateTime for the window, and ParseGxDateTime performs the reverse conversion.
 * Indices or values that match no rule give null.
 */
using Oblatia.Cloud.Primitives.Exchange.BillingPeriod;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;
using Gurux.DLMS.Objects.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;


namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters
{
    internal partial class PushSetupConverter : IDlmsStateConverterReaderWriter
    {
        public string Parse(object input, int index, DataType dataType)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));
            switch (index)
            {
                case 3:
                    // Only the first space-separated word is parsed, so "X extra" is parsed as
                    // "X".
                    string? inputValue = input.ToString()?.Split(" ")[0];
                    ServiceType? serviceType = null;
                    if (Enum.TryParse(inputValue, true, out ServiceType serviceTypeParsed))
                    {
                         serviceType = serviceTypeParsed;
                    }
                    TransportServiceType parserOutStateOne;
                    // A ServiceType name is carried over to TransportServiceType by member name,
                    // ignoring case. Text that is not a ServiceType is tried directly as a
                    // TransportServiceType. Either way the canonical TransportServiceType name is
                    // returned.
                    if(serviceType is null && Enum.TryParse(inputValue, true, out parserOutStateOne) ||
                         serviceType is not null && Enum.TryParse(serviceType.ToString(), true, out parserOutStateOne))
                    {

                        return parserOutStateOne.ToString();
                    }
                    break;
                case 4:
                    if (input is List<KeyValuePair<GXDateTime, GXDateTime>> array)
                    {
                        if (array != null && array.Count > 0)
                        {
                            // Only the first window pair is rendered; an empty list renders
                            // nothing.
                            var start = array[0].Key;
                            var end = array[0].Value;
                            var result = new MessageTransmissionDateTimeDTO(ParseDateTime(start), ParseDateTime(end));
                            return JsonSerializer.Serialize(result);
                        }
                    }
                    break;
                case 5:
                    if(ushort.TryParse(input.ToString(), out ushort idUshort)) return idUshort.ToString();
                    break;
                case 6:
                    if(byte.TryParse(input.ToString(),out byte retry)) return retry.ToString();
                    break;
                case 7:
                    if(ushort.TryParse(input.ToString(), out ushort delayUShort))
                    {
                      return delayUShort.ToString();
                    }
                    // Plain numbers are tried first. Only input that is not numeric is treated as
                    // a GXRepetitionDelay and serialized with its Max, Min and Exponent.
                    if (input is GXRepetitionDelay repetitionDelay)
                    {
                        if(repetitionDelay is not null)
                        {
                            var delay = new InitiativeMessagesRepetitionDelayDTO(repetitionDelay.Max, repetitionDelay.Min, repetitionDelay.Exponent);
                            return JsonSerializer.Serialize(delay);
                        }
                    }
                    break;
                case 9:
                    if(int.TryParse(input.ToString(), out int parserOut_State_Int))
                    {
                        // A defined ConnectionTypes value returns its name. Any other integer is
                        // taken as a position in Enum.GetValues, which lists members by ascending
                        // value: with members valued 1 and 2, input 0 returns the first member's
                        // name. A position outside the array makes Array.Find return
                        // default(ConnectionTypes), rendered as that value's name or its number.
                        if(Enum.IsDefined(typeof(ConnectionTypes), parserOut_State_Int) && Enum.TryParse(parserOut_State_Int.ToString(), out ConnectionTypes connectionType))
                        {
                            return connectionType.ToString();
                        }
                        else if (int.TryParse(parserOut_State_Int.ToString(), out int currentIndex))
                        {
                            var connectionTypes = Enum.GetValues<ConnectionTypes>();
                            return Array.Find(connectionTypes, x => Array.IndexOf(connectionTypes, x) == currentIndex).ToString();
                        }
                    }
                    break;
                case 13:
                    if (input != null) { 
                        return input.ToString(); 
                    }
                    break;
            }
            return null;
        }

        /// <summary>
        /// Converts a Gurux date with wildcard fields into MessageTransmissionDateTime. A skipped
        /// day or month becomes NotSpecified and a skipped year becomes 0. Hour, minute and second
        /// are copied, and sub-second parts are dropped.
        /// </summary>
        private MessageTransmissionDateTime ParseDateTime(GXDateTime date)
        {
            BillingDayOfMonth dayOfMonth;
            ushort year = 0;
            BillingMonthOfYear month;
            TimeOnly time = new TimeOnly();

            // The last-day markers in Extra take precedence over a skipped day. Otherwise the
            // numeric day is cast straight to BillingDayOfMonth, so day 15 becomes the member with
            // value 15.
            if (date.Extra == DateTimeExtraInfo.LastDay)
                dayOfMonth = BillingDayOfMonth.LastDay;
            else if (date.Extra == DateTimeExtraInfo.LastDay2)
                dayOfMonth = BillingDayOfMonth.SecondLastDay;
            else if (date.Skip.HasFlag(DateTimeSkips.Day))
                dayOfMonth = BillingDayOfMonth.NotSpecified;
            else
                dayOfMonth = (BillingDayOfMonth)date.Value.Day;

            if (date.Skip.HasFlag(DateTimeSkips.Month))
                month = BillingMonthOfYear.NotSpecified;
            else
                month = (BillingMonthOfYear)date.Value.Month;

            // A skipped year stays 0, the value ParseGxDateTime reads as a skipped year.
            if (!date.Skip.HasFlag(DateTimeSkips.Year))
                year = (ushort)date.Value.Year;

            // The time is taken from Value even when the date fields are skipped.
            time = new TimeOnly(date.Value.Hour, date.Value.Minute, date.Value.Second);

            return new MessageTransmissionDateTime(year, month, dayOfMonth, time);
        }
        /// <summary>
        /// Builds a Gurux date by starting from new DateTime(), which is year 1, month 1, day 1 at
        /// midnight, and moving it by differences. Day of week, deviation and status are always
        /// skipped. Example: year 0, month NotSpecified, day 15 and time 10:30 give a skipped year
        /// and month, the day moved from 1 to 15 and a time of 10:30:00.
        /// </summary>
        private GXDateTime ParseGxDateTime(MessageTransmissionDateTime tdt)
        {
            var result = new GXDateTime();
            result.Skip = DateTimeSkips.DayOfWeek | DateTimeSkips.Deviation | DateTimeSkips.Status;
            var now = new DateTime();
            if (tdt.Year == 0)
            {
                result.Skip |= DateTimeSkips.Year;
            }
            else
            {
                now = now.AddYears(tdt.Year - now.Year);
            }
            if (tdt.MonthOfYear == BillingMonthOfYear.NotSpecified)
            {
                result.Skip |= DateTimeSkips.Month;
            }
            else
            {
                now = now.AddMonths((int)tdt.MonthOfYear - now.Month);
            }
            // Day values ordered below SecondLastDay are added as offsets from day 1. The last-day
            // markers set Extra and leave the day at 1. NotSpecified, when it is not below
            // SecondLastDay, marks the day as skipped.
            if (tdt.DayOfMonth < BillingDayOfMonth.SecondLastDay)
            {
                now = now.AddDays((int)tdt.DayOfMonth - now.Day);
            }
            else if (tdt.DayOfMonth == BillingDayOfMonth.LastDay)
            {
                result.Extra = DateTimeExtraInfo.LastDay;
            }
            else if (tdt.DayOfMonth == BillingDayOfMonth.SecondLastDay)
            {
                result.Extra = DateTimeExtraInfo.LastDay2;
            }
            else if (tdt.DayOfMonth == BillingDayOfMonth.NotSpecified)
            {
                result.Skip |= DateTimeSkips.Day;
            }

            // The billing time replaces the whole time of day, and the value is stored with a zero
            // UTC offset.
            now = now.Date + new TimeSpan(tdt.BillingTime.Hour, tdt.BillingTime.Minute, tdt.BillingTime.Second);
            result.Value = new DateTimeOffset(now, TimeSpan.Zero);
            return result;
        }

    }
}

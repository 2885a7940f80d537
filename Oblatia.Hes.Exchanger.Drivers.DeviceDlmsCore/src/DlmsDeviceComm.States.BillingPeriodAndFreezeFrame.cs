/*
 * Reads and writes meter settings over DLMS and turns the raw values into strings or
 * billing-period DTOs. Each reader fetches a value by state symbol through ReadStateDlms (or
 * ReadStateRaw) and checks the type of object that comes back. If the shape is wrong, it formats
 * the localized "Log_UnknownValueReceived" message, logs it through _runtime and throws
 * UnsupportedDataException. The two writers deserialize a JSON string into a DTO, encode it as a
 * one-element GXDateTime array and send it with _dlms.DlmsWrite. In the date DTOs, 255 marks a
 * field as not set and 254 marks the last day of the month.
 */
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.BillingPeriod;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Constants;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsCommon;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.MapProcess;
using static Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process.MapObject;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects.Enums;
using GrxObj = Gurux.DLMS.Objects;
using Oblatia.Cloud.Functional;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes;





namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore
{
    public partial class DlmsDeviceComm : Core.Abstractions.Device, IDlmsDevice
    {

        private async Task<string> ReadNonMetrologyChecksum(CancellationToken ct = default)
        {
            // Returns null, or whatever object the DLMS read decoded for this symbol; the checks
            // below decide whether it can be used.
            object? result = await ReadStateDlms("ST_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM", ct);

            // Only a boxed uint is accepted. A null result, or a number of any other type such as
            // int or long, goes to the error branch, which logs the message and throws.
            if (result == null || result is not uint || !uint.TryParse(result.ToString(), out uint checksum))
            {
                string error = string.Format(GetLocalizedString("Log_UnknownValueReceived"),
                    "ST_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM", result);

                _runtime.LogError(error);
                throw new UnsupportedDataException(error);
            }

            // Formats the value as uppercase hexadecimal without leading zeros; for example 48879
            // becomes "BEEF" and 10 becomes "A".
            return checksum.ToString("X");
        }

        private async Task<SwitchPositionRelay?> ReadRelayBlockerStatus(CancellationToken ct = default, bool rawData = false)
        {
            (bool isPositive, string result) hardwareStateResult = await CheckDio("LOADRELAY1");

            // Stops before reading the relay position when CheckDio reports the LOADRELAY1 line as
            // not positive. The text from CheckDio is both logged as a warning and used as the
            // exception message.
            if (hardwareStateResult.isPositive == false)
            {
                _runtime.LogWarning(hardwareStateResult.result);
                throw new CommandCantBeExecutedException(hardwareStateResult.result);
            }

            object? result = null;

            // With rawData set, the value comes from ReadStateRaw instead of the decoded DLMS
            // read. The later byte parse must then succeed on that value's ToString() output.
            if (rawData)
            {
                result = await ReadStateRaw("ST_DIO_HW_SWITCH_POSITION_RELAY", ct);
            }
            else
            {
                result = await ReadStateDlms("ST_DIO_HW_SWITCH_POSITION_RELAY", ct);
            }

            // The value is parsed from its string form, so any numeric type that prints as 0–255
            // is accepted. Values 4–255 match no case and fall through to the error below, as does
            // any unparsable value.
            if (result != null && byte.TryParse(result.ToString(), out byte resultValue))
            {
                switch (resultValue)
                {
                    case 0:
                        return SwitchPositionRelay.Unknown;
                    case 1:
                        return SwitchPositionRelay.Close;
                    case 2:
                        // Code 2 depends on the configured Spodes version: it means Open only when
                        // _version.Spodes equals the description of Version_20, and Close for any
                        // other version.
                        return _version.Spodes == Classes.SupportedSpodesVersions.Version_20.GetDescription() ? SwitchPositionRelay.Open : SwitchPositionRelay.Close;
                    case 3:
                        return SwitchPositionRelay.Open;
                }
            }

            string error = string.Format(GetLocalizedString("Log_UnknownValueReceived"),
                "ST_DIO_HW_SWITCH_POSITION_RELAY", result);

            _runtime.LogError(error);
            throw new UnsupportedDataException(error);
        }

        private async Task<Oblatia.Cloud.Primitives.Exchange.BillingPeriod.LastLogEntryDetailsDTO> ReadLastLogEntryDetails(CancellationToken ct = default)
        {
            object? result = await ReadStateDlms("ST_LAST_LOG_ENTRY_DETAILS", ct);

            // The device returns a structure. Its first element must be a byte array holding the
            // date, and its second element is the entry number.
            if (result != null && result is GXStructure)
            {
                GXStructure resultStructure = (GXStructure)result;
                if (((List<object>)resultStructure)[0] is byte[] dateTimeArr)
                {
                    // Each date byte is printed as its decimal value, then joined with
                    // dots; for example bytes 10 and 25 give "10.25".
                    string dateTime = string.Join(".", dateTimeArr.Select(s => (int)s));
                    // If the second element does not parse as a ushort, TryParse leaves number at
                    // 0 and the DTO is still built, so a bad entry number is not reported. A
                    // structure with fewer than two elements fails on the indexer instead of
                    // reaching the UnsupportedDataException path.
                    ushort.TryParse(((List<object>)resultStructure)[1].ToString(), out ushort number);

                    return new(dateTime, number);
                }
            }

            string error = string.Format(GetLocalizedString("Log_UnknownValueReceived"),
 "ST_LAST_LOG_ENTRY_DETAILS", result);

            _runtime.LogError(error);
            throw new UnsupportedDataException(error);
        }

        private async Task<string> ReadSettingTimeSynchronizationMode(CancellationToken ct = default)
        {
            object? result = await ReadStateDlms("ST_SETTING_UP_TIME_SYNCHRONIZATION_MODE", ct);

            // A value passes only when it is a GXEnum whose value is a defined member of
            // SettingTimeSynchronizationMode. The method then returns that member's name rather
            // than its number.
            if (result is GXEnum resultEnum && Enum.IsDefined(typeof(SettingTimeSynchronizationMode), resultEnum.Value))
            {
                if (Enum.TryParse(resultEnum.Value.ToString(), out SettingTimeSynchronizationMode digit))
                {
                    return digit.ToString();
                }
            }

            string error = string.Format(GetLocalizedString("Log_UnknownValueReceived"),
                "ST_SETTING_UP_TIME_SYNCHRONIZATION_MODE", result);

            _runtime.LogError(error);
            throw new UnsupportedDataException(error);
        }

        /// <summary>
        /// Получение времени окончания расчетного периода
        /// </summary>
        private async Task<Oblatia.Cloud.Primitives.Exchange.BillingPeriod.BillingPeriodEndTimeDTO> ReadBillingPeriodEndTime(CancellationToken ct = default)
        {
            // The schedule type is read first because only SingleActionScheduleType1 is decoded
            // here. A null type skips both branches and reaches the logged error below, whose
            // message already contains the null.
            SingleActionScheduleType? result = await ReadBillingPeriodEndType(ct);

            // Built in advance so that a missing schedule type still produces a message. It is
            // replaced after the execution-time read when that read returns an unexpected shape.
            string error = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_BILLING_PERIOD_END_TIME", result);

            if (result.HasValue)
            {
                if (result.HasValue && result.Value == SingleActionScheduleType.SingleActionScheduleType1)//"Расчетный период";
                {
                    object? resultExecute = await ReadStateDlms("ST_BILLING_PERIOD_END_TIME", ct);
                    // Only the first element of the execution-time array is used; any further
                    // entries are ignored.
                    if (resultExecute != null && resultExecute is GXDateTime[])
                    {
                        GXDateTime res = (resultExecute as GXDateTime[])![0];


                        // The day of week is always reported as 255 (not set) for a billing period
                        // end, whatever the device holds.
                        BillingDayOfWeek dayOfWeek = (BillingDayOfWeek)255;
                        BillingDayOfMonth dayOfMonth;
                        BillingMonthOfYear monthOfYear;

                        // Starts at 0 rather than null, so a date with the Year skip flag comes
                        // back with Year = 0.
                        ushort? year = 0;


                        // Both last-day markers map to 254, and a skipped day maps to 255. For
                        // example, a date with Skip = Month | Year and day 15 gives DayOfMonth 15,
                        // MonthOfYear 255 and Year 0.
                        if (res.Extra == Gurux.DLMS.Enums.DateTimeExtraInfo.LastDay)
                        {
                            dayOfMonth = (BillingDayOfMonth)254;
                        }
                        else if (res.Extra == Gurux.DLMS.Enums.DateTimeExtraInfo.LastDay2)
                        {
                            dayOfMonth = (BillingDayOfMonth)254;
                        }
                        else if (res.Skip.HasFlag(Gurux.DLMS.Enums.DateTimeSkips.Day))
                        {
                            dayOfMonth = (BillingDayOfMonth)255;
                        }
                        else
                        {
                            dayOfMonth = (BillingDayOfMonth)(byte)res!.Value.Day;
                        }

                        if (res.Skip.HasFlag(Gurux.DLMS.Enums.DateTimeSkips.Month))
                        {
                            monthOfYear = (BillingMonthOfYear)255;
                        }
                        else
                        {
                            monthOfYear = (BillingMonthOfYear)(byte)res!.Value.Month;
                        }

                        if (res.Skip.HasFlag(Gurux.DLMS.Enums.DateTimeSkips.Year))
                        {
                            //год не задан
                            //не фиксируется
                        }
                        else
                        {
                            year = (ushort)res.Value.Year;
                        }

                        // The time is always 00:00 and the second DTO argument is null, so only
                        // the day-of-month part carries device data here.
                        return new Oblatia.Cloud.Primitives.Exchange.BillingPeriod.BillingPeriodEndTimeDTO(
                            new Oblatia.Cloud.Primitives.Exchange.BillingPeriod.BillingPeriodEndTimeDateDTO(year, monthOfYear, dayOfMonth, dayOfWeek, new TimeOnly(0, 0)), null);
                    }

                    error = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_BILLING_PERIOD_END_TIME", resultExecute);

                }
                else
                {
                    // Any other schedule type throws straight away and is not logged, unlike the
                    // other error paths in this method.
                    throw new UnsupportedDataException($"Тип {result} не поддерживается");
                }
            }

            _runtime.LogError(error);
            throw new UnsupportedDataException(error);
        }

        /// <summary>
        /// Запись времени окончания расчетного периода
        /// </summary>
        private async Task<bool> WriteBillingPeriodEndTime(DlmsObject dlmsObj, object value, CancellationToken ct = default)
        {
            // The value is expected to be a JSON text of BillingPeriodEndTimeDTO. A null value
            // skips everything and ends in the logged write error.
            string? str = value?.ToString();
            if (str != null)
            {
                var writeValue = JsonSerializer.Deserialize<Oblatia.Cloud.Primitives.Exchange.BillingPeriod.BillingPeriodEndTimeDTO>(str);

                if (writeValue != null)
                {
                    // The schedule type is read from the device before writing, so that only
                    // SingleActionScheduleType1 is written. Any other type throws, and a null type
                    // falls through to the write error.
                    var value_type = await ReadBillingPeriodEndType(ct);


                    if (value_type.HasValue)
                    {
                        if (value_type.HasValue && value_type.Value == SingleActionScheduleType.SingleActionScheduleType1)//"Расчетный период";
                        {
                            //Год не должен быть;
                            //Месяц тоже;
                            if (
                                (int)writeValue.Date.DayOfMonth <= 254 &&
                                (int)writeValue.Date.DayOfWeek == 255 &&
                                (int)writeValue.Date.MonthOfYear == 255 &&
                                writeValue.Date.Year == null &&
                                writeValue.Time == null
                                )
                            {
                                GXDateTime gXDateTime;

                                DateTime dt = DateTime.Now.Date;

                                // A concrete day, for example 10, is placed in January of the
                                // current year. Month, year and day of week are marked as skipped,
                                // so only the day 10 takes effect on the device.
                                if ((int)writeValue.Date.DayOfMonth < 254)
                                {
                                    dt = new DateTime(dt.Year, 1, (int)writeValue.Date.DayOfMonth);
                                    dt = new DateTimeOffset(dt).DateTime.Date;
                                    gXDateTime = new()
                                    {
                                        Skip = DateTimeSkips.Month | DateTimeSkips.Year | DateTimeSkips.DayOfWeek,
                                        Value = new System.DateTimeOffset(dt),
                                    };
                                }
                                else
                                {
                                    dt = new DateTimeOffset(dt).DateTime.Date;
                                    // Day 254 is sent as today's date with Extra = LastDay. With
                                    // month, year and day of week skipped, the LastDay flag alone
                                    // selects the day.
                                    gXDateTime = new()
                                    {
                                        Skip = DateTimeSkips.Month | DateTimeSkips.Year | DateTimeSkips.DayOfWeek,
                                        Extra = DateTimeExtraInfo.LastDay,
                                        Value = new System.DateTimeOffset(dt),
                                    };
                                }


                                var value_write = new GXDateTime[] { gXDateTime };

                                // Returns whatever DlmsWrite reports, writing to the attribute,
                                // class and data type taken from the DlmsObject.
                                return await _dlms.DlmsWrite(dlmsObj.LogicalName, dlmsObj.Index,
                                            dlmsObj.ObjectClass, value_write, dlmsObj.DataType, ct);

                            }
                        }
                        else
                        {
                            throw new UnsupportedDataException($"Тип {value_type} не поддерживается");
                        }
                    }
                }
            }

            // Reached when the JSON is null, any required field breaks the conditions above, or
            // the schedule type is null. The message does not say which check failed.
            string error = string.Format(GetLocalizedString("Log_WriteError"), "ST_BILLING_PERIOD_END_TIME", "");

            _runtime.LogError(error);
            throw new UnsupportedDataException(error);
        }

        private async Task<Oblatia.Cloud.Primitives.Exchange.BillingPeriod.BillingPeriodEndTimeDateDTO> ReadFreezeFrameCurrentMeasures(string stateSymbol, CancellationToken ct = default)
        {
            object? result = await ReadStateDlms(stateSymbol, ct);

            if (result != null)
            {
                // Only a GXDateTime array is decoded, and only its first element is used. Any
                // other object type leads to the logged error.
                GXDateTime[]? resultArr = result as GXDateTime[];

                if (resultArr != null && resultArr != null)
                {
                    GXDateTime res = resultArr[0];


                    BillingDayOfWeek dayOfWeek = (BillingDayOfWeek)255;
                    BillingDayOfMonth dayOfMonth;
                    BillingMonthOfYear monthOfYear;

                    TimeOnly time;

                    ushort? year = 0;


                    // Day mapping works as in ReadBillingPeriodEndTime: both last-day markers
                    // become 254 and a skipped day becomes 255. Unlike that method, the day of
                    // week and the time are taken from the device here.
                    if (res.Extra == Gurux.DLMS.Enums.DateTimeExtraInfo.LastDay)
                    {
                        dayOfMonth = (BillingDayOfMonth)254;
                    }
                    else if (res.Extra == Gurux.DLMS.Enums.DateTimeExtraInfo.LastDay2)
                    {
                        dayOfMonth = (BillingDayOfMonth)254;
                    }
                    else if (res.Skip.HasFlag(Gurux.DLMS.Enums.DateTimeSkips.Day))
                    {
                        dayOfMonth = (BillingDayOfMonth)255;
                    }
                    else
                    {
                        dayOfMonth = (BillingDayOfMonth)(byte)res!.Value.Day;
                    }


                    if (res.Skip.HasFlag(Gurux.DLMS.Enums.DateTimeSkips.DayOfWeek))
                    {
                        dayOfWeek = (BillingDayOfWeek)255;
                    }
                    else
                    {
                        // Copies the device's day-of-week number unchanged into the enum, without
                        // range checks.
                        dayOfWeek = (BillingDayOfWeek)(byte)res.DayOfWeek;
                    }



                    if (res.Skip.HasFlag(Gurux.DLMS.Enums.DateTimeSkips.Month))
                    {
                        monthOfYear = (BillingMonthOfYear)255;
                    }
                    else
                    {
                        monthOfYear = (BillingMonthOfYear)(byte)res!.Value.Month;
                    }


                    // If either the hour or the minute is skipped, the time is reported as 00:00,
                    // so a half-specified time is lost rather than partly kept.
                    if (res.Skip.HasFlag(Gurux.DLMS.Enums.DateTimeSkips.Hour) || res.Skip.HasFlag(Gurux.DLMS.Enums.DateTimeSkips.Minute))
                    {
                        time = new(0, 0);
                    }
                    else
                    {
                        time = new(res.Value.Hour, res.Value.Minute);
                    }



                    if (res.Skip.HasFlag(Gurux.DLMS.Enums.DateTimeSkips.Year))
                    {
                        //год не задан
                        //не фиксируется
                    }
                    else
                    {
                        // Without the Year skip flag, the device's year is returned; with it, year
                        // stays 0.
                        year = (ushort)res.Value.Year;
                    }



                    return new Oblatia.Cloud.Primitives.Exchange.BillingPeriod.BillingPeriodEndTimeDateDTO(year, monthOfYear, dayOfMonth, dayOfWeek, time);
                }
            }

            string error = string.Format(GetLocalizedString("Log_UnknownValueReceived"), stateSymbol, result);

            _runtime.LogError(error);
            throw new UnsupportedDataException(error);
        }

        private async Task<bool> WriteFreezeFrameCurrentMeasures(MapObject dlmsObj, object value, CancellationToken ct = default)
        {
            string? str = value?.ToString();
            if (str != null)
            {
                var writeValue = JsonSerializer.Deserialize<Oblatia.Cloud.Primitives.Exchange.BillingPeriod.BillingPeriodEndTimeDateDTO>(str);

                if (writeValue != null)
                {
                    // Milliseconds and deviation are always skipped. The other Skip flags and
                    // Extra are added field by field below, starting from January 1 of year 2 at
                    // the DTO's time.
                    GXDateTime gXDateTime = new()
                    {
                        Extra = DateTimeExtraInfo.None,
                        Skip = DateTimeSkips.Ms | DateTimeSkips.Deviation,
                        Status = ClockStatus.Ok,
                    };

                    int day = 1;
                    int month = 1;
                    ushort year = 2;
                    // Days 0–31 are written as given, 254 becomes LastDay and 253 becomes
                    // LastDay2. Any other value skips the day and leaves day at 1.
                    if ((int)writeValue.DayOfMonth <= 31)
                    {

                        day = (int)writeValue.DayOfMonth;
                    }
                    else if ((int)writeValue.DayOfMonth == 254)// Последний день месяца;
                    {
                        gXDateTime.Extra = DateTimeExtraInfo.LastDay;
                    }
                    else if ((int)writeValue.DayOfMonth == 253)//Предпоследний день месяца;
                    {
                        gXDateTime.Extra = DateTimeExtraInfo.LastDay2;
                    }
                    else
                    {
                        gXDateTime.Skip |= DateTimeSkips.Day;
                    }

                    // Months 0–12 are written as given and 255 skips the month. Values 13–254
                    // match neither branch, so month stays 1 with no skip flag set.
                    if ((int)writeValue.MonthOfYear <= 12)
                    {

                        month = (int)writeValue.MonthOfYear;
                    }
                    else if ((int)writeValue.MonthOfYear == 255)
                    {
                        gXDateTime.Skip |= DateTimeSkips.Month;
                    }

                    // A null or zero year is sent as skipped; any other year is written as the
                    // DateTime's year.
                    if (writeValue.Year == null || writeValue.Year == 0)
                    {
                        gXDateTime.Skip |= DateTimeSkips.Year;
                    }
                    else
                    {
                        year = (ushort)writeValue.Year!;
                    }

                    if ((int)writeValue.DayOfWeek == 255)
                    {
                        gXDateTime.Skip |= DateTimeSkips.DayOfWeek;
                    }
                    else
                    {
                        gXDateTime.DayOfWeek = (int)writeValue.DayOfWeek;
                    }

                    // Example: DayOfMonth 254, MonthOfYear 255, Year null, DayOfWeek 255 and time
                    // 23:30 give Extra LastDay. The Skip is Ms | Deviation | Month | Year |
                    // DayOfWeek, and the Value is 0002-01-01 23:30.
                    gXDateTime.Value = new System.DateTimeOffset(new DateTime((int)year, month, day, writeValue.Time.Hour, writeValue.Time.Minute, 0));

                    var value_write = new GXDateTime[] { gXDateTime };

                    // The target attribute comes from the MapObject's DlmsObjectInfo, unlike
                    // WriteBillingPeriodEndTime, which takes a DlmsObject directly.
                    return await _dlms.DlmsWrite(dlmsObj.DlmsObjectInfo.LogicalName, dlmsObj.DlmsObjectInfo.Index,
                                dlmsObj.DlmsObjectInfo.ObjectClass, value_write, dlmsObj.DlmsObjectInfo.DataType, ct);
                }
            }

            string error = string.Format(GetLocalizedString("Log_WriteError"), dlmsObj.Symbol, "");

            _runtime.LogError(error);
            throw new UnsupportedDataException(error);
        }

        private async Task<bool> ReadFreezeFrameFlag(string stateSymbol, CancellationToken ct = default)
        {
            // The flag comes from the freeze-frame script table, not from a single attribute, so
            // the stateSymbol argument is used only in the error message.
            List<GrxObj.GXDLMSScript>? result = await ReadFreezeFrameScripts(ct);

            if (result != null)
            {
                MapObject dlmsObjMeasCurrent;
                // The METHOD_CURRENT_CAPTURE map entry supplies the logical name to look for. If
                // the symbol is not in the map, the method logs and throws even when the scripts
                // were read.
                if (_mapPocess.GetDlmsBySymbolObject("METHOD_CURRENT_CAPTURE", out dlmsObjMeasCurrent!))
                {
                    // True when at least one action of any script targets that logical name. An
                    // empty script list gives false rather than an error.
                    return result.Any(w => w.Actions.Any(a => a.Target.LogicalName == dlmsObjMeasCurrent.DlmsObjectInfo.LogicalName));
                }

            }

            // The error message gets an empty string as its value argument, because no single
            // device value exists to report here.
            string error = string.Format(GetLocalizedString("Log_UnknownValueReceived"), stateSymbol, "");

            _runtime.LogError(error);
            throw new UnsupportedDataException(error);
        }
    }
}

/*
 * Builds a three-row group for the host clock, the meter clock and their difference, and fills the
 * rows when Handle runs. Handle reads the ST_DEVICE_TIME state from the session and parses it as a
 * DateTimeOffset to fill the meter row. It then samples the host clock through DateTimeCurrentHost
 * and derives the delta row from the two times. Each row has five slots in ParValueCaptions order:
 * zone offset, local time, day name, UTC time and UTC day name. On any failure other than
 * cancellation, all three rows are marked Error and a localized read error is logged.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupDateTime
{
    public class DateTimeGroup : GroupEx
    {
        private readonly ICEStringLocalizer _localizer;
        private readonly Runtime _runtime;
        private readonly DeviceDateTimeDeltaParameters _DATE_TIME_DELTA;
        private readonly HostDateTimeParameters _DATE_TIME_HOST;
        private readonly DeviceDateTimeParameters _DATE_TIME_DEVICE;

        public DateTimeGroup(
            ICEStringLocalizer localizer,
            Runtime runtime,
            HostDateTimeParameters DATE_TIME_HOST,
            DeviceDateTimeParameters DATE_TIME_DEVICE,
            DeviceDateTimeDeltaParameters DATE_TIME_DELTA)
            {
            _localizer = localizer;
            _runtime = runtime;

            _DATE_TIME_DELTA = DATE_TIME_DELTA;
            _DATE_TIME_HOST = DATE_TIME_HOST;
            _DATE_TIME_DEVICE = DATE_TIME_DEVICE;

            // CheckAll starts true, and Handle reads the clocks only while it stays set.
            CheckAll = true;
            CheckBoxShow = true;
            Caption = _localizer["Time"];
            Editable = false;
            ParameterCaptionColumnName = _localizer["DATE_TIME_Name"];
            ParValueCaptions = new List<string>()
            {
                _localizer["DATE_TIME_TimeZone"],
                _localizer["DATE_TIME_DateTime"],
                _localizer["DATE_TIME_DayOfWeek"],
                _localizer["DATE_TIME_DateTimeUtc"],
                _localizer["DATE_TIME_DayOfWeekUtc"]
            };

            Parameters = new ObservableCollection<Parameter>
            {
                DATE_TIME_HOST,
                DATE_TIME_DEVICE,
                DATE_TIME_DELTA,
            };

            // Every row points back to this group; Handle checks the host row's GroupObj before
            // reading anything.
            foreach (var parameter in Parameters)
            {
                parameter.GroupObj = this;
                parameter.RelationKey = "DATE_TIME";
            }
        }

        /// <summary>
        /// The group keeps no persisted settings, so both store hooks leave the store untouched.
        /// </summary>
        public override void Load(IKeyValueStore store)
        {
        }

        public override void Save(IKeyValueStore store)
        {
        }

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            var session = context.Session;
            var action = context.DeviceActionType;

            var dateTimeHost = _DATE_TIME_HOST;
            var dateTimeDevice = _DATE_TIME_DEVICE;
            var dateTimeDelta = _DATE_TIME_DELTA;

            try
            {
                // If GroupObj is null or CheckAll has been cleared, nothing is read, and the rows
                // keep their previous values and states.
                if (dateTimeHost.GroupObj != null && dateTimeHost.GroupObj.CheckAll)
                {
                    {
                        var strDateTime = await session.ReadState("ST_DEVICE_TIME");
                        // A null state is turned into an exception so that it takes the same error
                        // path as a parse failure from DateTimeOffset.Parse.
                        if (strDateTime == null)
                            throw new Exception("Fail to read device time");
                        var deviceTime = DateTimeOffset.Parse(strDateTime);

                        // The meter's zone slot uses the offset carried in the parsed string. For
                        // example, +03:00 gives "UTC +03.00", with a hint listing the system zones
                        // whose base offset is three hours.
                        dateTimeDevice.Values[0].Value = GetOffsetFormat(deviceTime.Offset);
                        dateTimeDevice.Values[0].Hint = GetTimeZoneNamesByOffset(GetTimeZoneNamesByOffset(deviceTime.Offset));
                        dateTimeDevice.Values[1].Value = deviceTime.DateTime;
                        dateTimeDevice.Values[2].Value = DateTimeFormatInfo.CurrentInfo.GetDayName(deviceTime.DayOfWeek);
                        dateTimeDevice.Values[3].Value = deviceTime.ToUniversalTime();
                        dateTimeDevice.Values[4].Value = DateTimeFormatInfo.CurrentInfo.GetDayName(deviceTime.ToUniversalTime().DayOfWeek);

                        //Host
                        var currentTime = DateTimeCurrentHost(dateTimeHost);

                        //DateTimeDelta
                        var localDelta = TimeSpan.FromSeconds((deviceTime.DateTime - currentTime.DateTime).TotalSeconds);
                        // The local delta compares wall-clock times and ignores offsets, while the
                        // UTC delta compares instants. The custom TimeSpan format prints no sign,
                        // so a minus is prefixed by hand: meter 10:00:05 against host 10:01:35
                        // gives "-0.00:01:30". Only slots 1 and 3 of the delta row are filled.
                        dateTimeDelta.Values[1].Value = (localDelta < TimeSpan.Zero ? "-" : "") + localDelta.ToString(@"d\.hh\:mm\:ss");
                        var utcDelta = TimeSpan.FromSeconds((deviceTime.ToUniversalTime() - currentTime.ToUniversalTime()).TotalSeconds);
                        dateTimeDelta.Values[3].Value = (utcDelta < TimeSpan.Zero ? "-" : "") + utcDelta.ToString(@"d\.hh\:mm\:ss");

                        dateTimeDevice.ExecState = ParameterExecutionState.Ok;
                        dateTimeHost.ExecState = ParameterExecutionState.Ok;
                        dateTimeDelta.ExecState = ParameterExecutionState.Ok;
                    }
                }
            
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown rather than shown as a read error, and
                // GroupEx.HandleAction then absorbs it.
                throw;
            }
            catch (Exception ex)
            {
                dateTimeDevice.ExecState = ParameterExecutionState.Error;
                dateTimeHost.ExecState = ParameterExecutionState.Error;
                dateTimeDelta.ExecState = ParameterExecutionState.Error;
                _runtime.LogError(string.Format(_localizer["Log_ReadError"], _localizer["Time"], ex.Message));
            }
        }

        /// <summary>
        /// Fills the host row from the local clock and returns the sampled time for the delta.
        /// First it switches the thread's cultures to the localizer's culture, falling back to the
        /// current UI culture, so day names come out in that language; the switch stays on the
        /// thread after return. The zone slot uses the local zone's base offset, which excludes any
        /// daylight-saving shift.
        /// </summary>
        private DateTimeOffset DateTimeCurrentHost(Parameter para)
        {
                Thread.CurrentThread.CurrentUICulture = _localizer.CurrentCulture ?? CultureInfo.CurrentUICulture;
                Thread.CurrentThread.CurrentCulture = _localizer.CurrentCulture ?? CultureInfo.CurrentUICulture;

                var dt = DateTimeOffset.Now;
                para.Values[0].Value = GetOffsetFormat(TimeZoneInfo.Local.BaseUtcOffset);
                para.Values[0].Hint = GetTimeZoneNamesByOffset(GetTimeZoneNamesByOffset(TimeZoneInfo.Local.BaseUtcOffset));
                para.Values[1].Value = dt.DateTime;
                para.Values[2].Value = DateTimeFormatInfo.CurrentInfo.GetDayName(dt.DateTime.DayOfWeek);
                para.Values[3].Value = dt.ToUniversalTime();
                para.Values[4].Value = DateTimeFormatInfo.CurrentInfo.GetDayName(dt.ToUniversalTime().DayOfWeek);

                return dt;
        }

        /// <summary>
        /// Joins the names with ", "; an empty array gives an empty string.
        /// </summary>
        private string GetTimeZoneNamesByOffset(string[] tz)
        {
            return string.Join(", ", tz);
        }

        /// <summary>
        /// Matches system zones by exact base offset and keeps the order in which
        /// GetSystemTimeZones returns them.
        /// </summary>
        private string[] GetTimeZoneNamesByOffset(TimeSpan offsetMin)
        {
            var res = TimeZoneInfo.GetSystemTimeZones().Where(w => w.BaseUtcOffset == offsetMin)
                .Select(s => new { TzName = GetTimeZoneName(s.DisplayName) }).Select(s => s.TzName);
            return [.. res];
        }

        /// <summary>
        /// Hours and minutes are signed separately, and zero prints as "00" with no sign. For
        /// example, +03:00 gives "UTC +03.00" and a zero offset gives "UTC 00.00".
        /// </summary>
        private string GetOffsetFormat(TimeSpan offset)
        {
            return $"UTC {offset.Hours:+0#;-0#;00}.{offset.Minutes:+0#;-0#;00}";
        }

        /// <summary>
        /// Drops everything up to the first ")" plus the spaces after it, so "(UTC+02:00) Athens"
        /// becomes "Athens". A name without ")" is returned unchanged.
        /// </summary>
        private string GetTimeZoneName(string timeZoneDisplayName) // output is TzName
        {
            var pos = timeZoneDisplayName.IndexOf(")");
            if (pos == -1 || timeZoneDisplayName.Length < pos + 1) { return timeZoneDisplayName; }
            else { return timeZoneDisplayName.Substring(pos + 1).TrimStart(); }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Extensions;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore
{
    public partial class DlmsDeviceComm : Core.Abstractions.Device, IDlmsDevice
    {
        public async Task<TariffsScheduleCurrentDTO> ReadActivityCalendarCurrent(CancellationToken cancellationToken)
        {
            try
            {
                var seasonName = await ReadStateCore("ST_AC_ACTIVE_SEASON_PROFILE", cancellationToken);

                if (seasonName == null)
                    return new TariffsScheduleCurrentDTO();

                // Year 1 in StartDT marks a season start that recurs yearly, so it is compared
                // against the current year. Among seasons that have already started, the latest
                // StartDT is taken; before this year's first yearly start, the latest yearly season,
                // begun last year, still holds.
                var seasons = JsonSerializer.Deserialize<IEnumerable<TariffsSeason>>(seasonName);
                var season = seasons?.Where(w => new DateOnly(w.StartDT.Year == 1 ? DateTime.Now.Year : w.StartDT.Year, w.StartDT.Month, w.StartDT.Day) <= DateTime.Now.ToDateOnly())
                                                                                                .OrderByDescending(o => o.StartDT)
                                                                                                .FirstOrDefault() ?? seasons?.Where(w => w.StartDT.Year == 1).OrderByDescending(o => o.StartDT).FirstOrDefault();
                var weeekName = season?.WeekName;

                var seasonProfile = await ReadStateLocal("ST_AC_ACTIVE_WEEK_PROFILE_TABLE", cancellationToken);
                if (seasonProfile == null)
                    return new TariffsScheduleCurrentDTO();
                var weekProfile = JsonSerializer.Deserialize<IEnumerable<TariffsWeekProfile>>(seasonProfile)?.Where(w => w.Name == weeekName).FirstOrDefault();
                if (weekProfile == null)
                    return new TariffsScheduleCurrentDTO();

                // No entry for today's weekday yields an empty schedule instead of an error.
                var currentDayId = weekProfile.TariffsWeekGraphics.ContainsKey(DateTime.Now.DayOfWeek) ? (int?)weekProfile.TariffsWeekGraphics[DateTime.Now.DayOfWeek] : null;

                if (!currentDayId.HasValue)
                    return new TariffsScheduleCurrentDTO();
                var daysProfiles = await ReadStateLocal("ST_AC_ACTIVE_DAY_PROFILE_TABLE", cancellationToken);

                if (daysProfiles == null)
                    return new TariffsScheduleCurrentDTO();
                var dayProfile = JsonSerializer.Deserialize<IEnumerable<TariffsDaysProfile>>(daysProfiles)?.Where(w => w.DayId == currentDayId).FirstOrDefault();

                // Entries are sorted by start time because the loop below assumes chronological
                // order.
                var timeOfUses = dayProfile?.TariffsTimeOfUses.OrderBy(o => o.StartTime).ToList();

                if (timeOfUses == null)
                    return new TariffsScheduleCurrentDTO();


                // Maps each tariff to its ranges, keyed by range start; a null end means the range
                // is still open until a later entry closes it.
                var tariffScheduleV2 = new Dictionary<Tariff, Dictionary<TimeSpan, TimeSpan?>>();
                TariffsTimeOfUse prev = null;
                for (int i = 0; i < timeOfUses.Count(); i++)
                {
                    var time = timeOfUses[i];
                    if (!tariffScheduleV2.ContainsKey(time.Tariff))
                    {
                        tariffScheduleV2.Add(time.Tariff, new Dictionary<TimeSpan, TimeSpan?> { { time.StartTime, null } });
                    }
                    if (prev != null)
                    {
                        if (time.Tariff != prev.Tariff)
                        {
                            // A tariff change closes the previous tariff's open range at the start
                            // of the current entry.
                            tariffScheduleV2[prev.Tariff][prev.StartTime] = time.StartTime;
                            if (!tariffScheduleV2[time.Tariff].ContainsKey(time.StartTime))
                            {
                                tariffScheduleV2[time.Tariff].Add(time.StartTime, null);
                            }
                        }
                        else
                        {
                            // On a repeat, the previous entry's range is closed at the current
                            // start time.
                            tariffScheduleV2[prev.Tariff][prev.StartTime] = time.StartTime;

                            // The current start opens a new range, so consecutive entries are not
                            // merged into one range.
                            tariffScheduleV2[prev.Tariff][time.StartTime] = null;
                        }
                    }
                    prev = time;
                    // The last entry of the day runs to midnight; 24:00:00 equals
                    // TimeSpan.FromDays(1), which is printed as "24:00" below.
                    if (i == timeOfUses.Count() - 1)
                        tariffScheduleV2[time.Tariff][time.StartTime] = new TimeSpan(24, 0, 0);
                }

                // Each tariff becomes one comma-joined line, for example "07:00:00 -
                // 23:00:00,23:00:00 - 24:00".
                return new TariffsScheduleCurrentDTO(tariffScheduleV2.ToDictionary(d => d.Key, d => string.Join(',', d.Value.Select(s => $"{s.Key.ToString()} - {(s.Value == TimeSpan.FromDays(1) ? "24:00" : (object)s.Value)}").ToList())));
            }
            catch (Exception ex)
            {
                var message = string.Format(GetLocalizedString("Log_StateReadError"), "ST_ACTIVE_SHEDULE_STATE", "", "", ex.Message);
                _runtime.HandleException(ex);
                // Any failure while reading or parsing is passed to the runtime handler and then
                // rethrown as UnsupportedDataException with the localized message.
                throw new UnsupportedDataException(message);
            }
        }

#if false // nothing calls it; it needs ReadStateSingle and a HighVoltageDeviceStateDTO with ObjectObis/IsSuccessful, which no file holds
        public async Task<HighVoltageDeviceStateDTO> ReadShortCounter(CancellationToken ct)
        {
            var result = new HighVoltageDeviceStateDTO();
            var regFacOnCier = await ReadStateSingle("ST_REG_FAC_ON_CIER", ct);

            result.ObjectObis = regFacOnCier;
            // Success only reflects whether a value was read; its content is not checked.
            result.IsSuccessful = regFacOnCier is not null;

            return result;
        }
#endif
    }
}

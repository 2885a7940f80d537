/*
 * Turns cloud-side requests into writes and reads on an SMPM meter: limiters, thresholds, special
 * days, tariff schedules, clock setting, relay switching and daily or monthly energy reads.
 * Limiters, thresholds and tariff parts go through WriteState under named HES object keys. Special
 * days are diffed against the table read from the device and sent as single remove and insert
 * packets. Clock and relay commands build a buffer with _smpm and send it through SmpmExchange.
 * Most failures come out as UnsupportedDataException, while cancellation is mostly rethrown
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Common;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Map;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;
using SpecialDay = Oblatia.Cloud.Primitives.Exchange.TariffSchedule.SpecialDay;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore
{
    public partial class SmpmDevice : Core.Abstractions.Device, ISmpmDevice
    {
        /// <summary>
        /// Picks the map entries whose HES object is a measurement type with the given MeasType,
        /// and returns true if at least one matched. When period is given, it is also matched by
        /// comparing the object's Period string with the enum's ToString(), so a period stored
        /// under a different spelling never matches.
        /// </summary>
        private bool SmpmMeasObjectsByHes(string measType, PeriodType? period, out List<HesSmpm> smpmHes)
        {
            var smpmObjs = _mapObjects.Where(s => s.HesObject is HesObjectMeasType)
                .Where(s => ((HesObjectMeasType)s.HesObject).MeasType == measType);
            if (period != null)
                smpmObjs = smpmObjs.Where(s => ((HesObjectMeasType)s.HesObject).Period == period.ToString());
            smpmHes = smpmObjs.ToList();

            return smpmHes.Any();
        }

        /// <summary>
        /// Same lookup as SmpmMeasObjectsByHes but for event objects matched by Name, with no
        /// period filter; smpmHes is always assigned, and is empty when the method returns false.
        /// </summary>
        private bool SmpmEventObjectsByHes(string eventType, out List<HesSmpm> smpmHes)
        {
            var smpmObjs = _mapObjects.Where(s => s.HesObject is HesObjectEventType)
                .Where(s => ((HesObjectEventType)s.HesObject).Name == eventType);
            smpmHes = smpmObjs.ToList();

            return smpmHes.Any();
        }

        /// <summary>
        /// Writes the limiters in list order and stops at the first write that returns false,
        /// returning that false; an empty list returns true. A limiter whose type is not in the
        /// switch is logged at Debug and skipped without changing res.
        /// </summary>
        public async Task<bool> FUNC_SET_LIMITERS(LimiterDTO limiters, CancellationToken cancellationToken = default)
        {
            var res = true;

            foreach (var limiter in limiters.limiters)
            {
                string literal = string.Empty;
                // Each case picks the threshold object key and the literal suffix used for the
                // matching LIMITER_MIN_UNDER_TIME_ state; magnetic and phasesUnbal set only the
                // literal and write no threshold.
                switch (limiter.LimiterType)
                {
                    case LimiterType.temperature:
                        res = await WriteThresholdValue(limiter.ThresholdNormal, "THR_LIMITER_TEMPERATURE", cancellationToken);
                        literal = "TEMPERATURE";
                        break;
                    case LimiterType.magnetic:
                        //нет логики записи в устройство
                        literal = "MAGNETIC";
                        break;
                    case LimiterType.maxCurrent:
                        res = await WriteThresholdValue(limiter.ThresholdNormal, "THR_LIMITER_MAX_CURRENT_VALUE", cancellationToken);
                        literal = "CURRENT";
                        break;
                    case LimiterType.maxPower:
                        res = await WriteThresholdValue(limiter.ThresholdNormal, "THR_LIMITER_ACTIV_POWER_VALUE", cancellationToken);
                        literal = "ACTIV_POWER";
                        break;
                    case LimiterType.maxVoltage:
                        res = await WriteThresholdValue(limiter.ThresholdNormal, "THR_LIMITER_MAX_VOLTAGE_VALUE", cancellationToken);
                        literal = "VOLTAGE";
                        break;
                    case LimiterType.phasesUnbal:
                        //нет логики записи в устройство
                        literal = "UNBALANS";
                        break;
                    default:
                        _runtime.LogMessage(CeLogLevel.Debug, $"Unsupported limiter type: {limiter.LimiterType}");
                        continue;
                }

                if (!string.IsNullOrEmpty(literal))
                {

                    // The duration is written only after a successful threshold write. For
                    // example, maxCurrent with a duration writes THR_LIMITER_MAX_CURRENT_VALUE and
                    // then LIMITER_MIN_UNDER_TIME_CURRENT.
                    if (res && limiter.MinUnderThresholdDuration != null)
                    {
                        res = await WriteState($"LIMITER_MIN_UNDER_TIME_{literal}", limiter.MinUnderThresholdDuration, cancellationToken);
                    }
                }

                if (!res)
                    break;
            }

            return res;
        }

        /// <summary>
        /// Shared by FUNC_SET_LIMITERS and FUNC_SET_THRESHOLDS. Only the five listed object keys
        /// are written, each with thresholdValue.Value through WriteState. Any other key throws
        /// UnsupportedDataException instead of returning false, so the calling loop ends with an
        /// exception.
        /// </summary>
        private async Task<bool> WriteThresholdValue(ThresholdValue thresholdValue, string hesObject, CancellationToken ct = default)
        {
            if (thresholdValue == null) throw new ArgumentNullException(nameof(thresholdValue));
            var value = thresholdValue.Value;
            return hesObject switch
            {
                "THR_OVER_DIFF_CURRENT_VALUE" =>
                    await WriteState(hesObject, value, ct),
                "THR_LIMITER_TEMPERATURE" =>
                    await WriteState(hesObject, value, ct),
                "THR_LIMITER_ACTIV_POWER_VALUE" =>
                    await WriteState(hesObject, value, ct),
                "THR_LIMITER_MAX_CURRENT_VALUE" =>
                    await WriteState(hesObject, value, ct),
                "THR_LIMITER_MAX_VOLTAGE_VALUE" =>
                    await WriteState(hesObject, value, ct),
                _ => throw new UnsupportedDataException(
                    $"Данный тип {thresholdValue} записи порогов  не поддерживается")
            };
        }

        /// <summary>
        /// Syncs the device's special days table with the requested set in two passes: first it
        /// removes device entries not in the request, then it inserts requested days the device
        /// lacks. Any failure, including a null table read, is rethrown as UnsupportedDataException
        /// that carries only the inner message.
        /// </summary>
        public async Task<bool> FUNC_SET_SPECIAL_DAYS_TABLE(SpecialDaysDTO FUNC_SET_SPECIAL_DAYS_TABLE_days)
        {
            try
            {
                var specialDaysTables = await ReadSpecialDays(default);
                if (specialDaysTables == null)
                {
                    throw new ArgumentNullException(nameof(specialDaysTables));
                }

                // Keys are date plus DayId, so the same date with a different DayId counts as a
                // different entry. If the device holds the same key twice, the last index read
                // overwrites the earlier one.
                var specialDaysTablesIndexes = new Dictionary<Oblatia.Cloud.Primitives.Exchange.TariffSchedule.SpecialDay, int>();

                foreach (var specialDay in specialDaysTables)
                {
                    var date = new DateOnly((int)specialDay.Year, (int)specialDay.Month, (int)specialDay.Day);
                    var spd = new Oblatia.Cloud.Primitives.Exchange.TariffSchedule.SpecialDay(date, specialDay.DayId);
                    specialDaysTablesIndexes[spd] = specialDay.Index;
                }

                // Removal runs before insertion, so the freed slots are still listed in the
                // dictionary and are not reused during this call.
                foreach (var (specialDay, index) in specialDaysTablesIndexes)
                {
                    if (!FUNC_SET_SPECIAL_DAYS_TABLE_days.SpecialDays.Contains(specialDay))
                    {
                        var packet = new SmpmDl16bSpecialDaysTableRemoveW()
                        {
                            DayIndex = (byte)index
                        };
                        var res = await WriteSpecialDayRemove(packet);
                        if (!res)
                        {
                            throw new Exception($"Не удалось убрать исключительный день {specialDay} по индексу {index}");
                        }

                        _runtime.LogInfo($"Убран {specialDay} исключительный день по индексу {packet.DayIndex}");
                    }
                }

                // Days already on the device are left alone; only missing ones get an insert
                // packet.
                for (int i = 0; i < FUNC_SET_SPECIAL_DAYS_TABLE_days.SpecialDays.Count(); i++)
                {
                    var specialDay = FUNC_SET_SPECIAL_DAYS_TABLE_days.SpecialDays.ElementAt(i);
                    if (!specialDaysTablesIndexes.ContainsKey(specialDay))
                    {
                        var packet = new SmpmDl16bSpecialDaysTableInsertW()
                        {
                            DayIndex = GetDaysTableInsertIndex(specialDaysTablesIndexes),
                            Year = specialDay.Date.Year == 1 ? (ushort)4095 : (ushort)specialDay.Date.Year,
                            Month = (byte)specialDay.Date.Month,
                            Day = (byte)specialDay.Date.Day,
                            DayId = specialDay.DayId
                        };
                        var res = await WriteSpecialDayInsert(packet);
                        if (!res)
                        {
                            throw new Exception($"Не удалось добавить исключительный день {specialDay}");
                        }

                        _runtime.LogInfo($"Добавлен {specialDay} исключительный день по индексу {packet.DayIndex}");
                        // Recording the new index makes the next GetDaysTableInsertIndex call skip
                        // it. Without this line, two inserts in one call would get the same slot.
                        specialDaysTablesIndexes[specialDay] = packet.DayIndex;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new UnsupportedDataException($"При выполнении записи {nameof(FUNC_SET_SPECIAL_DAYS_TABLE)} возникла ошибка {ex.Message}");
            }

            return true;
        }

        /// <summary>
        /// Returns the lowest index from 0 to 254 that no entry uses. For example, used indexes {0,
        /// 1, 3} give 2. It throws when all 255 values are taken; 255 itself is never returned.
        /// </summary>
        private byte GetDaysTableInsertIndex(Dictionary<Oblatia.Cloud.Primitives.Exchange.TariffSchedule.SpecialDay, int> specialDaysTablesIndexes)
        {
            for (byte i = 0; i < byte.MaxValue; i++)
            {
                if (!specialDaysTablesIndexes.ContainsValue(i))
                {
                    return i;
                }
            }

            throw new Exception("Не удалось получить индекс для добавления исключительного дня");
        }

        /// <summary>
        /// Turns a false result from SmpmWriteParam into an exception, so callers see either true
        /// or an UnsupportedDataException; the error is logged before being rethrown.
        /// </summary>
        private async Task<bool> WriteSpecialDayInsert(SmpmDl16bSpecialDaysTableInsertW packet)
        {
            try
            {
                var res = await SmpmWriteParam(packet);
                if (!res)
                {
                    throw new Exception($"Не удалось добавить специальный день {packet}");
                }

                return res;
            }
            catch (Exception ex)
            {
                _runtime.LogError($"При выполнении записи {nameof(WriteSpecialDayInsert)} возникла ошибка {ex.Message}");
                throw new UnsupportedDataException(
                    $"При выполнении записи {nameof(WriteSpecialDayInsert)} возникла ошибка {ex.Message}");
            }
        }

        /// <summary>
        /// Same pattern as WriteSpecialDayInsert, for the remove packet.
        /// </summary>
        private async Task<bool> WriteSpecialDayRemove(SmpmDl16bSpecialDaysTableRemoveW packet)
        {
            try
            {
                var res = await SmpmWriteParam(packet);
                if (!res)
                {
                    throw new Exception($"Не удалось убрать специальный день {packet}");
                }

                return res;
            }
            catch (Exception ex)
            {
                _runtime.LogError($"При выполнении записи {nameof(WriteSpecialDayRemove)} возникла ошибка {ex.Message}");
                throw new UnsupportedDataException(
                    $"При выполнении записи {nameof(WriteSpecialDayRemove)} возникла ошибка {ex.Message}");
            }
        }

        /// <summary>
        /// Writes the passive tariff tables in order: day profiles, week profiles, seasons, then
        /// the activation time if one is given. It returns false right after the first table write
        /// that fails. The activation time write's result is not checked, so the method returns
        /// true once the three tables succeed.
        /// </summary>
        public async Task<bool> FUNC_SET_TARIFF_SCHEDULE(TariffsScheduleDTO schedule, CancellationToken cancellationToken = default)
        {
            var daysProfiles = schedule.TariffsDaysProfiles;
            var writeResult = await WriteState("ST_AC_PASSIVE_DAY_PROFILE_TABLE", daysProfiles, cancellationToken);
            if (!writeResult)
                return writeResult;

            // Each season's week graphics becomes a week profile named by the season's position,
            // for example "0" for the first season.
            var weekSchedule =
                schedule.TariffsSeasons.Select((ts, index) =>
                    new TariffsWeekProfile(index.ToString(), ts.TariffsWeekGraphics));

            writeResult = await WriteState("ST_AC_PASSIVE_WEEK_PROFILE_TABLE", weekSchedule, cancellationToken);
            if (!writeResult)
                return writeResult;

            var seasonSchedule =
                schedule.TariffsSeasons.Select((ts, index) => new TariffsSeason(ts.Name, ts.StartDT, index.ToString()));

            writeResult = await WriteState("ST_AC_PASSIVE_SEASON_PROFILE", seasonSchedule, cancellationToken);
            if (!writeResult)
                return writeResult;

            if (schedule.ActivationTime != null)
                await WriteState("ST_AC_TIME", schedule.ActivationTime, cancellationToken);

            return writeResult;
        }

        /// <summary>
        /// Writes each threshold under its own ObjectType key and stops at the first false; an
        /// empty list returns true, and an unsupported key throws from WriteThresholdValue.
        /// </summary>
        public async Task<bool> FUNC_SET_THRESHOLDS(ThresholdsDTO thresholds, CancellationToken cancellationToken = default)
        {
            var res = true;

            foreach (var threshold in thresholds.Thresholds)
            {
                res = await WriteThresholdValue(threshold.Value, threshold.ObjectType, cancellationToken);

                if (!res)
                    break;
            }

            return res;
        }

        /// <summary>
        /// Sends the given time to the device in one exchange. Cancellation passes through
        /// unchanged, and every other error is wrapped in UnsupportedDataException.
        /// </summary>
        public async Task FuncSetTime(DateTime fUNC_SET_TIME_ARG_TIME, CancellationToken ct = default)
        {
            try
            {
                var outBuf = _smpm.GetSetTimeOutBuf(fUNC_SET_TIME_ARG_TIME,  ct);
                await _smpm.SmpmExchange(outBuf, ct);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new UnsupportedDataException("Возникла ошибка, не удалось запросить время устройства " + e.Message);
            }
        }

        /// <summary>
        /// Only the two listed operation strings are accepted, mapped to 1 for on and 0 for off.
        /// Any other string throws ArgumentException, which the catch below rewraps as
        /// UnsupportedDataException. relayType does not affect the command, and the relay id sent
        /// is always 0.
        /// </summary>
        public async Task FuncRelay(string relayOperation, string relayType)
        {
            try
            {
                int smpmRelayOperation = 0;

                if (relayOperation == "FUNC_RELAY_TURN_ON")
                {
                    smpmRelayOperation = 1;
                }
                else if (relayOperation == "FUNC_RELAY_TURN_OFF")
                {
                    smpmRelayOperation = 0;
                }
                else
                {
                    throw new ArgumentException();
                }

                int relayId = 0;
                var outBuf = _smpm.GetFuncRelayOutBuf(relayId, smpmRelayOperation);
                await _smpm.SmpmExchange(outBuf);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new UnsupportedDataException("Возникла ошибка, не удалось переключить реле " + e.Message);
            }
        }

        /// <summary>
        /// Measures the device clock offset and, when one is found, passes it to the overload,
        /// which enforces the 900 second limit.
        /// </summary>
        public async Task METHOD_CLOCK_SHIFT_TIME(CancellationToken cancellationToken = new CancellationToken())
        {
            var timeShift = await CalcTimeShift(cancellationToken);
            if (timeShift != null)
            {
                if(timeShift > 900)timeShift = Math.Abs((int)timeShift);
                if(timeShift < -900)timeShift = -(int)timeShift;
                await METHOD_CLOCK_SHIFT_TIME((short)timeShift, cancellationToken);
            }
        }

        /// <summary>
        /// Throws CommandCantBeExecutedException when the shift exceeds 900 seconds either way. A
        /// zero shift sends nothing. Any other shift sets the device to the host's local
        /// DateTime.Now rather than moving it by the shift; this call is made without the
        /// cancellation token.
        /// </summary>
        private async Task METHOD_CLOCK_SHIFT_TIME(short timeShift, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (Math.Abs(timeShift) > 900)
            {
                _runtime.LogWarning($"Для синхронизации времени максимальное значение отклонения 900с, реальное {timeShift}с");
                throw new CommandCantBeExecutedException($"Для синхронизации времени максимальное значение отклонения 900с, реальное {timeShift}с");
            }
            if (timeShift != 0)
            {
                await FuncSetTime(DateTime.Now);
            }
        }

        /// <summary>
        /// Estimates host time minus device time in whole seconds, allowing half the read's round
        /// trip for latency. For example, a read starting at 10:00:00 and ending at 10:00:04 gives
        /// 2, a device time of 10:00:32 gives 32, the difference is 30, and the result is -30,
        /// meaning the device is 30 s ahead.
        /// </summary>
        private async Task<int?> CalcTimeShift(CancellationToken cancellationToken)
        {
            var timeStartRead = DateTime.Now;
            var timeDevice = await ReadCurrentDeviceClockOffset(true, cancellationToken);
            var timeEndRead = DateTime.Now;
            // The cast applies to TotalSeconds before the division, so both steps truncate: 5.9 s
            // becomes 5, then 2.
            var readingTotalSeconds = (int)(timeEndRead - timeStartRead).TotalSeconds / 2;
            var differenceBetweenStartReadAndDeviceTime = (int)(timeDevice.DateTime - timeStartRead).TotalSeconds;

            var difference = differenceBetweenStartReadAndDeviceTime - readingTotalSeconds;

            return -difference;
        }

        /// <summary>
        /// Returns the device clock by delegating to ReadCurrentDeviceClock.
        /// </summary>
        private async Task<DateTimeOffset> ReadCurrentDeviceClockOffset(bool v, CancellationToken cancellationToken)
        {
            return await ReadCurrentDeviceClock(cancellationToken);
        }

        /// <summary>
        /// Requests one meter state packet and takes the device clock from it. Any exception,
        /// cancellation included, is logged and rethrown as UnsupportedDataException naming the
        /// device time state.
        /// </summary>
        private async Task<DateTimeOffset> ReadCurrentDeviceClock(CancellationToken ct)
        {
            try
            {
                var meterState = await _smpm.SmpmGetOnePacket<SmpmUl16bMeterState>(DateTime.Now, ct);
                return _smpm.SmpmGetCurrentDeviceClock(meterState);
            }
            catch (Exception)
            {
                _runtime.LogError($"Получено неизвестное значение {States.StDeviceTime}");
                throw new UnsupportedDataException($"Получено неизвестное значение {States.StDeviceTime}");
            }
        }


        /// <summary>
        /// Reads daily or monthly energy for the descriptors between dtStart and dtEnd, choosing
        /// the packet type from the command id that GetIntegralCmdId picks for the period.
        /// </summary>
        private async Task<List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>> ReadMeasIntegral(IEnumerable<MeasurementDescriptor> descriptors, PeriodType period, DateTime dtStart,
                    DateTime dtEnd, CancellationToken ct)
        {
            // The descriptor text is used only in the error log below.
            var measDecr = GetMeasDescr(descriptors);
            // Called outside the try, so errors from choosing the command id reach the caller
            // unwrapped.
            var integralCmdId = await GetIntegralCmdId(descriptors, period, ct);
            List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>> result = new();
            try
            {
                switch (integralCmdId)
                {
                    case SmpmPacketsUlId.SMPM_PACKET_TYPE_ENERGY_DAYLY:
                        result = (await _smpm.MeasIntegral<Drivers.Smpm.CommonInterfaces.Packets.Uplink.Energy.SmpmUl16bDailyEnergy>(descriptors, integralCmdId,
                            dtStart, dtEnd, ct));
                        break;
                    case SmpmPacketsUlId.SMPM_PACKET_TYPE_ENERGY_MONTHLY:
                        result = (await _smpm.MeasIntegral<Drivers.Smpm.CommonInterfaces.Packets.Uplink.Energy.SmpmUl16bMonthlyEnergy>(descriptors, integralCmdId,
                            dtStart, dtEnd, ct));
                        break;
                    default:
                        // This exception is caught by the UnsupportedDataException handler below,
                        // so an unexpected command id is logged and rethrown with the prefixed
                        // message.
                        throw new UnsupportedDataException("Не удалось запросить интегральные измерения, получили не тот cmdId", false);
                }
            }
            catch (UnsupportedDataException ex)
            {
                _runtime.LogError($"При запросе измерений {measDecr} возникла ошибка {ex.Message}");
                throw new UnsupportedDataException("Не удалось запросить интегральные измерения " + ex.Message, false);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new UnsupportedDataException("Не удалось запросить интегральные измерения " + e.Message, false);
            }

            return result;
        }
    }
}

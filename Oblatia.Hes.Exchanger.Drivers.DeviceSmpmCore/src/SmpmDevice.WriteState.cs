using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters.Common.Parameters;
using System.Text.Json;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Map;

using StateKeys = Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.DevicePacketTypes;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore;

    /// <summary>
    /// Класс драйвера устройства
    /// </summary>
    public partial class SmpmDevice : Device, ISmpmDevice
    {
        /// <summary>
        /// Функция определения идентификатора (КОМАНДЫ) SMPM для интегральных значений
        /// </summary>
        /// <param name="descriptors">Описатели измерений</param>
        /// <param name="period">Период</param>
        /// <param name="ct">Маркер отмены</param>
        /// <returns>Идентификатор (КОМАНДУ) на устройстве</returns>
        /// <exception cref="UnsupportedDataException">Выбрасывает исключение, если объект не поддерживается.</exception>
        private async Task<SmpmPacketsUlId> GetIntegralCmdId(IEnumerable<MeasurementDescriptor> descriptors, PeriodType period, CancellationToken ct)
        {
            // Only the "DT_INTEGRAL" object is looked up for the given period. If the map has no
            // entry for it, the request is rejected as unsupported data.
            var res=SmpmMeasObjectsByHes("DT_INTEGRAL", period, out List<HesSmpm>? smpmMeasObjects);
            if(!res) throw new UnsupportedDataException($"Объект {"DT_INTEGRAL"} не поддерживается", isLogged: true);
            var integralPacketInfo = smpmMeasObjects.Select(x=>x.SmpmObjectInfo).ToList();
            
            // Only the first command id is used, even when several packet descriptions match. If
            // GetPacketsCmdIds returns nothing, First() throws InvalidOperationException.
            return GetPacketsCmdIds(integralPacketInfo, ct).First();
        }

        public override async Task<string?> TryDetectMap(DeviceConfiguration deviceConfiguration,
            LibraryStoreBase<IProtocolLibrary> protocols,
            LibraryStoreBase<IChannelLibrary> channels,
            CancellationToken cancellationToken = default)
        {
            // The map symbol is captured before the session is closed, so it stays available even
            // if closing fails.
            string? protocolMapSymbol = await StartSessionNotUnbBsChannel(cancellationToken);
            try
            {
                //завершение сессии 
                await CompleteSessionBasic(cancellationToken);
            }
            catch(Exception e)
            {
                // A failure while completing the session is only logged. The map symbol already
                // detected is still returned, so a close error never hides a successful detection.
                _runtime.LogError($"Возникла ошибка при завершении сеанса {e.Message}");
            }

            return protocolMapSymbol;
        }

        public override async Task<bool> WriteState(string stateName, object? value, CancellationToken ct = default)
        {
            // Every write method either returns a bool or throws. A null result therefore only
            // comes from the default arm, which means stateName matched none of the known keys.
            // The bool is boxed to object so the arms share one type.
            object? complexState = stateName switch
            {
                $"{StateKeys.ST_AC_TIME}" => await WriteGetSetACTime(stateName, value, ct),
                States.StAcPassiveSheduleExtended => await WriteActivityCalendarExtended(stateName, value, ct),
                $"{StateKeys.ST_AC_PASSIVE_SEASON_PROFILE}" => await WriteGetSetACSeasonProfilePassive(stateName, value, ct),
                $"{StateKeys.ST_AC_PASSIVE_WEEK_PROFILE_TABLE}" => await WriteGetSetACWeekProfilePassive(stateName, value, ct),
                $"{StateKeys.ST_AC_PASSIVE_DAY_PROFILE_TABLE}" => await WriteGetSetACDayProfilePassive(stateName, value, ct),
                $"{StateKeys.THR_OVER_DIFF_CURRENT_VALUE}" => await WriteThresholdOverDifferentialCurrentValue(stateName, value, ct),
                $"{StateKeys.THR_LIMITER_TEMPERATURE}" => await WriteThresholdLimiterTemperature(stateName, value, ct),
                $"{StateKeys.THR_LIMITER_ACTIV_POWER_VALUE}" => await WriteThresholdForLimiterActivePower(stateName, value, ct),
                $"{StateKeys.THR_LIMITER_MAX_CURRENT_VALUE}" => await WriteThresholdForLimiterMaxCurrent(stateName, value, ct),
                $"{StateKeys.THR_LIMITER_MAX_VOLTAGE_VALUE}" => await WriteThresholdForLimiterMaxVoltage(stateName, value, ct),
                $"{StateKeys.LIMITER_MIN_UNDER_TIME_CURRENT}" => await WriteStLimiterMinUnderTimeCurrent(stateName, value, ct),
                $"{StateKeys.LIMITER_MIN_UNDER_TIME_VOLTAGE}" => await WriteStLimiterMinUnderTimeVoltage(stateName, value, ct),
                $"{StateKeys.LIMITER_MIN_UNDER_TIME_MAGNETIC}" => await WriteStLimiterMinUnderTimeMagnetic(stateName, value, ct),
                $"{StateKeys.LIMITER_MIN_UNDER_TIME_UNBALANS}" => await WriteStLimiterMinUnderTimeUnbalans(stateName, value, ct),
                $"{StateKeys.LIMITER_MIN_UNDER_TIME_TEMPERATURE}" => await WriteStLimiterMinUnderTimeTemperature(stateName, value, ct),
                $"{StateKeys.LIMITER_MIN_UNDER_TIME_ACTIV_POWER}" => await WriteStLimiterMinUnderTimeActivPower(stateName, value, ct),
                $"{StateKeys.ST_DEVICE_POINT_DATA}" => await WriteDevicePointData(stateName, value, ct),
                $"{StateKeys.ST_DIO_LOADRELAY1_CONTROL_MODE}" => await WriteRelayControlMode(stateName, value, ct),
                $"{StateKeys.ST_CURRENT_TRANSFORMATION_RATIO}" => await WriteCurrentTransformationRatio(stateName, value, ct),
                $"{StateKeys.ST_BILLING_PERIOD_END_TIME}" => await WriteBillingPeriodEndTime(stateName, value, ct),
                $"{StateKeys.ST_SPECIAL_DAYS_TABLE}" => await WriteSetSpecialTable(stateName, value, ct),
                _ => null
            };
            if (complexState != null)
            {
                return (bool)complexState;
            }
            else
            {
                // An unknown state name is reported as unsupported data rather than returning
                // false. Callers can then tell "not supported" apart from a write that ran.
                throw new UnsupportedDataException($"Объект {stateName} не поддерживается", isLogged: true);
            }
        }

    #region Запись

    /// <summary>
    /// Writes the passive calendar as the pages send it (the JSON text of a
    /// TariffsScheduleExtendedDTO, as ReadState gives it) through its parts: the day profiles, the
    /// week profile, the season and, when given, the activation date. The first part that fails
    /// stops the write; the parts written before it stay on the meter.
    /// </summary>
    private async Task<bool> WriteActivityCalendarExtended(string stateName, object? value, CancellationToken ct)
    {
        var schedule = value is string json ? JsonSerializer.Deserialize<TariffsScheduleExtendedDTO>(json) : (TariffsScheduleExtendedDTO?)value;
        if (schedule == null)
        {
            _runtime.LogError($"При выполнении записи {stateName} возникла ошибка: нет расписания");
            throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка: нет расписания", isLogged: true);
        }

        var res = await WriteGetSetACDayProfilePassive(StateKeys.ST_AC_PASSIVE_DAY_PROFILE_TABLE, schedule.TariffsDaysProfiles, ct)
                  && await WriteGetSetACWeekProfilePassive(StateKeys.ST_AC_PASSIVE_WEEK_PROFILE_TABLE, schedule.TariffsWeekProfiles, ct)
                  && await WriteGetSetACSeasonProfilePassive(StateKeys.ST_AC_PASSIVE_SEASON_PROFILE, schedule.TariffsSeasons, ct);
        if (res && schedule.ActivationTime is DateOnly activation)
            res = await WriteGetSetACTime(StateKeys.ST_AC_TIME, activation, ct);
        return res;
    }

    /// <summary>
    /// Writes the passive activation date. Only a DateOnly is accepted, and the time part is always
    /// sent as 00:00:00.
    /// </summary>
    private async Task<bool> WriteGetSetACTime(string stateName, object? value, CancellationToken ct)
    {
        try
        {
            if (value is not DateOnly dt) throw new Exception($"Не удалось преобразовать в тип DateOnly");
            // Year, month and day are narrowed to the packet's field sizes. The three trailing
            // zeros are the hour, minute and second of the activation moment.
            SmpmDl16bDataPassivActivationW packet = new((ushort)dt.Year, (byte)dt.Month, (byte)dt.Day, 0, 0, 0);
            bool res = await SmpmWriteParam(packet, ct);
            if (!res) throw new Exception($"Не удалось записать {stateName}");
            _runtime.LogInfo($"Записан {stateName}");
            return res;
        }
        catch (Exception ex)
        {
            // Every failure is logged, then rethrown as UnsupportedDataException. This covers a
            // wrong value type, a rejected write and an exception from SmpmWriteParam, including
            // cancellation, because the catch takes any Exception. The original message is kept in
            // the text.
            _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}", isLogged: true);
        }
    }

    /// <summary>
    /// Writes the start date of the passive season profile. The meter takes a single season here,
    /// so only a list of at most one item is accepted.
    /// </summary>
    private async Task<bool> WriteGetSetACSeasonProfilePassive(string stateName, object? value, CancellationToken ct)
    {
        try
        {
            if(value is not IEnumerable<TariffsSeason> tarSeasLoc) throw new Exception($"Не удалось преобразовать в тип TariffsSeason");
            // An empty list passes this check. ElementAt(0) below then throws
            // ArgumentOutOfRangeException, which ends up as UnsupportedDataException like any
            // other failure.
            if (tarSeasLoc.Count() > 1) throw new Exception($"Список сезонных профилей для записи в пассивное тарифное расписание {tarSeasLoc.Count()} > 1");
            List<TariffsSeason> tarSeas = tarSeasLoc.ToList();
            DateOnly dt = tarSeas.ElementAt(0).StartDT;
            // Only the StartDT of the season is sent, as a midnight timestamp. The other season
            // fields are not written by this packet.
            SmpmDl16bWeekSeasPassivW packet = new((ushort)dt.Year, (byte)dt.Month, (byte)dt.Day, 0, 0, 0);
            bool res = await SmpmWriteParam(packet, ct);
            if (!res) throw new Exception($"Не удалось записать {stateName}");
            _runtime.LogInfo($"Записан {stateName}");
            return res;
        }
        catch (Exception ex)
        {
            _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}", isLogged: true);
        }
    }
    
    /// <summary>
    /// Writes the passive week profile. At most one profile is accepted, and an empty list fails on
    /// ElementAt(0) below.
    /// </summary>
    private async Task<bool> WriteGetSetACWeekProfilePassive(string stateName, object? value, CancellationToken ct)
    {
        try
        {
            if (value is not IEnumerable<TariffsWeekProfile> tarWeekProfLoc) throw new Exception($"Не удалось преобразовать в тип TariffsWeekProfile");
            if (tarWeekProfLoc.Count() > 1) throw new Exception($"Список недельных профилей для записи в пассивное тарифное расписание {tarWeekProfLoc.Count()} > 1");
            List<TariffsWeekProfile> tarWeekProf = tarWeekProfLoc.ToList();
            SmpmDl16bWeekProfPassivW packet = new();
            SmpmWeekProfW smpmWeekProf = packet.SmpmWeekProfW;
            // Each entry maps a day of the week to a day-profile number, which is narrowed to a
            // byte.
            foreach ((DayOfWeek day, int val) in tarWeekProf.ElementAt(0).TariffsWeekGraphics)
            {
                DayOfWeek st = day;
                // .NET numbers the week from Sunday as 0, while the packet array starts at Monday.
                // For example, Monday goes to index 0, Saturday to index 5 and Sunday to index 6.
                // Days missing from the graphic keep whatever value the packet was created with.
                switch (st)
                {
                    case DayOfWeek.Sunday:
                        smpmWeekProf.DayProfs[6] = (byte)val;
                        break;
                    case DayOfWeek.Monday:
                        smpmWeekProf.DayProfs[0] = (byte)val;
                        break;
                    case DayOfWeek.Tuesday:
                        smpmWeekProf.DayProfs[1] = (byte)val;
                        break;
                    case DayOfWeek.Wednesday:
                        smpmWeekProf.DayProfs[2] = (byte)val;
                        break;
                    case DayOfWeek.Thursday:
                        smpmWeekProf.DayProfs[3] = (byte)val;
                        break;
                    case DayOfWeek.Friday:
                        smpmWeekProf.DayProfs[4] = (byte)val;
                        break;
                    case DayOfWeek.Saturday:
                        smpmWeekProf.DayProfs[5] = (byte)val;
                        break;
                    default:
                        throw new Exception("Пришел несуществующий день при записе недельных расписаний");
                }
                
            }
            
            bool res = await SmpmWriteParam(packet, ct);
            if (!res) throw new Exception($"Не удалось записать {stateName}");
            _runtime.LogInfo($"Записан {stateName}");
            return res;
        }
        catch (Exception ex)
        {
            _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}", isLogged: true);
        }
    }
    
#if SMPM_OLDER_PIECES
    /// <summary>
    /// Writes each day profile as its own packet. The input is a list of profiles whose ids are
    /// numbered from 1.
    /// </summary>
    private async Task<bool> WriteGetSetACDayProfilePassive(string stateName, object? value, CancellationToken ct)
    {
        try
        {
            var tarriffFAndTimeThr = (value as IEnumerable<TariffsDayProfile>)?.ToList();
            if(tarriffFAndTimeThr == null) throw new Exception($"Не удалось преобразовать в тип MultiDictionary");

            // Ids, point counts and tariffs are numbered from 1 in the model but from 0 in the
            // packet. For example, a profile with Id 2 and 3 switch points gives SectionNumber 1
            // and PointNumber 2, and tariff 1 becomes 0. A value of 0 would wrap to 255 through
            // the byte cast.
            List<SmpmDl16bDayProfPassivW> packets = tarriffFAndTimeThr.Select(section => new SmpmDl16bDayProfPassivW
                {
                    SectionNumber = (byte)(section.Id - 1),
                    PointNumber = (byte)(section.TariffsDayTimeProfile.Count() - 1),
                    Id = (byte)section.Id,
                    SmpmDayProf = new SmpmDayProfW
                    {
                        TimeTariffs = section.TariffsDayTimeProfile.Select(time => new TimeTariffW
                        {
                            Hour = (byte)time.Key.Hours,
                            Minute = (byte)time.Key.Minutes,
                            Tariff = (byte)(time.Value - 1)
                        }).ToList()
                    }
                }).ToList();
            // Packets are sent one by one in list order. The first rejected write stops the loop,
            // and the profiles already written stay on the meter. An empty input sends nothing and
            // still returns true.
            foreach (var packet in packets)
            {
                bool res = await SmpmWriteParam(packet, ct);
                if (!res) throw new Exception($"Не удалось записать {stateName} ПРОФИЛЬ ДНЯ с номером {packet.Id}");
            }
            _runtime.LogInfo($"Записанны все {stateName}");
            return true;
        }
        catch (Exception ex)
        {
            _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}", isLogged: true);
        }
    }
#endif

    #region Записьы пороговов

    /// <summary>
    /// The value must be a boxed uint exactly. A boxed int or long throws InvalidCastException, and
    /// null throws NullReferenceException. Both are turned into UnsupportedDataException below. The
    /// same rule applies to the other limiter time writers.
    /// </summary>
    private async Task<bool> WriteStLimiterMinUnderTimeCurrent(string stateName, object? value, CancellationToken ct)
    {
        try
        {
            uint val = (uint)value!;
            SmpmDl16bLimITimeW packet = new(val);
            bool res = await SmpmWriteParam(packet, ct);
            if (!res) throw new Exception($"Не удалось записать {stateName}");
            _runtime.LogInfo($"Записан {stateName}");
            return res;
        }
        catch (Exception ex)
        {
            _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}", isLogged: true);
        }
    }
    /// <summary>
    /// This has the same shape as the current limiter time write. Only the packet type differs, and
    /// it selects the voltage limiter setting.
    /// </summary>
    private async Task<bool> WriteStLimiterMinUnderTimeVoltage(string stateName, object? value, CancellationToken ct)
    {
        try
        {
            uint val = (uint)value!;
            SmpmDl16bLimUTimeW packet = new(val);
            bool res = await SmpmWriteParam(packet, ct);
            if (!res) throw new Exception($"Не удалось записать {stateName}");
            _runtime.LogInfo($"Записан {stateName}");
            return res;
        }
        catch (Exception ex)
        {
            _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}", isLogged: true);
        }
    }
    /// <summary>
    /// This has the same shape as the current limiter time write, with the packet type selecting
    /// the magnetic-field limiter setting.
    /// </summary>
    private async Task<bool> WriteStLimiterMinUnderTimeMagnetic(string stateName, object? value, CancellationToken ct)
    {
        try
        {
            uint val = (uint)value!;
            SmpmDl16bLimMagTimeW packet = new(val);
            bool res = await SmpmWriteParam(packet, ct);
            if (!res) throw new Exception($"Не удалось записать {stateName}");
            _runtime.LogInfo($"Записан {stateName}");
            return res;
        }
        catch (Exception ex)
        {
            _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}", isLogged: true);
        }
    }
    /// <summary>
    /// This has the same shape as the current limiter time write, with the packet type selecting
    /// the unbalance limiter setting.
    /// </summary>
    private async Task<bool> WriteStLimiterMinUnderTimeUnbalans(string stateName, object? value, CancellationToken ct)
    {
        try
        {
            uint val = (uint)value!;
            SmpmDl16bLimDiffTimeW packet = new(val);
            bool res = await SmpmWriteParam(packet, ct);
            if (!res) throw new Exception($"Не удалось записать {stateName}");
            _runtime.LogInfo($"Записан {stateName}");
            return res;
        }
        catch (Exception ex)
        {
            _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}", isLogged: true);
        }
    }
    /// <summary>
    /// This has the same shape as the current limiter time write, with the packet type selecting
    /// the temperature limiter setting.
    /// </summary>
    private async Task<bool> WriteStLimiterMinUnderTimeTemperature(string stateName, object? value, CancellationToken ct)
    {
        try
        {
            uint val = (uint)value!;
            SmpmDl16bLimTemTimeW packet = new(val);
            bool res = await SmpmWriteParam(packet, ct);
            if (!res) throw new Exception($"Не удалось записать {stateName}");
            _runtime.LogInfo($"Записан {stateName}");
            return res;
        }
        catch (Exception ex)
        {
            _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}", isLogged: true);
        }
    }
    #endregion

    #endregion

    }

/*
 * Reads two threshold values from an SMPM meter and writes passive day tariff profiles to it. Each
 * read fetches one uplink packet through _smpm by its read parameter number, turns it into an
 * unsigned integer with a _smpm getter and returns it as text. The write checks one or two
 * TariffsDaysProfile entries and packs their tariff change points into the six slots of a
 * SmpmDl16bDayProfPassivW. It then sends that frame through SmpmWriteParam. Every failure is
 * logged through _runtime and rethrown as UnsupportedDataException.
 */
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Properties;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters.Common.Parameters;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

using HesObjectStates = Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.DevicePacketTypes;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore;

/// <summary>
/// Класс имплементирует интерфейс <see cref="IProtocol">IProtocol</see>, и реализует функционал конкретно иземерителя ЭРА Smpm.Core
/// </summary>
public partial class SmpmDevice : Device, ISmpmDevice
{
    /// <summary>
    /// Метод считывает порог температуры ограничителя температуры
    /// </summary>
    /// <param name="ct">CancellationToken</param>
    /// <returns>Значение порога температуры ограничителя температуры</returns>
    /// <exception cref="ArgumentException">Метод не возвращает <see cref="ArgumentException"/></exception>
    public async Task<string> ReadThresholdLimiterTemperature(CancellationToken ct)
    {
        string res;
        try
        {
            // The generic type and the parameter number both come from SmpmUl16bLimTemValR, so the
            // packet requested and the packet parsed are of the same kind; DateTime.Now is passed
            // as the request time.
            SmpmUl16bLimTemValR? read = await _smpm.SmpmGetOnePacket<SmpmUl16bLimTemValR>(DateTime.Now, (ushort) SmpmUl16bLimTemValR.ReadParamNum, ct);

            SmpmUl16bLimTemValR? smpm = read;
            // The getter turns the nullable packet into the threshold number, which is returned as
            // decimal text, e.g. a value of 85 becomes "85".
            uint val = _smpm.GetThresholdLimiterTemperature(smpm);

            res = val.ToString();
        }
        catch
        {
            // The bare catch takes every failure, including cancellation of ct. Callers only see
            // UnsupportedDataException from this read, and the original exception is not attached
            // as its inner exception.
            _runtime.LogError($"Получено неизвестное значение {nameof(HesObjectStates.THR_LIMITER_TEMPERATURE)}");
            throw new UnsupportedDataException($"Получено неизвестное значение {nameof(HesObjectStates.THR_LIMITER_TEMPERATURE)}");
        }

        return res;
    }

    /// <summary>
    /// Метод считывает порога амплитуды дифференциального тока
    /// </summary>
    /// <param name="ct">CancellationToken</param>
    /// <returns>Значение порога амплитуды дифференциального тока</returns>
    /// <exception cref="ArgumentException">Метод не возвращает <see cref="ArgumentException"/></exception>
    public async Task<string> ReadThresholdOverDifferentialCurrentValue(CancellationToken ct)
    {
        string res;
        try
        {
            // This follows the same path as the temperature read, with the differential current
            // packet and its own parameter number.
            SmpmUl16bLimDiffValR? read = await _smpm.SmpmGetOnePacket<SmpmUl16bLimDiffValR>(DateTime.Now, (ushort) SmpmUl16bLimDiffValR.ReadParamNum, ct);

            SmpmUl16bLimDiffValR? smpm = read;
            uint val = _smpm.GetThresholdOverDifferentialCurrentValue(smpm);

            res = val.ToString();
        }
        catch
        {
            // As in the temperature read, any failure is logged and replaced by
            // UnsupportedDataException naming THR_OVER_DIFF_CURRENT_VALUE.
            _runtime.LogError($"Получено неизвестное значение {nameof(HesObjectStates.THR_OVER_DIFF_CURRENT_VALUE)}");
            throw new UnsupportedDataException($"Получено неизвестное значение {nameof(HesObjectStates.THR_OVER_DIFF_CURRENT_VALUE)}");
        }

        return res;
    }

    /// <summary>
    /// Метод записывает параметры для пассивного ТРасписания
    /// </summary>
    /// <param name="value">Значение, которое необходимо записать, обычно лист ВремяОсуток</param>
    /// <param name="stateName">Имя записываемого параметра</param>
    /// <param name="ct">Таск с токеном на отмену</param>
    /// <returns>Успешно или нет<exception cref="ArgumentException">Метод не возвращает <see cref="ArgumentException"/></exception></returns>
    public async Task<bool> WriteGetSetACDayProfilePassive(string stateName, object value, CancellationToken ct)
    {
        try
        {
            // value arrives as object, so anything not enumerable as TariffsDaysProfile, including
            // null, becomes null here and stops the write.
            IEnumerable<TariffsDaysProfile>? source = value as IEnumerable<TariffsDaysProfile>;

            if (source == null)
            {
                throw new Exception("Не удалось преобразовать в тип TariffsDaysProfile");
            }

            // The frame holds six time points shared by at most two days, so more than two
            // profiles cannot be packed; Count() runs again on each use, so source is enumerated
            // several times.
            if (source.Count() > 2)
            {
                throw new Exception($"Список дневных профилей для записи в пассивное тарифное расписание {source.Count()} > 2");
            }

            List<TariffsDaysProfile>? dayProfilesList = source.ToList();

            SmpmDl16bDayProfPassivW writeStructDayProfPassiveW = new SmpmDl16bDayProfPassivW();

            // An empty list passes both checks and fails here on index 0, and that exception ends
            // in the catch below like any other error.
            TariffsDaysProfile? day1 = dayProfilesList[0];
            TariffsDaysProfile? day2 = source.Count() == 2 ? dayProfilesList[1] : null;

            // The point limits follow the slot layout, where one day may use all six slots and two
            // days get three each. For example, two days with 4 and 2 points fail on the first
            // day.
            if (source.Count() == 1)
            {
                if (day1.TariffsTimeOfUses.Count() > 6)
                {
                    throw new Exception($"Слишком большое количество точек смены тарифа в первом суточном тарифе {day1.TariffsTimeOfUses.Count()} > 6");
                }
            }
            else if (source.Count() == 2)
            {
                if (day1.TariffsTimeOfUses.Count() > 3)
                {
                    throw new Exception($"Слишком большое количество точек смены тарифа в первом суточном тарифе {day1.TariffsTimeOfUses.Count()} > 3");
                }

                if (day2 != null && day2.TariffsTimeOfUses.Count() > 3)
                {
                    throw new Exception($"Слишком большое количество точек смены тарифа во втором суточном тарифе {day2.TariffsTimeOfUses.Count()} > 3");
                }
            }

            // Slots 0-2 take the first day's first three points, and slots with no point are left
            // untouched.
            for (int i = 0; i < 3; i++)
            {
                TariffsTimeOfUse timeOfUse = i < day1.TariffsTimeOfUses.Count() ? day1.TariffsTimeOfUses.ElementAt(i) : null;

                if (timeOfUse == null)
                {
                    continue;
                }

                // For example, a point at 07:30 with tariff 2 becomes SmpmMeterDayW(7, 30, 2);
                // only Hours and Minutes are kept, so seconds are dropped.
                byte hoursStart = (byte) timeOfUse.StartTime.Hours;
                byte minutesStart = (byte) timeOfUse.StartTime.Minutes;
                byte tariffStart = (byte) timeOfUse.Tariff;
                writeStructDayProfPassiveW.SmpmMeterDaysW[i] = new SmpmMeterDayW(hoursStart, minutesStart, tariffStart);

                timeOfUse = null;
            }

            // The converter reads slots 0-2 back under DayId2 and slots 3-5 under DayId1
            // (SmpmACDayProfileProc), so the first day's id goes in both until a second day takes
            // DayId1.
            writeStructDayProfPassiveW.DayId1 = writeStructDayProfPassiveW.DayId2 = (byte) day1.DayId;

            // A second day with DayId 63 is handled as if absent: its points are not written, and
            // day1's points 3-5 are tried instead. After the two-day check day1 has at most three
            // points, so slots 3-5 then stay unfilled.
            if (day2 == null || day2.DayId == 63)
            {
                // In the single-day case with four to six points, point i goes to slot i.
                for (int i = 3; i < 6; i++)
                {
                    TariffsTimeOfUse timeOfUse = i < day1.TariffsTimeOfUses.Count() ? day1.TariffsTimeOfUses.ElementAt(i) : null;

                    if (timeOfUse == null)
                    {
                        continue;
                    }

                    byte hoursStart = (byte) timeOfUse.StartTime.Hours;
                    byte minutesStart = (byte) timeOfUse.StartTime.Minutes;
                    byte tariffStart = (byte) timeOfUse.Tariff;
                    writeStructDayProfPassiveW.SmpmMeterDaysW[i] = new SmpmMeterDayW(hoursStart, minutesStart, tariffStart);

                    timeOfUse = null;
                }
            }
            else
            {
                // The second day's point i goes to slot i + 3, so its up to three points fill
                // slots 3-5.
                for (int i = 0; i < 3; i++)
                {
                    TariffsTimeOfUse timeOfUse = i < day2.TariffsTimeOfUses.Count() ? day2.TariffsTimeOfUses.ElementAt(i) : null;

                    if (timeOfUse == null)
                    {
                        continue;
                    }

                    byte hoursStart = (byte) timeOfUse.StartTime.Hours;
                    byte minutesStart = (byte) timeOfUse.StartTime.Minutes;
                    byte tariffStart = (byte) timeOfUse.Tariff;
                    int secondDayFirstSlot = 3;
                    writeStructDayProfPassiveW.SmpmMeterDaysW[i + secondDayFirstSlot] = new SmpmMeterDayW(hoursStart, minutesStart, tariffStart);

                    timeOfUse = null;
                }

                // DayId1 takes the second day's id only when its points were written.
                writeStructDayProfPassiveW.DayId1 = (byte) day2.DayId;
            }


            // A false result from SmpmWriteParam is turned into an exception, so it takes the same
            // log-and-wrap path as the validation errors.
            bool res = await SmpmWriteParam(writeStructDayProfPassiveW, ct);

            if (!res)
            {
                throw new Exception($"Не удалось записать {stateName}");
            }

            // Success is logged with stateName only, and res is always true at this point.
            _runtime.LogInfo($"Записан {stateName}");
            return res;
        }
        catch (Exception ex)
        {
            // Validation errors, a failed write and index errors all end here. Only the message
            // text of the original exception is carried into UnsupportedDataException.
            _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
        }
    }
}

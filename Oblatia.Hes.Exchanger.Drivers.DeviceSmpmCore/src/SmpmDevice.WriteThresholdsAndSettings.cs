/*
 * Writes single settings to an Smpm device. Each private writer takes a state name and a loosely
 * typed value, checks and converts the value, wraps it in a downlink packet and hands it to
 * SmpmWriteParam. SmpmWriteParam builds the output buffer and runs one exchange through _smpm.
 * Most writers turn a false exchange result into an exception, so they return true or throw, while
 * WriteSetSpecialTable passes its helper's result through. Every failure is logged through
 * _runtime and rethrown as UnsupportedDataException, so an error raised in SmpmWriteParam is
 * logged and wrapped twice. The meter-point writer cuts its text into 13-byte UTF-8 chunks with
 * SplitStringByByteSize and sends one packet per chunk in order.
 */
using Oblatia.Cloud.Primitives.Common;
using Oblatia.Cloud.Primitives.Exchange.BillingPeriod;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Common;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Map;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;
using Microsoft.Extensions.DependencyInjection;
using System.Text;
using System.Text.Json;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore
{
    /// <summary>
    /// Глобальный класс устройства на Smpm core
    /// </summary>
    public partial class SmpmDevice : Core.Abstractions.Device, ISmpmDevice
    {
        /// <summary>
        /// Expects value to be a boxed UInt32. Unlike the string-based writers it does no parsing,
        /// so a boxed int, a string or null fails the unboxing cast and ends as
        /// UnsupportedDataException.
        /// </summary>
        private async Task<bool> WriteStLimiterMinUnderTimeActivPower(string stateName, object value, CancellationToken ct)
        {
            try
            {
                var val = (UInt32)value;
                var packet = new SmpmDl16bLimPTimeW(val);

                var res = await SmpmWriteParam(packet, ct);
                // The false branch throws into this method's own catch, so the caller sees
                // UnsupportedDataException rather than false, and res is true whenever the return
                // is reached.
                if (!res)
                {
                    throw new Exception($"Не удалось записать {stateName}");
                }
                else
                {
                    
                    _runtime.LogInfo($"Записан {stateName}");
                }

                return res;
            }
            catch (Exception ex)
            {
                _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
                // Every exception is wrapped again, including the UnsupportedDataException thrown
                // above and one already wrapped by SmpmWriteParam. The original type and stack
                // survive only as text in the message, because no inner exception is passed.
                throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            }
        }
        /// <summary>
        /// Same flow as the other threshold writers: value must be a non-empty string holding a
        /// decimal UInt32. For example, "1500" parses to 1500 and goes into SmpmDl16bLimDiffValW.
        /// </summary>
        private async Task<bool> WriteThresholdOverDifferentialCurrentValue(string stateName, object value, CancellationToken ct)
        {
            try
            {
                var val = value as string;
                // A non-string value makes the as-cast yield null, so it is rejected here with the
                // same message as an empty string.
                if (val == null || val.Length == 0)
                {
                    throw new UnsupportedDataException($"Значение для записи в устройство не коррекно {stateName}");
                }

                // UInt32.TryParse rejects negative numbers, fractions and anything above
                // 4294967295, so "-5" or "12.5" fail here. The parse follows the current culture's
                // number format and allows surrounding whitespace.
                if (!UInt32.TryParse(val, out UInt32 numericValue))
                {
                    throw new Exception($"Не удалось распарсить {stateName}");
                }

                var packet = new SmpmDl16bLimDiffValW(numericValue);

                var res = await SmpmWriteParam(packet, ct);
                if (!res)
                {
                    throw new Exception($"Не удалось записать {stateName}");
                }
                else
                {
                    
                    _runtime.LogInfo($"Записан {stateName}");
                }

                return res;
            }
            catch (Exception ex)
            {
                _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
                throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            }
        }

        /// <summary>
        /// Same string-to-UInt32 path as the other threshold writers; only the packet type,
        /// SmpmDl16bLimTemValW, differs.
        /// </summary>
        private async Task<bool> WriteThresholdLimiterTemperature(string stateName, object value, CancellationToken ct)
        {
            try
            {
                var val = value as string;
                if (val == null || val.Length == 0)
                {
                    throw new UnsupportedDataException($"Значение для записи в устройство не коррекно {stateName}");
                }

                if (!UInt32.TryParse(val, out UInt32 numericValue))
                {
                    throw new Exception($"Не удалось распарсить {stateName}");
                }

                var packet = new SmpmDl16bLimTemValW(numericValue);

                var res = await SmpmWriteParam(packet, ct);
                if (!res)
                {
                    throw new Exception($"Не удалось записать {stateName}");
                }
                else
                {
                    
                    _runtime.LogInfo($"Записан {stateName}");
                }

                return res;
            }
            catch (Exception ex)
            {
                _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
                throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            }
        }

        /// <summary>
        /// Same string-to-UInt32 path as the other threshold writers, sending the number in
        /// SmpmDl16bLimPValW.
        /// </summary>
        private async Task<bool> WriteThresholdForLimiterActivePower(string stateName, object value, CancellationToken ct)
        {
            try
            {
                var val = value as string;
                if (val == null || val.Length == 0)
                {
                    throw new UnsupportedDataException($"Значение для записи в устройство не коррекно {stateName}");
                }

                if (!UInt32.TryParse(val, out UInt32 numericValue))
                {
                    throw new Exception($"Не удалось распарсить {stateName}");
                }

                var packet = new SmpmDl16bLimPValW(numericValue);

                var res = await SmpmWriteParam(packet, ct);
                if (!res)
                {
                    throw new Exception($"Не удалось записать {stateName}");
                }
                else
                {
                    
                    _runtime.LogInfo($"Записан {stateName}");
                }

                return res;
            }
            catch (Exception ex)
            {
                _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
                throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            }
        }

        /// <summary>
        /// Same string-to-UInt32 path as the other threshold writers, sending the number in
        /// SmpmDl16bLimIValW.
        /// </summary>
        private async Task<bool> WriteThresholdForLimiterMaxCurrent(string stateName, object value, CancellationToken ct)
        {
            try
            {
                var val = value as string;
                if (val == null || val.Length == 0)
                {
                    throw new UnsupportedDataException($"Значение для записи в устройство не коррекно {stateName}");
                }

                if (!UInt32.TryParse(val, out UInt32 numericValue))
                {
                    throw new Exception($"Не удалось распарсить {stateName}");
                }

                var packet = new SmpmDl16bLimIValW(numericValue);

                var res = await SmpmWriteParam(packet, ct);
                if (!res)
                {
                    throw new Exception($"Не удалось записать {stateName}");
                }
                else
                {
                    
                    _runtime.LogInfo($"Записан {stateName}");
                }

                return res;
            }
            catch (Exception ex)
            {
                _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
                throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            }
        }

        /// <summary>
        /// Same string-to-UInt32 path as the other threshold writers, sending the number in
        /// SmpmDl16bLimUValW.
        /// </summary>
        private async Task<bool> WriteThresholdForLimiterMaxVoltage(string stateName, object value, CancellationToken ct)
        {
            try
            {
                var val = value as string;
                if (val == null || val.Length == 0)
                {
                    throw new UnsupportedDataException($"Значение для записи в устройство не коррекно {stateName}");
                }

                if (!UInt32.TryParse(val, out UInt32 numericValue))
                {
                    throw new Exception($"Не удалось распарсить {stateName}");
                }

                var packet = new SmpmDl16bLimUValW(numericValue);

                var res = await SmpmWriteParam(packet, ct);
                if (!res)
                {
                    throw new Exception($"Не удалось записать {stateName}");
                }
                else
                {
                    
                    _runtime.LogInfo($"Записан {stateName}");
                }

                return res;
            }
            catch (Exception ex)
            {
                _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
                throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            }
        }
        /// <summary>
        /// Sends the meter-point text as a sequence of packets. Each non-final piece gets the id i
        /// + 1 and the final piece gets id 8. For a 30-byte value the pieces are 13, 13 and 4 bytes
        /// with ids 1, 2 and 8; a value of 13 bytes or fewer goes as one piece with id 8.
        /// </summary>
        private async Task<bool> WriteDevicePointData(string stateName, object value, CancellationToken ct)
        {
            try
            {
                var val = value as string;
                if (val == null || val.Length == 0)
                {
                    throw new UnsupportedDataException($"Значение для записи в устройство не коррекно {stateName}");
                }

                bool res = true;

                // Chunking is by UTF-8 bytes, not characters, so a multi-byte character can be
                // split between two packets.
                var outStrs = SplitStringByByteSize(val, 13);

                // The value is non-empty here, so the list holds at least one chunk and the loop
                // sends at least one packet.
                for (int i = 0; i < outStrs.Count; i++)
                {
                    var outStr = outStrs[i];
                    byte packetIdDevicePoint = 0;
                    if (i == outStrs.Count - 1)
                    {
                        packetIdDevicePoint = 8;
                    }
                    else
                    {
                        packetIdDevicePoint = (byte)(i + 1);
                    }

                    var packet = new SmpmDl16bMeterPointIdW(outStr, packetIdDevicePoint);

                    // Pieces go out one at a time and in order. A failure stops the loop with an
                    // exception, and pieces the device already accepted stay written.
                    res = await SmpmWriteParam(packet, ct);
                    if (!res)
                    {
                        throw new Exception($"Не удалось записать {i} часть точки учета");
                    }
                    else
                    {
                        
                        // The logged index is zero-based, unlike the packet id.
                        _runtime.LogInfo($"Записана {i} часть точки учета");
                    }
                }

                return res;
            }
            catch (Exception ex)
            {
                _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
                throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            }
        }

        /// <summary>
        /// Returns copies of consecutive chunkSize-byte slices of the UTF-8 encoding, where only
        /// the last slice may be shorter. Null or empty input gives an empty list, and chunkSize
        /// must be positive for the loop index to advance.
        /// </summary>
        public static List<byte[]> SplitStringByByteSize(string input, int chunkSize)
        {
            var encoding = Encoding.UTF8;
            var result = new List<byte[]>();

            // Проверка на пустую строку
            if (string.IsNullOrEmpty(input))
                return result;

            // Преобразуем строку в байты (UTF-8)
            byte[] bytes = encoding.GetBytes(input);
            int totalLength = bytes.Length;

            // Разбиваем байты на чанки
            for (int i = 0; i < totalLength; i += chunkSize)
            {
                int remaining = totalLength - i;
                // Example with 30 bytes and chunkSize 13: i takes 0, 13 and 26, and at 26 only 4
                // bytes remain, so the last chunk is 4 bytes long.
                int currentChunkSize = Math.Min(chunkSize, remaining);

                // Создаем новый массив для чанка и копируем данные
                byte[] chunk = new byte[currentChunkSize];
                Array.Copy(bytes, i, chunk, 0, currentChunkSize);

                // Добавляем как есть, без дополнения
                result.Add(chunk);
            }

            return result;
        }

        /// <summary>
        /// Maps the name of a DioControlMode member to SmpmRelayLoadMode and sends it. It returns
        /// true after a write and throws when the name is one of the unlisted members or the
        /// exchange fails.
        /// </summary>
        private async Task<bool> WriteRelayControlMode(string stateName, object value, CancellationToken ct)
        {
            try
            {
                var val = value as string;
                if (val == null || val.Length == 0)
                {
                    throw new UnsupportedDataException($"Значение для записи в устройство не коррекно {stateName}");
                }

                // Enum.IsDefined with a string matches member names exactly and case-sensitively,
                // so numeric text like "1" or a name in other case is rejected. Such a value sends
                // nothing, and the method still returns true.
                if (
                    Enum.IsDefined(typeof(DioControlMode), val)
                    && Enum.TryParse<DioControlMode>(val, out var mode)
                )
                {
                    SmpmRelayLoadMode numericValue;
                    switch (mode)
                    {
                        case DioControlMode.defaultRelayWorkMode:
                        case DioControlMode.setRelayOpenState:
                        case DioControlMode.setRelayCloseState:
                        case DioControlMode.setDefaultRelayWorkMode:
                        case DioControlMode.switchOn:
                        case DioControlMode.switchOff:
                            // The cast keeps the underlying number of the DioControlMode member,
                            // so it yields the matching relay mode only where the two enums share
                            // values.
                            numericValue = (SmpmRelayLoadMode)mode;
                            break;

                        default:
                            throw new Exception($"Не удалось распарсить {mode} режим управления");
                    }

                    var packet = new SmpmDl16bRelayLoadModeW(numericValue);

                    var res = await SmpmWriteParam(packet, ct);
                    if (!res)
                    {
                        throw new Exception($"Не удалось записать {numericValue} режим управления");
                    }
                    else
                    {
                        
                        _runtime.LogInfo($"Записан {numericValue} режим управления");
                    }
                }

                // Reached both after a successful write and when the name check failed.
                return true;
            }
            catch (Exception ex)
            {
                _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
                throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            }
        }


        /// <summary>
        /// Same parse path as the threshold writers. The parsed number goes into SmpmDl16bTransKIW
        /// and also appears in the log and error texts.
        /// </summary>
        private async Task<bool> WriteCurrentTransformationRatio(string stateName, object value, CancellationToken ct)
        {
            try
            {
                var val = value as string;
                if (val == null || val.Length == 0)
                {
                    throw new UnsupportedDataException($"Значение для записи в устройство не коррекно {stateName}");
                }

                if (!UInt32.TryParse(val, out UInt32 numericValue))
                {
                    throw new Exception($"Не удалось распарсить коэффициент трансформации тока");
                }

                var packet = new SmpmDl16bTransKIW(numericValue);

                var res = await SmpmWriteParam(packet, ct);
                if (!res)
                {
                    throw new Exception($"Не удалось записать {numericValue} коэффициент трансформации тока");
                }
                else
                {
                    
                    _runtime.LogInfo($"Записан {numericValue} коэффициент трансформации тока");
                }

                return res;
            }
            catch (Exception ex)
            {
                _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
                throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            }
        }

        /// <summary>
        /// Writes only a monthly pay day: a DTO matching the pattern below is sent as
        /// SmpmDl16bPayDayW. Any other DTO, and null, send nothing and return true.
        /// </summary>
        private async Task<bool> WriteBillingPeriodEndTime(string stateName, object value, CancellationToken ct)
        {
            try
            {
                bool res = true;


                BillingPeriodEndTimeDTO? val;
                // A null value means there is nothing to write. The session hands the DTO as its
                // JSON text (as ReadState gives it); a non-null value of another type makes the
                // cast throw.
                if (value == null)
                    val = null;
                else
                    val = value is string json ? JsonSerializer.Deserialize<BillingPeriodEndTimeDTO>(json) : (BillingPeriodEndTimeDTO)value;

                // Deserialize returns null for the JSON literal null, so that text skips the write
                // as well.
                if (val != null)
                {

                    // The pattern needs DayOfWeek and MonthOfYear both equal to 255, no Year, no
                    // Time, and a day-of-month byte of 254 or less. For example, DayOfMonth 25
                    // with those fields sends pay day 25, while a DTO with MonthOfYear 3 is
                    // skipped without error.
                    if ((byte)val.Date.DayOfMonth <= 254 && (byte)val.Date.DayOfWeek == 255 && (byte)val.Date.MonthOfYear == 255 && val.Date.Year == null && val.Time == null)
                    {
                        byte payDay = (byte)val.Date.DayOfMonth;
                        var packet = new SmpmDl16bPayDayW(payDay);
                        res = await SmpmWriteParam(packet, ct);

                        if (!res)
                        {
                            throw new Exception($"Не удалось записать {payDay} дату расчетного периода");
                        }
                        else
                        {

                            _runtime.LogInfo($"Записана {payDay} дата расчетного периода");
                        }
                    }
                }

                return res;
            }
            catch (Exception ex)
            {
                _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
                throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            }
        }


        /// <summary>
        /// A null table skips the write and returns true. The session hands the table as its JSON
        /// text (as ReadState gives it); any value other than that or a SpecialDaysDTO throws, which
        /// ends up as UnsupportedDataException.
        /// </summary>
        private async Task<bool> WriteSetSpecialTable(string stateName, object value, CancellationToken ct)
        {
            try
            {
                bool res = true;


                SpecialDaysDTO? val;
                // As with the billing period, JSON text of null deserializes to null and skips the
                // write like a null value.
                if (value == null)
                    val = null;
                else
                    val = value is string json ? JsonSerializer.Deserialize<SpecialDaysDTO>(json) : (SpecialDaysDTO)value;

                if (val != null)
                {
                    // Unlike the other writers, a false result here is returned to the caller
                    // instead of being thrown.
                    res = await FUNC_SET_SPECIAL_DAYS_TABLE(val);
                }

                return res;
            }
            catch (Exception ex)
            {
                _runtime.LogError($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
                throw new UnsupportedDataException($"При выполнении записи {stateName} возникла ошибка {ex.Message}");
            }
        }

        /// <summary>
        /// Builds the downlink buffer for the packet through _smpm and awaits one exchange,
        /// returning its bool result. If building the buffer throws, no exchange is started.
        /// </summary>
        private async Task<bool> SmpmWriteParam(ISmpmPacket<SmpmPacketsDlId> packet, CancellationToken ct = default)
        {
            try
            {
                byte[] outBuf = _smpm.GetWriteParametersOutBuf(packet, ct);

                return await _smpm.SmpmExchange(outBuf, ct);
            }
            catch (Exception ex)
            {
                // The error is logged here and again by the calling writer, which wraps this
                // exception a second time.
                _runtime.LogError($"При выполнении записи {packet} возникла ошибка {ex.Message}");
                throw new UnsupportedDataException($"При выполнении записи {packet} возникла ошибка {ex.Message}");
            }
        }
    }
}

/*
 * Converts the generic data object's value attribute (index 2) according to its DLMS data type.
 * Reading decodes strings, octet strings, date-times and floats into text. Writing parses text
 * into integer types, ASCII bytes, or Gurux structures built from JSON maximum-hour settings.
 * GetTimePeriod turns one TimePeriod into a nested structure of start and end hours and serves
 * both the single big-load period and the morning/evening pair. Other indices read as an empty
 * string and throw on write.
 */
using Oblatia.Cloud.Primitives.Exchange.MaximumHours;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters
{
    /// <summary>
    /// Конвертер для DLMS_Data
    /// </summary>
    internal class DataConverter :
        IDlmsStateConverterReaderWriter
    {
        /// <summary>
        /// Only attribute 2 is decoded; any other index returns an empty string.
        /// </summary>
        public string Parse(object input, int index, DataType dataType = DataType.None)
        {
            ArgumentNullException.ThrowIfNull(input, nameof(input));

            if (index == 2)
            {
                switch (dataType)
                {
                    case DataType.String:
                        return input.ToString();
                    case DataType.OctetString:
                        // An octet string may arrive as a number, a GXByteBuffer or a raw byte
                        // array. The byte forms are decoded as UTF-8 with NUL characters removed,
                        // and any other type yields null.
                        if (input is ulong ulng)
                        {
                            return ulng.ToString();
                        }
                        else if (input is GXByteBuffer buffer)
                        {
                            return Encoding.UTF8.GetString(buffer.Data).Replace("\0", "");
                        }
                        else if (input is byte[] bytes)
                        {
                            return Encoding.UTF8.GetString(bytes).Replace("\0", "");
                        }
                        return null;
                    case DataType.DateTime:
                        if (input is GXDateTime gXDate)
                        {
                            return gXDate.Value.DateTime.ToString();
                        }
                        else if (DateTime.TryParse(input?.ToString(), out DateTime dateTime))
                        {
                            return dateTime.ToString();
                        }
                        else return null;
                    case DataType.Float32:
                        // Parsing and printing both use the current culture, so the text comes
                        // back in that culture's number format; failure returns null.
                        if (float.TryParse(input.ToString(), out float float32))
                        {
                            return float32.ToString();
                        }
                        return null;
                    default:
                        return input.ToString();
                }
            }

            return "";

        }

        /// <summary>
        /// Writer: each data type returns a converted value, passes the input through, or breaks
        /// out to the exception that names the rejected value and type.
        /// </summary>
        object IDlmsStateConverterWriter.Parse(object input, int index, DataType dataType, Runtime runtime)
        {
            runtime?.LogDebug($"поступило на обработку значение {input}, Типа {dataType}");
            ArgumentNullException.ThrowIfNull(input, nameof(input));

            if (index == 2)
            {
                switch (dataType)
                {
                    case DataType.Structure:
                        if (input != null &&
                            input.ToString() != null)
                        {
                            // Only a string is parsed as JSON. A GXStructure is already in device
                            // form and is passed on unchanged, while any other type breaks out to
                            // the exception.
                            if (input.GetType() == typeof(string))
                            {
                                var str = input.ToString();
                                if (str != null)
                                {
                                    var bigLoads = JsonSerializer.Deserialize<BigLoadHoursDTO>(str);
                                    if (bigLoads != null)
                                    {
                                        // An unknown CalculationMax makes GetTimePeriod return
                                        // null, which is returned as is instead of raising.
                                        return GetTimePeriod(bigLoads.BigLoads);
                                    }
                                }
                            }
                            else if (input.GetType() == typeof(GXStructure))
                            {
                                return input;
                            }
                        }
                        break;
                    case DataType.Array:
                        var arr = new GXArray();
                        if (input != null &&
                            input.ToString() != null)
                        {
                            // Parses the input text as JSON holding morning and evening periods;
                            // the array always holds morning first, then evening.
                            var weekLoads = JsonSerializer.Deserialize<MorningEveningMaxHoursDTO>(input.ToString());
                            if (weekLoads != null)
                            {
                                var morning = GetTimePeriod(weekLoads.Morning);
                                var evening = GetTimePeriod(weekLoads.Evening);

                                arr.AddRange(new List<GXStructure>() { morning, evening });

                                return arr;
                            }
                        }
                        break;
                    case DataType.OctetString:
                        if (input is byte[])
                        {
                            return input;
                        }
                        // Text is encoded as ASCII, so each character becomes one byte.
                        return Encoding.ASCII.GetBytes(input.ToString());
                    case DataType.UInt8:
                        // Numeric types are parsed from the input's text. A value out of range for
                        // the type, such as 300 for UInt8, fails and reaches the exception.
                        if (byte.TryParse(input.ToString(), out byte outByte))
                        {
                            return outByte;
                        }
                        break;
                    case DataType.UInt32:
                        runtime?.LogDebug($"значение {input} приведено к UInt32");
                        if (UInt32.TryParse(input.ToString(), out uint outint))
                        {
                            return outint;
                        }
                        break;
                    case DataType.Int16:
                        runtime?.LogDebug($"значение {input} приведено к Int16");
                        if (Int16.TryParse(input.ToString(), out Int16 outint16))
                        {
                            return outint16;
                        }
                        break;
                    case DataType.UInt16:
                        runtime?.LogDebug($"значение {input} приведено к UInt16");
                        if (UInt16.TryParse(input.ToString(), out UInt16 outuint16))
                        {
                            return outuint16;
                        }
                        break;
                    default:
                        return input;
                }
                throw new UnsupportedDataException($"Некорректный тип значения {input} {dataType}");
            }
            // Any index other than 2 is rejected with an empty message.
            throw new UnsupportedDataException("");
        }

        /// <summary>
        /// Maps a period's calculation mode to a pair of hour bytes: None gives 0/0, All gives
        /// 255/255, and Selected takes the hours of the start and end times with minutes dropped.
        /// Any other mode returns null.
        /// </summary>
        private GXStructure GetTimePeriod(TimePeriod timePeriod)
        {
            byte startHour = 0;
            byte endHour = 0;
            switch (timePeriod.CalculationMax)
            {
                case CalculationMaximums.None:
                    startHour = 0;
                    endHour = 0;
                    break;
                case CalculationMaximums.All:
                    startHour = Byte.MaxValue;
                    endHour = Byte.MaxValue;
                    break;
                case CalculationMaximums.Selected:
                    // Example: Selected from 07:30 to 10:00 gives start 7 and end 10.
                    startHour = (byte)timePeriod.StartTime.Hour;
                    endHour = (byte)timePeriod.EndTime.Hour;
                    break;
                default:
                    return null;
            }

            var structure = new GXStructure();
            // The hour pair is wrapped in an inner structure inside the returned one, so the
            // result is {{start, end}}.
            structure.AddRange(new GXStructure().Append(startHour).Append(endHour));

            return structure;
        }
    }
}

/*
 * Holds argument checks for the driver's request models. Each method either returns normally or
 * throws an ArgumentException (or a subclass of it). The message comes from LocalizationHelper by
 * resource key, so it follows whatever culture was set there. Format arguments, such as the
 * offending value and type name, are filled into the localized pattern.
 */
using System.Net;
using System.Net.Sockets;
using System.Numerics;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Helper
{
    public static partial class ParameterValidators
    {
        /// <summary>
        /// A null value never matches the type pattern, so null always throws here, even when T is
        /// a reference or nullable type.
        /// </summary>
        public static T ValidateType<T>(object value)
        {
            if (value is T result)
            {
                return result;
            }
            else
            {
                throw new ArgumentException(string.Format(LocalizationHelper.Get("Error_InvalidCast"), value, typeof(T).Name));
            }
        }

        /// <summary>
        /// Enum.IsDefined accepts only declared members, so an undeclared combination of flags is
        /// rejected.
        /// </summary>
        public static void ValidateEnum<TEnum>(TEnum value) where TEnum : Enum
        {
            if (!Enum.IsDefined(typeof(TEnum), value))
            {
                throw new ArgumentException(string.Format(LocalizationHelper.Get("Error_EnumValueUndefined"), value, typeof(TEnum).Name));
            }
        }

        public static void ValidateIPv4(IPAddress ip)
        {
            if (ip.AddressFamily != AddressFamily.InterNetwork)
            {
                throw new ArgumentException(LocalizationHelper.Get("Error_OnlyIPv4Supported"));
            }
        }

        /// <summary>
        /// Both null and a length over max are reported with the same "too long" message; max
        /// counts UTF-16 chars.
        /// </summary>
        public static void ValidateASCII(string value, int max)
        {
            if (value == null || value.Length > max)
            {
                throw new ArgumentException(string.Format(LocalizationHelper.Get("Error_StringTooLong"), max));
            }
            // 0x7F is the top of the 7-bit ASCII range.
            if (!value.All(c => c <= 0x7F))
            {
                throw new ArgumentException(LocalizationHelper.Get("Error_InvalidData"));
            }
        }

        /// <summary>
        /// Only null and length are checked here, not whether each character fits the code page.
        /// </summary>
        public static void ValidateCP1251(string value, int max)
        {
            if (value == null || value.Length > max)
            {
                throw new ArgumentException(string.Format(LocalizationHelper.Get("Error_StringTooLong"), max));
            }
        }

        /// <summary>
        /// An empty array passes. Each element is handed to ValidateNumber with the same bounds, in
        /// index order.
        /// </summary>
        public static void ValidateArrayValues<T>(this T[] array, T minValue, T maxValue)
            where T : INumber<T>
        {
            if (array == null)
            {
                throw new ArgumentNullException(nameof(array), LocalizationHelper.Get("Error_ArrayIsNull"));
            }

            for (int i = 0; i < array.Length; i++)
            {
                ValidateNumber(array[i], minValue, maxValue);
            }
        }

        /// <summary>
        /// The checks run in a fixed order: allowed limits, then date order, then each date's
        /// range. For example, from = 2, to = 1 with limits 0..1 reports reversed dates, not out of
        /// range.
        /// </summary>
        public static void ValidateDateRange(DateTime dateFrom, DateTime dateTo, DateTime minAllowed, DateTime maxAllowed)
        {
            if (minAllowed > maxAllowed)
            {
                throw new ArgumentException(LocalizationHelper.Get("Error_WrongAllowedLimit"));
            }

            if (dateFrom > dateTo)
            {
                throw new ArgumentException(LocalizationHelper.Get("Error_DatesReversed"));
            }

            if (dateFrom < minAllowed || dateFrom > maxAllowed)
            {
                throw new ArgumentOutOfRangeException(nameof(dateFrom), dateFrom, LocalizationHelper.Get("Error_DateOutOfRange"));
            }

            if (dateTo < minAllowed || dateTo > maxAllowed)
            {
                throw new ArgumentOutOfRangeException(nameof(dateTo), dateTo, LocalizationHelper.Get("Error_DateOutOfRange"));
            }
        }
    }
}

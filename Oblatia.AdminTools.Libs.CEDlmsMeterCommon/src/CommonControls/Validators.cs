/*
 * Factories that return ValidationDelegate closures capturing limits and an error-message
 * provider. A delegate returns true with err null when it accepts a value. When it rejects one, it
 * returns false and fills err by calling the provider, which runs only at that point, so messages
 * can be built lazily.
 */
#region Usings

using System;
using System.Diagnostics.CodeAnalysis;
using Oblatia.AdminTools.DataModel;
using ParValue = Oblatia.AdminTools.DataModel.ParameterValue;

#endregion

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls
{
    /// <summary>
    ///     Проверки введённых значений в редакторы
    /// </summary>
    public static class Validators
    {
        #region Public methods and operators

        /// <summary>
        ///     Валидатор длины значения
        /// </summary>
        /// <param name="min">
        ///     допустимый минимум, если установлен
        /// </param>
        /// <param name="max">
        ///     допустимый максимум, если установлен
        /// </param>
        /// <param name="errorMessageProvider">
        ///     функция, возвращающая сообщение об ошибке
        /// </param>
        /// <returns>
        ///     функция-валидатор
        /// </returns>
        public static ParValue.ValidationDelegate LenghtLimitValidator(
            int? min,
            int? max,
            Func<string> errorMessageProvider
        )
        {
            // The closure keeps min, max and the provider, so one returned delegate can be
            // attached to any number of values.
            return (object o, [NotNullWhen(false)]out string err) =>
            {
                err = null;
                // Null passes only when both limits are unset. Otherwise null is treated as an
                // empty string and its length 0 is checked against the limits.
                if (o == null && min == null && max == null)
                {
                    return true;
                }
                
                string value = string.Empty;
                
                if (o is string s)
                {
                    value = s;
                }
                else
                {
                    // Non-string values are measured by their ToString length, e.g. the integer
                    // 12345 has length 5.
                    value = o?.ToString() ?? string.Empty;
                }
                
                // A comparison against a null int? is false, so an unset limit never fails a
                // value. E.g. min 2, max null: "a" has length 1 < 2 and fails, while "abcdef"
                // passes.
                if (value.Length > max || value.Length < min)
                {
                    err = errorMessageProvider();
                }
                else
                {
                    return true;
                }

                return false;
            };
        }

        /// <summary>
        ///     Валидатор диапазона значения
        /// </summary>
        /// <param name="min">
        ///     допустимый минимум
        /// </param>
        /// <param name="max">
        ///     допустимый максимум
        /// </param>
        /// <param name="errorMessageProvider">
        ///     функция, возвращающая сообщение об ошибке
        /// </param>
        /// <returns>
        ///     функция-валидатор
        /// </returns>
        public static ParValue.ValidationDelegate ValueRangeValidator<T>(T min, T max, Func<string> errorMessageProvider)
        {
            return (object o, [NotNullWhen(false)]out string err) =>
            {
                err = null;
                // For a non-nullable value type T such as double, min and max are never null, so
                // this early return only applies to reference or nullable T.
                if (o == null && min == null && max == null)
                {
                    return true;
                }

                // Only T of double is range-checked. Any other T, or an input that is not a boxed
                // double, falls through to the error. E.g. with min 0 and max 10, 5.0 is accepted,
                // but the int 5 is rejected.
                if (typeof(T) == typeof(double))
                {
                    double value = 0;
                    if (o is double d)
                    {
                        value = Convert.ToDouble(o);
                        // Both bounds are inclusive, so 0.0 and 10.0 pass for a 0 to 10 range.
                        return value <= Convert.ToDouble(max) && value >= Convert.ToDouble(min);
                    }
                }

                err = errorMessageProvider();
                return false;
            };
            
        }

        /// <summary>
        /// Валидатор времени
        /// </summary>
        /// <param name="errorMessageProvider">Сообщение при ошибке</param>
        /// <returns></returns>
        public static ParValue.ValidationDelegate TimeValidator(Func<string> errorMessageProvider)
        {
            return (object o, [NotNullWhen(false)]out string err) =>
            {
                err = null;
                // Null is accepted, so an empty time field passes validation.
                if (o == null)
                {
                    return true;
                }

                string value = o.ToString();

                // Only whether the text parses matters; the parsed TimeSpan is discarded. The "g"
                // format with the invariant culture accepts text such as "1:02:03", and the
                // culture fixes "." as the fraction separator regardless of user settings.
                var canParse = TimeSpan.TryParseExact(value,
                    "g", System.Globalization.CultureInfo.InvariantCulture, out var time);
                if (!canParse)
                {
                    err = errorMessageProvider();
                }
                else
                {
                    return true;
                }

                return false;
            };

        }
        #endregion
    }
}

/*
 * Creates validation delegates for parameter values: length limits, numeric ranges, time-span
 * format and regex masks. Each delegate sets err to null first and, on failure, fills it from
 * errorMessageProvider and returns false. The message is built only when a check fails.
 */
using Oblatia.AdminTools.DataModel;
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils
{
    public static class Validators {
        public static ParameterValue.ValidationDelegate LenghtLimitValidator(
                int? min,
                int? max,
                Func<string> errorMessageProvider) {

            return (object? o, out string? err) => {
                err = null;
                // A null value passes only when no bounds are set; otherwise it is checked as "",
                // so min 1 rejects it.
                if ((o == null) && (!min.HasValue) && (!max.HasValue)) {
                    return true;
                }

                string val = 
                        (o is string str) ? str :
                        ((o != null) ? o.ToString() ?? string.Empty : string.Empty);

                // A comparison with an unset bound is false, so that bound is skipped; with max 5,
                // "abcdef" (length 6) fails.
                if ((val.Length > max) || (val.Length < min)) {
                    err = errorMessageProvider();
                    return false;
                }

                return true;
            };
        }

        public static ParameterValue.ValidationDelegate ValueRangeValidator<T>(
                T? min,
                T? max,
                Func<string> errorMessageProvider) {
            return (object? o, out string? err) => {
                err = null;
                if ((o == null) && (min == null) && (max == null)) {
                    return true;
                }

                // Only a double T with a boxed double passes this branch; a boxed int such as 5,
                // or any other T, always fails.
                if ((typeof(T) == typeof(double)) && (o is double)) {
                    double dbl = 0;
                    dbl = Convert.ToDouble(o);
                    // Both bounds are inclusive: with min 0 and max 10, 10.0 passes and 10.5
                    // fails.
                    if (dbl > Convert.ToDouble(max) || dbl < Convert.ToDouble(min)) {
                        err = errorMessageProvider();
                        return false;
                    }

                    return true;
                } else {
                    err = errorMessageProvider();
                    return false;
                }
            };
        }

        public static ParameterValue.ValidationDelegate TimeValidator(
                Func<string> errorMessageProvider) {
            return (object? o, out string? err) => {
                err = null;
                if (o == null) {
                    return true;
                }

                // The invariant "g" format accepts values like "1:30:00" or "2:1:30:00", whatever
                // the current culture.
                if (!TimeSpan.TryParseExact(o.ToString(), "g", CultureInfo.InvariantCulture, out TimeSpan ts)) {
                    err = errorMessageProvider();
                    return false;
                }

                return true;
            };
        }

        public static ParameterValue.ValidationDelegate MaskValidator(
                string mask,
                Func<string> errorMessageProvider) {

            return (object? o, out string? err) => {
                err = null;
                // Null is accepted whatever the mask.
                if (o == null) {
                    return true;
                }

                string val =
                        (o is string str) ? str :
                        ((o != null) ? o.ToString() ?? string.Empty : string.Empty);

                // The regex is built on every call, and IsMatch finds a match anywhere, so the
                // mask "\d+" accepts "a1" unless it is anchored.
                var regex = new Regex(mask);
                if (!regex.IsMatch(val)) {
                    err = errorMessageProvider();
                    return false;
                }

                return true;
            };
        }

    }
}

/*
 * Builds ValidationDelegate closures that check one parameter value and report an optional message
 * through err. Except for the int check, each validator treats null or an empty string as valid,
 * which leaves the field optional.
 */
using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using Oblatia.AdminTools.DataModel;
using static Oblatia.AdminTools.DataModel.ParameterValue;

namespace Oblatia.AdminTools.Libs.CE805M.Common;

public static class Validators
{
    /// <summary>
    /// Only a boxed int passes, so a long or the string "5" fails.
    /// </summary>
    public static ValidationDelegate ValidateIsInt() =>
        (object value, [NotNullWhen(false)] out string? err) =>
        {
            err = null;

            if (value is int)
            {
                return true;
            }

            return false;
        };

    public static ValidationDelegate ValidateNullableIpv4Address(string? messageError)
    {
        return (object value, out string? err) =>
        {
            err = null;

            if (value is null or "")
            {
                return true;
            }

            string str = Convert.ToString(value)!;

            if (System.Net.IPAddress.TryParse(str, out var _) && str.Split('.').Length == 4)
            {
                return true;
            }

            err = messageError;
            return false;
        };
    }

    public static ValidationDelegate LengthNullableValidator(int? min, int? max, string? messageError)
    {
        return (object value, out string? err) =>
        {
            err = null;

            if (value is null or "")
            {
                return true;
            }

            string str = Convert.ToString(value)!;

            // With int? bounds, a null min or max makes its comparison false, so any non-empty
            // value fails in that case.
            if (str != null && str.Length <= max && str != null && str.Length >= min)
            {
                return true;
            }

            err = messageError;
            return false;
        };
    }

    public static ValidationDelegate MinMaxNullableValidator(long min, long max, string? messageError)
    {
        return (object value, out string? err) =>
        {
            err = null;

            if (value is null or "")
            {
                return true;
            }

            // Rejected up front because Convert.ToInt64(true) would yield 1 and pass a range
            // check.
            if (value is bool or DateTime)
            {
                return false;
            }

            if (value is string valueString)
            {
                // For a range of 0 to 100, "42" passes while "abc" and "150" fail.
                return long.TryParse(valueString, out long number) && number >= min && number <= max;
            }

            try
            {
                // Convert.ToInt64 rounds a fractional value to the nearest even integer, so 2.5
                // becomes 2 and 3.5 becomes 4.
                var number = Convert.ToInt64(value);
                return number >= min && number <= max;
            }
            catch (Exception)
            {
                err = messageError;
                return false;
            }
        };
    }

    public static ValidationDelegate NotAllowedCharactersValidator(char[] characters, string? messageError)
    {
        return (object value, out string? err) =>
        {
            err = null;

            if (value is null or "")
            {
                return true;
            }

            string str = Convert.ToString(value)!;
            if (!str.Any(c => characters.Contains(c)))
            {
                return true;
            }

            // The message is followed by the forbidden characters, for example "msg: /\".
            err = $"{messageError}: {string.Concat(characters)}";
            return false;
        };
    }  
}

/*
 * Builds Validator delegates that check a value against optional inclusive bounds, as an int or as
 * a TimeSpan. Each delegate takes the value as a typed instance or as text parsed from ToString().
 * It calls the message provider only when it rejects the value.
 */
using System;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm
{
    internal static class SmpmProtocolLibValidators
    {
        internal static Validator MinMaxValidator(int? min, int? max, Func<string> errorMessageProvider)
        {
            return (object o, out string err) =>
            {
                err = default;
                // A null value passes only when neither bound is set. With any bound set, null
                // reaches TryParse with a null string, fails to parse and is rejected.
                if (o == default && !min.HasValue && !max.HasValue)
                    return true;

                int val = 0;

                if (o is int intValue)
                {
                    val = intValue;
                }
                else if (!int.TryParse(o?.ToString(), out val))
                {
                    err = errorMessageProvider();
                    return false;
                }

                // Bounds are inclusive. For example, with min 1 and max 10, "10" passes and "12"
                // parses to 12, fails the max check and gets the error message.
                if (min.HasValue && val < min.Value)
                {
                    err = errorMessageProvider();
                }
                else if (max.HasValue && val > max.Value)
                {
                    err = errorMessageProvider();
                }
                else
                    return true;

                return false;
            };
        }

        internal static Validator MinMaxValidator(TimeSpan? min, TimeSpan? max, Func<string> errorMessageProvider)
        {
            return (object o, out string err) =>
            {
                err = default;
                // Same null rule as the int version.
                if (o == default && !min.HasValue && !max.HasValue)
                    return true;

                var val = TimeSpan.FromSeconds(0);

                if (o is TimeSpan timeValue)
                {
                    val = timeValue;
                }
                else if (!TimeSpan.TryParse(o?.ToString(), out val))
                {
                    err = errorMessageProvider();
                    return false;
                }

                // The comparisons are lifted over the nullable bounds, but the HasValue checks
                // already rule out null bounds here.
                if (min.HasValue && val < min)
                {
                    err = errorMessageProvider();
                }
                else if (max.HasValue && val > max)
                {
                    err = errorMessageProvider();
                }
                else
                    return true;

                return false;
            };
        }
    }
}

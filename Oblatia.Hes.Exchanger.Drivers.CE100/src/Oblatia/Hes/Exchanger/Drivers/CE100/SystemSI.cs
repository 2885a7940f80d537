using System.Globalization;
using Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Answer;

namespace Oblatia.Hes.Exchanger.Drivers.CE100
{
    /// <summary>
    /// Brings a meter value to its SI unit without prefix (kWh to Wh, kV to V ...).
    /// </summary>
    public static class SystemSI
    {
        /// <summary>
        /// "12.5*kWh" gives "12500"; a value without a unit is returned as the meter sent it. The
        /// result is in invariant format.
        /// </summary>
        public static string ToSIConvert(IecRequestAnswer answer)
        {
            // Without "*" the answer's Scale holds the whole value, so there is no unit.
            var unit = answer.Scale == answer.Value ? "" : answer.Scale ?? "";
            var factor = unit.Length > 1 ? unit[0] switch { 'k' => 1e3m, 'M' => 1e6m, _ => 1m } : 1m;
            if (factor == 1m)
                return answer.Value;
            var value = decimal.Parse(answer.Value, NumberStyles.Number, CultureInfo.InvariantCulture);
            return (value * factor).ToString(CultureInfo.InvariantCulture);
        }
    }
}

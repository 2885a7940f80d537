/*
 * Expands a numeric bit mask that carries a group name into localized flag names, one per line.
 * The journal symbol comes from the format string, while the group and the mask come from each
 * value. Every set bit becomes a localizer key.
 */
using Oblatia.Hes.Exchanger.Core;
using System.Text;
using System.Text.RegularExpressions;

namespace Oblatia.AdminTools.Libs.CEDevice.Utility.EventsReading.ValueFormatters
{
    public class BitFlagsADTFormatter : IEventParameterValueFormatter
    {
        private ICEStringLocalizer _cep;

        public BitFlagsADTFormatter(ICEStringLocalizer localizer)
        {
            _cep = localizer;
        }

        public bool CanHandle(string symbol)
        {
            return symbol.StartsWith("BIT_FLAGS_ADT");
        }

        public Func<string, string> Format(string value)
        {
            // Drops the prefix, the single character after it and the last character, keeping the
            // argument between them.
            var pSymbol = value[("BIT_FLAGS_ADT".Length + 1)..^1];

            return (s) =>
            {
                // The greedy first group takes everything up to the last underscore, so "A_B_5"
                // gives group "A_B" and mask 5.
                var regex = Regex.Match(s, "^(.*)_(\\d+)$");
                if (!regex.Success || !long.TryParse(regex.Groups[2].Value, out var number))
                    return regex.Groups[2].Value;
                var bitGroup = regex.Groups[1].Value;

                var result = new List<string>();
                long tmp = number;
                long i = 0;
                while (tmp != 0)
                {
                    // With journal symbol X, value "G_5" sets bits 0 and 2, so keys "X_G_1" and
                    // "X_G_4" are looked up. Translations that are blank or equal to their key are
                    // left out, and a zero mask yields an empty string.
                    tmp = number >> (int)i;
                    if ((tmp & 0b1) != 0)
                    {
                        var power = Math.Pow(2, i);
                        var sym = $"{pSymbol}_{bitGroup}_{power}";
                        var str = _cep[sym];
                        if (!string.IsNullOrWhiteSpace(str) && str != sym)
                            result.Add(str);
                    }
                    ++i;
                }
                var sb = new StringBuilder();
                sb.AppendJoin(Environment.NewLine, result);
                return sb.ToString();
            };
        }
    }
}

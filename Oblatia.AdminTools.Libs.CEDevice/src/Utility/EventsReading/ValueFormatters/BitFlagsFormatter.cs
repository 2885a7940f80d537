/*
 * Expands a numeric bit mask into localized flag names, one per line. The format string supplies
 * the base symbol, and each set bit becomes a key made of that symbol, an underscore and the bit's
 * value. Keys that have no real translation are skipped.
 */
using Oblatia.Hes.Exchanger.Core;
using System.Text;

namespace Oblatia.AdminTools.Libs.CEDevice.Utility.EventsReading.ValueFormatters
{
    public class BitFlagsFormatter: IEventParameterValueFormatter
    {
        private ICEStringLocalizer _cep;

        public BitFlagsFormatter(ICEStringLocalizer localizer)
        {
            _cep = localizer;
        }
        
        public bool CanHandle(string symbol)
        {
            return symbol.StartsWith("BIT_FLAGS");
        }

        public Func<string, string> Format(string pSymbol)
        {
            // Strips the prefix, the character after it and the final character, leaving the base
            // symbol.
            var symbol = pSymbol[("BIT_FLAGS".Length + 1)..^1];
            
            return ((s) =>
            {
                // Text that is not a whole number within long range is returned unchanged.
                if (!long.TryParse(s, out var number))
                    return s;
                
                int shift = 0;
                var tmp = number;
                var result = new List<string>();
                
                while (tmp > 0)
                {
                    // For example 6 has bits 1 and 2 set, so keys S_2 and S_4 are looked up. The
                    // loop stops after the shift that makes the value zero, and negative numbers
                    // skip it entirely.
                    tmp = number >> shift;
                    if ((tmp & 1) > 0)
                    {
                        var power = Math.Pow(2, shift);
                        var sym = $"{symbol}_{power}";
                        var str = _cep[sym];
                        if (!string.IsNullOrWhiteSpace(str) && str != sym)
                            result.Add(str);
                    }
                    ++shift;
                }
                var sb = new StringBuilder();
                // Zero has no set bits, so it is looked up under its own key ending in _0, and
                // that translation is used as it is.
                if (number == 0)
                {
                    sb.Append(_cep[$"{symbol}_{number}"]);
                }
                else
                {
                    sb.AppendJoin(Environment.NewLine, result);
                }
                return sb.ToString();
            });
        }
    }
}

/*
 * Turns a flat dictionary string into localized lines. Pairs are separated by semicolons and the
 * parts of a pair by commas; each part is looked up in the localizer, parts are joined with ": "
 * and pairs with line breaks.
 */
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDevice.Utility.EventsReading.ValueFormatters;

/// <summary>
/// Форматировщик для универсального массива-словаря. Разделитель элементов: точка с запятой, разделитель key-value: запятая.
/// </summary>
public sealed class ArrayDictionaryFormatter : IEventParameterValueFormatter
{
    private ICEStringLocalizer _cep;

    public ArrayDictionaryFormatter(ICEStringLocalizer localizer)
    {
        _cep = localizer;
    }

    public bool CanHandle(string symbol)
    {
        return symbol.StartsWith("ARR_DICT");
    }

    public Func<string, string> Format(string value)
    {
        // The format string passed in is not used; the result depends only on each value.
        return s1 => Format(s1);

        string Format(string arrDict)
        {
            var validStuff = arrDict.Split(";");
            var result = new List<string>();
            foreach (var dictWord in validStuff)
            {
                var localizedWord = new List<string>();
                var wd = dictWord.Split(",");
                foreach (var key in  wd)
                {
                    // Empty parts from doubled or trailing commas are dropped, and a null
                    // translation becomes an empty string. For example "A,B;C" gives the
                    // translations of A and B joined by ": ", then a new line with the translation
                    // of C.
                    if (string.IsNullOrEmpty(key))
                        continue;
                    localizedWord.Add(_cep[key ?? ""] ?? "");
                }
                result.Add(String.Join(": ", localizedWord));
            }

            var stringBuilder = new System.Text.StringBuilder();
            stringBuilder.AppendJoin(Environment.NewLine, result);
            return stringBuilder.ToString();
        }
    }
}

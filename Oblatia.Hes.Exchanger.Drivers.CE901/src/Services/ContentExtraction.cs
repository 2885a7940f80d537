using System.Text.RegularExpressions;

namespace Oblatia.Hes.Exchanger.Drivers.CE901.Services;

/// <summary>
///     Вспомогательный класс для получения содержимого из строк.
/// </summary>
public static class ContentExtraction
{
    /// <summary>
    ///     Извлекает содержимое из скобок (parentheses).
    /// </summary>
    /// <param name="text">Целевая строка.</param>
    /// <returns>Значение из скобок.</returns>
    public static string? ExtractBracketsContent(this string text)
    {
        var startIndex = text.IndexOf('(');
        // If there is no '(', startIndex is -1, so the search starts at 0; the check below still
        // catches this case.
        var endIndex = text.IndexOf(')', startIndex + 1);

        if (startIndex < 0 || endIndex <= startIndex)
        {
            // A missing or unclosed pair gives an empty string, never null, despite the nullable
            // return type.
            return string.Empty;
        }

        // Извлечение и возврат содержимого внутри скобок
        return text.Substring(startIndex + 1, endIndex - startIndex - 1);
    }

    /// <summary>
    ///     Извлекает содержимое из строк на основе регулярного выражения.
    /// </summary>
    /// <param name="text">Целевая строка.</param>
    /// <param name="pattern">Целевой шаблон.</param>
    /// <returns>Совпадение согласно шаблона.</returns>
    public static string ExtractMatch(this string text, string pattern)
    {
        // The first match is returned, not a capture group, and no timeout is set for the pattern.
        var match = Regex.Match(text, pattern);

        if (!match.Success)
        {
            return string.Empty;
        }

        // Возврат найденного совпадения
        return match.Value;
    }
}

namespace Oblatia.AdminTools.Libs.CE805M.Helpers.Parsers;

using System;
using System.Text.RegularExpressions;

/// <summary>
/// Содержит утилитарные методы для извлечения числовых значений из строк.
/// </summary>
public static class Extractors
{
    /// <summary>
    /// Извлекает индекс (номер) из строки, содержащей цифры.
    /// Номер уменьшается на 1, так как у нас нумерация начинается с 0, а в текстовых представлениях обычно начинается с 1.
    /// </summary>
    /// <param name="input">Входная строка, содержащая цифры.</param>
    /// <returns>Целочисленный индекс, полученный из найденных цифр, уменьшенный на единицу.</returns>
    /// <exception cref="ArgumentException">Бросается, если строка пустая или во входной строке не найдено чисел.</exception>
    public static ushort ExtractIndex(string input)
    {
        if (string.IsNullOrEmpty(input))
        {
            throw new ArgumentException("Input string cannot be null or empty");
        }

        // Only the first run of digits is used, so "Channel 3 of 12" gives 2.
        var match = Regex.Match(input, @"\d+");
        // A run longer than ushort can hold fails TryParse and ends in the exception below, even
        // when the input contains digits.
        if (match.Success && ushort.TryParse(match.Value, out var number))
        {
            return (ushort)(number - 1);
        }

        throw new ArgumentException("No number found in input: " + input);
    }
}

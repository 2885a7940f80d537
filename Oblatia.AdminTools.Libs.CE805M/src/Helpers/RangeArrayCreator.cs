namespace Oblatia.AdminTools.Libs.CE805M.Helpers;

/// <summary>
/// Создает массивы чисел
/// </summary>
public class RangeArrayCreator
{
    /// <summary>
    /// Создает массив значений от 0 до переданного аргумента (не включая его) в виде ушортов
    /// </summary>
    public static ushort[] CreateRangeArrayLinq(int inputNumber)
    {
        // Limits the range to 1..4000 so every value fits in ushort and the result is never empty;
        // for example, 3 gives {0, 1, 2}.
        if (inputNumber < 1 || inputNumber > 4000)
        {
            throw new ArgumentOutOfRangeException(nameof(inputNumber), "Input must be between 1 and 4000");
        }
        // Range(start, count) → Select (x => (ushort)x) → ToArray
        return Enumerable.Range(0, inputNumber)
            .Select(x => (ushort)x) // Каждый элемент x получается из диапазона от 0 до number - 1 включительно
            .ToArray(); // Преобразуем последовательность в массив
    }

    /// <summary>
    /// Генерирует *count* элементов, начиная с *start*
    /// </summary>
    /// <param name="start">С какого числа начинать генерацию</param>
    /// <param name="count">Сколько чисел нужно получить</param>
    /// <returns>Массив *count* чисел, начиная с *start*</returns>
    public static string[] GetArrayNumbers(int start, int count)
    {
        // No bounds check here: a negative count, or start + count - 1 above int.MaxValue, makes
        // Enumerable.Range throw ArgumentOutOfRangeException, and count 0 returns an empty array.
        // For example, (5, 3) gives {"5", "6", "7"}.
        return Enumerable
            .Range(start, count) // Диапазон от start до start + count - 1
            .Select(i => $"{i}") // Преобразуем каждое число в строку
            .ToArray(); // И складываем в массив
    }
}

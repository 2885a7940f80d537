using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

using System;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Oblatia.AdminTools.Libs.CE805M.Helpers;

/// <summary>
/// Вспомогательный класс для работы с пользовательскими данными,
/// связанными с протоколом CE805M: перечислениями, IP-адресами и датами.
/// </summary>
public class UserDataHelper
{
    /// <summary>
    /// Парсит значение перечисления по индексу в массиве всех значений перечисления.
    /// </summary>
    /// <typeparam name="T">Тип перечисления.</typeparam>
    /// <param name="index">Индекс элемента перечисления.</param>
    /// <returns>Значение перечисления, находящегося по указанному индексу.</returns>
    /// <exception cref="ArgumentException">Бросается, если индекс выходит за пределы допустимого диапазона.</exception>
    public static T ParseEnumByIndex<T>(int index)
        where T : struct, Enum
    {
        // GetNames returns the names ordered by underlying value, not declaration order, and
        // aliases for the same value each take a position, so the index counts names.
        var enumValues = Enum.GetNames(typeof(T));
        if (index < 0 || index >= enumValues.Length)
        {
            throw new ArgumentException(Main.GetString("Error_InvalidData"));
        }

        return Enum.Parse<T>(enumValues[index]);
    }

    /// <summary>
    /// Парсит IPv4-адрес из строки с проверкой формата XXX.XXX.XXX.XXX.
    /// </summary>
    /// <param name="input">Строка с IPv4-адресом.</param>
    /// <returns>Объект <see cref="IPAddress"/>, представляющий указанный адрес.</returns>
    /// <exception cref="ArgumentException">Бросается, если строка не соответствует формату IPv4 или адрес некорректен.</exception>
    public static IPAddress ParseIPv4(string input)
    {
        // The pattern runs first because IPAddress.TryParse also accepts shorthand such as "10.1",
        // a lone number, and IPv6 text. The pattern limits input to four dotted groups of one to
        // three digits.
        if (!Regex.IsMatch(input, @"^\d{1,3}(\.\d{1,3}){3}$"))
        {
            throw new ArgumentException(Main.GetString("Error_InvalidData"));
        }

        if (!IPAddress.TryParse(input, out var address))
        {
            throw new ArgumentException(Main.GetString("Error_InvalidData"));
        }

        if (address.AddressFamily != AddressFamily.InterNetwork)
        {
            throw new ArgumentException(Main.GetString("Error_InvalidData"));
        }

        return address;
    }

    /// <summary>
    /// Форматирует дату и время в строку в зависимости от текущей культуры пользовательского интерфейса.
    /// </summary>
    /// <param name="dateTime">Дата и время в формате UTC.</param>
    /// <returns>Отформатированная строка: для начала дат УСПД — пустая строка, для русской культуры формат HH:mm:ss dd.MM.yyyy, для других — yyyy.MM.dd HH:mm:ss.</returns>
    public static string FormatDateTime(DateTime dateTime)
    {
        // The sentinel is compared to the raw value before conversion, so it shows as blank in
        // every time zone.
        if (dateTime == UspdTypeConverter.USPD_BEGIN_DATE)
        {
            return string.Empty;
        }

        // ConvertTimeFromUtc throws if the value's Kind is Local, so callers must pass UTC or
        // Unspecified values.
        var localTime = TimeZoneInfo.ConvertTimeFromUtc(dateTime, TimeZoneInfo.Local);
        // Only the exact "ru-RU" culture gets the Russian layout, so "ru" and other Russian
        // regions get the year-first layout.
        var isRussian = CultureInfo.CurrentUICulture.ToString() == "ru-RU";
        var format = isRussian ? "HH:mm:ss dd.MM.yyyy" : "yyyy.MM.dd HH:mm:ss";

        return localTime.ToString(format);
    }

    /// <summary>
    /// Null shows as "-" and zero as an empty string, so an absent value and a zero look different.
    /// </summary>
    public static string ToDisplayString(int? value) => value == null ? "-" : value == 0 ? "" : value.ToString()!;
}

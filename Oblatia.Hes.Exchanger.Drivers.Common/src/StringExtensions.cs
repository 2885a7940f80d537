using System;

namespace Oblatia.Hes.Exchanger.Drivers.Common;

public static class StringExtensions
{
    /// <summary>
    /// Parses a channel setting's text with the given parser, e.g. <c>settings["PORT"].Parse(ushort.Parse)</c>.
    /// </summary>
    public static T Parse<T>(this string value, Func<string, T> parser) => parser(value);
}

/*
 * Replaces each #{NAME} token in a template with the value of the static non-public field of that
 * name on LibraryConstants, found by reflection.
 */
using System.Reflection;
using System.Text.RegularExpressions;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE901.Constants;
using Oblatia.Hes.Exchanger.Drivers.CE901.Properties;

namespace Oblatia.Hes.Exchanger.Drivers.CE901.Services;

public static class LibraryConstantReplacer
{
    internal static readonly StringLocalizer StringLocalizer = new(Resources.ResourceManager);
    /// <summary>
    /// Only capital letters and underscores match, so a lowercase token such as #{value} is left
    /// for later substitution.
    /// </summary>
    private static readonly Regex _controlCharTokenRegex = new(@"#\{(?<name>[A-Z_]+)\}", RegexOptions.Compiled); // регулярка для '#{ТО_СТРОКА}'

    public static string ReplaceConstants(string template, Runtime runtime)
    {
        return _controlCharTokenRegex.Replace(template, match =>
        {
            var name = match.Groups["name"].Value;

            var field = typeof(LibraryConstants).GetField(name, BindingFlags.Static | BindingFlags.NonPublic);

            if (field == null)
            {
                // An unknown name is logged and then throws, which aborts the whole replacement.
                var errorMessage = LocalizationHelper.Get("Error_DeviceMapProcessing");
                runtime.LogError(errorMessage);
                throw new
                    KeyNotFoundException(errorMessage);
            }

            // A null field value becomes an empty string.
            return field.GetValue(null)?.ToString() ?? "";
        });
    }
}

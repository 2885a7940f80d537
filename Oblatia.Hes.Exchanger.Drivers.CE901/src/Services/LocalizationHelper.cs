/*
 * Looks up resource strings through one static StringLocalizer, so SetCulture changes the language
 * of every later Get in the process.
 */
using System.Globalization;
using System.Resources;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Drivers.CE901.Properties;

namespace Oblatia.Hes.Exchanger.Drivers.CE901.Services;

public static class LocalizationHelper
{
    private static readonly StringLocalizer _stringLocalizer = new(Resources.ResourceManager);

    public static void SetCulture(CultureInfo culture)
    {
        _stringLocalizer.SetCulture(culture);
    }

    public static string Get(string resourceKey)
    {
        return _stringLocalizer[resourceKey];
    }
}

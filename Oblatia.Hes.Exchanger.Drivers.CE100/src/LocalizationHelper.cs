/*
 * Holds one localizer over this driver's resource table for the whole process; SetCulture changes
 * the language that later Get lookups by resource key return.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Drivers.CE100.Properties;
using System.Globalization;

public static class LocalizationHelper
{
    private static readonly StringLocalizer _stringLocalizer = new StringLocalizer(Resources.ResourceManager);

    public static void SetCulture(CultureInfo culture)
    {
        _stringLocalizer.SetCulture(culture);
    }

    public static string Get(string resourceKey)
    {
        return _stringLocalizer[resourceKey];
    }
}

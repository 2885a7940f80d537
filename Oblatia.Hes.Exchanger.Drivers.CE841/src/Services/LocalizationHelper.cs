/*
 * Supplies localized strings by resource key from the assembly's Resources, through one
 * StringLocalizer shared by all callers.
 */
using System.Globalization;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Drivers.CE841.Properties;

namespace Oblatia.Hes.Exchanger.Drivers.CE841.Services
{
    public static class LocalizationHelper
    {
        private static readonly StringLocalizer _stringLocalizer = new StringLocalizer(Resources.ResourceManager, null);

        public static void SetCulture(CultureInfo culture)
        {
            // Sets the culture on the shared localizer, so it applies to every later Get call in
            // the driver.
            _stringLocalizer.SetCulture(culture);
        }

        public static string Get(string resourceKey)
        {
            return _stringLocalizer[resourceKey];
        }
    }
}

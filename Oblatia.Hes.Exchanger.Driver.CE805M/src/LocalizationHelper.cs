/*
 * Keeps one shared StringLocalizer over the driver's resource set, so any code in the driver can
 * look up localized text by key. SetCulture changes the culture used by every later lookup,
 * because all callers go through the same static instance. It also rebuilds USPD error exceptions
 * with localized messages.
 */
using System.Globalization;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Properties;

public static class LocalizationHelper
{
    private static readonly StringLocalizer _stringLocalizer =
        new(
            Resources.ResourceManager, (CultureInfo)null);

    public static void SetCulture(CultureInfo culture)
    {
        _stringLocalizer.SetCulture(culture);
    }

    public static string Get(string resourceKey)
    {
        return _stringLocalizer[resourceKey];
    }

    /// <summary>
    /// Returns a new exception with the same ErrorCode. Its message is the text found under the
    /// code's name, prefixed by the localized method header when one exists. If the lookup for
    /// methodName comes back empty, the raw name is used instead, so "ReadTime" with no resource
    /// entry gives "ReadTime: &lt;error text&gt;".
    /// </summary>
    public static InnerUSPDErrorException TranslateUspdException(InnerUSPDErrorException ex, string methodName)
    {
        string localizedError = Get(ex.ErrorCode.ToString());

        if (string.IsNullOrEmpty(methodName))
        {
            return new InnerUSPDErrorException(ex.ErrorCode, localizedError);
        }

        string localizedHeader = Get(methodName);

        if (string.IsNullOrEmpty(localizedHeader))
        {
            return new InnerUSPDErrorException(ex.ErrorCode, $"{methodName}: {localizedError}");
        }

        return new InnerUSPDErrorException(ex.ErrorCode, $"{localizedHeader}: {localizedError}");
    }
}

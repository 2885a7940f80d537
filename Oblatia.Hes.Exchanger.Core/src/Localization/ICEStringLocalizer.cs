using System.Globalization;

namespace Oblatia.Hes.Exchanger.Core;

/// <summary>
/// Localized texts by key for the culture set last; a key with no text gives the key itself.
/// </summary>
public interface ICEStringLocalizer
{
    string this[string key] { get; }

    CultureInfo CurrentCulture { get; }

    void SetCulture(CultureInfo cultureInfo);
}

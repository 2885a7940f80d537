using System.Globalization;
using System.Resources;

namespace Oblatia.Hes.Exchanger.Core;

/// <summary>
/// Texts of one resource set. A key missing in the culture falls back to its parent cultures and
/// the neutral resources (ResourceManager's own fallback), and a key found nowhere gives the key.
/// </summary>
public class StringLocalizer : StringLocalizerComposite
{
    public StringLocalizer(ResourceManager resourceManager, CultureInfo? cultureInfo = null)
        : base([resourceManager], cultureInfo)
    {
    }
}

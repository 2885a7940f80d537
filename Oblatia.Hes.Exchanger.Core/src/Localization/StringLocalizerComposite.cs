using System.Globalization;
using System.Resources;

namespace Oblatia.Hes.Exchanger.Core;

/// <summary>
/// Texts of several resource sets: the first set, in the given order, that holds the key (in the
/// culture or through its fallback to parent and neutral cultures) gives the text; a text that only
/// repeats its key is a placeholder and lets a later set's text show; a key found nowhere gives the
/// key. Without a culture set, the thread's UI culture is used.
/// </summary>
public class StringLocalizerComposite : ICEStringLocalizer
{
    private readonly ResourceManager[] _resourceManagers;
    private CultureInfo? _culture;

    public StringLocalizerComposite(IEnumerable<ResourceManager> resourceManagers, CultureInfo? cultureInfo = null)
    {
        _resourceManagers = resourceManagers.ToArray();
        _culture = cultureInfo;
    }

    public CultureInfo CurrentCulture => _culture ?? CultureInfo.CurrentUICulture;

    public string this[string key]
    {
        get
        {
            foreach (var resourceManager in _resourceManagers)
            {
                if (resourceManager.GetString(key, CurrentCulture) is { } text && text != key)
                    return text;
            }
            return key;
        }
    }

    public void SetCulture(CultureInfo cultureInfo) => _culture = cultureInfo;
}

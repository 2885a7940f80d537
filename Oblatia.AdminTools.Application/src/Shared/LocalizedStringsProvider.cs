using Oblatia.AdminTools.Application.Properties;

namespace Oblatia.AdminTools.Application.Shared;

/// <summary>
/// Reads the core's resources in the culture the culture handler set on them.
/// </summary>
public sealed class LocalizedStringsProvider : ILocalizedStringsProvider
{
    public string this[string key] => Resources.ResourceManager.GetString(key, Resources.Culture) ?? key;
}

using System.Globalization;
using PluginResources = Oblatia.AdminTools.Plugins.PushListener.Properties.Resources;
using MeterResources = Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties.Resources;

namespace Oblatia.AdminTools.Plugins.PushListener.Shared;

/// <summary>
/// The plugin's texts in the current culture: its own strings, then the DLMS meter strings (events,
/// alarms, quantities); an unknown key is returned as it is.
/// </summary>
public static class Localizer
{
    public static CultureInfo Culture { get; private set; } = CultureInfo.CurrentUICulture;

    public static event EventHandler? LanguageChanged;

    public static string GetString(string key) =>
        PluginResources.ResourceManager.GetString(key, Culture) ?? MeterResources.ResourceManager.GetString(key, Culture) ?? key;

    public static void SetCulture(CultureInfo culture)
    {
        Culture = culture;
        LanguageChanged?.Invoke(null, EventArgs.Empty);
    }
}

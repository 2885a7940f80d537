/*
 * Gives the plugin's resource manager, which the shared Localizer and the notification publisher
 * read its strings through.
 */
using System.Resources;

namespace Oblatia.AdminTools.Plugins.PushListener.Properties;

/// <summary>The plugin's strings (Resources.resx).</summary>
internal static class Resources
{
    public static ResourceManager ResourceManager { get; } = new("Oblatia.AdminTools.Plugins.PushListener.Properties.Resources", typeof(Resources).Assembly);
}

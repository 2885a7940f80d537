/*
 * Exposes the static, plugins and data directory paths, and whether the application is installed.
 */
namespace Oblatia.AdminTools.Core.Abstractions
{
    /// <summary>
    /// Каталоги приложения
    /// </summary>
    public interface IAppDirs
    {
        string StaticDir { get; }
        string PluginsDir { get; }
        string DataDir { get; }
        bool IsInstalled { get; }
    }
}

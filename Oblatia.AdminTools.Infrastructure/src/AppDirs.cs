/*
 * Finds the application's folders starting from the entry assembly's directory, with plugins kept
 * beside the executable. If a .installed marker file sits next to the executable, data goes to a
 * per-user local AdminTools folder; otherwise it stays beside the executable.
 */
using Oblatia.AdminTools.Core.Abstractions;

namespace Oblatia.AdminTools.Infrastructure;

public class AppDirs : IApplicationDirectories
{
    public AppDirs()
    {
        var appDir = GetAppExeDir();
        // An entry assembly with no location gives an empty directory and stops construction here.
        if (string.IsNullOrEmpty(appDir))
            throw new Exception("Can't find app directory");

        Static = appDir;
        Plugins = Path.Combine(Static, "Plugins");
        IsInstalled = File.Exists(Path.Combine(Static, ".installed"));

        if (IsInstalled)
        {
            Data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AdminTools");
            Directory.CreateDirectory(Data);
        }
        else
        {
            Data = Static;
        }
    }

    public string Static { get; }

    public string Plugins { get; }

    public string Data { get; }

    public bool IsInstalled { get; }

    private string GetAppExeDir()
    {
        return Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly()?.Location) ?? "";
    }
}

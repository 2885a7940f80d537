/*
 * Detects another running instance by holding a lock file open exclusively under the roaming
 * application data folder. An installed copy always uses one fixed file name. Other copies use a
 * SHA-256 hex of the entry assembly's path, so copies in different folders do not block each
 * other. Call the check once at startup and Cleanup at exit; the static stream keeps the lock held
 * until then.
 */
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Oblatia.AdminTools.Infrastructure;

public static class AppSingleInstanceHelper
{
    const string _lockFileNameTemplate = "{0}.lock";

    static FileStream? _file = null;

    static readonly string _searchDir;

    static AppSingleInstanceHelper()
    {
        _searchDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        if (!Directory.Exists(AppDataDir))
        {
            Directory.CreateDirectory(AppDataDir);
        }
    }
    static string AppDataDir => Path.Combine(_searchDir, "Oblatia", "AdminTools", "Locks");

    static string FilePath => Path.Combine(AppDataDir, LockFileName);

    static string LockFileName => string.Format(_lockFileNameTemplate, AssemblyPathId);

    static string AssemblyPathId
    {
        get
        {
            // A new AppDirs is built on every read, so the .installed marker is checked again each
            // time FilePath is evaluated.
            var appDirs = new AppDirs();
            if (appDirs.IsInstalled)
            {
                return "AdminToolsRoot";
            }

            var path = Assembly.GetEntryAssembly()?.Location ?? "";
            var bytes = Encoding.UTF8.GetBytes(path);
            using (SHA256 sha256 = SHA256.Create())
            {
                byte[] hashBytes = sha256.ComputeHash(bytes);
                return BitConverter.ToString(hashBytes).Replace("-", "");
            }
        }
    }

    public static bool IsNoOtherInstancesOfApplicationExists()
    {
        try
        {
            // FileShare.None makes any second open fail while this stream lives, and DeleteOnClose
            // removes the file when it closes. Any open failure, not only a sharing conflict,
            // returns false.
            _file = new FileStream(
                FilePath,
                FileMode.OpenOrCreate,
                FileAccess.ReadWrite,
                FileShare.None,
                1,
                FileOptions.DeleteOnClose);
        }
        catch
        {
            return false;
        }

        return true;
    }

    public static void Cleanup()
    {
        _file?.Close();
        _file?.Dispose();
    }
}

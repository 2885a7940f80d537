/*
 * Builds an AboutInfo record describing an assembly from its name, version, metadata attributes
 * and an MD5 hash of its file on disk. GetAssemblyAboutInfo is the only public entry point and
 * calls each private helper once. The helpers share no state, so their order does not matter. A
 * missing attribute becomes an empty string, a missing or unparsable build stamp becomes
 * default(DateTime), and a file that cannot be found gives the hash text "Undefined". Any
 * caller-supplied extra pairs are passed through as given.
 */
using System.Reflection;

namespace Oblatia.AdminTools.Utils;

public static class About
{
    public static AboutInfo GetAssemblyAboutInfo(Assembly assembly, Dictionary<string, string>? additionalInfo = null)
    {
        // FileVersion comes from the assembly name's Version, while ProductVersion is the whole
        // informational version string, which can also carry the build stamp that GetBuildDateVer
        // reads.
        return new AboutInfo
        {
            Name = assembly.GetName().Name ?? string.Empty,
            Company = GetCompany(assembly),
            Copyright = GetCopyright(assembly),
            Description = GetDescription(assembly),
            FileVersion = assembly.GetName()?.Version?.ToString() ?? string.Empty,
            ProductVersion = GetProductVersion(assembly),
            BuildDate = GetBuildDateVer(assembly),
            HashAlgorithm = "MD5",
            HashCode = CalculateMD5(assembly.Location, assembly.GetName().Name),
            AdditionalInfo = additionalInfo
        };
    }

    /// <summary>
    /// Hashes the file and returns lowercase hex with the dashes removed, so 16 hash bytes give 32
    /// characters; for example, bytes 0A-FF become "0aff". When filename is empty, as Location is
    /// for an assembly without a file path, it looks in the application base directory for
    /// name.dll, then name.exe, then the bare name, and hashes the first that exists.
    /// </summary>
    private static string CalculateMD5(string filename, string? assemblyName = null)
    {
        using var md5 = System.Security.Cryptography.MD5.Create();

        if (filename != "")
        {
            using var stream = File.OpenRead(filename);
            return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
        }

        var baseDir = AppContext.BaseDirectory;
        var dllPath = Path.Combine(baseDir, (assemblyName ?? "") + ".dll");
        if (File.Exists(dllPath))
        {
            using var stream = File.OpenRead(dllPath);
            return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
        }

        var exePath = Path.Combine(baseDir, (assemblyName ?? "") + ".exe");
        if (File.Exists(exePath))
        {
            using var stream = File.OpenRead(exePath);
            return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
        }

        var sameName = Path.Combine(baseDir, assemblyName ?? "");
        if (File.Exists(sameName))
        {
            using var stream = File.OpenRead(sameName);
            return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
        }

        // Returned only when none of the candidate paths exists.
        return "Undefined";
    }

    /// <summary>
    /// Reads the timestamp after "+build" in the informational version. The rest of the string must
    /// be exactly 14 digits in yyyyMMddHHmmss form, so any trailing text makes the parse fail.
    /// </summary>
    private static DateTime GetBuildDateVer(Assembly assembly)
    {
        const string buildPrefix = "+build";
        var ver = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
        if (ver?.InformationalVersion != null)
        {
            int buildIndex = ver.InformationalVersion.IndexOf(buildPrefix);
            // Index 0 is excluded, so a string that starts with "+build" has no version part and
            // gives default.
            if (buildIndex > 0)
            {
                var dtString = ver.InformationalVersion.Substring(buildIndex + buildPrefix.Length);
                if (DateTime.TryParseExact(dtString, "yyyyMMddHHmmss",
                        System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var result))
                {
                    return result;
                }
            }
        }
        // default is DateTime.MinValue, which serves as the marker for no build date.
        return default;
    }

    private static string GetProductVersion(Assembly assembly)
    {
        var attribute = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
        if (attribute?.InformationalVersion != null)
        {
            return attribute.InformationalVersion;
        }
        return string.Empty;
    }

    private static string GetCompany(Assembly assembly)
    {
        var attribute = assembly.GetCustomAttribute<AssemblyCompanyAttribute>();
        if (attribute?.Company != null)
        {
            return attribute.Company;
        }
        return string.Empty;
    }

    private static string GetCopyright(Assembly assembly)
    {
        var attribute = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>();
        if (attribute?.Copyright != null)
        {
            return attribute.Copyright;
        }
        return string.Empty;
    }

    private static string GetDescription(Assembly assembly)
    {
        var attribute = assembly.GetCustomAttribute<AssemblyDescriptionAttribute>();
        if (attribute?.Description != null)
        {
            return attribute.Description;
        }
        return string.Empty;
    }
}

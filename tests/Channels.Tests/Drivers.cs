using System.Globalization;
using System.Reflection;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Loader;

namespace Channels.Tests;

/// <summary>
/// Loads a channel library from its build folder and opens channels as a device session does:
/// the library's default settings as text, with the test's values over them.
/// </summary>
internal static class Drivers
{
    public static IChannelLibrary Load(string folder, string symbol, Runtime runtime)
    {
        var dir = Path.Combine(Metadata("RepositoryRoot"), folder, Metadata("LibraryOutput"));
        var libraries = LibraryLoader.LoadDrivers<IChannelLibrary>(dir, runtime);
        Assert.True(libraries.ContainsKey(symbol), $"{symbol} not loaded from {dir}");
        return libraries[symbol];
    }

    private static string Metadata(string key)
        => typeof(Drivers).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(x => x.Key == key).Value!;

    public static Channel CreateChannel(IChannelLibrary library, params (string Key, string Value)[] values)
    {
        var settings = library.Settings.ToDictionary(x => x.Key, x => Convert.ToString(x.Value.DefaultValue, CultureInfo.InvariantCulture) ?? "");
        foreach (var (key, value) in values)
            settings[key] = value;
        return library.GetChannelFactory().CreateChannel(settings);
    }

    /// <summary>Reads until count bytes came or the time is up.</summary>
    public static async Task<byte[]> ReadAsync(Channel channel, int count, CancellationToken cancellationToken)
    {
        var buffer = new byte[count];
        var total = 0;
        while (total < count && !cancellationToken.IsCancellationRequested)
            total += await channel.ReadAsync(buffer, total, count - total, cancellationToken);
        return buffer[..total];
    }
}

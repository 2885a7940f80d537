/*
 * Supplies one shared placeholder version per device library. Each placeholder has an empty
 * symbol, no features, and every required session setting used by any of the library's real
 * versions.
 */
using System.Collections.Concurrent;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Application.Features.DeviceLibrary;

internal sealed class EmptyVersion : DeviceVersion
{
    private static readonly ConcurrentDictionary<DeviceLibraryFs, EmptyVersion> _cache = new();

    private EmptyVersion(DeviceLibraryFs deviceLib) : base(deviceLib) { Symbol = ""; }

    public static DeviceVersion Create(DeviceLibraryFs deviceLib)
    {
        // Settings are computed only when a library's placeholder is first created. Later calls
        // return the cached object unchanged.
        return _cache.GetOrAdd(deviceLib, (it) => new EmptyVersion(it)
        {
            RequiredDeviceSessionSettings = GetCombinedVersionSettings(deviceLib),
            Features = new HashSet<DeviceVersionFeatures>()
        });
    }

    private static DeviceSessionRequiredSettings GetCombinedVersionSettings(DeviceLibraryFs deviceLib)
    {
        DeviceSessionRequiredSettings result = default;
        foreach (DeviceVersion ver in deviceLib.DevVersions)
        {
            // Flags are combined with OR. For example, versions needing A and B give A|B.
            result |= ver.RequiredDeviceSessionSettings;
        }

        return result;
    }
}

using Oblatia.AdminTools.Application.Shared;
using Oblatia.AdminTools.Application.Shared.Entities.Device;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Oblatia.AdminTools.Application.Features.Devices.DeviceMode;

/// <summary>
/// Every device of the net by its Id. At start each stored device is made again from its device UI
/// library and version; a device whose library is not loaded is left out (and stays stored).
/// </summary>
public sealed class DeviceModeStore(IServiceProvider services, ILogger<DeviceModeStore> logger) : NetStorageInMemoryCacheBase<AtNetDevice>
{
    internal void Load()
    {
        var config = services.GetRequiredService<IAdminToolsCoreConfig>();
        using var storage = config.StorageFactory.CreateAdminToolsStorage();
        foreach (var stored in storage.Devices.GetValues<IAdminToolsDevicesWithAllInformation>().OrderBy(x => x.Index).ToList())
        {
            try
            {
                var device = AtNetDeviceImpl.Create(stored, config);
                if (device is null)
                {
                    logger.LogWarning("Device {Name}: library {Library} version {Version} is not loaded", stored.Name, stored.UILibrary?.Name, stored.DeviceVersion);
                    continue;
                }
                SetValue(device.Id, device);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Device {Name} can't be made", stored.Name);
            }
        }
    }
}

public sealed class DeviceModeStoreInitializer(DeviceModeStore store) : IInitializer<DeviceModeStore>
{
    public Task Init(CancellationToken cancellation)
    {
        store.Load();
        return Task.CompletedTask;
    }
}

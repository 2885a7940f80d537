/*
 * Builds an exchanger DeviceConfiguration for one stored device, which it reads through a new
 * service scope. It then fills in library names and JSON settings. Protocol and channel settings
 * come from the device's saved JSON; when none is saved, they come from the library's declared
 * defaults. The work is synchronous and returned as a completed task, and an unknown id gives
 * null.
 */
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Infrastructure.LibraryStore;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using Microsoft.Extensions.DependencyInjection;
using System.Text.Json;

namespace Oblatia.AdminTools.Infrastructure
{
    public class DeviceConfigurationProvider : IDeviceConfigurationProvider
    {
        private readonly IAdminToolsLibraryStore _libStore;
        private readonly IServiceScopeFactory _scopeFactory;

        public DeviceConfigurationProvider(IServiceScopeFactory scopeFactory, IAdminToolsLibraryStore libStore)
        {
            _scopeFactory = scopeFactory;
            _libStore = libStore;
        }

        public Task<DeviceConfiguration?> GetDeviceConfigurationById(Guid id)
        {
            // IAdminToolsStorage is registered as scoped, so each call makes its own scope. The
            // storage is disposed when the method returns, which is after config has been built.
            using var scope = _scopeFactory.CreateScope();
            var store = scope.ServiceProvider.GetRequiredService<IAdminToolsStorage>();

            var device = store.Devices
                .GetValues<IAdminToolsDevicesWithAllInformation>()
                .FirstOrDefault(x => x.Id == id);

            DeviceConfiguration? config = default;

            if (device is not null)
            {
                // A device that is found but has no device library reference throws instead of
                // returning null. Missing protocol or channel references only produce empty names.
                if (device.DeviceLibrarySettings?.RefLibrary is null)
                {
                    throw new ArgumentNullException(nameof(device.DeviceLibrarySettings));
                }

                config = new DeviceConfiguration
                {
                    DeviceId = device.Id,
                    DeviceLibrary = device.DeviceLibrarySettings.RefLibrary.Name,
                    ProtocolMapSymbol = device.DeviceLibrarySettings.Settings,
                    ProtocolSymbol = device.ProtocolLibrarySettings?.RefLibrary?.Name ?? "",
                    ProtocolConfig = JsonSerializer.Deserialize<Dictionary<string, string>>(device.ProtocolLibrarySettings?.Settings
                        ?? GetDefault(device.ProtocolLibrarySettings?.RefLibrary?.Name ?? "", _libStore.Protocols)),
                    ChannelSymbol = device.ChannelLibrarySettings?.RefLibrary?.Name ?? "",
                    ChannelConfig = JsonSerializer.Deserialize<Dictionary<string, string>>(
                        device.ChannelLibrarySettings?.Settings
                            ?? GetDefault(device.ChannelLibrarySettings?.RefLibrary?.Name ?? "", _libStore.Channels)),
                    LogAppLevel = false,
                    LogTrace = false
                };
            }

            return Task.FromResult(config);
        }

        string GetDefault<T>(string symbol, LibraryStore<T> store) where T : class, ILibrary
        {
            // Looks the library up by its symbol key. A library that does not implement
            // IHasSettings gives "{}", which deserializes to an empty dictionary.
            var lib = store.FirstOrDefault(x => x.Key == symbol);

            if (lib.Value is not IHasSettings settings)
                return "{}";

            var dict = new Dictionary<string, string>();

            foreach (var set in settings.Settings)
            {
                // A default that is not a string becomes null through the as cast and is written
                // as JSON null, and its key is still kept.
                dict[set.Key] = set.Value.DefaultValue as string;
            }

            return JsonSerializer.Serialize(dict);
        }
    }
}

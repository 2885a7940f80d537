using System.Text.Json;
using Oblatia.AdminTools.Application.Features.Devices.Net;
using Oblatia.AdminTools.Application.Shared;
using Oblatia.AdminTools.Application.Shared.Entities;
using Oblatia.AdminTools.Application.Shared.Entities.Device;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Models;
using Oblatia.AdminTools.DataModel;
using Microsoft.Extensions.DependencyInjection;

namespace Oblatia.AdminTools.Application.Features.Devices;

/// <summary>
/// Adds, changes and deletes the devices of the net and the channels and protocols they use; every
/// change is stored at once.
/// </summary>
public sealed class DeviceService(IServiceProvider services) : ICoreService,
    IHandler<AddNetChannelRequest, AtNetCommChannel>,
    IHandler<AddNetProtocolRequest, AtNetExchangeProtocol>,
    IHandler<DeleteNetChannelRequest>,
    IHandler<DeleteNetProtocolRequest>,
    IHandler<AddNetDeviceRequest, AtNetDevice>,
    IHandler<UpdateNetDeviceRequest>,
    IHandler<CancelNetDeviceEditRequest>,
    IHandler<DeleteNetDeviceRequest>
{
    /// <summary>
    /// Resolved from the container on each access; handlers read it once into a local.
    /// </summary>
    private IAdminToolsCoreConfig Config => services.GetRequiredService<IAdminToolsCoreConfig>();

    public Task<AtNetCommChannel> Handle(AddNetChannelRequest request, CancellationToken cancellationToken) =>
        Config.AtNetCommChannelStore.Create(request.LibrarySymbol, request.SettingsJson);

    public Task<AtNetExchangeProtocol> Handle(AddNetProtocolRequest request, CancellationToken cancellationToken) =>
        Config.AtNetExchangeProtocolLibraryStore.Create(request.LibrarySymbol, request.SettingsJson);

    public Task Handle(DeleteNetChannelRequest request, CancellationToken cancellationToken) => Config.AtNetCommChannelStore.Delete(request.Channel);

    public Task Handle(DeleteNetProtocolRequest request, CancellationToken cancellationToken) => Config.AtNetExchangeProtocolLibraryStore.Delete(request.Protocol);

    public async Task<AtNetDevice> Handle(AddNetDeviceRequest request, CancellationToken cancellationToken)
    {
        var config = Config;
        // Checked before any channel, protocol or device is created.
        ThrowIfInvalid(request.Channel, request.Protocol);
        var objectId = config.NetModeStore.GetId(request.NetObject) ?? throw new InvalidOperationException("The object is not in the net");
        var library = config.LibraryStore.DevicesLibraryUI[request.UILibrarySymbol];
        var version = library.DeviceLibraryFs.DevVersions.FirstOrDefault(x => x.Symbol == request.DeviceVersionSymbol)
            ?? throw new InvalidOperationException($"{request.UILibrarySymbol} has no version {request.DeviceVersionSymbol}");

        var channel = request.Channel;
        // A default channel is created and stored only when none was given and the library has
        // defaults for this version. Protocols work the same way below.
        if (channel is null && library.GetDefaultChannelSettings(version, out var channelDefaults))
            channel = await config.AtNetCommChannelStore.Create(channelDefaults.LibrarySymbol, JsonSerializer.Serialize(channelDefaults.Settings));
        var protocol = request.Protocol;
        if (protocol is null && library.GetDefaultProtocolSettings(version, out var protocolDefaults))
            protocol = await config.AtNetExchangeProtocolLibraryStore.Create(protocolDefaults.LibrarySymbol, JsonSerializer.Serialize(protocolDefaults.Settings));

        var stored = new AdminToolsDevice
        {
            Id = Guid.NewGuid(),
            Created = DateTime.Now,
            Index = request.NetObject.NetDevices.Count,
            Name = request.Caption,
            SerialNumber = request.SerialNumber,
            DeviceVersion = version.Symbol,
            NetNodeId = objectId,
            ChannelLibrarySettingsId = (channel as ApplicationLevelAtNetCommChanel)?.Id,
            ProtocolLibrarySettingsId = (protocol as ApplicationLevelAtLibraryExchangeProtocol)?.Id,
        };
        using (var storage = config.StorageFactory.CreateAdminToolsStorage())
        {
            // Library records are found or added in the same storage, so they are saved together
            // with the device.
            stored.UILibrary = StoredLibraries.FindOrAdd(storage, Core.Models.LibraryType.Device_UI, library.Symbol);
            stored.DeviceLibrarySettings = new LibrarySettings
            {
                Id = Guid.NewGuid(),
                Name = library.HesDeviceLibSymbol,
                Created = DateTime.Now,
                Settings = library.GetProtocolMap(version),
                RefLibrary = StoredLibraries.FindOrAdd(storage, Core.Models.LibraryType.Device, library.HesDeviceLibSymbol),
            };
            storage.Devices.Add(stored);
            await storage.SaveChangesAsync(cancellationToken);
        }

        // The in-memory device is made only after the row is saved, so a failed save leaves the
        // net unchanged.
        var device = new AtNetDeviceImpl(stored.Id, library, version, config) { Caption = request.Caption, SerialNumber = request.SerialNumber, NetObjectId = objectId, Index = stored.Index };
        device.SetChannel(channel);
        device.SetProtocol(protocol);
        config.DeviceModeStore.SetValue(device.Id, device);
        request.NetObject.NetDevices.Add(device);
        return device;
    }

    public async Task Handle(UpdateNetDeviceRequest request, CancellationToken cancellationToken)
    {
        var config = Config;
        if (request.Device is not AtNetDeviceImpl device) throw new InvalidOperationException("The device is not in the net");
        ThrowIfInvalid(request.Channel, request.Protocol);
        // Storing the channel rebuilds it, so the session on it is closed first.
        if (request.Channel != null || !ReferenceEquals(device.Channel, request.Channel) || !ReferenceEquals(device.Protocol, request.Protocol))
            await device.CloseSession(_ => { }, cancellationToken);
        // Channel and protocol are stored before the device row that refers to them.
        if (request.Channel != null) await config.AtNetCommChannelStore.Save(request.Channel);
        if (request.Protocol != null) await config.AtNetExchangeProtocolLibraryStore.Save(request.Protocol);
        using (var storage = config.StorageFactory.CreateAdminToolsStorage())
        {
            // Throws when the device has no stored row.
            var stored = storage.Devices.Values.First(x => x.Id == device.Id);
            stored.Name = device.Caption ?? string.Empty;
            stored.SerialNumber = device.SerialNumber;
            stored.ChannelLibrarySettingsId = (request.Channel as ApplicationLevelAtNetCommChanel)?.Id;
            stored.ProtocolLibrarySettingsId = (request.Protocol as ApplicationLevelAtLibraryExchangeProtocol)?.Id;
            await storage.SaveChangesAsync(cancellationToken);
        }
        // Session data is saved before the channel and protocol are replaced.
        device.SaveSessionData();
        device.SetChannel(request.Channel);
        device.SetProtocol(request.Protocol);
    }

    /// <summary>
    /// An edited value is already in the settings (the editors write through), so the stored settings are read again.
    /// </summary>
    public async Task Handle(CancelNetDeviceEditRequest request, CancellationToken cancellationToken)
    {
        // One storage serves both resets. A device of another type resets nothing.
        var device = request.Device as AtNetDeviceImpl;
        using var storage = Config.StorageFactory.CreateAdminToolsStorage();
        if (device?.Channel is ApplicationLevelAtNetCommChanel channel) await Reset(channel.Id, channel.SettingsWrapper, true);
        if (device?.Protocol is ApplicationLevelAtLibraryExchangeProtocol protocol) await Reset(protocol.Id, protocol.SettingsWrapper, false);

        async Task Reset(Guid id, AtLibrarySettingsWrapper wrapper, bool rebuildsChannel)
        {
            // A missing settings row reads as "{}", so there is nothing to compare and the reset
            // returns at once. Only keys in the stored settings are compared.
            var stored = JsonSerializer.Deserialize<Dictionary<string, string?>>(storage.Settings.Values.FirstOrDefault(x => x.Id == id)?.Settings ?? "{}") ?? [];
            // Settings as stored are left alone: a reset rebuilds the channel, which would close an open session.
            if (stored.All(x => wrapper.HesSettings.GetValueOrDefault(x.Key) == x.Value)) return;
            // The session on a channel to be rebuilt is closed first, as a Save closes it.
            if (rebuildsChannel) await device!.CloseSession(_ => { }, cancellationToken);
            foreach (var (symbol, value) in stored)
                wrapper.HesSettings[symbol] = value;
            // The editors are refreshed from the restored values.
            wrapper.UpdateEditorsFromHesSettings();
        }
    }

    /// <summary>
    /// The channel's and the protocol's settings are checked together, before either is stored.
    /// </summary>
    private static void ThrowIfInvalid(AtNetCommChannel? channel, AtNetExchangeProtocol? protocol) => AtLibrarySettingsWrapper.ThrowIfInvalid(
        (channel as ApplicationLevelAtNetCommChanel)?.SettingsWrapper, (protocol as ApplicationLevelAtLibraryExchangeProtocol)?.SettingsWrapper);

    public async Task Handle(DeleteNetDeviceRequest request, CancellationToken cancellationToken)
    {
        var config = Config;
        if (request.Device is not AtNetDeviceImpl device) throw new InvalidOperationException("The device is not in the net");
        // The session is closed and detached before the row is deleted.
        await device.CloseSession(_ => { }, cancellationToken);
        await config.SessionManager.Detach(device.Id);
        using (var storage = config.StorageFactory.CreateAdminToolsStorage())
        {
            var stored = storage.Devices.Values.FirstOrDefault(x => x.Id == device.Id);
            // A device without a stored row is still removed from memory.
            if (stored != null)
            {
                storage.Devices.Delete(stored);
                await storage.SaveChangesAsync(cancellationToken);
            }
        }
        config.DeviceModeStore.Remove(device.Id);
        // Removed from every object, not only the one that should hold it.
        foreach (var netObject in config.NetModeStore.Net.Objects)
            netObject.NetDevices.Remove(device);
    }
}

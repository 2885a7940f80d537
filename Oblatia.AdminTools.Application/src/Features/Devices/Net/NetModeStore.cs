using Oblatia.AdminTools.Application.Features.Devices.DeviceMode;
using Oblatia.AdminTools.Application.Shared;
using Oblatia.AdminTools.Application.Shared.Entities.Device;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Application.Features.Devices.Net;

/// <summary>
/// The net: its objects by the Id of their stored node, in stored order, each with its devices.
/// </summary>
public sealed class NetModeStore(IAdminToolsStorageFactory storageFactory, DeviceModeStore devices) : NetStorageInMemoryCacheBase<AtNetObject>
{
    public AtNet Net { get; } = new();

    /// <summary>
    /// Returns null when the object is not in the cache. This is a linear scan over all cached
    /// entries.
    /// </summary>
    public Guid? GetId(AtNetObject netObject) => AsEnumerable().Where(x => x.Value == netObject).Select(x => (Guid?)x.Key).FirstOrDefault();

    public void Add(Guid id, AtNetObject netObject)
    {
        // The object is cached under its node Id first, then appended, so Net.Objects keeps the
        // order in which objects are added.
        SetValue(id, netObject);
        Net.Objects.Add(netObject);
    }

    public override void Remove(Guid key)
    {
        // Net.Objects is changed only when the key is cached. An unknown key leaves the list
        // untouched.
        if (TryGetValue(key, out var netObject))
            Net.Objects.Remove(netObject);
        base.Remove(key);
    }

    internal void Load()
    {
        using var storage = storageFactory.CreateAdminToolsStorage();
        // Sorted by Index so that Net.Objects follows the stored order.
        foreach (var node in storage.NetNodes.Values.OrderBy(x => x.Index).ToList())
        {
            var netObject = new AtNetObject { Caption = node.Name };
            // Takes the devices DeviceModeStore holds at this moment, so the devices must already
            // be loaded. Each object's devices are sorted by their own Index.
            netObject.NetDevices.AddRange(devices.Values.OfType<AtNetDeviceImpl>().Where(x => x.NetObjectId == node.Id).OrderBy(x => x.Index));
            Add(node.Id, netObject);
        }
    }
}

public sealed class NetModeStoreInitializer(NetModeStore store) : IInitializer<NetModeStore>
{
    public Task Init(CancellationToken cancellation)
    {
        store.Load();
        return Task.CompletedTask;
    }
}

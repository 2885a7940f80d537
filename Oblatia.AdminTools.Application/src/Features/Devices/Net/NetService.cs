using Oblatia.AdminTools.Application.Features.Devices.DeviceMode;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Models;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Application.Features.Devices.Net;

/// <summary>
/// Gives the net and its devices, and adds, renames and deletes its objects.
/// </summary>
public sealed class NetService(IAdminToolsStorageFactory storageFactory, NetModeStore netStore, DeviceModeStore deviceStore, DeviceService deviceService) :
    IGetSingleInstanceOperationHandler<AtNet>,
    IListOperationHandler<AtNetDevice>,
    IHandler<AddNetObjectRequest, AtNetObject>,
    IHandler<UpdateNetObjectRequest>,
    IHandler<DeleteNetObjectRequest>
{
    public Task<AtNet?> Get() => Task.FromResult<AtNet?>(netStore.Net);

    public Task<List<AtNetDevice>> List() => Task.FromResult(netStore.Net.Objects.SelectMany(x => x.NetDevices).ToList());

    public async Task<AtNetObject> Handle(AddNetObjectRequest request, CancellationToken cancellationToken)
    {
        // Index is the object count before the add, so the new node sorts last. For example, three
        // objects give the new node Index 3.
        var node = new NetNode { Id = Guid.NewGuid(), Created = DateTime.Now, Index = netStore.Net.Objects.Count, Name = request.Caption };
        using (var storage = storageFactory.CreateAdminToolsStorage())
        {
            storage.NetNodes.Add(node);
            // Saved before the cache is touched, so a failed save leaves the net unchanged.
            await storage.SaveChangesAsync(cancellationToken);
        }
        var netObject = new AtNetObject { Caption = request.Caption };
        netStore.Add(node.Id, netObject);
        return netObject;
    }

    public async Task Handle(UpdateNetObjectRequest request, CancellationToken cancellationToken)
    {
        // Only the name is persisted. The caption has already been changed on the object the
        // caller holds.
        var id = netStore.GetId(request.NetObject) ?? throw new InvalidOperationException("The object is not in the net");
        using var storage = storageFactory.CreateAdminToolsStorage();
        // First throws when the cached object has no stored node.
        var node = storage.NetNodes.Values.First(x => x.Id == id);
        node.Name = request.NetObject.Caption;
        await storage.SaveChangesAsync(cancellationToken);
    }

    public async Task Handle(DeleteNetObjectRequest request, CancellationToken cancellationToken)
    {
        var id = netStore.GetId(request.NetObject) ?? throw new InvalidOperationException("The object is not in the net");
        // Iterates a copy, so NetDevices can change while each device is deleted. If one delete
        // throws, the object stays stored and cached.
        foreach (var device in request.NetObject.NetDevices.ToList())
            await deviceService.Handle(new DeleteNetDeviceRequest(device), cancellationToken);
        using (var storage = storageFactory.CreateAdminToolsStorage())
        {
            // A node already missing from storage is not an error. The object is still removed
            // from the cache.
            var node = storage.NetNodes.Values.FirstOrDefault(x => x.Id == id);
            if (node != null)
            {
                storage.NetNodes.Delete(node);
                await storage.SaveChangesAsync(cancellationToken);
            }
        }
        netStore.Remove(id);
    }
}

using Oblatia.AdminTools.Core.Abstractions;

namespace Oblatia.AdminTools.Application.Features.Scenarios.Commands;

/// <summary>
/// Deletes a stored scenario; false when there is none with the Id.
/// </summary>
public class DeleteScenarioCommandHandler(IAdminToolsStorageFactory storageFactory) : IDeleteOperationHandler<DeleteScenarioRequest>
{
    public async Task<bool> Delete(DeleteScenarioRequest entity)
    {
        using var storage = storageFactory.CreateAdminToolsStorage();
        var stored = storage.Scenarios.Values.FirstOrDefault(x => x.Id == entity.Id);
        if (stored is null)
            return false;
        storage.Scenarios.Delete(stored);
        await storage.SaveChangesAsync();
        return true;
    }
}

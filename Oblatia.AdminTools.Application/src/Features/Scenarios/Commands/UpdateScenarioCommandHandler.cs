using System.Text.Json;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel.Exceptions;

namespace Oblatia.AdminTools.Application.Features.Scenarios.Commands;

/// <summary>
/// Renames a stored scenario and replaces its chain of actions; an unknown Id is a validation error.
/// </summary>
public class UpdateScenarioCommandHandler(IAdminToolsStorageFactory storageFactory) : IUpdateOperationHandler<UpdateScenarioRequest>
{
    /// <summary>
    /// Blocks the calling thread until the async update has finished.
    /// </summary>
    public UpdateScenarioRequest Update(UpdateScenarioRequest entity) => UpdateAsync(entity).GetAwaiter().GetResult();

    public async Task<UpdateScenarioRequest> UpdateAsync(UpdateScenarioRequest entity)
    {
        using var storage = storageFactory.CreateAdminToolsStorage();
        // A missing Id throws before any field is changed or saved.
        var stored = storage.Scenarios.Values.FirstOrDefault(x => x.Id == entity.Id)
            ?? throw new AtValidationException($"Scenario {entity.Id} not found");
        stored.Name = entity.Name;
        stored.ActionsJson = JsonSerializer.Serialize(entity.RootAction, AddScenarioCommandHandler.SerializerOptions);
        // Only UpdateAt is refreshed, in UTC. CreateAt keeps its stored value.
        stored.UpdateAt = DateTime.UtcNow;
        storage.Scenarios.Update(stored);
        await storage.SaveChangesAsync();
        // Returns the request itself, not the stored entity.
        return entity;
    }
}

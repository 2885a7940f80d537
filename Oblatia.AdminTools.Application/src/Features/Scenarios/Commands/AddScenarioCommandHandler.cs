using System.Text.Json;
using Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;
using Oblatia.AdminTools.Application.Features.Scenarios.Queries;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Models;

namespace Oblatia.AdminTools.Application.Features.Scenarios.Commands;

/// <summary>
/// Stores a new scenario with its chain of actions written as the scenario graph JSON.
/// </summary>
public class AddScenarioCommandHandler(IAdminToolsStorageFactory storageFactory) : IAddOperationHandler<ScenarioResponse, AddScenarioRequest>
{
    /// <summary>
    /// Both the add and update handlers write the graph JSON with these options, so every stored
    /// scenario has the same shape whichever handler wrote it.
    /// </summary>
    internal static readonly JsonSerializerOptions SerializerOptions = new() { Converters = { new ActionConverterFactory() } };

    public async Task<ScenarioResponse> Create(AddScenarioRequest request)
    {
        var entity = new ScenarioEntity(request.Name) { ActionsJson = JsonSerializer.Serialize(request.RootAction, SerializerOptions) };
        using var storage = storageFactory.CreateAdminToolsStorage();
        storage.Scenarios.Add(entity);
        // Id, CreateAt and UpdateAt are read only after SaveChangesAsync, so the response carries
        // whatever values the entity holds once saved.
        await storage.SaveChangesAsync();
        // The response returns the request's action tree as given, not one read back from
        // ActionsJson.
        return new ScenarioResponse(entity.Id, entity.Name, request.RootAction, entity.CreateAt, entity.UpdateAt);
    }
}

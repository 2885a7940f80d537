/*
 * Declares the requests to delete, add and update a scenario, each identified by Id or carrying a
 * name and a root action chain.
 */
using Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;
using Oblatia.AdminTools.Application.Features.Scenarios.Queries;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Application.Features.Scenarios.Commands;

public record DeleteScenarioRequest(Guid Id) : IDelete<DeleteScenarioRequest>;

/// <summary>
/// RootAction defaults to null, so a scenario can be added with a name only.
/// </summary>
public record AddScenarioRequest(string Name, ActionBase? RootAction = null) : IAdd<ScenarioResponse, AddScenarioCommandHandler>;

public record UpdateScenarioRequest(Guid Id, string Name, ActionBase? RootAction) : IUpdate<UpdateScenarioRequest>;

using Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;
using Oblatia.AdminTools.Application.Features.Scenarios.Commands;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Application.Features.Scenarios.Queries;

/// <summary>
/// A stored scenario: its name, its chain of actions (null when it has none) and its dates.
/// </summary>
public record ScenarioResponse(Guid Id, string Name, ActionBase? RootAction, DateTime Created, DateTime? Updated)
    : IListItems<ScenarioResponse>, IAdd<ScenarioResponse, AddScenarioRequest>;

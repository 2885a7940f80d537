using Oblatia.AdminTools.Application.Features.Scenarios.Queries;

namespace Oblatia.AdminTools.Application.Features.Scenarios.Abstraction;

/// <summary>
/// Exports a scenario to a file in a folder and imports one from a file.
/// </summary>
public interface IScenarioExchange
{
    Task Export(string directoryPath, ScenarioResponse scenario);
    Task<ScenarioResponse> Import(string filePath);
}

using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;

/// <summary>
/// What a C# script of a scenario gives back as its last expression: its name, the parameters and
/// action slots it takes, and its work.
/// </summary>
public interface IScript
{
    string Name { get; }
    IReadOnlyDictionary<string, ParameterDefinition> Parameters { get; }
    IReadOnlyDictionary<string, ActionSlot> ActionSlots { get; }
    Task<ActionResult> ExecuteAsync(ScenarioContext context, IReadOnlyDictionary<string, object> parameters,
        IReadOnlyDictionary<string, ActionBase> actions, ScriptHostInfo host, CancellationToken cancellationToken);
}

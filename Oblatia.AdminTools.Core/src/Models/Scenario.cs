namespace Oblatia.AdminTools.Core.Models;

/// <summary>
/// This class represents a scenario, which is defined as a set of scripts to be executed.
/// </summary>
public class Scenario
{
    /// <summary>
    /// A new instance gets its own Id at creation, before it is stored.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    /// <summary>
    /// Hash of the scenario.
    /// </summary>
    public string Hash { get; set; } = string.Empty;

    /// <summary>
    /// Name of the scenario.
    /// </summary>
    public required string Name { get; set; }

    /// <summary>
    /// Description of the scenario.
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// Timestamp of the last execution of the scenario.
    /// </summary>
    public DateTime? LastRunAt { get; set; }

    /// <summary>
    /// Timestamp of the creation of the scenario.
    /// </summary>
    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;

    /// <summary>
    /// Timestamp of the update of the scenario.
    /// </summary>
    public DateTime UpdatedAt { get; set; } = DateTime.UtcNow;

    /// <summary>
    /// Links to scripts; run order is given by ScriptInScenario.Sequence, not by the order of this
    /// collection.
    /// </summary>
    public virtual ICollection<ScriptInScenario> ScriptInScenarios { get; set; } = [];
}

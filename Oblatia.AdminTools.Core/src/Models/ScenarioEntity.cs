using System;

namespace Oblatia.AdminTools.Core.Models;

/// <summary>
/// This class represents a scenario entity, which
/// the scenario itself which is implemented as a
/// set of actions, which are to be included in the scenario.
/// </summary>
public class ScenarioEntity
{
    /// <summary>
    /// Both shorter constructors delegate to the full one, so every instance gets a fresh Id and
    /// UTC timestamps.
    /// </summary>
    public ScenarioEntity() : this(Guid.NewGuid(), string.Empty)
    {
    }

    public ScenarioEntity(string name) : this(Guid.NewGuid(), name)
    {
    }

    public string Name { get; set; } = string.Empty;
    /// <summary>
    /// Defaults to an empty JSON object, so it parses before any actions are added.
    /// </summary>
    public string ActionsJson { get; set; } = "{}";

    public ScenarioEntity(Guid id, string name)
    {
        Id = id;
        Name = name;
        CreateAt = DateTime.UtcNow;
        UpdateAt = DateTime.UtcNow;
    }

    public Guid Id { get; set; }

    public DateTime CreateAt { get; set; }

    public DateTime? UpdateAt { get; set; }
}

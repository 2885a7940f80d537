using Oblatia.AdminTools.Core.Shared;

namespace Oblatia.AdminTools.Core.Abstractions;

/// <summary>
/// Identity shared by all application-level entities.
/// </summary>
public interface IApplicationLevelEntity
{
    Guid Id { get; }
}

public interface IApplicationLevelEntity<out TInterface> : IApplicationLevelEntity
{
    /// <summary>
    /// store for entity meta information key-value pairs
    /// </summary>
    MetaStore Meta { get; }

    /// <summary>
    /// gets base type to work with this entity as entity in application
    /// </summary>
    TInterface AsBaseEntity();
}

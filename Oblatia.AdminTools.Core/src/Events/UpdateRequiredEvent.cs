using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Events
{
    /// <summary>
    /// Represents an event that occurs when an application-level entity requires an update.
    /// </summary>
    public record UpdateRequiredEvent<TEntity>(IApplicationLevelEntity<TEntity> Entity, string? Reason = default!) : IAtEvent
        where TEntity : IUpdate<TEntity>;
}

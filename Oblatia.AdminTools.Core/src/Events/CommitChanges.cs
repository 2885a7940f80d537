/*
 * An IRequest that carries one entity of any type, set once through the constructor.
 */
namespace Oblatia.AdminTools.Core.Events;

using Oblatia.AdminTools.DataModel;

public class CommitChanges<TEntity>(TEntity entity) : IRequest
{
    public TEntity Entity { get; } = entity;
}

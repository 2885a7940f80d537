/*
 * Handler contract that updates a TEntity synchronously or asynchronously and returns the entity.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Abstractions;

public interface IUpdateOperationHandler<TEntity> : IOperationHandler
    where TEntity : IUpdate<TEntity>
{
    TEntity Update(TEntity entity);
    Task<TEntity> UpdateAsync(TEntity entity);
}

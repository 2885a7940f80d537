/*
 * Handler contract that deletes a TEntity and reports the outcome as bool.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Abstractions;

public interface IDeleteOperationHandler<TEntity> : IOperationHandler
    where TEntity : IDelete<TEntity>
{
    Task<bool> Delete(TEntity entity);
}

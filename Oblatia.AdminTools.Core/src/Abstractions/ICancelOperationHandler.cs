/*
 * Handler contract that cancels a TEntity and reports the outcome as bool.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Abstractions;

public interface ICancelOperationHandler<TEntity> : IOperationHandler
    where TEntity : ICancel<TEntity>
{
    Task<bool> Cancel(TEntity entity);
}

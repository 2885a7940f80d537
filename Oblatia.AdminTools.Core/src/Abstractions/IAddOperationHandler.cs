/*
 * Declares the handler contract that asynchronously creates a TEntity from a create request.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Abstractions;

public interface IAddOperationHandler<TEntity, TCreateItemRequest> : IOperationHandler
    where TEntity : IAdd<TEntity, TCreateItemRequest>
{
    Task<TEntity> Create(TCreateItemRequest request);
}

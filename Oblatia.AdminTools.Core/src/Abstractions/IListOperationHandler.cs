/*
 * Two handler contracts list TEntity items, one without input and one filtered by TCriteria; the
 * criteria form also requires a reference type.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Abstractions;

public interface IListOperationHandler<TEntity> : IOperationHandler
    where TEntity : IListItems<TEntity>
{
    Task<List<TEntity>> List();
}

public interface IListOperationHandler<TEntity, TCriteria> : IOperationHandler
    where TEntity : class, IListItems<TEntity, TCriteria>
{
    Task<List<TEntity>> List(TCriteria criteria);
}

/*
 * Two handler contracts fetch a single TEntity, one without input and one by TCriteria; both
 * declare a nullable result.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Abstractions;

public interface IGetSingleInstanceOperationHandler<TEntity> : IOperationHandler
    where TEntity : IGetSingleInstance<TEntity>
{
    public Task<TEntity?> Get();
}

public interface IGetSingleInstanceOperationHandler<TEntity, TCriteria> : IOperationHandler
    where TEntity : IGetSingleInstance<TEntity, TCriteria>
{
    public Task<TEntity?> Get(TCriteria criteria);
}

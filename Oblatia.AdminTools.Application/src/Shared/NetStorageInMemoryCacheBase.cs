/*
 * Specializes the initializable in-memory cache to use Guid keys.
 */
namespace Oblatia.AdminTools.Application.Shared;

public abstract class NetStorageInMemoryCacheBase<TEntity> : InitableInMemoryCacheBase<Guid, TEntity>;

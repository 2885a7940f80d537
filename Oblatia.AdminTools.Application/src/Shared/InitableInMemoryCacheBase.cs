/*
 * Adds the core singleton-with-init service contract to the in-memory cache base.
 */
using Oblatia.AdminTools.Core.Abstractions;

namespace Oblatia.AdminTools.Application.Shared;

public abstract class InitableInMemoryCacheBase<TKey, TEntity> : InMemoryCacheBase<TKey, TEntity>, ICoreSingletonServiceWithInit;

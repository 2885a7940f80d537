/*
 * A generic success event that holds one entity and is also an EventArgs. The constraints require
 * TEntity to derive from TOperation, which must be an ICoreOperation.
 */
using System;

namespace Oblatia.AdminTools.Core.Events;

using Oblatia.AdminTools.DataModel;

public class CoreOperationCompleteSuccessEvent<TEntity, TOperation>(TEntity entity) : EventArgs, IAtEvent
    where TEntity : TOperation where TOperation : ICoreOperation
{
    public TEntity Entity { get; } = entity;
}

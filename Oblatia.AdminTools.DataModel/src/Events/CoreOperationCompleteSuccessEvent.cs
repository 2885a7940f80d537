/*
 * Event payload that carries one entity, fixed at construction; the constraints require TEntity to
 * be a TOperation and TOperation to implement ICoreOperation.
 */
using System;

namespace Oblatia.AdminTools.DataModel.Events;

public class CoreOperationCompleteSuccessEvent<TEntity, TOperation> : EventArgs, IAtEvent
    where TEntity : TOperation
    where TOperation : ICoreOperation
{
    public CoreOperationCompleteSuccessEvent(TEntity entity)
    {
        Entity = entity;
    }

    public TEntity Entity { get; }
}

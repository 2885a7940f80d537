/*
 * Handler contract that clones a TEntity, taking an optional caption that defaults to empty.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Abstractions;

public interface ICloneOperationHandler<TEntity> : IOperationHandler
    where TEntity : IClone<TEntity>
{
    Task<TEntity> Clone(TEntity entity, string newItemCaption = "");
}

/*
 * Resolves an operation handler instance by its interface type T.
 */
namespace Oblatia.AdminTools.Core.Abstractions;

public interface IHandlersProvider
{
    T GetHandler<T>() where T : IOperationHandler;
}

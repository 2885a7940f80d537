/*
 * Disposable unit of work offering synchronous and cancellable asynchronous saves.
 */
namespace Oblatia.AdminTools.Core.Abstractions;

public interface IUnitOfWork : IDisposable
{
    Task SaveChangesAsync(CancellationToken cancellationToken = default);
    void SaveChanges();
}

/*
 * Declares one asynchronous, cancellable initialization entry point for the core.
 */
namespace Oblatia.AdminTools.Core.Abstractions;

public interface IAdminToolsCoreInitializer
{
    Task Init(CancellationToken cancellationToken = default);
}

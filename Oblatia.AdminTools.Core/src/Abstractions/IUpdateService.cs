/*
 * Exposes the current version and the steps to check, download and apply an update.
 */
namespace Oblatia.AdminTools.Core.Abstractions;

public interface IUpdateService
{
    Version ActualVersion { get; }

    Task CheckUpdate(CancellationToken cancellation = default);

    Task DownloadLastUpdate(CancellationToken cancellation = default);

    Task ApplyUpdate();
}

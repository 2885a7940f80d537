namespace Oblatia.AdminTools.Core.Abstractions;

/// <summary>
/// Async initialisation step that can be cancelled.
/// </summary>
public interface IInitializer
{
    Task Init(CancellationToken cancellation);
}

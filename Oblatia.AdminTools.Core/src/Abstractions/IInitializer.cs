namespace Oblatia.AdminTools.Core.Abstractions;

/// <summary>
/// Async initialisation step that can be cancelled.
/// </summary>
public interface IInitializer
{
    Task Init(CancellationToken cancellation);
}

/// <summary>
/// The initializer of the core service T.
/// </summary>
public interface IInitializer<T> : IInitializer;

namespace Oblatia.AdminTools.Core.Abstractions;

/// <summary>
/// Marks the class as the single instance that serves TService.
/// </summary>
public interface ISingletonServiceOf<TService>;

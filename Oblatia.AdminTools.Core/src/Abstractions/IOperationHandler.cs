namespace Oblatia.AdminTools.Core.Abstractions;

/// <summary>
/// Marker of every handler that IHandlersProvider resolves.
/// </summary>
public interface IOperationHandler;

namespace Oblatia.AdminTools.Core.Abstractions;

/// <summary>
/// Marker of a service of the core.
/// </summary>
public interface ICoreService;

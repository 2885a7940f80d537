namespace Oblatia.AdminTools.Core.Abstractions;

/// <summary>
/// Marker of a core service that its IInitializer&lt;T&gt; prepares at start.
/// </summary>
public interface ICoreServiceWithInit : ICoreService;

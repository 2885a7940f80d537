namespace Oblatia.AdminTools.Core.Abstractions;

/// <summary>
/// A core service with init that lives once for the whole application.
/// </summary>
public interface ICoreSingletonServiceWithInit : ICoreServiceWithInit;

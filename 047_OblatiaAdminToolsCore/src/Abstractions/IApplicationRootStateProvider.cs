using Oblatia.AdminTools.Core.Models;

namespace Oblatia.AdminTools.Core.Abstractions;

/// <summary>
/// Singleton whose State can be used only after its initialisation has run.
/// </summary>
public interface IApplicationRootStateProvider : ICoreSingletonServiceWithInit
{
    AtApplicationState State { get; }
}

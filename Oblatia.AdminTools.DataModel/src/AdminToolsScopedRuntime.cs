using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Runtime handed to the libraries of one log scope (a device session); null scope is the
/// application's own runtime.
/// </summary>
public abstract class AdminToolsScopedRuntime(IRuntimeLogScope? scope) : Runtime
{
    public IRuntimeLogScope? Scope { get; } = scope;
}

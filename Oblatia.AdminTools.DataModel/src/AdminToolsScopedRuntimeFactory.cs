namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Makes the runtime of a log scope; the host supplies the implementation.
/// </summary>
public abstract class AdminToolsScopedRuntimeFactory
{
    public abstract AdminToolsScopedRuntime CreateRuntime(IRuntimeLogScope? scope);
}

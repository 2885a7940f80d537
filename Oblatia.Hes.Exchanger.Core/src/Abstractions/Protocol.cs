namespace Oblatia.Hes.Exchanger.Core.Abstractions;

/// <summary>
/// A protocol instance. Devices reach its functions by name through <see cref="Exports"/> (see
/// <see cref="ExportUtils.Call"/>), so a device library needs no reference to the protocol's
/// assembly.
/// </summary>
public abstract class Protocol
{
    protected Runtime _runtime;

    protected Protocol(Runtime runtime)
    {
        _runtime = runtime;
    }

    /// <summary>
    /// For a derived protocol that keeps its runtime itself.
    /// </summary>
    protected Protocol() { }

    public Runtime Runtime => _runtime;

    public IReadOnlyDictionary<string, Delegate> Exports { get; protected set; } = new Dictionary<string, Delegate>();
}

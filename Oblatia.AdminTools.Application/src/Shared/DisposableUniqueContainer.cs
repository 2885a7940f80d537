namespace Oblatia.AdminTools.Application.Shared;

/// <summary>
/// Collects undo actions and disposables; Dispose runs each once and empties the container, which
/// stays usable for new entries.
/// </summary>
public sealed class DisposableUniqueContainer : IDisposable
{
    private readonly List<Action> _actions = [];

    public void Add(Action onDispose)
    {
        lock (_actions) _actions.Add(onDispose);
    }

    public void AddRange(IEnumerable<IDisposable> disposables)
    {
        foreach (var disposable in disposables)
            Add(disposable.Dispose);
    }

    public void Dispose()
    {
        Action[] actions;
        lock (_actions)
        {
            actions = [.. _actions];
            _actions.Clear();
        }
        foreach (var action in actions)
            action();
    }
}

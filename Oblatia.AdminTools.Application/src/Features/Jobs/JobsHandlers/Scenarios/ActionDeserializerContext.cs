/*
 * Collects actions as they are read and resolves references between them in any order. A caller
 * asks for an action by id, and its callback runs at once if the action is already registered, or
 * later when RegisterAction stores it. Scripts holds the script sources that the reader loads
 * before the actions.
 */
using System.Collections.Concurrent;
using Microsoft.Extensions.Logging;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;

public class ActionDeserializerContext
{
    private readonly ConcurrentDictionary<Guid, ActionBase> _actions = new ConcurrentDictionary<Guid, ActionBase>();

    private readonly ConcurrentDictionary<Guid, ConcurrentBag<Action<ActionBase>>> _pendingCallbacks =
        new ConcurrentDictionary<Guid, ConcurrentBag<Action<ActionBase>>>();

    public Dictionary<string, string> Scripts = new Dictionary<string, string>();

    public IReadOnlyDictionary<Guid, ActionBase> Actions => _actions;

    public void RegisterAction(ActionBase action)
    {
        // A repeated id replaces the earlier action, but callbacks that already ran keep the old
        // instance.
        _actions[action.Id] = action;
        InvokePendingCallbacks(action);
    }

    /// <summary>
    /// The second lookup after adding to the bag covers an action registered between the first
    /// check and the add. InvokePendingCallbacks removes the bag, so the callback still runs once.
    /// </summary>
    public void RegisterCallbackWhenAvaliable(Guid actionId, Action<ActionBase> callback)
    {
        if (_actions.TryGetValue(actionId, out var targetAction))
        {
            callback(targetAction);
            return;
        }

        var callbacks = _pendingCallbacks.GetOrAdd(actionId, _ => new ConcurrentBag<Action<ActionBase>>());
        callbacks.Add(callback);
        if (_actions.TryGetValue(actionId, out var targetActionNew))
        {
            InvokePendingCallbacks(targetActionNew);
        }
    }

    public void InvokePendingCallbacks(ActionBase action)
    {
        if (_pendingCallbacks.TryRemove(action.Id, out var callbacks))
        {
            foreach (var callback in callbacks)
            {
                try
                {
                    callback(action);
                }
                catch (Exception exception)
                {
                    throw new InvalidOperationException($"Error invoking pending callback for {action}", exception);
                }
            }
        }
    }
}

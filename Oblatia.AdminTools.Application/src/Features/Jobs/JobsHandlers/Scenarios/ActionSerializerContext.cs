/*
 * Carries traversal state for one Write call: the pending stack, ids already emitted, script
 * sources by id, and the options converters use for nested values. TryAddAction skips visited ids,
 * and the writer checks again on pop.
 */
using System.Text.Json;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;

public class ActionSerializerContext
{
    public JsonSerializerOptions SerializeOptions { get; init; }

    public Stack<ActionBase> Stack { get; } = new Stack<ActionBase>();

    public HashSet<Guid> VisitedAction { get; } = new HashSet<Guid>();

    public Dictionary<string, string> Scripts { get; } = new Dictionary<string, string>(StringComparer.Ordinal);

    public bool TryAddAction(ActionBase action)
    {
        if (VisitedAction.Contains(action.Id)) return false;
        Stack.Push(action);
        return true;
    }
}

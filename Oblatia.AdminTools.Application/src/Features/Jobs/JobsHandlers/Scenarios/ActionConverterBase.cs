/*
 * Adapts the untyped IActionConverter contract to a typed one: the explicit interface members cast
 * or forward to the abstract Write and ReadTyped that subclasses implement. A write with the wrong
 * action type throws ArgumentException. TypeName defaults to the simple class name of TAction, and
 * ActionGraphConverter registers converters under that key.
 */
using System.Text.Json;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;

public abstract class ActionConverterBase<TAction> : IActionConverter<TAction> where TAction : ActionBase
{
    public abstract void Write(Utf8JsonWriter writer, TAction action, ActionSerializerContext ctx);
    public abstract TAction ReadTyped(JsonElement data, Guid actionId, ActionDeserializerContext ctx);
    public virtual string TypeName => typeof(TAction).Name;

    void IActionConverter.Write(Utf8JsonWriter writer, ActionBase action, ActionSerializerContext ctx)
    {
        if (action is not TAction typed)
            throw new ArgumentException($"Invalid action type. Expected {typeof(TAction).Name}, got {action.GetType().Name}");

        Write(writer, typed, ctx);
    }

    ActionBase IActionConverter.Read(JsonElement data, Guid actionId, ActionDeserializerContext ctx)
    {
        return ReadTyped(data, actionId, ctx);
    }
}

/*
 * Stores a script action as a script id, typed parameters and named slots that point to other
 * actions by id. The script source goes into the graph's shared scripts section, and the data only
 * refers to it, so reading needs that section loaded first. Slot targets are queued for writing
 * through the context and reconnected on read through deferred callbacks.
 */
using System.Text;
using System.Text.Json;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;

public sealed class CSharpScriptActionConverter : ActionConverterBase<CSharpScriptAction>
{
    private const string _scriptIdProperty = "scriptId";
    private const string _paramMapProperty = "paramMap";
    private const string _actionSlotsProperty = "actionMap";

    public override void Write(Utf8JsonWriter writer, CSharpScriptAction action, ActionSerializerContext ctx)
    {
        if (!ctx.Scripts.TryGetValue(action.ScriptSource, out var scriptId))
        {
            // The id comes from ToSha256Hash of the source, so identical sources produce one
            // shared entry.
            scriptId = action.ScriptSource.ToSha256Hash();
            ctx.Scripts[scriptId] = action.ScriptSource;
        }

        writer.WriteStartObject();

        writer.WriteString(_scriptIdProperty, scriptId);

        WriteParameters(writer, ctx, action);
        WriteActionSlots(writer, ctx, action);

        writer.WriteEndObject();
    }

    public override CSharpScriptAction ReadTyped(JsonElement data, Guid actionId, ActionDeserializerContext ctx)
    {
        // A missing or non-string scriptId, or an id absent from the scripts read earlier, rejects
        // the whole graph.
        if (!data.TryGetProperty(_scriptIdProperty, out var scriptIdElement)
            || scriptIdElement.ValueKind != JsonValueKind.String)
        {
            throw new JsonException("scriptId is required and must be a string");
        }

        var scriptId = scriptIdElement.GetString()!;
        if (!ctx.Scripts.TryGetValue(scriptId, out var scriptSource))
        {
            throw new JsonException($"Script with id '{scriptId}' not found in graph.scripts");
        }

        var scriptAction = new CSharpScriptAction(actionId, scriptSource);

        if (data.TryGetProperty(_paramMapProperty, out var paramsElement))
        {
            foreach (JsonProperty property in paramsElement.EnumerateObject())
            {
                var typeString = property.Value.GetProperty("type");
                var valueSring = property.Value.GetProperty("value");
                // The stored assembly-qualified name must resolve, since throwOnError is true, and
                // the value is then converted to that type; for example,
                // {"value":5,"type":"System.Int32, ..."} gives an Int32 of 5.
                var type = Type.GetType(typeString.GetString()!, true)!;
                var value = property.Value.GetProperty("value").ToObject(type);
                scriptAction.AddParameter(property.Name, value);
            }
        }

        if (data.TryGetProperty(_actionSlotsProperty, out var actionSlots))
        {
            foreach (JsonProperty property in actionSlots.EnumerateObject())
            {
                var id = property.Value.GetGuid();
                // Each slot is filled when its target is registered, at once if the target was
                // already read. The foreach variable property is a new variable on each iteration,
                // so each callback keeps its own slot name.
                ctx.RegisterCallbackWhenAvaliable(id, target => { scriptAction.AddSlot(property.Name, target); });
            }
        }

        return scriptAction;
    }

    private static void WriteActionSlots(Utf8JsonWriter writer, ActionSerializerContext ctx, CSharpScriptAction script)
    {
        writer.WritePropertyName(_actionSlotsProperty);
        writer.WriteStartObject();
        if (script.ActionSlots is not null)
            foreach ((string name, ActionBase action) in script.ActionSlots)
            {
                writer.WriteString(name, action.Id);
                // Queues the slot target for the graph walk unless it was already emitted.
                ctx.TryAddAction(action);
            }

        writer.WriteEndObject();
    }

    private static void WriteParameters(Utf8JsonWriter writer, ActionSerializerContext ctx, CSharpScriptAction script)
    {
        writer.WritePropertyName(_paramMapProperty);
        writer.WriteStartObject();
        foreach (KeyValuePair<string, object?> kv in script.Parameters)
        {
            writer.WritePropertyName(kv.Key);
            writer.WriteStartObject();
            // A null value is recorded with the object type, so reading still has a type to
            // resolve.
            if (kv.Value is null)
            {
                writer.WriteNull("value");
                writer.WriteString("type", typeof(object).AssemblyQualifiedName);
            }
            else
            {
                writer.WritePropertyName("value");
                JsonSerializer.Serialize(writer, kv.Value, kv.Value!.GetType(), ctx.SerializeOptions);
                writer.WriteString("type", kv.Value!.GetType().AssemblyQualifiedName);
            }

            writer.WriteEndObject();
        }

        writer.WriteEndObject();
    }
}

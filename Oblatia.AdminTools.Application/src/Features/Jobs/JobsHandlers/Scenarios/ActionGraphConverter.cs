/*
 * Writes an action graph as one flat JSON object and rebuilds it on read. rootId names the start
 * action, scripts maps script ids to sources, and actions maps each action id to its type name,
 * converter-written data and optional nextActionId. Writing walks the graph from the root with an
 * explicit stack and buffers each action's data, because converters add scripts and push linked
 * actions while they write. Reading creates actions in document order and links them through
 * ActionDeserializerContext callbacks, so a reference may point to an action that appears later.
 * Per-type work is delegated to converters looked up by type name.
 */
using System.Buffers;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;

public class ActionGraphConverter : JsonConverter<ActionBase?>
{
    private const string _rootIdNameProperty = "rootId";
    private const string _scriptsNameProperty = "scripts";
    private const string _actionsNameProperty = "actions";
    private const string _typeActionNameProperty = "type";
    private const string _dataNameProperty = "data";
    private const string _nextActionIdNameProperty = "nextActionId";
    public static readonly JsonSerializerOptions s_defaultSerializeOptions = new JsonSerializerOptions
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase, WriteIndented = false
    };

    /// <summary>
    /// Keyed by converter TypeName. It is filled once in the static constructor and only read
    /// afterwards.
    /// </summary>
    private static readonly Dictionary<string, IActionConverter> _converters = new Dictionary<string, IActionConverter>();

    static ActionGraphConverter()
    {
        RegisterConverter<StubActionConverter>();
        RegisterConverter<CSharpScriptActionConverter>();
        RegisterConverter<ExchangeActionConverter>();
    }

    /// <summary>
    /// Reads TypeName by reflection on the concrete converter, and a missing, non-string or blank
    /// name fails type initialization. TryAdd keeps the first converter for a name and ignores
    /// later ones.
    /// </summary>
    private static void RegisterConverter<TConverter>() where TConverter : IActionConverter, new()
    {
        var converter = new TConverter();
        var typeNameProperty = converter.GetType().GetProperty("TypeName", BindingFlags.Instance | BindingFlags.Public);
        if (typeNameProperty is null || typeNameProperty.PropertyType != typeof(string))
        {
            throw new InvalidOperationException(
                $"Converter {converter.GetType().Name} must expose a public string property 'TypeName'.");
        }
        string? typeName = (string?)typeNameProperty.GetValue(converter);
        if (string.IsNullOrWhiteSpace(typeName))
        {
            throw new InvalidOperationException(
                $"Converter {converter.GetType().Name} returned null or empty 'TypeName'.");
        }
        _converters.TryAdd(typeName, converter);
    }


    /// <summary>
    /// Expects the reader on the graph object's StartObject, which the first Read skips. Nested
    /// objects are consumed inside their cases, so the first EndObject seen at this level ends the
    /// graph. For A with nextActionId B, A is created and registered first with a pending callback
    /// for B; when B is registered, the callback sets A.NextAction to B.
    /// </summary>
    public override ActionBase? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        Guid rootId = Guid.Empty;
        ActionDeserializerContext ctx = new ActionDeserializerContext();

        string? currentProperty = string.Empty;
        while (reader.Read())
        {
            if (reader.TokenType == JsonTokenType.EndObject)
            {
                break;
            }

            if (reader.TokenType == JsonTokenType.PropertyName)
            {
                currentProperty = reader.GetString();
                continue;
            }

            switch (currentProperty)
            {
                case _rootIdNameProperty:
                    if (reader.TokenType != JsonTokenType.String)
                        throw new JsonException(
                            "rootId must be a string");
                    rootId = Guid.Parse(reader.GetString()!);
                    break;

                case _scriptsNameProperty:
                {
                    if (reader.TokenType != JsonTokenType.StartObject)
                        throw new JsonException("Expected StartObject for scripts.");

                    while (reader.Read())
                    {
                        if (reader.TokenType == JsonTokenType.EndObject)
                            break;

                        if (reader.TokenType == JsonTokenType.PropertyName)
                        {
                            var scriptId = reader.GetString();
                            reader.Read();
                            var source = reader.GetString();

                            ctx.Scripts[scriptId!] = source!;
                        }
                    }

                    break;
                }
                // Script converters look sources up in ctx.Scripts while reading, so scripts must
                // come before actions in the document, which Write ensures.
                case _actionsNameProperty:
                {
                    if (reader.TokenType != JsonTokenType.StartObject)
                        throw new JsonException("Expected StartObject for actions.");

                    while (reader.Read())
                    {
                        if (reader.TokenType == JsonTokenType.EndObject)
                            break;
                        if (reader.TokenType == JsonTokenType.PropertyName)
                        {
                            var key = Guid.Parse(reader.GetString()!);
                            reader.Read();
                            // ParseValue consumes the whole action object and leaves the reader on
                            // its EndObject, so the loop continues with the next key.
                            JsonElement value = JsonElement.ParseValue(ref reader);
                            JsonElement type = value.GetProperty(_typeActionNameProperty);
                            JsonElement data = value.GetProperty(_dataNameProperty);
                            var converter = _converters.GetValueOrDefault(type.GetString()!);
                            if (converter is null)
                                throw new NotSupportedException($"No converter registered for type {type}");
                            var instance = converter.Read(data, key, ctx);
                            // Registering before linking lets callbacks that earlier actions left
                            // waiting on this id fire now.
                            ctx.RegisterAction(instance);

                            Guid? nextActionKey = null;
                            if (value.TryGetProperty(_nextActionIdNameProperty, out var nexActionIdElement))
                            {
                                nextActionKey = nexActionIdElement.GetGuid();
                            }

                            if (nextActionKey.HasValue)
                            {
                                // If no action with this id ever appears, the callback never runs
                                // and NextAction stays as the converter left it.
                                ctx.RegisterCallbackWhenAvaliable(nextActionKey.Value, target => { instance.NextAction = target; });
                            }
                        }
                    }

                    break;
                }
            }
        }

        // An empty or absent actions object yields null. Otherwise the root must exist, and a
        // missing rootId leaves Guid.Empty, which fails the lookup.
        if (ctx.Actions.Count == 0) return null;

        if (!ctx.Actions.TryGetValue(rootId, out var actionValue))
        {
            throw new JsonException($"Root action with Id '{rootId}' not found");
        }

        return actionValue;
    }

    public override void Write(Utf8JsonWriter writer, ActionBase? value, JsonSerializerOptions options)
    {
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }

        // The fallback options also reach converters through ctx for nested values.
        ActionSerializerContext ctx = new ActionSerializerContext { SerializeOptions = options ?? s_defaultSerializeOptions };

        ctx.Stack.Push(value);
        var preActions = new Dictionary<Guid, (string, ReadOnlyMemory<byte>, Guid?)>();
        // Depth-first walk: VisitedAction skips ids already emitted, so a cycle such as A→B→A
        // writes each action once. Converters may push slot or error-handler actions through
        // TryAddAction, so the loop covers those too, not only the NextAction chain.
        while (ctx.Stack.Count > 0)
        {
            ActionBase action = ctx.Stack.Pop();
            if (action is null || !ctx.VisitedAction.Add(action.Id))
                continue;

            // The lookup key is the runtime class name, which matches the default TypeName of
            // ActionConverterBase.
            string type = action.GetType().Name!;

            IActionConverter? converter;
            if (!_converters.TryGetValue(type, out converter))
                throw new NotSupportedException("No converter registered for type " + action.GetType().FullName);

            // Each action's data goes to its own buffer because the scripts object must be written
            // before actions, yet the scripts are known only after every converter has run.
            ArrayBufferWriter<byte> tempbuffer = new ArrayBufferWriter<byte>();
            using (Utf8JsonWriter innerwriter = new Utf8JsonWriter(tempbuffer))
            {
                converter.Write(innerwriter, action, ctx);
                innerwriter.Flush();
            }

            preActions[action.Id] = (type, tempbuffer.WrittenMemory, action.NextAction?.Id);

            if (action.NextAction is not null && !ctx.VisitedAction.Contains(action.NextAction.Id))
            {
                ctx.Stack.Push(action.NextAction);
            }
        }

        writer.WriteStartObject();

        writer.WriteString(_rootIdNameProperty, value.Id);

        WriteScripts(writer, ctx);

        WriteActions(writer, preActions);
        writer.WriteEndObject();
    }

    private static void WriteScripts(Utf8JsonWriter writer, ActionSerializerContext ctx)
    {
        writer.WritePropertyName(_scriptsNameProperty);
        writer.WriteStartObject();
        foreach (var kv in ctx.Scripts) writer.WriteString(kv.Key, kv.Value);
        writer.WriteEndObject();
    }

    private void WriteActions(Utf8JsonWriter writer, Dictionary<Guid, (string, ReadOnlyMemory<byte>, Guid?)> actions)
    {
        writer.WritePropertyName(_actionsNameProperty);
        writer.WriteStartObject();
        foreach ((Guid id, (string type, var data, Guid? nextActionId)) in actions)
        {
            writer.WritePropertyName(id.ToString());
            writer.WriteStartObject();

            writer.WriteString(_typeActionNameProperty, type);
            writer.WritePropertyName(_dataNameProperty);
            // The buffered bytes are written as they are, without validating them again.
            writer.WriteRawValue(data.Span, true);

            if (nextActionId.HasValue)
            {
                writer.WriteString(_nextActionIdNameProperty, nextActionId.Value.ToString());
            }

            writer.WriteEndObject();
        }

        writer.WriteEndObject();
    }
}

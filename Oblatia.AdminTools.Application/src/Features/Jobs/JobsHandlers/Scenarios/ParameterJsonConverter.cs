using System.Collections.ObjectModel;
using System.Text.Json;
using System.Text.Json.Serialization;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;

/// <summary>
/// Writes the parameter of an exchange action as its symbol, caption and values (each value's
/// symbol and plain JSON value: number, bool, text or null), and reads it back into a parameter
/// that the device matches by symbol.
/// </summary>
public sealed class ParameterJsonConverter : JsonConverter<Parameter>
{
    public override Parameter? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // ParseValue consumes the whole value and leaves the reader past it, as a converter's Read
        // must.
        var element = JsonElement.ParseValue(ref reader);
        if (element.ValueKind == JsonValueKind.Null)
            return null;
        // A missing or null symbol or caption becomes an empty string.
        var parameter = new Parameter
        {
            Symbol = element.TryGetProperty("symbol", out var symbol) ? symbol.GetString() ?? "" : "",
            Caption = element.TryGetProperty("caption", out var caption) ? caption.GetString() ?? "" : "",
            Values = [],
        };
        // Missing "values" gives an empty list. A non-array "values" makes EnumerateArray throw.
        if (element.TryGetProperty("values", out var values))
            foreach (var item in values.EnumerateArray())
                parameter.Values.Add(new ParameterValue
                {
                    Symbol = item.TryGetProperty("symbol", out var s) ? s.GetString() ?? "" : "",
                    Value = item.TryGetProperty("value", out var v) ? ToValue(v) : null,
                });
        return parameter;
    }

    public override void Write(Utf8JsonWriter writer, Parameter value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();
        writer.WriteString("symbol", value.Symbol);
        writer.WriteString("caption", value.Caption);
        writer.WriteStartArray("values");
        // Null Values are written as an empty array.
        foreach (var item in value.Values ?? [])
        {
            writer.WriteStartObject();
            writer.WriteString("symbol", item.Symbol);
            writer.WritePropertyName("value");
            // A null value is serialized as object, which writes JSON null.
            JsonSerializer.Serialize(writer, item.Value, item.Value?.GetType() ?? typeof(object), options);
            writer.WriteEndObject();
        }
        writer.WriteEndArray();
        writer.WriteEndObject();
    }

    /// <summary>
    /// Original CLR types are not kept. Integral numbers that fit come back as long and others as
    /// double, so 5 gives 5L and 5.5 gives 5.5. Objects and arrays come back as raw JSON text.
    /// </summary>
    private static object? ToValue(JsonElement element) => element.ValueKind switch
    {
        JsonValueKind.String => element.GetString(),
        JsonValueKind.True => true,
        JsonValueKind.False => false,
        JsonValueKind.Number => element.TryGetInt64(out var l) ? l : element.GetDouble(),
        JsonValueKind.Null or JsonValueKind.Undefined => null,
        _ => element.GetRawText(),
    };
}

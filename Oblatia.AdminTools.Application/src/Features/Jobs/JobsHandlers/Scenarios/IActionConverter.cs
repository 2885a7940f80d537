using System.Text.Json;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;

/// <summary>
/// Writes and reads the data of one kind of action inside the scenario graph; TypeName is the
/// "type" the graph stores for it.
/// </summary>
public interface IActionConverter
{
    string TypeName { get; }
    void Write(Utf8JsonWriter writer, ActionBase action, ActionSerializerContext ctx);
    ActionBase Read(JsonElement data, Guid actionId, ActionDeserializerContext ctx);
}

public interface IActionConverter<TAction> : IActionConverter where TAction : ActionBase
{
    void Write(Utf8JsonWriter writer, TAction action, ActionSerializerContext ctx);
    TAction ReadTyped(JsonElement data, Guid actionId, ActionDeserializerContext ctx);
}

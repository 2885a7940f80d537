using System.Text.Json;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;

/// <summary>
/// A stub action has no data: an empty object is written and the action is rebuilt with its Id.
/// </summary>
public sealed class StubActionConverter : ActionConverterBase<StubAction>
{
    public override void Write(Utf8JsonWriter writer, StubAction action, ActionSerializerContext ctx)
    {
        writer.WriteStartObject();
        writer.WriteEndObject();
    }

    public override StubAction ReadTyped(JsonElement data, Guid actionId, ActionDeserializerContext ctx) => new(actionId);
}

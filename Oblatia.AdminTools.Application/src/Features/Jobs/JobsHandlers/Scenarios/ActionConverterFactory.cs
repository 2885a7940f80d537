/*
 * Connects the graph format to System.Text.Json: every type assignable to ActionBase, subclasses
 * included, gets a new ActionGraphConverter, so any action is serialized as a whole graph.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;

public class ActionConverterFactory : JsonConverterFactory
{
    public override bool CanConvert(Type typeToConvert)
    {
        return typeof(ActionBase).IsAssignableFrom(typeToConvert);
    }

    public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options)
    {
        return new ActionGraphConverter();
    }
}

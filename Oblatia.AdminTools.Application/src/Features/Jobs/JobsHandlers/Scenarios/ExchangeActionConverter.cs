/*
 * Stores an exchange action as its Parameter, a numeric device action type, an optional
 * continue-on-error flag and an optional error-handler action id. Parameter goes through
 * ParameterJsonConverter in both directions. The error handler is queued on write and relinked on
 * read through the context callbacks.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;

public sealed class ExchangeActionConverter : ActionConverterBase<ExchangeAction>
{
    private const string _parameterProperty = "parameter";
    private const string _exchangeTypeProperty = "type";
    private const string _continueOnErrorProperty = "continueOnError";
    private const string _onErrorActionProperty = "onErrorAction";

    public override ExchangeAction ReadTyped(JsonElement data, Guid actionId, ActionDeserializerContext ctx)
    {
        if (!data.TryGetProperty(_parameterProperty, out JsonElement parameterNode))
        {
            throw new JsonException("Required property 'parameter' is missing in the JSON data");
        }
        if (!data.TryGetProperty(_exchangeTypeProperty, out JsonElement typeElement))
        {
            throw new JsonException("Required property 'type' is missing in the JSON data");
        }

        // Uses its own options that hold only ParameterJsonConverter, so the graph's serializer
        // options do not apply on read.
        var parameter = parameterNode.Deserialize<Parameter>(new JsonSerializerOptions { Converters = { new ParameterJsonConverter() } })
                        ?? throw new JsonException("Failed to deserialize 'parameter'");
        var typeValue = typeElement.GetInt32();
        // Rejects numbers that are not defined DeviceActionType members, for example a value past
        // the last member.
        if (!Enum.IsDefined(typeof(DataModel.DeviceActionType), typeValue))
        {
            throw new JsonException($"Invalid value '{typeValue}' for '{_exchangeTypeProperty}'");
        }
        ExchangeAction exchangeAction = new ExchangeAction(actionId, parameter, (DataModel.DeviceActionType)typeValue);
        // If the property is absent, the flag keeps ExchangeAction's default, and Write emits it
        // only when it is true.
        if (data.TryGetProperty(_continueOnErrorProperty, out JsonElement continueOnErrorElement))
        {
            exchangeAction.ContinueOnError = continueOnErrorElement.GetBoolean();
        }

        // An error-handler id that is not a string or not a valid Guid is ignored, which leaves
        // OnErrorAction unset.
        if (data.TryGetProperty(_onErrorActionProperty, out JsonElement onErrorActionElement) && onErrorActionElement.ValueKind == JsonValueKind.String &&
            Guid.TryParse(onErrorActionElement.GetString(), out Guid onErrorActionId))
        {
            ctx.RegisterCallbackWhenAvaliable(onErrorActionId, target =>
            {
                exchangeAction.OnErrorAction = target;
            });
        }

        return exchangeAction;
    }

    public override void Write(Utf8JsonWriter writer, ExchangeAction action, ActionSerializerContext ctx)
    {
        writer.WriteStartObject();
        writer.WritePropertyName(_parameterProperty);
        // The copy constructor leaves ctx.SerializeOptions unchanged while adding the converter
        // for this call only.
        JsonSerializer.Serialize(writer, action.Parameter, new JsonSerializerOptions(ctx.SerializeOptions) { Converters = { new ParameterJsonConverter() } });
        writer.WriteNumber(_exchangeTypeProperty, (int)action.Type);
        if (action.ContinueOnError)
        {
            writer.WriteBoolean(_continueOnErrorProperty, action.ContinueOnError);
        }

        if (action.OnErrorAction is not null)
        {
            writer.WriteString(_onErrorActionProperty, action.OnErrorAction.Id);
            // Queues the handler so the graph walk also emits it as its own entry under actions.
            ctx.TryAddAction(action.OnErrorAction);
        }

        writer.WriteEndObject();
    }
}

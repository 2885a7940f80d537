/*
 * Defines the notification data model and the builders and registry around it. A Notification
 * pairs a NotificationType with optional source identifiers and a NotificationContent tree of
 * title, body and actions. NotificationBuilder and NotificationContentBuilder assemble these
 * fluently. Content elements are serialized polymorphically through a "$type" discriminator.
 * Buttons carry a NotificationCommand that names a handler and lists typed JSON arguments.
 * NotificationCommandsRegistry maps those handler names to sync or async handler objects, so a
 * command's HandlerName is looked up there to find what runs it.
 */
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Serialization;

using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Shared.Fluent;
using Oblatia.AdminTools.Shared.JSON;

namespace Oblatia.AdminTools.DataModel.Notifications;

public class Notification
{
    public required NotificationType Type { get; set; }
    public string? SourceType { get; set; }
    public string? SourceId { get; set; }
    public NotificationContent? Content { get; set; }
    /// <summary>
    /// Null means no expiry was given; NotificationPublisher.Publish assigns its expiredAt argument
    /// here after building.
    /// </summary>
    public DateTime? ExpiredAt { get; set; }
    public bool RequiredLongTermStorage { get; set; }
    public DateTime ReceivedAt { get; set; }
    public bool IsRead { get; set; }

    public object? Id { get; set; }

    public override string ToString() => $"Type: '{Type}', SourceType: {SourceType}, Source: {SourceId}";
}

public class NotificationActions
{
    public List<NotificationButton> Buttons { get; set; } = [];
}

public class NotificationBody
{
    public NotificationContentElement? Content { get; set; }
}

/// <summary>
/// The type parameter is captured and used only in Build. The setters may be called in any order
/// and any number of times, and the last call wins.
/// </summary>
public class NotificationBuilder(NotificationType type)
{
    private string? _source;
    private string? _sourceType;

    private NotificationContent? _content;
    private DateTime? _expired;

    public NotificationBuilder SetContent(NotificationContent content)
    {
        _content = content;
        return this;
    }

    public NotificationBuilder SetSource(string type, string source)
    {
        _sourceType = type;
        _source = source;
        return this;
    }

    public NotificationBuilder SetExpireDateTime(DateTime value)
    {
        _expired = value;
        return this;
    }

    /// <summary>
    /// Each Build creates a new Notification stamped with the local time of the call. Fields that
    /// were never set stay null, and RequiredLongTermStorage and IsRead stay false.
    /// </summary>
    public Notification Build() => new()
    {
        Type = type,
        SourceType = _sourceType,
        SourceId = _source,
        Content = _content,
        ExpiredAt = _expired,
        ReceivedAt = DateTime.Now,
    };
}

public class NotificationButton : NotificationTextContentElement
{
    public NotificationCommand? Command { get; set; }
    public NotificationButtonStyle Style { get; set; } = NotificationButtonStyle.Link;
}

public sealed class NotificationCommand : NotificationElement
{
    public required string HandlerName { get; set; }
    public required IReadOnlyList<NotificationCommandArgument> Args { get; set; }
}

public class NotificationCommandArgument
{
    /// <summary>
    /// Type is serialized through SimpleTypeConverter so it can be read back and used to
    /// deserialize ValueJson.
    /// </summary>
    [JsonConverter(typeof(SimpleTypeConverter))]
    public required Type Type { get; set; }

    public string? ValueJson { get; set; }

    /// <summary>
    /// Deserialized on every read, so each access yields a new object, and a null ValueJson gives
    /// null. For example, Type int with ValueJson "5" gives a boxed 5.
    /// </summary>
    [JsonIgnore]
    public object? Value => ValueJson != null ? JsonSerializer.Deserialize(ValueJson, Type) : null;
}

public abstract class NotificationCommandHandler
{
}

public abstract class NotificationCommandHandlerAsync : NotificationCommandHandler
{
    public abstract Task InvokeAsync(object[] parameters, CancellationToken cancellationToken);

    /// <summary>
    /// Turns a plain delegate into a handler object so it can be stored in the registry.
    /// </summary>
    public static NotificationCommandHandlerAsync Create(Func<object[], CancellationToken, Task> handler) =>
        new SimpleNotificationCommandHandlerAsync(handler);
}

public abstract class NotificationCommandHandlerSync : NotificationCommandHandler
{
    public abstract void Invoke(object[] parameters);

    public static NotificationCommandHandlerSync Create(Action<object[]> handler) =>
        new SimpleNotificationCommandHandlerSync(handler);
}

public class NotificationCommandsRegistry
{
    /// <summary>
    /// The concurrent map lets handlers be registered and looked up from different threads. Names
    /// are compared case-sensitively by the default string comparer.
    /// </summary>
    private readonly ConcurrentDictionary<string, NotificationCommandHandler> _handlers = new();

    /// <summary>
    /// Returns null rather than throwing when no handler is registered under the name.
    /// </summary>
    public NotificationCommandHandler? this[string name]{
        get{
            return _handlers.TryGetValue(name, out var handler) ? handler : null;
        }
    }

    /// <summary>
    /// Registering a name again replaces the earlier handler. Every overload returns the registry
    /// so calls can be chained.
    /// </summary>
    public NotificationCommandsRegistry SetHandler(string name, NotificationCommandHandler handler)
    {
        _handlers[name] = handler;
        return this;
    }

    /// <summary>
    /// The delegate overloads wrap the delegate through the matching Create factory before storing
    /// it.
    /// </summary>
    public NotificationCommandsRegistry SetHandler(string name, Action<object[]> handler)
    {
        _handlers[name] = NotificationCommandHandlerSync.Create(handler);
        return this;
    }

    public NotificationCommandsRegistry SetHandler(string name, Func<object[], CancellationToken, Task> handler)
    {
        _handlers[name] = NotificationCommandHandlerAsync.Create(handler);
        return this;
    }
}

public class NotificationContent : NotificationElement
{
    public NotificationTitle? Title { get; set; }
    public NotificationBody? Body { get; set; }
    public NotificationActions? Actions { get; set; }
}

/// <summary>
/// Stores factories rather than built parts, so each config runs only when Build is called and runs
/// again on fresh instances at every Build. Calling a Configure method twice keeps only the latest
/// config.
/// </summary>
public sealed class NotificationContentBuilder
{
    private Func<NotificationTitle>? _titleConfig;
    private Func<NotificationBody>? _bodyConfig;
    private Func<NotificationActions>? _actionsConfig;

    public NotificationContentBuilder ConfigureTitle(Action<NotificationTitle> config)
    {
        _titleConfig = () => new NotificationTitle().Do(config);
        return this;
    }

    public NotificationContentBuilder ConfigureBody(Action<NotificationBody> config)
    {
        _bodyConfig = () => new NotificationBody().Do(config);
        return this;
    }

    public NotificationContentBuilder ConfigureActions(Action<NotificationActions> config)
    {
        _actionsConfig = () => new NotificationActions().Do(config);
        return this;
    }

    /// <summary>
    /// Sections that were never configured are left null in the result.
    /// </summary>
    public NotificationContent Build() => new()
    {
        Title = _titleConfig?.Invoke(),
        Body = _bodyConfig?.Invoke(),
        Actions = _actionsConfig?.Invoke(),
    };
}

/// <summary>
/// Serialized with a "$type" discriminator naming the concrete class. A runtime subtype not listed
/// here is serialized using the contract of its nearest listed ancestor.
/// </summary>
[JsonPolymorphic(TypeDiscriminatorPropertyName = "$type", UnknownDerivedTypeHandling = JsonUnknownDerivedTypeHandling.FallBackToNearestAncestor)]
[JsonDerivedType(typeof(NotificationLayoutElement), nameof(NotificationLayoutElement))]
[JsonDerivedType(typeof(NotificationTextContentElement), nameof(NotificationTextContentElement))]
[JsonDerivedType(typeof(NotificationTitle), nameof(NotificationTitle))]
[JsonDerivedType(typeof(NotificationButton), nameof(NotificationButton))]
public abstract class NotificationContentElement : NotificationElement
{
}

public class NotificationElement : DrawableWidgetBase
{
    /// <summary>
    /// Recreates Parameters if it was set to null, then adds or overwrites the key. Returns this
    /// for chaining.
    /// </summary>
    public NotificationElement SetParameter(string key, string value)
    {
        Parameters ??= [];
        Parameters[key] = value;
        return this;
    }

    public Dictionary<string, string> Parameters { get; set; } = [];
}

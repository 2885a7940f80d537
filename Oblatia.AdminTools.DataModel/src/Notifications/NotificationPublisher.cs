/*
 * Publishes notifications to the core client under a named publisher. A NotificationPublisher
 * holds the NotificationTypes bound to it, keyed by symbol, and each NotificationType adds itself
 * through RegisterType when constructed. DefineNotificationType asks the core client to register a
 * type. The Publish overloads look a type up by symbol, build a Notification and send it as a
 * NotificationPushRequest. The request and response records carry registration and push messages
 * to and from the core client.
 */
using System.Collections.Concurrent;

using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.DataModel.Notifications;

public sealed class NotificationPublisher(string symbol, ICoreClient coreClient, ICEStringLocalizer localizer, NotificationCommandsRegistry commandsRegistry) : ReactiveObject
{
    private readonly ICoreClient _coreClient = coreClient;
    private string? _nameKey;
    private string? _nameText;
    /// <summary>
    /// Keyed by NotificationType.Symbol, so a later type with the same symbol replaces the earlier
    /// one. Publishing by symbol only finds types held in this map.
    /// </summary>
    private readonly ConcurrentDictionary<string, NotificationType> _notificationTypes = new();

    public string Symbol { get; } = symbol;
    public ICEStringLocalizer Localizer { get; } = localizer;
    public NotificationCommandsRegistry CommandsRegistry { get; } = commandsRegistry;

    public string? NameKey
    {
        get => _nameKey;
        set => this.SetAndNotify(ref _nameKey, value);
    }

    public string? NameText
    {
        get => _nameText;
        set => this.SetAndNotify(ref _nameText, value);
    }

    /// <summary>
    /// Falls back to NameText when no key is set or the localizer yields null. For example, NameKey
    /// "k" with no localized value gives Name equal to NameText.
    /// </summary>
    public string? Name => NameKey == null ? NameText : Localizer?[NameKey] ?? NameText;

    /// <summary>
    /// Rejects types whose Publisher is another instance, so the map holds only this publisher's
    /// types.
    /// </summary>
    internal void RegisterType(NotificationType type)
    {
        if (type.Publisher != this)
        {
            throw new ArgumentException("Only types bound to this publisher avaliable");
        }

        _notificationTypes[type.Symbol] = type;
    }

    /// <summary>
    /// Raises a change for the computed Name without altering any value. The NameKey and NameText
    /// setters in this class notify only their own property.
    /// </summary>
    public void ForceEmmitNameChanged() => OnPropertyChanged(nameof(Name));

    public async Task DefineNotificationType(string typeSymbol, MessageType type, string localizationKey)
    {
        // The request carries this publisher, the type symbol and its message level.
        var response = await _coreClient.Send<NotificationTypeRegistrationRequest, NotificationTypeRegistrationResponse>(new(this, typeSymbol, type));
        // A failed registration throws its exception to the caller. NameKey is applied only when
        // the response returns a type.
        if (response.Exception is not null)
        {
            throw response.Exception;
        }

        if (response.Type is not null)
        {
            response.Type.NameKey = localizationKey;
        }
    }

    public IEnumerable<string> NotificationTypesKeys => _notificationTypes.Keys;

    /// <summary>
    /// The factory is invoked before the symbol is looked up, so the content is built even when the
    /// symbol is unknown and nothing is sent.
    /// </summary>
    public Task PublishImportant(string typeSymbol, Func<NotificationContent> contentFactory)
        => PublishImportant(typeSymbol, contentFactory.Invoke());

    public Task PublishImportant(string typeSymbol, Func<NotificationContent> contentFactory, string? sourceTypeId, string sourceId)
        => PublishImportant(typeSymbol, contentFactory.Invoke(), sourceTypeId, sourceId);

    /// <summary>
    /// Important means stored long-term with no expiry.
    /// </summary>
    public Task PublishImportant(string typeSymbol, NotificationContent content)
        => Publish(typeSymbol, content, true);

    public Task PublishImportant(string typeSymbol, NotificationContent content, string? sourceTypeId, string sourceId)
        => Publish(typeSymbol, content, true, sourceTypeId: sourceTypeId, sourceId: sourceId);

    public Task Publish(string typeSymbol, Func<NotificationContent> contentFactory, bool longTermStore = false, DateTime? expiredAt = null, string? sourceTypeId = null, string? sourceId = null)
        => Publish(typeSymbol, contentFactory.Invoke(), longTermStore, expiredAt, sourceTypeId, sourceId);

    /// <summary>
    /// Unknown symbols are dropped without error: the returned task is already complete and nothing
    /// reaches the core client.
    /// </summary>
    public Task Publish(string typeSymbol, NotificationContent content, bool longTermStore = false, DateTime? expiredAt = null, string? sourceTypeId = null, string? sourceId = null)
    {
        if (!_notificationTypes.TryGetValue(typeSymbol, out var type))
        {
            return Task.CompletedTask;
        }

        return Publish(type, content, longTermStore, expiredAt, sourceTypeId, sourceId);
    }

    /// <summary>
    /// NotificationBuilder has no option for the storage flag, so the flag and ExpiredAt are
    /// assigned on the built object. ReceivedAt keeps the Build time.
    /// </summary>
    public async Task Publish(NotificationType type, NotificationContent content, bool longTermStore = false, DateTime? expiredAt = null, string? sourceTypeId = null, string? sourceId = null)
    {
        var notification = new NotificationBuilder(type)
            .SetContent(content)
            .SetSource(sourceTypeId, sourceId)
            .Build();

        notification.ExpiredAt = expiredAt;
        notification.RequiredLongTermStorage = longTermStore;

        await _coreClient.Send(new NotificationPushRequest(notification));
    }

    public override string ToString()
        => Symbol;
}

/// <summary>
/// Registers a publisher by symbol together with its localizer and command registry, and is
/// answered by the response record below.
/// </summary>
public record NotificationPublisherRegistrationRequest(string Symbol, ICEStringLocalizer Localizer, NotificationCommandsRegistry CommandsRegistry) : IRequest<NotificationPublisherRegistrationResponse>;

public record NotificationPublisherRegistrationResponse(bool Success, NotificationPublisher? Publisher, Exception? Exception)
{
    /// <summary>
    /// The publisher constructor sets Success to true with no exception. The exception constructor
    /// sets Success to false with no publisher.
    /// </summary>
    public NotificationPublisherRegistrationResponse(NotificationPublisher publisher) : this(true, publisher, null) { }
    public NotificationPublisherRegistrationResponse(Exception exception) : this(false, null, exception) { }
}

/// <summary>
/// A request with no typed response, which Publish awaits while sending.
/// </summary>
public sealed record NotificationPushRequest(Notification Notification) : IRequest;

public class NotificationTextContentElement : NotificationContentElement
{
    private string? _text;

    /// <summary>
    /// TextKey is a plain property and, unlike Text, raises no change notification.
    /// </summary>
    public string? TextKey { get; set; }
    public string? Text
    {
        get => _text;
        set => this.SetAndNotify(ref _text, value);
    }
}

public class NotificationTitle : NotificationTextContentElement { }

public sealed class NotificationType : ReactiveObject
{
    private string? _nameKey;
    private string? _nameText;

    /// <summary>
    /// Publisher and Symbol must be assigned before RegisterType runs. The registration compares
    /// Publisher with the target and keys the map by Symbol, so moving the call earlier would
    /// throw.
    /// </summary>
    public NotificationType(string symbol, MessageType level, NotificationPublisher publisher)
    {
        Publisher = publisher;
        Symbol = symbol;
        Level = level;
        Publisher.RegisterType(this);
    }

    public NotificationPublisher Publisher { get; }
    public ICEStringLocalizer Localizer => Publisher.Localizer;
    public string Symbol { get; }
    public MessageType Level { get; }

    /// <summary>
    /// Both name setters also raise Name, since Name is computed from them.
    /// </summary>
    public string? NameKey
    {
        get => _nameKey;
        set
        {
            this.SetAndNotify(ref _nameKey, value);
            OnPropertyChanged(nameof(Name));
        }
    }

    public string? NameText
    {
        get => _nameText;
        set
        {
            this.SetAndNotify(ref _nameText, value);
            OnPropertyChanged(nameof(Name));
        }
    }

    public string? Name => NameKey == null ? NameText : Localizer?[NameKey] ?? NameText;

    public void ForceEmmitNameChanged() => OnPropertyChanged(nameof(Name));

    /// <summary>
    /// The publisher prints as its Symbol.
    /// </summary>
    public override string ToString()
        => $"Type: {Level}, Symbol: {Symbol}; Publisher: {Publisher}";
}

/// <summary>
/// Sent by DefineNotificationType, whose response is read for an Exception or the registered Type.
/// </summary>
public sealed record NotificationTypeRegistrationRequest(NotificationPublisher Publisher, String Symbol, MessageType Level) : IRequest<NotificationTypeRegistrationResponse>;

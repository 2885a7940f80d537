namespace Oblatia.Cloud.Primitives.Exchange.Arbitrator;

/// <summary>
/// Действие арбитратора: the disconnect control script selector (1 remote disconnect, 2 remote
/// reconnect). The connect member is spelled with a Cyrillic С, as its callers write it.
/// </summary>
public enum ActionType
{
    Disconnect = 1,
    Сonnect = 2,
}

namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Порт текущего соединения (3 bits of ST_CURRENT_CONNECTION_INTERFACE_PORT); the names are the port names the page shows.
/// </summary>
public enum CurrentConnectionCommunicationChannel
{
    OPTO,
    COM1,
    COM2,
    COM3,
}

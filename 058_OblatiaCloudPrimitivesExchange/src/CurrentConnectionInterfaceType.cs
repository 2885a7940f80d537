namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Тип интерфейса текущего соединения (5 bits of ST_CURRENT_CONNECTION_INTERFACE_PORT). No caller names a value.
/// </summary>
public enum CurrentConnectionInterfaceType
{
}

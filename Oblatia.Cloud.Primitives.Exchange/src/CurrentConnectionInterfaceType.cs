namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Тип интерфейса текущего соединения (5 bits of ST_CURRENT_CONNECTION_INTERFACE_PORT): a member for each number
/// the 5 bits hold. 0-3 take the interface names the driver numbers so (0 DLT645_485, 1 DLMS_485, 2 DLMS_BT,
/// 3 DLMS_USB); the others are named by their number.
/// </summary>
public enum CurrentConnectionInterfaceType
{
    DLT645_485, DLMS_485, DLMS_BT, DLMS_USB,
    Interface4, Interface5, Interface6, Interface7, Interface8, Interface9, Interface10,
    Interface11, Interface12, Interface13, Interface14, Interface15, Interface16, Interface17,
    Interface18, Interface19, Interface20, Interface21, Interface22, Interface23, Interface24,
    Interface25, Interface26, Interface27, Interface28, Interface29, Interface30, Interface31,
}

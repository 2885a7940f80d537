/*
 * Shared string identifiers for notification source types: device, channel or global.
 */
namespace Oblatia.AdminTools.DataModel.Notifications;

public static class DefaultNotificationSourceTypeId
{
    public static readonly string Device = "Device";
    public static readonly string Channel = "Channel";
    public static readonly string Global = "Global";
}

/*
 * Builds the localized open and close log messages by inserting the port name into resource
 * templates looked up by key.
 */
namespace Oblatia.Hes.Exchanger.Drivers.RS232;

internal static class Messages
{
    internal static string OpenCOMPortMessageTemplate(string portName)
        => string.Format(Rs232ChannelLibrary.StringLocalizer["MSG_COM_Open"], portName);

    internal static string CloseCOMPortMessageTemplate(string portName)
        => string.Format(Rs232ChannelLibrary.StringLocalizer["MSG_COM_Close"], portName);
}

/*
 * Groups a GSM USB modem's settings as plain mutable properties: port name, storage, baud rate,
 * and a wait interval given by type and seconds.
 */
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.GsmCommunication;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.MainCommunicationMethods
{
    public class GsmUsbModemSettings
    {
        public string ComPort { get; set; }
        public string Storage { get; set; }
        public int BaudRate { get; set; }
        public WaitIntervalType WaitIntervalType { get; set; }
        public int WaitIntervalSec { get; set; }
    }
}

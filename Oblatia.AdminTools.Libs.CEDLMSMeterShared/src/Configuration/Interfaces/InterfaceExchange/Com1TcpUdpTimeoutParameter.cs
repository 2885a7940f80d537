/*
 * Specialises the shared TCP/UDP timeout parameter for COM1 under its own library key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    [AtLibraryKeyAttribute(@"AT_INTERFACES_COM1_TCP_UDP_TIMEOUT")]
    public class Com1TcpUdpTimeoutParameter : TcpUdpTimeoutParameter
    {
        /// <summary>
        /// Needs no localizer, so only the COM1 channel literal reaches the base.
        /// </summary>
        public Com1TcpUdpTimeoutParameter() : base(@"COM1")
        {
        }
    }
}

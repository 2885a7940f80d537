/*
 * Specialises the shared TCP/UDP timeout parameter for COM3 under its own library key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    [AtLibraryKeyAttribute(@"AT_INTERFACES_COM3_TCP_UDP_TIMEOUT")]
    public class Com3TcpUdpTimeoutParameter : TcpUdpTimeoutParameter
    {
        /// <summary>
        /// Needs no localizer, so only the COM3 channel literal reaches the base.
        /// </summary>
        public Com3TcpUdpTimeoutParameter() : base(@"COM3")
        {
        }
    }
}
